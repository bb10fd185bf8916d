using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;

namespace MELDADEX.APP.Forms
{
    /// <summary>The base of the options panels that callers hand to the report dialog.</summary>
    public class ctlReportOptions : UserControl
    {
        public virtual void Init(IModuleContext context)
        {
        }

        public virtual void Open(roBase report)
        {
        }

        /// <summary>Writes the chosen options into the report opened last.</summary>
        public virtual void Apply()
        {
        }
    }

    /// <summary>Pick a column (the filter column first) and type a value that it must contain.</summary>
    public class RrAdvFilter : UserControl
    {
        private readonly ComboBox column = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly TextBox value = new TextBox { Dock = DockStyle.Top };

        public RrAdvFilter()
        {
            Controls.Add(value);
            Controls.Add(column);
        }

        public void Init(IModuleContext context)
        {
        }

        public void Open(DataTable table, string filterColumn)
        {
            column.Items.Clear();
            column.Items.AddRange(table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)
                .OrderBy(name => name != filterColumn).ToArray<object>());
            column.SelectedIndex = column.Items.Count > 0 ? 0 : -1;
            value.Text = "";
        }

        public void ActivateFieldEditor()
        {
            value.Focus();
        }

        public IDictionary<string, string> GetFilters()
        {
            var filters = new Dictionary<string, string>();
            if (column.SelectedItem != null)
            {
                filters.Add((string)column.SelectedItem, value.Text);
            }
            return filters;
        }
    }

    public static class FormHelper
    {
        /// <summary>Keeps Escape inside the control: the form does not act on it.</summary>
        public static void HandleEscapeKey(Control control, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
    }

    public static class Dialog
    {
        /// <summary>Shows the error; a MessageException as a plain message.</summary>
        public static void HandleError(Exception exception)
        {
            if (exception is MessageException)
            {
                MessageBox.Show(exception.Message, ApplicationData.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(exception.ToString(), ApplicationData.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>Shows the wait cursor until disposed.</summary>
    public class WaitCursor : IDisposable
    {
        private readonly Cursor previous = Cursor.Current;

        public WaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = previous;
        }
    }
}
