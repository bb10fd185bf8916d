// Stand-in for the commercial report component (namespaces PerpetuumSoft.Reporting.*), which no
// registry serves. Only the members that src/ calls. A template is this stand-in's own XML:
// <report><page paperKind="A4">text</page></report>. Rendering appends the "Header" data source and
// one line per row of the "DataSet" data source to the last page; PDF export goes through PdfPig.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using PerpetuumSoft.Reporting.Document;
using PerpetuumSoft.Reporting.DOM;

namespace PerpetuumSoft.Reporting.DOM
{
    /// <summary>Paper of a page; the names are those of PdfPig's PageSize.</summary>
    public enum PaperKind { A0, A1, A2, A3, A4, A5, A6, A7, A8, A9, A10, Letter, Legal, Ledger, Tabloid, Executive }

    public class Page
    {
        public PaperKind PaperKind { get; set; }
        public string Text { get; set; }
    }

    /// <summary>A template or a rendered report: its pages.</summary>
    public class Document
    {
        public List<Page> Pages { get; } = new List<Page>();

        public static Document Parse(string xml)
        {
            var document = new Document();
            foreach (XElement page in XElement.Parse(xml).Elements("page"))
            {
                document.Pages.Add(new Page
                {
                    PaperKind = (PaperKind)Enum.Parse(typeof(PaperKind), (string)page.Attribute("paperKind") ?? "A4"),
                    Text = page.Value
                });
            }
            return document;
        }

        public override string ToString()
        {
            return new XElement("report", Pages.Select(p => new XElement("page", new XAttribute("paperKind", p.PaperKind), p.Text))).ToString();
        }
    }
}

namespace PerpetuumSoft.Reporting.Document
{
    public delegate void HyperlinkEventHandler(object sender, HyperlinkEventArgs e);

    public class HyperlinkEventArgs : EventArgs
    {
    }
}

namespace PerpetuumSoft.Reporting.Components
{
    public class ObjectPointerCollection
    {
        private readonly Dictionary<string, object> pointers = new Dictionary<string, object>();

        public ObjectPointerCollection(string[] names, object[] values)
        {
            for (int i = 0; i < names.Length; i++)
            {
                Add(names[i], values[i]);
            }
        }

        public object this[string name]
        {
            get
            {
                object value;
                pointers.TryGetValue(name, out value);
                return value;
            }
        }

        public void Add(string name, object value)
        {
            pointers[name] = value;
        }

        public void Clear()
        {
            pointers.Clear();
        }
    }

    public class ReportManager : Component
    {
        public ReportManager(IContainer container)
        {
            container.Add(this);
            Reports = new ReportSlotCollection(this);
        }

        public ObjectPointerCollection DataSources { get; set; }

        public ReportSlotCollection Reports { get; private set; }

        /// <summary>Kept as the caller gives it: never decoded, checked or replaced.</summary>
        public string StringRegKey { get; set; }

        /// <summary>Plain text reports hold no hyperlinks, so this is never raised.</summary>
#pragma warning disable 67
        public event HyperlinkEventHandler HyperlinkClick;
#pragma warning restore 67
    }

    public class ReportSlotCollection : Collection<ReportSlot>
    {
        private readonly ReportManager manager;

        internal ReportSlotCollection(ReportManager manager)
        {
            this.manager = manager;
        }

        public void AddRange(ReportSlot[] slots)
        {
            foreach (ReportSlot slot in slots)
            {
                Add(slot);
            }
        }

        protected override void InsertItem(int index, ReportSlot item)
        {
            item.Manager = manager;
            base.InsertItem(index, item);
        }
    }

    /// <summary>Where a template lives: the subclasses read and write its text.</summary>
    public abstract class ReportSlot : Component
    {
        protected ReportSlot(IContainer container)
        {
            container.Add(this);
        }

        public string ReportName { get; set; }

        public DOM.Document Document { get; set; }

        /// <summary>What RenderDocument made last; ReportPrintDocument prints it.</summary>
        public DOM.Document RenderedDocument { get; private set; }

        internal ReportManager Manager { get; set; }

        /// <summary>The template's text, or null when there is none.</summary>
        protected abstract string ReadTemplate();

        protected abstract void WriteTemplate(string text);

        public DOM.Document LoadReport()
        {
            string text = ReadTemplate();
            return string.IsNullOrEmpty(text) ? null : DOM.Document.Parse(text);
        }

        public void SaveReport(DOM.Document document)
        {
            WriteTemplate(document.ToString());
        }

        public DOM.Document RenderDocument()
        {
            DOM.Document document = LoadReport();
            if (document == null || document.Pages.Count == 0)
            {
                throw new InvalidOperationException("The report has no template.");
            }
            Page last = document.Pages[document.Pages.Count - 1];
            // Unlike the library, this stub does not evaluate expressions in the template. It only
            // appends lines: first the Header data source, then a line per DataSet row with the
            // values joined by two spaces. A missing data source gives null from the indexer and
            // adds no lines.
            IEnumerable<string> lines = Lines(Manager.DataSources["Header"]).Concat(Lines(Manager.DataSources["DataSet"]));
            last.Text = string.Join(Environment.NewLine, new string[] { last.Text.Trim() }.Concat(lines));
            RenderedDocument = document;
            return document;
        }

        /// <summary>Opens the template in a plain text window; OK saves it back through the slot.</summary>
        public void DesignTemplate()
        {
            DOM.Document document = LoadReport() ?? DOM.Document.Parse("<report><page/></report>");
            using (var form = new Form { Text = "Template - " + ReportName, Width = 600, Height = 400 })
            {
                var text = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = document.ToString() };
                var ok = new Button { Text = "OK", Dock = DockStyle.Right };
                var cancel = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
                var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
                buttons.Controls.AddRange(new Control[] { ok, cancel });
                form.Controls.AddRange(new Control[] { text, buttons });
                form.CancelButton = cancel;
                ok.Click += (sender, e) =>
                {
                    try
                    {
                        Document = DOM.Document.Parse(text.Text);
                    }
                    catch (XmlException exception)
                    {
                        MessageBox.Show(exception.Message, form.Text);
                        return;
                    }
                    SaveReport(Document);
                    form.DialogResult = DialogResult.OK;
                };
                form.ShowDialog();
            }
        }

        /// <summary>A line for a plain value; for a table, view or other list, a line per row.</summary>
        private static IEnumerable<string> Lines(object data)
        {
            var table = data as DataTable;
            var rows = (table != null ? table.DefaultView : data) as IEnumerable;
            if (rows == null || data is string)
            {
                return data == null ? new string[0] : new[] { data.ToString() };
            }
            return rows.Cast<object>().Select(row =>
            {
                DataRow dataRow = row is DataRowView ? ((DataRowView)row).Row : row as DataRow;
                return dataRow != null ? string.Join("  ", dataRow.ItemArray) : Convert.ToString(row);
            });
        }
    }

    public class FileReportSlot : ReportSlot
    {
        public FileReportSlot(IContainer container) : base(container)
        {
        }

        public string FilePath { get; set; }

        protected override string ReadTemplate()
        {
            return File.Exists(FilePath) ? File.ReadAllText(FilePath) : null;
        }

        protected override void WriteTemplate(string text)
        {
            File.WriteAllText(FilePath, text);
        }
    }

    public class InlineReportSlot : ReportSlot
    {
        public InlineReportSlot(IContainer container) : base(container)
        {
        }

        public string DocumentStream { get; set; }

        protected override string ReadTemplate()
        {
            return DocumentStream;
        }

        protected override void WriteTemplate(string text)
        {
            DocumentStream = text;
        }
    }

    public class UrlReportSlot : ReportSlot
    {
        public UrlReportSlot(IContainer container) : base(container)
        {
        }

        public string Url { get; set; }

        protected override string ReadTemplate()
        {
            if (string.IsNullOrEmpty(Url))
            {
                return null;
            }
            using (var client = new WebClient())
            {
                return client.DownloadString(Url);
            }
        }

        protected override void WriteTemplate(string text)
        {
            using (var client = new WebClient())
            {
                client.UploadString(Url, "PUT", text);
            }
        }
    }

    /// <summary>Prints the slot's rendered pages, one sheet each.</summary>
    public class ReportPrintDocument : PrintDocument
    {
        private int page;

        public ReportSlot Source { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            page = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            List<Page> pages = Source.RenderedDocument.Pages;
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            {
                // The whole page text is drawn into the margin bounds as one block at a fixed
                // 10-point font. Text that does not fit is clipped rather than carried onto
                // another sheet.
                e.Graphics.DrawString(pages[page].Text, font, Brushes.Black, e.MarginBounds);
            }
            e.HasMorePages = ++page < pages.Count;
        }
    }
}

namespace PerpetuumSoft.Reporting.Export
{
    public class ExtraParameters
    {
    }

    public abstract class ExportFilter : Component
    {
        protected ExportFilter(IContainer container)
        {
            container.Add(this);
        }

        public ExtraParameters ExtraParameters { get; set; }
    }
}

namespace PerpetuumSoft.Reporting.Export.Pdf
{
    using UglyToad.PdfPig.Content;
    using UglyToad.PdfPig.Core;
    using UglyToad.PdfPig.Fonts.Standard14Fonts;
    using UglyToad.PdfPig.Writer;
    using Page = DOM.Page;

    public class PdfExportFilter : Export.ExportFilter
    {
        public PdfExportFilter(IContainer container) : base(container)
        {
        }

        /// <summary>
        /// The show argument is ignored: the PDF is written but never opened afterwards, whereas
        /// the library opens the exported file when it is true.
        /// </summary>
        public void Export(DOM.Document document, string file, bool show)
        {
            File.WriteAllBytes(file, Build(document));
        }

        public void Export(DOM.Document document, Stream stream)
        {
            byte[] pdf = Build(document);
            stream.Write(pdf, 0, pdf.Length);
        }

        private static byte[] Build(DOM.Document document)
        {
            var builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            foreach (Page page in document.Pages)
            {
                PdfPageBuilder pdfPage = builder.AddPage((PageSize)Enum.Parse(typeof(PageSize), page.PaperKind.ToString()));
                double y = pdfPage.PageSize.Top - 50;
                foreach (string line in (page.Text ?? "").Split('\n'))
                {
                    pdfPage.AddText(line.TrimEnd('\r'), 10, new PdfPoint(50, y), font);
                    y -= 14;
                }
            }
            return builder.Build();
        }
    }
}

// The other filters: the engine only creates them and sets their ExtraParameters.
namespace PerpetuumSoft.Reporting.Export.Csv
{
    public class CsvExportFilter : Export.ExportFilter { public CsvExportFilter(IContainer container) : base(container) { } }
}

namespace PerpetuumSoft.Reporting.Export.Excel
{
    public class ExcelExportFilter : Export.ExportFilter { public ExcelExportFilter(IContainer container) : base(container) { } }
}

namespace PerpetuumSoft.Reporting.Export.ExcelXml
{
    public class ExcelXmlExportFilter : Export.ExportFilter { public ExcelXmlExportFilter(IContainer container) : base(container) { } }
}

namespace PerpetuumSoft.Reporting.Export.Html
{
    public class HtmlExportFilter : Export.ExportFilter { public HtmlExportFilter(IContainer container) : base(container) { } }
}

namespace PerpetuumSoft.Reporting.Export.Rtf
{
    public class RtfExportFilter : Export.ExportFilter { public RtfExportFilter(IContainer container) : base(container) { } }
}

namespace PerpetuumSoft.Reporting.Export.Xps
{
    public class XpsExportFilter : Export.ExportFilter { public XpsExportFilter(IContainer container) : base(container) { } }
}

namespace PerpetuumSoft.Reporting.Export.Graph
{
    public class PngExportFilter : Export.ExportFilter { public PngExportFilter(IContainer container) : base(container) { } }

    public class BitmapExportFilter : Export.ExportFilter { public BitmapExportFilter(IContainer container) : base(container) { } }

    public class TiffExportFilter : Export.ExportFilter { public TiffExportFilter(IContainer container) : base(container) { } }

    public class JpgExportFilter : Export.ExportFilter { public JpgExportFilter(IContainer container) : base(container) { } }

    public class GifExportFilter : Export.ExportFilter { public GifExportFilter(IContainer container) : base(container) { } }

    public class EmfExportFilter : Export.ExportFilter { public EmfExportFilter(IContainer container) : base(container) { } }
}
