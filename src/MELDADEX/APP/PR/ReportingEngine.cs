/*
 * Runs one report at a time through a PerpetuumSoft ReportManager to print, preview, design or
 * export it as PDF. Each public operation first registers the caller's data with ApplyParams.
 * GetSlot then points the file, stream or URL slot at the source's template, and loads the
 * template for the file and stream slots. Print and Preview share the PrinterSettings held by
 * Dialog. On failure the data sources are cleared and the exception is passed on; on success they
 * remain until the next call replaces them.
 */
using global::PerpetuumSoft.Reporting.Components;
using global::PerpetuumSoft.Reporting.DOM;

namespace MELDADEX.APP.PR
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using global::PerpetuumSoft.Reporting.Export;
    using global::PerpetuumSoft.Reporting.Export.Csv;
    using global::PerpetuumSoft.Reporting.Export.Excel;
    using global::PerpetuumSoft.Reporting.Export.ExcelXml;
    using global::PerpetuumSoft.Reporting.Export.Graph;
    using global::PerpetuumSoft.Reporting.Export.Html;
    using global::PerpetuumSoft.Reporting.Export.Pdf;
    using global::PerpetuumSoft.Reporting.Export.Rtf;
    using global::PerpetuumSoft.Reporting.Export.Xps;
    using MELDADEX.APP.Common;

    /// <summary>
    /// Preview, Printer and Email take the values 0, 1 and 2; Designer is set to 5, so 3 and 4 have
    /// no name.
    /// </summary>
    public enum ReportingEngineOutput
    {
        Preview,
        Printer,
        Email,
        Designer = 5
    }

    public class ReportingEngine : Component
    {
        internal const string ReportFileExtension = ".rst";

        // Fields
        private IContainer components;
        /// <summary>
        /// Every export filter is built in InitializeComponent with components as its container, so
        /// Dispose releases them together with the manager and the slots.
        /// </summary>
        private PngExportFilter pngFilter;
        private BitmapExportFilter bmpFilter;
        private TiffExportFilter tiffFilter;
        private JpgExportFilter jpgFilter;
        private GifExportFilter gifFilter;
        private CsvExportFilter csvFilter;
        private ExcelExportFilter xlsFilter;
        private ExcelXmlExportFilter xxlFilter;
        private HtmlExportFilter htmlFilter;
        private PdfExportFilter pdfFilter;
        private RtfExportFilter rtfFilter;
        private XpsExportFilter xpsFilter;
        private EmfExportFilter wmfFilter;
        private PrintDialog dialog;
        private ReportManager manager;
        private FileReportSlot fileSlot;
        private InlineReportSlot inlineSlot;
        private UrlReportSlot urlSlot;

        // Methods
        public ReportingEngine()
        {
            this.InitializeComponent();
            this.InitDialog();
        }

        public ReportingEngine(IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
            this.InitDialog();
        }

        private void InitDialog()
        {
            // The dialog gets its own PrintDocument, and AllowSomePages lets the user enter a page
            // range. Print and Preview copy Dialog.PrinterSettings, so that range and the chosen
            // printer reach the output.
            this.Dialog.Document = new System.Drawing.Printing.PrintDocument();
            this.Dialog.AllowSomePages = true;
        }

        public void Print(IReportSource source, object data, object param)
        {
            try
            {
                this.ApplyParams(data, param);
                ReportSlot slot = this.GetSlot(source);
                // Rendering happens before the print document is created, so a rendering failure
                // reaches the catch block before any printing has started.
                slot.RenderDocument();
                using (ReportPrintDocument document = new ReportPrintDocument())
                {
                    document.Source = slot;
                    document.PrinterSettings = this.Dialog.PrinterSettings;
                    document.Print();
                }
            }
            catch (Exception exception)
            {
                // Clearing the data sources on failure stops objects from a failed run lingering
                // in the shared manager; the exception is then thrown again to the caller.
                this.ClearParams();
                throw exception;
            }
        }

        public void Preview(IReportSource source, object data, object param)
        {
            try
            {
                this.ApplyParams(data, param);
                ReportSlot slot = this.GetSlot(source);
                slot.RenderDocument();
                using (ReportPrintDocument document = new ReportPrintDocument())
                using (PrintPreviewDialog preview = new PrintPreviewDialog())
                {
                    document.Source = slot;
                    document.PrinterSettings = this.Dialog.PrinterSettings;
                    preview.Document = document;
                    preview.ShowDialog();
                }
            }
            catch (Exception exception)
            {
                this.ClearParams();
                throw exception;
            }
        }

        public string Design(IReportSource source, object data, object param)
        {
            try
            {
                this.ApplyParams(data, param);
                // After DesignTemplate returns, the slot's location property is returned: the file
                // path, the stream text or the URL, chosen by reading source.Source a second time.
                this.GetSlot(source).DesignTemplate();
                switch (source.Source)
                {
                    case ReportSourceEnum.File:
                        return this.fileSlot.FilePath;

                    case ReportSourceEnum.Stream:
                        return this.inlineSlot.DocumentStream;

                    case ReportSourceEnum.Internet:
                        return this.urlSlot.Url;
                }
            }
            catch (Exception exception)
            {
                this.ClearParams();
                throw exception;
            }
            return null;
        }

        public void ExportPdf(IReportSource source, object data, object param, string file)
        {
            try
            {
                this.ApplyParams(data, param);
                this.pdfFilter.Export(this.GetSlot(source).RenderDocument(), file, false);
            }
            catch (Exception exception)
            {
                this.ClearParams();
                throw exception;
            }
        }

        public void ExportPdf(IReportSource source, object data, object param, MemoryStream ms)
        {
            try
            {
                this.ApplyParams(data, param);
                this.pdfFilter.Export(this.GetSlot(source).RenderDocument(), ms);
                ms.Flush();
                // Rewinding to the start lets the caller read the whole PDF, because SmtpMail.Send
                // attaches the stream from its current position.
                ms.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception exception)
            {
                this.ClearParams();
                throw exception;
            }
        }

        private void ApplyParams(object data, object param)
        {
            // Clearing first drops a Header left from an earlier call when param is null this
            // time; DataSet is added even when data is null.
            this.manager.DataSources.Clear();
            this.manager.DataSources.Add("DataSet", data);
            if (param != null)
            {
                this.manager.DataSources.Add("Header", param);
            }
        }

        private ReportSlot GetSlot(IReportSource source)
        {
            switch (source.Source)
            {
                case ReportSourceEnum.File:
                    // File and stream templates are loaded, their first page gets the default
                    // printer's paper kind, and they are saved back, so a file template is
                    // rewritten on every run; Pages[0] needs at least one page.
                    this.fileSlot.FilePath = source.Template;
                    this.fileSlot.Document = this.fileSlot.LoadReport();
                    if (this.fileSlot.Document != null)
                    {
                        this.fileSlot.Document.Pages[0].PaperKind = GetSystemPaperKind();
                        this.fileSlot.SaveReport(this.fileSlot.Document);
                    }
                    return this.fileSlot;

                case ReportSourceEnum.Stream:
                    this.inlineSlot.DocumentStream = source.Template;
                    this.inlineSlot.Document = this.inlineSlot.LoadReport();
                    if (this.inlineSlot.Document != null)
                    {
                        this.inlineSlot.Document.Pages[0].PaperKind = GetSystemPaperKind();
                        this.inlineSlot.SaveReport(this.inlineSlot.Document);
                    }
                    return this.inlineSlot;

                case ReportSourceEnum.Internet:
                    // URL templates are only pointed at, and no paper adjustment is made for them.
                    this.urlSlot.Url = source.Template;
                    return this.urlSlot;
            }
            // Any other ReportSourceEnum value is rejected here, before any slot is changed.
            throw new NotSupportedException();
        }

        private void ClearParams()
        {
            this.manager.DataSources.Clear();
        }

        private PaperKind GetSystemPaperKind()
        {
            try
            {
                System.Drawing.Printing.PrinterSettings settings = new System.Drawing.Printing.PrinterSettings();
                var paperSize = new System.Drawing.Printing.PaperSize();
                foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    settings.PrinterName = printer;
                    if (settings.IsDefaultPrinter)
                    {
                        paperSize = settings.DefaultPageSettings.PaperSize;

                        break;
                    }
                }

                // Enum.Parse needs the paper's name to equal a PaperKind member name exactly, case
                // included. A paper named Letter gives Letter, while a name with spaces or
                // dimensions throws, and the catch below returns A4.
                return (PaperKind)(Enum.Parse(typeof(PaperKind), paperSize.PaperName));

            }
            catch
            {
                return PaperKind.A4;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each export filter gets its own ExtraParameters, the manager starts with an empty data
        /// source collection and registers the file, inline and URL slots, and every slot starts
        /// with an empty location and report name.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters1 = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters2 = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters3 = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters4 = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters5 = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters6 = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters7 = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters8 = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters9 = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters10 = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters11 = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            global::PerpetuumSoft.Reporting.Export.ExtraParameters perpetuumSoftReportingExportExtraParameters12 = new global::PerpetuumSoft.Reporting.Export.ExtraParameters();
            this.pngFilter = new global::PerpetuumSoft.Reporting.Export.Graph.PngExportFilter(this.components);
            this.bmpFilter = new global::PerpetuumSoft.Reporting.Export.Graph.BitmapExportFilter(this.components);
            this.tiffFilter = new global::PerpetuumSoft.Reporting.Export.Graph.TiffExportFilter(this.components);
            this.jpgFilter = new global::PerpetuumSoft.Reporting.Export.Graph.JpgExportFilter(this.components);
            this.gifFilter = new global::PerpetuumSoft.Reporting.Export.Graph.GifExportFilter(this.components);
            this.csvFilter = new global::PerpetuumSoft.Reporting.Export.Csv.CsvExportFilter(this.components);
            this.xlsFilter = new global::PerpetuumSoft.Reporting.Export.Excel.ExcelExportFilter(this.components);
            this.xxlFilter = new global::PerpetuumSoft.Reporting.Export.ExcelXml.ExcelXmlExportFilter(this.components);
            this.htmlFilter = new global::PerpetuumSoft.Reporting.Export.Html.HtmlExportFilter(this.components);
            this.pdfFilter = new global::PerpetuumSoft.Reporting.Export.Pdf.PdfExportFilter(this.components);
            this.rtfFilter = new global::PerpetuumSoft.Reporting.Export.Rtf.RtfExportFilter(this.components);
            this.xpsFilter = new global::PerpetuumSoft.Reporting.Export.Xps.XpsExportFilter(this.components);
            this.wmfFilter = new global::PerpetuumSoft.Reporting.Export.Graph.EmfExportFilter(this.components);
            this.dialog = new System.Windows.Forms.PrintDialog();
            this.manager = new global::PerpetuumSoft.Reporting.Components.ReportManager(this.components);
            this.fileSlot = new global::PerpetuumSoft.Reporting.Components.FileReportSlot(this.components);
            this.inlineSlot = new global::PerpetuumSoft.Reporting.Components.InlineReportSlot(this.components);
            this.urlSlot = new global::PerpetuumSoft.Reporting.Components.UrlReportSlot(this.components);
            // 
            // pngFilter
            // 
            this.pngFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters;
            // 
            // bmpFilter
            // 
            this.bmpFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters5;
            // 
            // tiffFilter
            // 
            this.tiffFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters6;
            // 
            // jpgFilter
            // 
            this.jpgFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters7;
            // 
            // gifFilter
            // 
            this.gifFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters8;
            // 
            // pdfFilter
            // 
            this.pdfFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters9;
            // 
            // csvFilter
            // 
            this.csvFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters1;
            // 
            // xlsFilter
            // 
            this.xlsFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters2;
            // 
            // xxlFilter
            // 
            this.xxlFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters3;
            // 
            // htmlFilter
            // 
            this.htmlFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters4;
            // 
            // rtfFilter
            // 
            this.rtfFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters10;
            // 
            // xpsFilter
            // 
            this.xpsFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters11;
            // 
            // wmfFilter
            // 
            this.wmfFilter.ExtraParameters = perpetuumSoftReportingExportExtraParameters12;
            // 
            // Dialog
            // 
            this.Dialog.UseEXDialog = true;
            // 
            // manager
            // 
            this.manager.DataSources = new global::PerpetuumSoft.Reporting.Components.ObjectPointerCollection(new string[0], new object[0]);
            this.manager.Reports.AddRange(new global::PerpetuumSoft.Reporting.Components.ReportSlot[] {
            this.fileSlot,
            this.inlineSlot,
            this.urlSlot});
            this.manager.StringRegKey = "{B3AAC4AADHAAC6AAC7AADCAACXAAB3AADBAAC7AADGAABJAAB3AADAAAC7AAC9AAC6AACZAADCAAC7AAAKAACMAABMAABMAABMAABSAABVAABOAA}";
            // 
            // fileSlot
            // 
            this.fileSlot.FilePath = "";
            this.fileSlot.ReportName = "";
            // 
            // inlineSlot
            // 
            this.inlineSlot.DocumentStream = "";
            this.inlineSlot.ReportName = "";
            // 
            // urlSlot
            // 
            this.urlSlot.ReportName = "";
            this.urlSlot.Url = "";
        }

        // Properties
        internal ReportManager Manager
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.manager;
            }
        }

        internal PrintDialog Dialog
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.dialog;
            }
        }
    }
}
