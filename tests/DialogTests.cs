/*
 * Drives the report dialog through its buttons, checkboxes and tabs, then checks what each job
 * leaves behind: printed or previewed text, the PDF in the outbox, the template file on disk and
 * the dialog's DialogResult. The base class has already opened and shown the dialog on the sample
 * report before each test. When is called before the click that opens a modal window, because the
 * click blocks inside that window until the queued answer presses its button. AssertRows checks
 * rows in order, so each row list also fixes the sequence of the output.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Common;
using MELDADEX.APP.Example;
using MELDADEX.APP.PR;
using MELDADEX.APP.Resources;
using PerpetuumSoft.Reporting.Components;
using Xunit;

namespace MELDADEX.APP.Tests
{
    /// <summary>The report dialog's jobs, from its buttons, as the example opens it.</summary>
    public class DialogTests : ReportJobs
    {
        /// <summary>
        /// The heading text differs from the sample's own and the paper is Letter, so the output
        /// and the file both show whether this template was used.
        /// </summary>
        private const string Customized = "<report><page paperKind=\"Letter\">Customized orders</page></report>";

        [Fact]
        public void Print_prints_the_report_through_the_print_dialog_on_the_default_paper()
        {
            File.WriteAllText(TemplateFile, Customized);
            // Queued before the click: printing opens its dialog modally inside Click, and the
            // timer presses OK there.
            When(form => Press(form, "OK"));
            string text = Printed(() => Click("cmdPrint"));
            AssertRows(text, "Customized orders", "Customer City Amount", "Adams Paris 80", "Baker London 120", "Clark London 300");
            // The file is written with Letter above, and after printing it holds A4.
            Assert.Contains("paperKind=\"A4\"", File.ReadAllText(TemplateFile));
            Assert.Equal(DialogResult.OK, Dialog.DialogResult);
        }

        [Fact]
        public void Preview_shows_the_rendered_pages_and_the_dialog_stays_open()
        {
            string shown = null;
            When(form =>
            {
                // The page text is read from the preview's document source before the form is
                // closed, and closing it lets the modal preview return.
                shown = ((ReportPrintDocument)((PrintPreviewDialog)form).Document).Source.RenderedDocument.Pages[0].Text;
                form.Close();
            });
            Click("cmdPreview");
            // The rendered page separates columns with two spaces, while PdfText joins words with
            // one space.
            AssertRows(shown, "Orders report", "Customer  City  Amount", "Adams  Paris  80", "Clark  London  300");
            // None shows that previewing left the dialog open, while print and e-mail set OK.
            Assert.Equal(DialogResult.None, Dialog.DialogResult);
        }

        [Fact]
        public void EMail_hands_the_report_as_a_pdf_to_the_mail_client_and_leaves_no_temp_file()
        {
            // No answer is queued, so the mail job is expected to finish without a window to
            // answer.
            Click("cmdEMail");
            string[] sent = Sent();
            Assert.Contains("Subject: Orders", sent[0]);
            Assert.Equal("Orders.pdf", sent[1]);
            AssertRows(sent[2], "Orders report", "Customer City Amount", "Adams Paris 80", "Clark London 300");
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "Orders.pdf")));
            Assert.Equal(DialogResult.OK, Dialog.DialogResult);
        }

        [Fact]
        public void Customized_template_is_created_or_deleted_on_confirming_and_cancelling_puts_the_checkbox_back()
        {
            // Ticking the box asks a question first; after Cancel the box reads unticked again and
            // no template file exists.
            CheckBox check = Find<CheckBox>("chkCustomTemplate");
            When(form => Press(form, "Cancel"));
            check.Checked = true;
            Assert.False(check.Checked);
            Assert.False(File.Exists(TemplateFile));

            When(form => Press(form, "OK"));
            check.Checked = true;
            Assert.True(check.Checked);
            Assert.True(Find<Control>("cmdDesign").Visible);
            // Overwriting the created file shows that the mail job reads the template from disk
            // when it runs.
            File.WriteAllText(TemplateFile, Customized);
            Click("cmdEMail");
            AssertRows(Sent()[2], "Customized orders", "Adams Paris 80");

            When(form => Press(form, "OK"));
            check.Checked = false;
            Assert.False(File.Exists(TemplateFile));
            Assert.False(Find<Control>("cmdDesign").Visible);

            // Opened again on a customized template: no question on loading, one on a click.
            File.WriteAllText(TemplateFile, Customized);
            // Counts the windows that the timer below cancels.
            int asked = 0;
            using (var cancel = new Timer { Interval = 100 })
            {
                // This timer does not stop after one window, unlike the one in When. It cancels
                // every visible window other than the dialog, so asked counts every question
                // raised by the reopening and by the unticking.
                cancel.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(f => f != Dialog && f.Visible).ToList().ForEach(f => { asked++; Press(f, "Cancel"); });
                cancel.Start();
                // Reopening with the file present ticks the box; asked must stay at one, so
                // loading raises no question.
                Dialog.Open(Report, new HeaderOptions());
                Assert.True(check.Checked);
                check.Checked = false;
            }
            Assert.Equal(1, asked);
            // The single question was cancelled, so the customized template survives the
            // unticking.
            Assert.True(File.Exists(TemplateFile));
        }

        [Fact]
        public void Design_saves_the_edit_to_the_template_file_or_text_or_url_and_returns_where_it_went()
        {
            When(form => Press(form, "OK"));
            Find<CheckBox>("chkCustomTemplate").Checked = true;
            // The designer opens modally from cmdDesign; Edit replaces its text and confirms it.
            When(form => Edit(form, "Edited file"));
            Click("cmdDesign");
            Assert.Contains("Edited file", File.ReadAllText(TemplateFile));
            Assert.Equal(DialogResult.None, Dialog.DialogResult);

            // Calls the manager's Design with two more sources. A text template returns the edited
            // text. A URL source returns its own Template unchanged, and the edit is written to
            // the file the URL names.
            ReportingManager manager = ReportingManager.Create(new ModuleContext(true));
            When(form => Edit(form, "Edited text"));
            Assert.Contains("Edited text", manager.Design(new BasicReportSource(new ReportDescriptor(Customized, "none.rst")), null, null));
            var url = new UrlSource(Path.Combine(Folder, "web.rst"), Customized);
            When(form => Edit(form, "Edited at the URL"));
            Assert.Equal(url.Template, manager.Design(url, null, null));
            Assert.Contains("Edited at the URL", File.ReadAllText(Path.Combine(Folder, "web.rst")));
        }

        [Fact]
        public void Filter_limits_the_rows()
        {
            // The filter control holds exactly one text box; "london" in lower case still keeps
            // both London rows.
            All(Find<Control>("AdvFilter")).OfType<TextBox>().Single().Text = "london";
            Click("cmdEMail");
            string pdf = Sent()[2];
            AssertRows(pdf, "Baker London 120", "Clark London 300");
            Assert.DoesNotContain("Adams", pdf);
        }

        [Fact]
        public void Sort_order_decides_the_order_of_the_rows()
        {
            // Index 1 gives rows by falling amount: 300, then 120, then 80.
            Find<UltraOptionSet>("optSorting").CheckedIndex = 1;
            Click("cmdEMail");
            AssertRows(Sent()[2], "Clark London 300", "Baker London 120", "Adams Paris 80");
        }

        [Fact]
        public void Options_panel_is_opened_on_the_report_applied_before_generating_and_keeps_escape()
        {
            Find<UltraTabControl>("ultraTC").Tabs[1].Selected = true;
            var escape = new KeyEventArgs(Keys.Escape);
            // OnKeyUp is protected, so it is invoked by reflection; Handled shows the dialog
            // consumed Escape while the options tab was selected.
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Dialog, new object[] { escape });
            Assert.True(escape.Handled);

            // The HeaderOptions passed to Open at setup appear as this panel with one checkbox,
            // ticked by default. Unticking it keeps the title and drops the column heading row.
            CheckBox printHeader = All(Find<HeaderOptions>("pnlReport")).OfType<CheckBox>().Single();
            Assert.True(printHeader.Checked);
            printHeader.Checked = false;
            Click("cmdEMail");
            string pdf = Sent()[2];
            AssertRows(pdf, "Orders report", "Adams Paris 80");
            Assert.DoesNotContain("Customer City Amount", pdf);
        }

        [Fact]
        public void No_data_shows_the_message_sends_nothing_and_the_dialog_stays_open()
        {
            // A filter that matches no row.
            All(Find<Control>("AdvFilter")).OfType<TextBox>().Single().Text = "nowhere";
            When(form => Press(form, "OK"));
            Click("cmdEMail");
            // When records the message box's text before pressing OK.
            Assert.Equal(new[] { AppResource.ERR_REPORT_DATA }, Messages);
            Assert.Null(Sent());
            Assert.Equal(DialogResult.None, Dialog.DialogResult);
        }

        private static void Edit(Form designer, string text)
        {
            // Wraps the text in a one-page A4 template and puts it into the designer's only text
            // box.
            All(designer).OfType<TextBox>().Single().Text = "<report><page paperKind=\"A4\">" + text + "</page></report>";
            Press(designer, "OK");
        }
    }
}
