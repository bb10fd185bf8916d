/*
 * Calls the manager directly, as code outside the dialog would, on the sample report that the
 * constructor generates. It covers mail over SMTP to a loopback server, the argument checks that
 * stop a send, and a template reached by file URL. For SMTP, a listener on a free port answers one
 * session on a worker task while SendMail blocks the test thread. The Smtp class reports that
 * port. Sends made without a connection land in the outbox that the base class reads through Sent.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;
using MELDADEX.APP.Example;
using MELDADEX.APP.PR;
using Xunit;

namespace MELDADEX.APP.Tests
{
    /// <summary>ReportingManager called as another part of the application calls it.</summary>
    public class ManagerTests : ReportJobs
    {
        private readonly ReportingManager manager = ReportingManager.Create(new ModuleContext(true));

        public ManagerTests()
        {
            // Fills Report.Dataset and Report.Header, which every send and print below takes as
            // arguments.
            Report.Generate();
        }

        [Fact]
        public void SendMail_through_smtp_mails_the_pdf_and_without_recipient_or_connection_sends_nothing()
        {
            // Port 0 lets the system choose a free port, and Smtp is then given that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var smtp = new Smtp { Port = ((IPEndPoint)listener.LocalEndpoint).Port };
            var source = new BasicReportSource(Report.GetReport());
            manager.SendMail(source, Report.Dataset, Report.Header, "", "Orders", "Attached", "Orders", smtp, "from@example.com");
            manager.SendMail(source, Report.Dataset, Report.Header, "to@example.com", "Orders", "Attached", "Orders", null, "from@example.com");
            // Neither the empty recipient nor the null connection opened a connection to the
            // listener.
            Assert.False(listener.Pending());

            // Serve starts before the send so the connection is accepted. Result then waits until
            // the client sends QUIT or closes.
            Task<string> session = Task.Run(() => Serve(listener));
            manager.SendMail(source, Report.Dataset, Report.Header, "to@example.com", "Orders", "Attached", "Orders", smtp, "from@example.com");
            string log = session.Result;
            listener.Stop();
            // The client chose PLAIN because the EHLO reply below advertises only PLAIN and the
            // connection asks for Basic authentication.
            Assert.Contains("AUTH PLAIN AHVzZXIAc2VjcmV0", log); // "\0user\0secret" in base64
            Assert.Contains("MAIL FROM:<from@example.com>", log);
            Assert.Contains("RCPT TO:<to@example.com>", log);
            Assert.Contains("Orders.pdf", log);
            Assert.Contains("JVBERi0", log); // "%PDF-" in base64
        }

        [Fact]
        public void SendMail_without_subject_or_file_name_sends_nothing()
        {
            var source = new BasicReportSource(Report.GetReport());
            // An empty subject, then an empty file name; both calls must leave the outbox empty.
            manager.SendMail(source, Report.Dataset, Report.Header, null, "", "", "Orders");
            manager.SendMail(source, Report.Dataset, Report.Header, null, "Orders", "", "");
            Assert.Null(Sent());
        }

        [Fact]
        public void Template_at_a_url_is_printed_and_exported()
        {
            // The template sits in a file that is passed as a file URI with an Internet source
            // type.
            var url = new UrlSource(Path.Combine(Folder, "web.rst"), "<report><page paperKind=\"A5\">Orders from the web</page></report>");
            AssertRows(Printed(() => manager.Print(url, Report.Dataset, Report.Header, false)), "Orders from the web", "Adams Paris 80");
            manager.SendMail(url, Report.Dataset, Report.Header, null, "Orders", "", "Orders");
            AssertRows(Sent()[2], "Orders from the web", "Customer City Amount", "Clark London 300");
        }

        /// <summary>Answers one SMTP session and returns what the client said.</summary>
        private static string Serve(TcpListener listener)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                var reader = new StreamReader(client.GetStream());
                // Each reply ends in CR LF, and AutoFlush sends it before the next read blocks.
                var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                var log = new StringBuilder();
                bool data = false;
                writer.WriteLine("220 localhost");
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    log.AppendLine(line);
                    // Between DATA and the lone "." line, the message body is only logged. The
                    // terminating dot gets 250 and returns to command mode.
                    if (data)
                    {
                        data = line != ".";
                        if (!data)
                        {
                            writer.WriteLine("250 OK");
                        }
                    }
                    else if (line.StartsWith("QUIT"))
                    {
                        writer.WriteLine("221 Bye");
                        break;
                    }
                    else
                    {
                        data = line.StartsWith("DATA");
                        // The EHLO reply is a two-line answer whose second line advertises AUTH
                        // PLAIN. Every command other than DATA, EHLO and AUTH gets a plain 250.
                        writer.WriteLine(data ? "354 Go on" : line.StartsWith("EHLO") ? "250-localhost\r\n250 AUTH PLAIN" : line.StartsWith("AUTH") ? "235 OK" : "250 OK");
                    }
                }
                return log.ToString();
            }
        }

        /// <summary>
        /// Points the manager at the loopback server without TLS, with Basic authentication and
        /// fixed credentials.
        /// </summary>
        private class Smtp : ISmtpConnection
        {
            public string Server
            {
                get { return "127.0.0.1"; }
            }

            public int Port { get; set; }

            public bool RequireSecureConnection
            {
                get { return false; }
            }

            public SmtpAuthenticationMethod Authentication
            {
                get { return SmtpAuthenticationMethod.Basic; }
            }

            public ICredentials Credential
            {
                get { return new NetworkCredential("user", "secret"); }
            }
        }
    }
}
