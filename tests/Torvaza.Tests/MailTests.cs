/*
 * Sends mail with 邮件发送 through a local SMTP server and reads the delivered copies back from its
 * Maildir, picking them out by a unique subject so mail from earlier runs is ignored. 解码 and 头
 * turn raw header lines back into text, undoing RFC 2047 encoded words, so Chinese subjects and
 * file names compare as written. One test instead brings up its own minimal SMTP responder on a
 * free loopback port, which refuses every recipient.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Torvaza.Email;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>
    /// Sends through the SMTP server that .ci/run starts on this machine (aiosmtpd with its Maildir
    /// handler): port TORVAZA_SMTP_PORT (8025) on localhost, messages in TORVAZA_SMTP_MAILDIR (/tmp/torvaza_maildir).
    /// </summary>
    public class MailTests
    {
        /// <summary>
        /// An environment value overrides each default; a port that is not a number makes int.Parse
        /// throw when the class is first used.
        /// </summary>
        private static readonly int 端口 = int.Parse(Environment.GetEnvironmentVariable("TORVAZA_SMTP_PORT") ?? "8025");
        private static readonly string 邮箱 = Environment.GetEnvironmentVariable("TORVAZA_SMTP_MAILDIR") ?? "/tmp/torvaza_maildir";

        /// <summary>RFC 2047 encoded words (B or Q) to text.</summary>
        private static string 解码(string v)
        {
            // Group 1 is the charset, group 2 the B or Q letter and group 3 the encoded text. Each
            // encoded word is replaced by its text, and anything around it is kept.
            return Regex.Replace(v, @"=\?([^?]+)\?([BbQq])\?([^?]*)\?=", m =>
            {
                string s = m.Groups[3].Value;
                var b = new List<byte>();
                if (m.Groups[2].Value.ToUpper() == "B") b.AddRange(Convert.FromBase64String(s));
                else for (int i = 0; i < s.Length; i++)
                        if (s[i] == '=') { b.Add(Convert.ToByte(s.Substring(i + 1, 2), 16)); i += 2; }
                        else b.Add((byte)(s[i] == '_' ? ' ' : s[i]));
                return Encoding.GetEncoding(m.Groups[1].Value).GetString(b.ToArray());
            });
        }

        private static string 头(string msg, string name)
        {
            // Takes the first line that starts with the name and a colon, in any letter case. Only
            // that line is read, and a missing header makes First throw.
            return 解码(msg.Split('\n').First(l => l.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase)).Substring(name.Length + 1).Trim());
        }

        [Fact]
        public void Send_GivesEachRecipientACopyWithTheAttachment()
        {
            string subject = "测量成果 " + Guid.NewGuid().ToString("N");
            string file = Path.Combine(Ui.TempDir(), "成果.dat");
            // The 300 values wrap past 255, so every byte value appears, after 16 bytes taken from
            // a GUID.
            byte[] data = Guid.NewGuid().ToByteArray().Concat(Enumerable.Range(0, 300).Select(i => (byte)i)).ToArray();
            File.WriteAllBytes(file, data);
            // the trailing comma leaves an empty entry, which names no recipient
            var mail = new 邮件发送("a@example.com,b@example.com,", "sender@example.com", subject, "正文 body",
                "localhost", "", "", file, "reply@example.com", 端口, false);
            bool sent = false;
            Ui.Run(() => sent = mail.Send()); // a failure's message box is closed, not waited on
            Assert.True(sent);

            // Line endings become \n so that the splits on "\n--" and "\n\n" below work however
            // the file was written.
            var got = Directory.GetFiles(Path.Combine(邮箱, "new")).Select(f => File.ReadAllText(f).Replace("\r\n", "\n"))
                .Where(t => 头(t, "Subject") == subject).ToArray();
            // One message per recipient, each with its own To, shows that a separate copy went to
            // each address rather than one message to both.
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, got.Select(t => 头(t, "X-RcptTo")).OrderBy(r => r));
            foreach (string t in got)
            {
                Assert.Equal(头(t, "X-RcptTo"), 头(t, "To"));
                Assert.Equal("reply@example.com", 头(t, "Reply-To"));
                string part = t.Split(new[] { "\n--" }, StringSplitOptions.None).Single(p => p.Contains("attachment;"));
                Assert.Equal("成果.dat", 解码(Regex.Match(part, "filename=\"([^\"]*)\"").Groups[1].Value));
                // The part's body starts after its first blank line, and its Base64 lines are
                // joined before decoding.
                string body = part.Substring(part.IndexOf("\n\n") + 2).Replace("\n", "");
                Assert.Equal(data, Convert.FromBase64String(body));
            }
        }

        [Fact]
        public void Send_RefusesARecipientWithoutAtOrAnEmptyReplyTo()
        {
            bool sent = true;
            var mail = new 邮件发送("nobody", "sender@example.com", "s", "b", "localhost", "", "", "", "reply@example.com", 端口, false);
            Ui.Run(() => sent = mail.Send(), Ui.Ok);
            Assert.False(sent);
            sent = true;
            mail = new 邮件发送("a@example.com", "sender@example.com", "s", "b", "localhost", "", "", "", "", 端口, false);
            Ui.Run(() => sent = mail.Send());
            Assert.False(sent);
        }

        [Fact]
        public void Send_ReturnsFalseWhenTheResendToABusyMailboxFails()
        {
            // a server that answers every RCPT with 450 (mailbox busy)
            var server = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            server.Start();
            new System.Threading.Thread(() =>
            {
                // Serves one connection at a time until the listener is stopped. AcceptTcpClient
                // then throws and, with the socket no longer bound, the thread returns.
                while (true)
                    try
                    {
                        using (var c = server.AcceptTcpClient())
                        using (var r = new StreamReader(c.GetStream()))
                        using (var w = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                        {
                            w.WriteLine("220 busy");
                            for (string l; (l = r.ReadLine()) != null && !l.StartsWith("QUIT");)
                                w.WriteLine(l.StartsWith("RCPT") ? "450 mailbox busy" : l.StartsWith("DATA") ? "354 go" : "250 ok");
                            w.WriteLine("221 bye");
                        }
                    }
                    catch (Exception) { if (!server.Server.IsBound) return; }
            }) { IsBackground = true }.Start();
            bool sent = true;
            var mail = new 邮件发送("a@example.com", "sender@example.com", "s", "b", "127.0.0.1", "", "", "",
                "reply@example.com", ((System.Net.IPEndPoint)server.LocalEndpoint).Port, false);
            try { Ui.Run(() => sent = mail.Send()); }
            finally { server.Stop(); }
            Assert.False(sent);
        }
    }
}
