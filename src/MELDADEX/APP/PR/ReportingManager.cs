/*
 * Sends reports to the designer, the preview window, the printer or e-mail. ReportingManager
 * checks each source with Validate, passing design as true only for Design, and forwards the work
 * to a ReportingEngine that it creates on first use. Mail goes out in one of two ways: through
 * MapiMail with a temporary PDF file, or through SmtpMail with a PDF held in memory. In both
 * paths, certain empty arguments make the call return without sending anything or raising an
 * error.
 */
using global::PerpetuumSoft.Reporting.Components;

namespace MELDADEX.APP.PR
{
    using MELDADEX.APP.Forms;
    using System;
    using System.IO;
    using System.Windows.Forms;
    using MELDADEX.APP.BO;
    using MELDADEX.APP.Common;
    using MELDADEX.APP.DB;
    using global::PerpetuumSoft.Reporting;
    using global::PerpetuumSoft.Reporting.Document;

    /// <summary>
    /// Creates a new SMTP client per message. The attachment is read from ms starting at its
    /// current position, under the name given in file. The client, the message and ms are
    /// disposed once sending ends, whether it succeeded or threw.
    /// </summary>
    public static class SmtpMail
    {
        // Methods
        public static void Send(ISmtpConnection smtp, string addrfrom, string addrto, string subj, string text, string file, MemoryStream ms)
        {
            if (smtp == null)
            {
                throw new ArgumentNullException("smtp");
            }
            var client = new System.Net.Mail.SmtpClient(smtp.Server, smtp.Port);
            client.EnableSsl = smtp.RequireSecureConnection;
            switch (smtp.Authentication)
            {
                case SmtpAuthenticationMethod.Basic:
                    client.UseDefaultCredentials = false;
                    client.Credentials = (System.Net.ICredentialsByHost)smtp.Credential;
                    break;

                case SmtpAuthenticationMethod.Ntlm:
                    client.UseDefaultCredentials = false;
                    // For Basic and Ntlm, Credential must implement ICredentialsByHost, or this
                    // cast throws InvalidCastException.
                    client.Credentials = (System.Net.ICredentialsByHost)smtp.Credential;
                    break;

                // Any other authentication method falls back to the default credentials of the
                // running user.
                default:
                    client.UseDefaultCredentials = true;
                    client.Credentials = null;
                    break;
            }
            // MailAddress throws for a null, empty or malformed address, before anything is sent.
            System.Net.Mail.MailAddress from = new System.Net.Mail.MailAddress(addrfrom);
            System.Net.Mail.MailAddress to = new System.Net.Mail.MailAddress(addrto);
            var message = new System.Net.Mail.MailMessage(from, to);
            message.Subject = subj;
            message.Body = text;
            message.Attachments.Add(new System.Net.Mail.Attachment(ms, file));
            using (client)
            using (message)
            {
                client.Send(message);
            }
        }
    }

    public class ReportingManager
    {
        // Fields
        private IBusinessContext context;
        /// <summary>
        /// Created lazily by the Engine property, so read that property rather than this field.
        /// </summary>
        private ReportingEngine engine;

        // Methods
        public ReportingManager(IBusinessContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            this.context = context;
        }

        public static ReportingManager Create(IBusinessContext context)
        {
            return new ReportingManager(context);
        }

        public string Design(IReportSource source, object data, object param)
        {
            return this.Engine.Design(this.Validate(source, true), data, param);
        }

        public void Preview(IReportSource source, object data, object param)
        {
            this.Engine.Preview(this.Validate(source, false), data, param);
        }

        public void Print(IReportSource source, object data, object param)
        {
            // This overload always shows the print dialog first.
            this.Print(source, data, param, true);
        }
        public void Print(IReportSource source, object data, object param, bool dialog)
        {
            // Validation runs before the dialog, so a bad source throws without the dialog
            // appearing; cancelling the dialog returns without printing or any error.
            source = this.Validate(source, false);
            if (dialog && (this.Engine.Dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK))
            {
                return;
            }
            Engine.Print(source, data, param);
        }

        public void SendMail(IReportSource source, object data, object param, string addrto, string subj, string text, string file)
        {
            source = this.Validate(source, false);
            // Only subj and file are required here; addrto is passed to MapiMail as given, even if
            // empty.
            if (string.IsNullOrEmpty(subj) || string.IsNullOrEmpty(file))
            {
                return;
            }
            // For a file value of Invoice the PDF is written to Invoice.pdf in the temporary
            // folder. An older file of that name is deleted first, so the check after export only
            // sees this run's output.
            string path = Path.Combine(Path.GetTempPath(), file + ".pdf");
            if (File.Exists(path))
                File.Delete(path);
            this.Engine.ExportPdf(source, data, param, path);

            if (!File.Exists(path))
            {
                return;
            }
            try
            {
                MapiMail.Send(addrto, subj, text, path);
            }
            finally
            {
                // The temporary PDF is removed whether or not sending throws.
                File.Delete(path);
            }
        }

        public void SendMail(IReportSource source, object data, object param, string addrto, string subj, string text, string file, ISmtpConnection smtp, string addrfrom)
        {
            source = this.Validate(source, false);
            // Without a recipient or an SMTP connection the call returns silently, after the
            // source has already been validated.
            if (string.IsNullOrEmpty(addrto))
            {
                return;
            }
            if (smtp == null)
            {
                return;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                this.Engine.ExportPdf(source, data, param, stream);
                // A PDF of zero bytes is not sent. SmtpMail disposes the stream, and the second
                // Dispose from this using block has no effect on a MemoryStream.
                if (stream.Length > 0L)
                {
                    SmtpMail.Send(smtp, addrfrom, addrto, subj, text, file + ".pdf", stream);
                }
            }
        }

        private IReportSource Validate(IReportSource source, bool design)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            // The source's own check runs here and may throw; the same instance is returned so
            // callers can validate it and pass it on in one expression.
            source.Validate(design);
            return source;
        }

        // Properties
        public IBusinessContext Context
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.context;
            }
        }

        public PrintDialog Dialog
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // Reading this property creates the engine if it does not exist yet.
                return this.Engine.Dialog;
            }
        }

        internal ReportingEngine Engine
        {
            get
            {
                if (engine == null)
                {
                    engine = new ReportingEngine();
                    // The handler is attached only when the engine is first created, so it is
                    // never attached twice.
                    engine.Manager.HyperlinkClick += new HyperlinkEventHandler(this.OnHyperlinkClick);
                }
                return this.engine;
            }
        }

        /// <summary>
        /// Empty, so hyperlink clicks in a report cause no action here.
        /// </summary>
        private void OnHyperlinkClick(object sender, HyperlinkEventArgs e)
        {
        }

        
    }
}
