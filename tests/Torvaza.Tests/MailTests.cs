using System;
using System.IO;
using System.Linq;
using System.Text;
using Torvaza.Email;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>
    /// Sends through the SMTP server that .ci/run starts on this machine (aiosmtpd, Maildir handler):
    /// port TORVAZA_SMTP_PORT (8025), messages in TORVAZA_SMTP_MAILDIR (/tmp/torvaza_maildir).
    /// </summary>
    public class MailTests
    {
        private static readonly int 端口 = int.Parse(Environment.GetEnvironmentVariable("TORVAZA_SMTP_PORT") ?? "8025");
        private static readonly string 邮箱 = Environment.GetEnvironmentVariable("TORVAZA_SMTP_MAILDIR") ?? "/tmp/torvaza_maildir";

        [Fact]
        public void Send_GivesEachRecipientACopyWithTheAttachment()
        {
            string subject = "测量成果 " + Guid.NewGuid().ToString("N");
            string file = Path.Combine(Ui.TempDir(), "成果.dat");
            byte[] data = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(file, data);
            var mail = new 邮件发送("a@example.com,b@example.com", "sender@example.com", subject, "正文 body",
                "localhost", "", "", file, "reply@example.com", 端口, false);
            Assert.True(mail.Send());

            var got = Directory.GetFiles(Path.Combine(邮箱, "new"))
                .Select(f => File.ReadAllText(f))
                .Where(t => t.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes(subject)).Substring(0, 20)) || t.Contains(subject))
                .ToArray();
            Assert.Equal(2, got.Length);
            Assert.Equal(new[] { "X-RcptTo: a@example.com", "X-RcptTo: b@example.com" },
                got.Select(t => t.Split('\n').First(l => l.StartsWith("X-RcptTo:")).Trim()).OrderBy(l => l));
            foreach (string t in got)
            {
                var msg = new System.Net.Mail.MailMessage();
                Assert.Contains("reply@example.com", t);
                string b64 = Convert.ToBase64String(data);
                Assert.Contains(b64.Substring(0, 60), t.Replace("\r", "").Replace("\n", ""));
            }
        }

        [Fact]
        public void Send_RefusesARecipientWithoutAt()
        {
            bool sent = true;
            var mail = new 邮件发送("nobody", "sender@example.com", "s", "b", "localhost", "", "", "", "reply@example.com", 端口, false);
            Ui.Run(() => sent = mail.Send(), Ui.Ok);
            Assert.False(sent);
        }
    }
}
