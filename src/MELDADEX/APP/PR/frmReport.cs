/*
 * Dialog that runs a report object through filter, option, sorting and template tabs. It then
 * prints, previews, mails or designs the result. The constructor builds the controls and a
 * ReportingManager. Open must follow before any button is used, since it sets the report and its
 * template source. Every action button first calls ProcessReport, which copies the filters, option
 * panel and sort order into the report and generates it. The button then hands the template
 * source, dataset and header to the manager. Print and E-Mail close the dialog with OK; Preview
 * and Design keep it open. The template checkbox creates or deletes a customized template file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DataView = System.Data.DataView;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.APP.BO;

namespace MELDADEX.APP.PR
{
  public partial class frmReport : Form
  {
    /// <summary>
    /// Order matters: Init must build the controls before cmdDesign, advFilter and the tabs are
    /// touched. Translate relies on the four tabs Init adds. A null context throws
    /// ArgumentNullException.
    /// </summary>
    public frmReport (IModuleContext context)
    {
      if (context == null)
      {
        throw new ArgumentNullException("context");
      }
      moduleContext = context;

      // One manager per form, shared by all four action buttons.
      manager = ReportingManager.Create(context.Context);
      Init();
      // cmdDesign gets an image and no text, so it shows as an icon button.
      cmdDesign.Appearance.Image = ImgAppMenu.Configure;

      advFilter.Init(context);
      this.KeyUp += new KeyEventHandler(frmReport_KeyUp);

      // Translate runs last so the resource texts replace the English defaults assigned in Init.
      Translate();
    }

    /// <summary>
    /// Tabs are addressed by index, so 0 Filters, 1 Options, 2 Sorting, 3 Report must match the
    /// AddRange order in Init.
    /// </summary>
    private void Translate()
    {
      ultraTC.Tabs[0].Text = AppResource.LBL_FILTERS;
      ultraTC.Tabs[1].Text = AppResource.GRPBOX_OPTIONS;
      ultraTC.Tabs[2].Text = AppResource.LBL_SORTING;
      ultraTC.Tabs[3].Text = AppResource.RECEIPTFORMAT_LBL_REPORT;
      cmdPrint.Text = AppResource.ATN_Print;
      cmdEMail.Text = AppResource.COL_EMAIL;
      cmdPreview.Text = AppResource.LBL_PREVIEW;
      cmdCancel.Text = AppResource.CMD_CANCEL;
      lblSorting.Text = AppResource.LBL_SORTING;
      lblFileName.Text = AppResource.LBL_FILE_NAME;

      chkCustomTemplate.Text = AppResource.CHK_CUSTOMIZED_TEMPLATE;
    }
    
    /// <summary>
    /// Sets report and source, which ProcessReport and the click handlers use without null checks,
    /// so it must run before the dialog is used. It can be called again on the same form. Each tab
    /// is shown only when the report supplies something for it.
    /// </summary>
    public void Open (roBase ro, ctlReportOptions options)
    {
      if (ro == null)
      {
        throw new ArgumentNullException("report");
      }
      report = ro;

      // set filterview
      if (ro.TableView != null)
      {
        // The filter editor gets the report's table and its filter column; without a TableView the
        // Filters tab is hidden instead.
        advFilter.Open(ro.TableView.Table, ro.TableView.FilterColumn);
      }
      ultraTC.Tabs[0].Visible = ro.TableView != null;

      // set report options
      if (pnlReport != null)
      {
        // Removing the earlier panel keeps a reused dialog from stacking option panels from
        // previous Open calls on the Options page.
        ultraTabPageOptions.Controls.Remove(pnlReport);
      }
      pnlReport = options;

      if (pnlReport != null)
      {
        ultraTabPageOptions.Controls.Add(pnlReport);
        pnlReport.Location = new Point(0, 0);
        pnlReport.Name = "pnlReport";
        pnlReport.TabIndex = 0;
        // The panel gets the module context before the report, the same Init-then-Open order the
        // form uses for advFilter.
        pnlReport.Init(moduleContext);
        pnlReport.Open(ro);
      }

      ultraTC.Tabs[1].Visible = pnlReport != null;

      // set sort order
      optSorting.Items.Clear();
      // The clear above also drops the placeholder items from Init. Items are added in list order,
      // so an option's index is the sort order number ProcessReport writes back, and index 0 is
      // preselected. A null or empty list leaves no items and hides the Sorting tab.
      string[] sort = ro.SortOrderList;
      if (sort != null)
      {
        foreach (string s in sort)
        {
          optSorting.Items.Add(s);
        }
        optSorting.CheckedIndex = 0;
      }

      ultraTC.Tabs[2].Visible = optSorting.Items.Count > 0;

      // get report path
      source = new BasicReportSource(ro.GetReport());
      // Shows the template file name resolved by the report source built from GetReport.
      txtFileName.Text = source.FileName;

      // The access probe gates the template features. Design shows only with access and when the
      // template is customized or no default exists. The checkbox is enabled only with access and
      // an existing default. Example: with access, Customized false and HasDefault true, Design is
      // hidden and the checkbox enabled. With HasDefault false, Design is visible and the checkbox
      // disabled.
      bool visible = moduleContext.Context.Access.Probe(99, "50");
      cmdDesign.Visible = visible && (source.Customized || !source.HasDefault);
      chkCustomTemplate.Enabled = (visible && source.HasDefault);
      // Checked is set while the handler is detached, so loading the current state does not
      // prompt the user, and an earlier Open's handler is not attached twice.
      chkCustomTemplate.CheckedChanged -= new EventHandler(chkCustomTemplate_CheckedChanged);
      chkCustomTemplate.Checked = source.Customized;
      chkCustomTemplate.CheckedChanged += new EventHandler(chkCustomTemplate_CheckedChanged);

      // The caption becomes the report title, replacing the "Report" text set in Init.
      this.Text = ro.Title;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Implementation

    #region Events

    /// <summary>
    /// Whenever the form activates with the Filters tab selected, focus returns to the filter's
    /// field editor.
    /// </summary>
    void frmReport_Activated(object sender, EventArgs e)
    {
      if (!this.ultraTC.Tabs[0].Selected)
        return;
      advFilter.ActivateFieldEditor();
    }

    /// <summary>
    /// Handle ESCAPE key to avoid closing Report, in case report option is an ctlCrystalReportOption or 
    /// ContainerControl.
    /// </summary>
    private void frmReport_KeyUp(object sender, KeyEventArgs e)
    {
      if (pnlReport == null)
        return;

      // The options panel lives on the Options tab, so Escape is passed to it only while that tab
      // is selected.
      if (!this.ultraTC.Tabs[1].Selected)
        return;
      
      FormHelper.HandleEscapeKey(pnlReport, e);
    }

    /// <summary>
    /// The checkbox acts as a trigger rather than stored state. A click asks to delete the
    /// customized template if one exists, or to create one otherwise. The finally block then resets
    /// Design visibility and Checked from source.Customized. Example: Customized is true and the
    /// user unchecks but answers Cancel; nothing is deleted and Checked returns to true.
    /// </summary>
    void chkCustomTemplate_CheckedChanged(object sender, EventArgs e)
    {
      // processing blocks the re-entry caused by setting Checked in the finally block; source is
      // null until Open runs.
      if (processing || source == null)
        return;

      try
      {
        processing = true;
        if (source.Customized)
        {
          // Button2 makes Cancel the default answer, so pressing Enter leaves the template file
          // unchanged.
          if (MessageBox.Show(AppResource.MSG_REPORT_DELETE, ApplicationData.Name, MessageBoxButtons.OKCancel,
                              MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
          {
            source.DeleteFile();
          }
        }
        else
        {
          if (MessageBox.Show(AppResource.MSG_REPORT_CREATE, ApplicationData.Name, MessageBoxButtons.OKCancel,
                              MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
          {
            source.CreateFile();
          }
        }
      }
      catch (Exception exp)
      {
        Dialog.HandleError(exp);
      }
      finally
      {
        // Runs after OK, Cancel or an error alike, so the controls show the file state after the
        // attempt.
        cmdDesign.Visible = source.Customized;
        chkCustomTemplate.Checked = source.Customized;
        processing = false;
      }
    }
    
    /// <summary>
    /// Generates the report, then passes source, data, header and title to the manager. It also
    /// passes the template name without extension, so a file List.xml gives List. Success closes
    /// the dialog with OK. Any error is shown and the dialog stays open.
    /// </summary>
    void cmdEmail_Click(object sender, EventArgs e)
    {
      try
      {
        ProcessReport();
        manager.SendMail(source, report.Dataset, report.Header, null, report.Title, "", Path.GetFileNameWithoutExtension(source.FileName));
        DialogResult = DialogResult.OK;
      }
      catch (Exception exp)
      {
        Dialog.HandleError(exp);
      }
    }

    /// <summary>
    /// Same flow as E-Mail: generate, print, then close with OK. A failure in either step leaves
    /// the dialog open after the error is shown.
    /// </summary>
    void cmdPrint_Click(object sender, EventArgs e)
    {
      try
      {
        ProcessReport();
        manager.Print(source, report.Dataset, report.Header);
        DialogResult = DialogResult.OK;
      }
      catch (Exception exp)
      {
        Dialog.HandleError(exp);
      }
    }

    /// <summary>
    /// Errors from generating or previewing are shown and swallowed.
    /// </summary>
    private void cmdPreview_Click(object sender, EventArgs e)
    {
      try
      {
        // Like Design, Preview leaves the dialog open.
        ProcessReport();
        manager.Preview(source, report.Dataset, report.Header);
      }
      catch (Exception exp)
      {
        Dialog.HandleError(exp);
      }
    }

    /// <summary>
    /// Generates first so the designer receives the freshly generated dataset; the dialog stays
    /// open afterwards.
    /// </summary>
    private void cmdDesign_Click(object sender, EventArgs e)
    {
      try
      {
        ProcessReport();
        manager.Design(source, report.Dataset, report.Header);
      }
      catch (Exception exp)
      {
        Dialog.HandleError(exp);
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Pushes the dialog state into the report in a fixed order, filters, options, sort order, so
    /// Generate sees all of it. A false from Generate becomes a MessageException. That exception
    /// skips the manager call and is shown by the calling click handler through Dialog.HandleError.
    /// </summary>
    private void ProcessReport()
    {
      // apply filters
      if (report.TableView != null)
      {
        report.TableView.CopyFilters(advFilter.GetFilters());
      }

      // apply options
      if (pnlReport != null)
      {
        pnlReport.Apply();
      }

      // set sort order
      if (optSorting.Items.Count > 0)
      {
        // The checked option's index is the sort order. With list [Name, Date] and Date checked,
        // SortOrder becomes 1.
        report.SortOrder = optSorting.CheckedIndex;
      }

      // generate report
      using( new WaitCursor())
      {
        // The using block disposes the WaitCursor when Generate returns or throws, including the
        // false case turned into an exception here.
        if (! report.Generate())
        {
          throw new MessageException(AppResource.ERR_REPORT_DATA);
        }
      }
    }
    #endregion

    #endregion

    #region Private fields

    /// <summary>
    /// Set once in the constructor and used by Open, the options panel and all manager calls.
    /// </summary>
    private readonly IModuleContext moduleContext;
    private readonly ReportingManager manager;

    /// <summary>
    /// Replaced on each Open; pnlReport stays null when a report comes without an options panel.
    /// </summary>
    private roBase report;
    private ctlReportOptions pnlReport;

    /// <summary>
    /// Re-entry guard for chkCustomTemplate_CheckedChanged, set only while that handler runs.
    /// </summary>
    bool processing;
    /// <summary>
    /// Template source of the current report, built in Open; null before the first Open.
    /// </summary>
    BasicReportSource source;

    #endregion

    #region Windows designer generated code
    private System.ComponentModel.IContainer components;

    UltraTabControl ultraTC;
    UltraTabSharedControlsPage ultraTabSharedControls;

    UltraTabPageControl ultraTabPageFilter;
    Infragistics.Win.Misc.UltraButton cmdDesign;
    Infragistics.Win.Misc.UltraButton cmdEMail;
    Infragistics.Win.Misc.UltraButton cmdPrint;
    Infragistics.Win.Misc.UltraButton cmdPreview;
    Infragistics.Win.Misc.UltraButton cmdCancel;

    UltraTabPageControl ultraTabPageOptions;
    UltraTabPageControl ultraTabPageSorting;
    Label lblSorting;
    UltraOptionSet optSorting;
    UltraTabPageControl ultraTabPageReport;
    RrAdvFilter advFilter;
    CheckBox chkCustomTemplate;
    Label txtFileName;
    Label lblFileName;

    /// <summary>
    /// Builds the controls designer-style. It creates the four tabs, the buttons below them and
    /// handlers for Design, E-Mail, Print, Preview and Activated. The Options page starts empty
    /// because Open adds the panel. The three optSorting items are placeholders that Open clears.
    /// </summary>
    private void Init()
    {
      Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();

      this.ultraTabPageFilter = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.advFilter = new MELDADEX.APP.Forms.RrAdvFilter();
      this.ultraTabPageOptions = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.ultraTabPageSorting = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.optSorting = new UltraOptionSet();
      this.lblSorting = new Label();
      this.ultraTabPageReport = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.txtFileName = new Label();
      this.lblFileName = new Label();
      this.chkCustomTemplate = new CheckBox();
      this.ultraTC = new UltraTabControl();
      this.ultraTabSharedControls = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
      this.cmdDesign = new Infragistics.Win.Misc.UltraButton();
      this.cmdEMail = new Infragistics.Win.Misc.UltraButton();
      this.cmdPrint = new Infragistics.Win.Misc.UltraButton();
      this.cmdPreview = new Infragistics.Win.Misc.UltraButton();
      this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
      this.ultraTabPageFilter.SuspendLayout();
      this.ultraTabPageSorting.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) (this.optSorting)).BeginInit();
      this.ultraTabPageReport.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) (this.ultraTC)).BeginInit();
      this.ultraTC.SuspendLayout();
      this.SuspendLayout();
      // 
      // ultraTabPageFilter
      // 
      this.ultraTabPageFilter.Controls.Add(this.advFilter);
      this.ultraTabPageFilter.Location = new System.Drawing.Point(1,22);
      this.ultraTabPageFilter.Name = "ultraTabPageFilter";
      this.ultraTabPageFilter.Size = new System.Drawing.Size(378,294);
      // 
      // advFilter
      // 
      this.advFilter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.advFilter.Location = new System.Drawing.Point(4,4);
      this.advFilter.Name = "AdvFilter";
      this.advFilter.Size = new System.Drawing.Size(372,288);
      this.advFilter.TabIndex = 0;
      // 
      // ultraTabPageOptions
      // 
      this.ultraTabPageOptions.Location = new System.Drawing.Point(-10000,-10000);
      this.ultraTabPageOptions.Name = "ultraTabPageOptions";
      this.ultraTabPageOptions.Size = new System.Drawing.Size(378,294);
      // 
      // ultraTabPageSorting
      // 
      this.ultraTabPageSorting.Controls.Add(this.optSorting);
      this.ultraTabPageSorting.Controls.Add(this.lblSorting);
      this.ultraTabPageSorting.Location = new System.Drawing.Point(-10000,-10000);
      this.ultraTabPageSorting.Name = "ultraTabPageSorting";
      this.ultraTabPageSorting.Size = new System.Drawing.Size(378,294);
      // 
      // optSorting
      // 
      this.optSorting.BorderStyle = UIElementBorderStyle.None;
      valueListItem1.DataValue = "Default Item";
      valueListItem1.DisplayText = "Default Item";
      valueListItem2.DataValue = "ValueListItem1";
      valueListItem3.DataValue = "ValueListItem2";
      this.optSorting.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
      this.optSorting.ItemSpacingVertical = 7;
      this.optSorting.Location = new System.Drawing.Point(112,7);
      this.optSorting.Name = "optSorting";
      this.optSorting.Size = new System.Drawing.Size(263,283);
      this.optSorting.TabIndex = 1;
      this.optSorting.TextIndentation = 3;
      // 
      // lblSorting
      // 
      this.lblSorting.AutoSize = true;
      this.lblSorting.BackColor = System.Drawing.Color.Transparent;
      this.lblSorting.Location = new System.Drawing.Point(5,10);
      this.lblSorting.MaximumSize = new System.Drawing.Size(100,0);
      this.lblSorting.MinimumSize = new System.Drawing.Size(100,0);
      this.lblSorting.Name = "lblSorting";
      this.lblSorting.Size = new System.Drawing.Size(100,13);
      this.lblSorting.TabIndex = 0;
      this.lblSorting.Text = "Sort By";
      // 
      // ultraTabPageReport
      // 
      this.ultraTabPageReport.Controls.Add(this.txtFileName);
      this.ultraTabPageReport.Controls.Add(this.lblFileName);
      this.ultraTabPageReport.Controls.Add(this.chkCustomTemplate);
      this.ultraTabPageReport.Location = new System.Drawing.Point(-10000,-10000);
      this.ultraTabPageReport.Name = "ultraTabPageReport";
      this.ultraTabPageReport.Size = new System.Drawing.Size(378,294);
      // 
      // txtFileName
      // 
      this.txtFileName.AutoSize = true;
      this.txtFileName.Location = new System.Drawing.Point(112,10);
      this.txtFileName.Name = "txtFileName";
      this.txtFileName.Size = new System.Drawing.Size(0,13);
      this.txtFileName.TabIndex = 1;
      // 
      // lblFileName
      // 
      this.lblFileName.AutoSize = true;
      this.lblFileName.BackColor = System.Drawing.Color.Transparent;
      this.lblFileName.Location = new System.Drawing.Point(5,10);
      this.lblFileName.MaximumSize = new System.Drawing.Size(100,0);
      this.lblFileName.MinimumSize = new System.Drawing.Size(100,0);
      this.lblFileName.Name = "lblFileName";
      this.lblFileName.Size = new System.Drawing.Size(100,13);
      this.lblFileName.TabIndex = 0;
      this.lblFileName.Text = "File Name:";
      // 
      // chkCustomTemplate
      // 
      this.chkCustomTemplate.AutoSize = true;
      this.chkCustomTemplate.BackColor = System.Drawing.Color.Transparent;
      this.chkCustomTemplate.Location = new System.Drawing.Point(8,31);
      this.chkCustomTemplate.Margin = new System.Windows.Forms.Padding(3,8,3,3);
      this.chkCustomTemplate.Name = "chkCustomTemplate";
      this.chkCustomTemplate.Size = new System.Drawing.Size(127,17);
      this.chkCustomTemplate.TabIndex = 3;
      this.chkCustomTemplate.Text = "Customized Template";
      this.chkCustomTemplate.UseVisualStyleBackColor = false;
     // 
      // ultraTC
      // 
      this.ultraTC.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.ultraTC.Controls.Add(this.ultraTabSharedControls);
      this.ultraTC.Controls.Add(this.ultraTabPageFilter);
      this.ultraTC.Controls.Add(this.ultraTabPageOptions);
      this.ultraTC.Controls.Add(this.ultraTabPageReport);
      this.ultraTC.Controls.Add(this.ultraTabPageSorting);
      this.ultraTC.Location = new System.Drawing.Point(4,4);
      this.ultraTC.Name = "ultraTC";
      this.ultraTC.SharedControlsPage = this.ultraTabSharedControls;
      this.ultraTC.Size = new System.Drawing.Size(380,317);
      this.ultraTC.Style = UltraTabControlStyle.ExcelXP;
      this.ultraTC.TabIndex = 1;
      ultraTab1.TabPage = this.ultraTabPageFilter;
      ultraTab1.Text = "Filters";
      ultraTab2.TabPage = this.ultraTabPageOptions;
      ultraTab2.Text = "Options";
      ultraTab3.TabPage = this.ultraTabPageSorting;
      ultraTab3.Text = "Sorting";
      ultraTab4.TabPage = this.ultraTabPageReport;
      ultraTab4.Text = "Report";
      // This AddRange order fixes the tab indices used by Translate, Open, frmReport_Activated and
      // frmReport_KeyUp.
      this.ultraTC.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
      // 
      // ultraTabSharedControls
      // 
      this.ultraTabSharedControls.Location = new System.Drawing.Point(-10000,-10000);
      this.ultraTabSharedControls.Name = "ultraTabSharedControls";
      this.ultraTabSharedControls.Size = new System.Drawing.Size(378,294);
      // 
      // cmdDesign
      // 
      this.cmdDesign.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.cmdDesign.Location = new System.Drawing.Point(5,327);
      this.cmdDesign.Name = "cmdDesign";
      this.cmdDesign.Size = new System.Drawing.Size(24,23);
      this.cmdDesign.TabIndex = 5;
      // Stays hidden until Open decides from access rights and template state.
      this.cmdDesign.Visible = false;
      this.cmdDesign.Click += new System.EventHandler(this.cmdDesign_Click);
      // 
      // cmdEMail
      // 
      this.cmdEMail.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.cmdEMail.Location = new System.Drawing.Point(66,327);
      this.cmdEMail.Name = "cmdEMail";
      this.cmdEMail.Size = new System.Drawing.Size(75,23);
      this.cmdEMail.TabIndex = 4;
      this.cmdEMail.Text = "E-Mail";
      this.cmdEMail.Click += new System.EventHandler(this.cmdEmail_Click);
      // 
      // cmdPrint
      // 
      this.cmdPrint.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.cmdPrint.AcceptsFocus = false;
      this.cmdPrint.Location = new System.Drawing.Point(147,327);
      this.cmdPrint.Name = "cmdPrint";
      this.cmdPrint.Size = new System.Drawing.Size(75,23);
      this.cmdPrint.TabIndex = 3;
      this.cmdPrint.Text = "Print";
      this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
      // 
      // cmdPreview
      // 
      this.cmdPreview.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.cmdPreview.Location = new System.Drawing.Point(228,327);
      this.cmdPreview.Name = "cmdPreview";
      this.cmdPreview.Size = new System.Drawing.Size(75,23);
      this.cmdPreview.TabIndex = 2;
      this.cmdPreview.Text = "Preview";
      this.cmdPreview.Click += new System.EventHandler(this.cmdPreview_Click);
      // 
      // cmdCancel
      // 
      this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      // Cancel has no click handler; it only carries DialogResult.Cancel.
      this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cmdCancel.Location = new System.Drawing.Point(309,327);
      this.cmdCancel.Name = "cmdCancel";
      this.cmdCancel.Size = new System.Drawing.Size(75,23);
      this.cmdCancel.TabIndex = 0;
      this.cmdCancel.Text = "Cancel";
      // 
      // frmReport
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F,13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(388,355);
      this.Controls.Add(this.cmdCancel);
      this.Controls.Add(this.cmdDesign);
      this.Controls.Add(this.cmdEMail);
      this.Controls.Add(this.cmdPrint);
      this.Controls.Add(this.cmdPreview);
      this.Controls.Add(this.ultraTC);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmReport";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Report";
      this.Activated += new System.EventHandler(this.frmReport_Activated);
      // Layout resumes only after all controls and tabs are added, so pages lay out once with
      // their final contents.
      this.ultraTabPageFilter.ResumeLayout(false);
      this.ultraTabPageSorting.ResumeLayout(false);
      this.ultraTabPageSorting.PerformLayout();
      ((System.ComponentModel.ISupportInitialize) (this.optSorting)).EndInit();
      this.ultraTabPageReport.ResumeLayout(false);
      this.ultraTabPageReport.PerformLayout();
      ((System.ComponentModel.ISupportInitialize) (this.ultraTC)).EndInit();
      this.ultraTC.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
