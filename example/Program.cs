// Example caller: opens the report dialog on a sample report, as another part of the application
// does. Start it with --no-design to answer the access check with "no".
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.APP.PR;

namespace MELDADEX.APP.Example
{
    /// <summary>
    /// One object fills all three roles: Context and Access both return this same instance, so the
    /// dialog's access checks all end up in Probe.
    /// </summary>
    public class ModuleContext : IModuleContext, IBusinessContext, IAccess
    {
        private readonly bool allowed;

        public ModuleContext(bool allowed)
        {
            this.allowed = allowed;
        }

        public IBusinessContext Context
        {
            get { return this; }
        }

        public IAccess Access
        {
            get { return this; }
        }

        /// <summary>
        /// Ignores both the right and the module and returns the flag given to the constructor, so
        /// every check gets the same answer.
        /// </summary>
        public bool Probe(int right, string module)
        {
            return allowed;
        }
    }

    public class SampleReport : roBase
    {
        /// <summary>
        /// Indexed by roBase.SortOrder in Generate, and kept in step with the SortOrderList labels
        /// set in the constructor. For example, SortOrder 1 picks "Amount DESC", which orders the
        /// rows Clark 300, Baker 120, Adams 80. Both arrays need the same length and order, or a
        /// sort position would pick the wrong sort or run past the end.
        /// </summary>
        private static readonly string[] Sorts = { "Customer", "Amount DESC" };
        private readonly string folder;

        public SampleReport(string folder)
        {
            this.folder = folder;
            var table = new DataTable("Orders");
            table.Columns.Add("Customer");
            table.Columns.Add("City");
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add("Baker", "London", 120m);
            table.Rows.Add("Adams", "Paris", 80m);
            table.Rows.Add("Clark", "London", 300m);
            Title = "Orders";
            // City is the filter column that this TableView carries, and CopyFilters later sets
            // the values that CreateView matches.
            TableView = new TableView(table, "City");
            SortOrderList = new[] { "Customer", "Amount, largest first" };
            PrintHeader = true;
        }

        public bool PrintHeader { get; set; }

        /// <summary>
        /// The inline text is the standard template, and Orders.rst in the folder is the customized
        /// file. BasicReportSource reads the file while it exists and falls back to the inline text
        /// otherwise.
        /// </summary>
        public override ReportDescriptor GetReport()
        {
            return new ReportDescriptor("<report><page paperKind=\"A4\">Orders report</page></report>", Path.Combine(folder, "Orders.rst"));
        }

        /// <summary>
        /// Builds a fresh view from the filters currently copied into TableView. A City filter of
        /// "lon" keeps Baker and Clark, because matching is a substring test that ignores case.
        /// Returns false when no row survives the filters.
        /// </summary>
        public override bool Generate()
        {
            DataView rows = TableView.CreateView(Sorts[SortOrder]);
            Dataset = rows;
            Header = PrintHeader ? "Customer  City  Amount" : null;
            return rows.Count > 0;
        }
    }

    /// <summary>
    /// Open must come before Apply, because Apply writes through the report that Open stored.
    /// </summary>
    public class HeaderOptions : ctlReportOptions
    {
        private readonly CheckBox printHeader = new CheckBox { Text = "Print the header", AutoSize = true, Left = 8, Top = 8 };
        private SampleReport report;

        public HeaderOptions()
        {
            Controls.Add(printHeader);
        }

        public override void Open(roBase report)
        {
            // The cast limits this panel to SampleReport; any other roBase throws
            // InvalidCastException here.
            this.report = (SampleReport)report;
            printHeader.Checked = this.report.PrintHeader;
        }

        public override void Apply()
        {
            report.PrintHeader = printHeader.Checked;
        }
    }

    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // The customized template Orders.rst is looked for under this per-user folder.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ReportExample");
            // The flag must match exactly: only the argument "--no-design" turns access off.
            using (var form = new frmReport(new ModuleContext(!args.Contains("--no-design"))))
            {
                form.Open(new SampleReport(folder), new HeaderOptions());
                form.ShowDialog();
            }
        }
    }
}
