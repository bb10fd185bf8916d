// Stand-in for the Windows mail client interface (Simple MAPI), which exists only on Windows.
// Send puts each message into a folder of its own in the outbox: the folder named by the
// environment variable MAPI_OUTBOX, by default "outbox" in the temp folder. It holds message.txt
// (recipients, subject, text) and a copy of each attached file, since callers delete theirs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELDADEX.APP.PR
{
    public class Mapi
    {
        private readonly List<string> recipients = new List<string>();
        private readonly List<string> attachments = new List<string>();

        public static string Outbox
        {
            get { return Environment.GetEnvironmentVariable("MAPI_OUTBOX") ?? Path.Combine(Path.GetTempPath(), "outbox"); }
        }

        public bool Logon(IntPtr window)
        {
            return true;
        }

        public void AddRecip(string name, string address, bool cc)
        {
            recipients.Add((cc ? "Cc: " : "To: ") + name + (address == null ? "" : " <" + address + ">"));
        }

        public void Attach(string path)
        {
            attachments.Add(path);
        }

        public bool Send(string subject, string text)
        {
            string folder = Path.Combine(Outbox, DateTime.Now.ToString("yyyyMMdd-HHmmss-") + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            foreach (string path in attachments)
            {
                File.Copy(path, Path.Combine(folder, Path.GetFileName(path)));
            }
            File.WriteAllLines(Path.Combine(folder, "message.txt"), recipients.Concat(new[] { "Subject: " + subject, "", text }));
            return true;
        }

        public void Logoff()
        {
            recipients.Clear();
            attachments.Clear();
        }
    }
}
