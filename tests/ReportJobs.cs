/*
 * Gives each test a fresh temp folder holding the sample report, an outbox named through
 * MAPI_OUTBOX and a shown report dialog; Dispose closes the dialog and deletes the folder. Helpers
 * find dialog controls by name, raise clicks by reflection and queue one-shot answers for the next
 * modal window. They also read sent PDFs from the outbox and poll the user's PDF folder for
 * printed output, reducing both to plain text for AssertRows. Test parallelization is off because
 * all tests share the process environment variable, the open forms and the print folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MELDADEX.APP.Common;
using MELDADEX.APP.Example;
using MELDADEX.APP.PR;
using UglyToad.PdfPig;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MELDADEX.APP.Tests
{
    /// <summary>
    /// The example's sample report in the report dialog, in a folder of its own. Modal windows are
    /// answered from a timer on the test's thread, which ticks inside their modal loop.
    /// </summary>
    public abstract class ReportJobs : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format keeps folders of separate instances apart.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "report-test-" + Guid.NewGuid().ToString("N"));
        protected readonly SampleReport Report;
        protected readonly frmReport Dialog;
        protected readonly List<string> Messages = new List<string>();

        protected ReportJobs()
        {
            Directory.CreateDirectory(Folder);
            // A process-wide setting, so mail output goes into this test's folder.
            Environment.SetEnvironmentVariable("MAPI_OUTBOX", Path.Combine(Folder, "outbox"));
            Report = new SampleReport(Folder);
            Dialog = new frmReport(new ModuleContext(true));
            Dialog.Open(Report, new HeaderOptions());
            // Show rather than ShowDialog, so the constructor returns and the tests can drive the
            // controls.
            Dialog.Show();
        }

        public void Dispose()
        {
            Dialog.Dispose();
            Directory.Delete(Folder, true);
        }

        protected string TemplateFile
        {
            get { return Path.Combine(Folder, "Orders.rst"); }
        }

        protected T Find<T>(string name) where T : Control
        {
            // Searches all descendants; Single throws if the name is missing or occurs twice.
            return (T)Dialog.Controls.Find(name, true).Single();
        }

        protected void Click(string name)
        {
            // OnClick is protected; invoking it raises Click on any control type, where
            // PerformClick exists only on buttons.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<Control>(name), new object[] { EventArgs.Empty });
        }

        /// <summary>The next window that opens gets act; a message box's text goes to Messages.</summary>
        protected void When(Action<Form> act)
        {
            // The timer ticks on the test's thread only while messages are pumped, which is inside
            // the modal loop of the window the next click opens.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != Dialog && f.Visible);
                if (form != null)
                {
                    // Disposed before act runs, so it answers one window only and leaves windows
                    // that act opens alone.
                    timer.Dispose();
                    // A form with a private field named msgbox_text is taken as a message box and
                    // its text recorded.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        Messages.Add((string)text.GetValue(form));
                    }
                    act(form);
                }
            };
            timer.Start();
        }

        protected static void Press(Form form, string button)
        {
            All(form).OfType<Button>().First(b => b.Text == button).PerformClick();
        }

        protected static IEnumerable<Control> All(Control parent)
        {
            // Pre-order depth-first: each control comes before its own children.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        protected static string PdfText(string file)
        {
            using (PdfDocument pdf = PdfDocument.Open(file))
            {
                // Words are joined by single spaces and pages by newlines, so the rows expected
                // from PDFs use single spaces.
                return string.Join("\n", pdf.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))));
            }
        }

        /// <summary>The one message in the outbox: its text, its PDF's name and text; null when nothing was sent.</summary>
        protected string[] Sent()
        {
            string outbox = Path.Combine(Folder, "outbox");
            // Each sent message is one subdirectory, and more than one fails the test.
            string[] messages = Directory.Exists(outbox) ? Directory.GetDirectories(outbox) : new string[0];
            Assert.True(messages.Length <= 1);
            // Each message folder needs exactly one PDF plus message.txt; the result is message
            // text, PDF file name and PDF text.
            return messages.Select(m => Directory.GetFiles(m, "*.pdf").Single())
                .Select(pdf => new[] { File.ReadAllText(Path.Combine(Path.GetDirectoryName(pdf), "message.txt")), Path.GetFileName(pdf), PdfText(pdf) })
                .SingleOrDefault();
        }

        /// <summary>Runs print and returns the text of the PDF that the default printer (cups-pdf) writes next.</summary>
        protected static string Printed(Action print)
        {
            string folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            // The start time is set one second early so a file stamped in the same second still
            // counts.
            DateTime start = DateTime.Now.AddSeconds(-1);
            print();
            // Polls 120 times at 500 ms, up to a minute, returning the first PDF newer than start
            // that opens.
            for (int i = 0; i < 120; i++)
            {
                Thread.Sleep(500);
                string file = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf").FirstOrDefault(f => File.GetLastWriteTime(f) > start) : null;
                if (file != null)
                {
                    try
                    {
                        return PdfText(file);
                    }
                    catch (Exception)
                    {
                        // still being written
                    }
                }
            }
            throw new TimeoutException("Nothing was printed.");
        }

        protected class UrlSource : IReportSource
        {
            public UrlSource(string file, string template)
            {
                File.WriteAllText(file, template);
                // AbsoluteUri turns the path into a file: URI, so the manager reaches the template
                // as a URL.
                Template = new Uri(file).AbsoluteUri;
            }

            public ReportSourceEnum Source
            {
                get { return ReportSourceEnum.Internet; }
            }

            public string Template { get; private set; }

            public void Validate(bool design)
            {
            }
        }

        /// <summary>
        /// Each row must occur at or after the end of the previous match. For example, "Adams Paris
        /// 80" then "Clark London 300" passes with Baker's row between them, but fails if Clark
        /// comes first.
        /// </summary>
        protected static void AssertRows(string text, params string[] rows)
        {
            int at = 0;
            foreach (string row in rows)
            {
                int found = text.IndexOf(row, at, StringComparison.Ordinal);
                Assert.True(found >= 0, "'" + row + "' after position " + at + " in: " + text);
                at = found + row.Length;
            }
        }
    }
}
