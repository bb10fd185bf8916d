using MELDADEX.APP.Common;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    public interface IBusinessContext
    {
        IAccess Access { get; }
    }

    public interface IAccess
    {
        /// <summary>Whether the user has the right.</summary>
        bool Probe(int right, string module);
    }

    /// <summary>
    /// The report object that callers derive their reports from. The dialog sets TableView's
    /// filters and SortOrder, then Generate fills Dataset and Header.
    /// </summary>
    public abstract class roBase
    {
        public string Title { get; set; }

        /// <summary>Null when the report has nothing to filter.</summary>
        public TableView TableView { get; set; }

        /// <summary>Null when the report has no sort orders.</summary>
        public string[] SortOrderList { get; set; }

        /// <summary>A position in SortOrderList.</summary>
        public int SortOrder { get; set; }

        public object Dataset { get; set; }

        public object Header { get; set; }

        public abstract ReportDescriptor GetReport();

        /// <summary>False when there is no data.</summary>
        public abstract bool Generate();
    }
}
