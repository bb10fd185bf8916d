using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;

namespace MELDADEX.APP.DB
{
    public enum SmtpAuthenticationMethod
    {
        /// <summary>The logged-on Windows account.</summary>
        Default,
        Basic,
        Ntlm
    }

    public interface ISmtpConnection
    {
        string Server { get; }

        int Port { get; }

        bool RequireSecureConnection { get; }

        SmtpAuthenticationMethod Authentication { get; }

        ICredentials Credential { get; }
    }

    /// <summary>A report's filterable view of its table.</summary>
    public class TableView
    {
        private readonly Dictionary<string, string> filters = new Dictionary<string, string>();

        public TableView(DataTable table, string filterColumn)
        {
            Table = table;
            FilterColumn = filterColumn;
        }

        public DataTable Table { get; private set; }

        public string FilterColumn { get; private set; }

        /// <summary>Column name and value, as RrAdvFilter.GetFilters gives them; an empty value filters nothing.</summary>
        public void CopyFilters(IDictionary<string, string> source)
        {
            filters.Clear();
            foreach (KeyValuePair<string, string> filter in source.Where(f => !string.IsNullOrEmpty(f.Value)))
            {
                filters.Add(filter.Key, filter.Value);
            }
        }

        /// <summary>The rows whose filter columns contain the filter values, ignoring case, sorted by sort.</summary>
        public DataView CreateView(string sort)
        {
            DataTable rows = Table.Clone();
            foreach (DataRow row in Table.Rows)
            {
                if (filters.All(f => Convert.ToString(row[f.Key]).IndexOf(f.Value, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    rows.ImportRow(row);
                }
            }
            return new DataView(rows, null, sort, DataViewRowState.CurrentRows);
        }
    }
}
