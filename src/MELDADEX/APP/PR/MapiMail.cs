/*
 * Sends one mail through a Mapi session. An empty subject skips everything, and the recipient and
 * attachment are optional. Logoff runs in the finally block whatever Logon returned.
 */
using System;
using System.IO;

namespace MELDADEX.APP.PR
{
  /// <summary>
  /// Provides Mail sending capabilites
  /// </summary>
  public static class MapiMail
  {
    public static void Send (string addrto, string subj, string text, string file)
    {
      if (string.IsNullOrEmpty(subj))
        return;

      Mapi mapi = new Mapi();

      try
      {
        if (mapi.Logon(IntPtr.Zero))
        {
          if (!string.IsNullOrEmpty(addrto))
          {
            mapi.AddRecip(addrto, null, false);
          }

          // A missing attachment file is skipped silently and the mail is still sent.
          if (!string.IsNullOrEmpty(file) && File.Exists(file))
          {
            mapi.Attach(file);
          }

          mapi.Send(subj, text);
        }
      }
      finally
      {
        mapi.Logoff();
      }
    }

  }
}
