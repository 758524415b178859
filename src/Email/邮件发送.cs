/*
 * Sends one email through SMTP to each comma-separated recipient. Settings are held in private
 * fields, filled by the constructor or the properties. Send() reads those fields for each
 * recipient and builds a new MailMessage and SmtpClient for that recipient. Failures are shown in
 * message boxes or appended to a log file, and the first failure stops the loop. Send(string)
 * replaces the stored recipient list and then calls Send().
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Mail;


namespace Torvaza.Email
{
    /// <summary>
    /// Port, SSL and reply-to have no properties, so only the constructor sets them for an
    /// instance.
    /// </summary>
    public class 邮件发送
    {
        private string to_email_str = "";// 接收邮件地址(可群发,使用,间隔)
        private string from_email_str = "";// 发送邮件地址
        private string subject_email_str = "";// 邮件主题
        private string body_email_str = "";// 邮件内容
        private string email_server = "";// 邮箱服务器
        private string email_server_user = "";// 邮件服务器用户
        private string email_server_password = "";// 邮件服务器密码
        /// <summary>
        /// Holds several paths separated by '\r'. Send() splits this value into the individual
        /// attachments.
        /// </summary>
        private string attachement_file = "";// 邮件附件
        private int port_email_server = 25;// 邮箱服务器端口(默认25)
        private bool isssl_email_server = false;// 是否使用SSL(默认否)
        /// <summary>
        /// A relative path, so the log file is created in the process's current directory.
        /// </summary>
        private string emailSenderLogFilePathStr = "EmailSenderLog.txt";// 发送过程发生错误时的记录路径
        public static string 发送邮件过程中Windows系统捕获到的错误异常 = "";
        private string reply_email_str = "";// 回复地址
        private string email_user_alert = "";// 隐含错误信息

        /// <summary>
        /// The constructor only copies its arguments and does no checks. Send() calls methods on to
        /// and fileName, so passing null for either makes Send() throw instead of returning false.
        /// </summary>
        public 邮件发送(string to, string from, string subject, string body, string host, string userName, string password, string fileName, string replyTo, int port, bool isEnableSsl)
        {
            to_email_str = to;
            from_email_str = from;
            subject_email_str = subject;
            body_email_str = body;
            email_server = host;
            email_server_user = userName;
            email_server_password = password;
            attachement_file = fileName;
            reply_email_str = replyTo;
            port_email_server = port;
            isssl_email_server = isEnableSsl;
        }

        public string TO
        {
            get { return to_email_str; }
            set { to_email_str = value; }
        }

        public string From
        {
            get { return from_email_str; }
            set { from_email_str = value; }
        }

        public string Subject
        {
            get { return subject_email_str; }
            set { subject_email_str = value; }
        }

        public string Body
        {
            get { return body_email_str; }
            set { body_email_str = value; }
        }

        public string Host
        {
            get { return email_server; }
            set { email_server = value; }
        }

        public string UserName
        {
            get { return email_server_user; }
            set { email_server_user = value; }
        }

        public string Password
        {
            get { return email_server_password; }
            set { email_server_password = value; }
        }

        public string File
        {
            get { return attachement_file; }
            set { attachement_file = value; }
        }

        /// <summary>
        /// Returns true only when every non-blank entry has been sent. On the first failure it
        /// returns false, and later entries are never tried. Messages already sent to earlier
        /// entries stay sent.
        /// </summary>
        public bool Send()
        {
            bool result_send = false;

            // This only checks for an '@' somewhere in the whole string, not in each address. A
            // malformed entry makes Send return false when it is parsed.
            if (to_email_str == "" || to_email_str.IndexOf('@') == -1)
            {
                System.Windows.Forms.MessageBox.Show("请输入正确的接收邮件地址");
                result_send = false;
                return result_send;
            }

            char[] charEmailSplitStr = ",".ToCharArray();

            string[] arrayEmailAddresses = to_email_str.Split(charEmailSplitStr);

            MailAddressCollection ccCollection = new MailAddressCollection();

            //每个地址单独发送一封邮件
            for (int i = 0; i < arrayEmailAddresses.Length; i++)
            {
                // An empty entry, as a trailing comma leaves, names no recipient.
                if (arrayEmailAddresses[i].Trim() == "")
                {
                    continue;
                }

                MailAddress address;
                MailMessage mail;
                // The recipient, sender and reply-to must all parse as addresses. If any of them
                // fails, Send() returns false for this entry with no log line and no message box.
                try
                {
                    address = new MailAddress(arrayEmailAddresses[i]);
                    ccCollection.Add(address);

                    MailAddress from = new MailAddress(from_email_str);

                    mail = new MailMessage(from, address);

                    //邮件回复地址
                    mail.ReplyTo = new MailAddress(reply_email_str, "", System.Text.Encoding.GetEncoding(936));
                }
                catch (Exception)
                {
                    result_send = false;
                    return result_send;
                }

                //邮件标题的编码
                mail.SubjectEncoding = System.Text.Encoding.UTF8;

                //邮件内容的编码
                mail.BodyEncoding = System.Text.Encoding.UTF8;

                //邮件标题
                mail.Subject = subject_email_str.Trim();

                //邮件内容
                mail.Body = body_email_str;

                // Example: "C:\a.txt\r\nC:\b.txt" splits into "C:\a.txt" and "\nC:\b.txt". The
                // Trim below removes the leftover '\n'.
                string[] arrayFileStr = attachement_file.Trim().Split(new char[] { '\r' });

                //附件
                for (int curnum = 0; curnum < arrayFileStr.Length; curnum++)
                {
                    arrayFileStr[curnum] = arrayFileStr[curnum].Trim();

                    // Blank entries are skipped, so an empty attachement_file sends the message
                    // with no attachments.
                    if (arrayFileStr[curnum] == "")
                    {
                        continue;
                    }

                    // The file is attached as a generic binary stream. This code is outside any
                    // try block, so a missing file throws out of Send() rather than returning
                    // false.
                    Attachment attach = new Attachment(arrayFileStr[curnum], System.Net.Mime.MediaTypeNames.Application.Octet);

                    System.Net.Mime.ContentDisposition disposition = attach.ContentDisposition;

                    // The creation, modification and read dates in the attachment header are
                    // copied from the file system.
                    disposition.CreationDate = System.IO.File.GetCreationTime(arrayFileStr[curnum]);

                    disposition.ModificationDate = System.IO.File.GetLastWriteTime(arrayFileStr[curnum]);

                    disposition.ReadDate = System.IO.File.GetLastAccessTime(arrayFileStr[curnum]);

                    mail.Attachments.Add(attach);
                }

                //发送服务器
                SmtpClient sc = new SmtpClient();

                sc.Host = email_server;

                sc.Port = port_email_server;

                sc.EnableSsl = isssl_email_server;

                // Credentials are set even when the user name and password are empty strings.
                sc.Credentials = new System.Net.NetworkCredential(email_server_user, email_server_password);

                sc.DeliveryMethod = SmtpDeliveryMethod.Network;

                //发送邮件
                try
                {
                    // Processes pending window messages before the blocking send, so the form can
                    // repaint between recipients.
                    Application.DoEvents();// 解决持续发送失败的问题
                    sc.Send(mail);
                }
                catch (SmtpFailedRecipientsException ex)
                {
                    // Each failed recipient is handled in turn. A busy or unavailable mailbox is
                    // logged, and the whole message is sent again once after the wait. Any other
                    // status code logs the failing address and ends Send() with false.
                    for (int k = 0; k < ex.InnerExceptions.Length; k++)
                    {
                        SmtpStatusCode status = ex.InnerExceptions[k].StatusCode;
                        if (status == SmtpStatusCode.MailboxBusy || status == SmtpStatusCode.MailboxUnavailable)
                        {
                            System.IO.File.AppendAllText(emailSenderLogFilePathStr, status.ToString() + "发送邮件服务器" + email_server + "发送邮件--" + DateTime.Now.ToString() + "\r\n");
                            System.IO.File.AppendAllText(emailSenderLogFilePathStr, "无法发送邮件,等待重新发送...\r\n");
                            Application.DoEvents();// 解决持续发送失败的问题
                            // The calling thread is blocked for five seconds, and the UI with it
                            // when that thread is the form's thread.
                            System.Threading.Thread.Sleep(5000);
                            // If this resend fails too, Send returns false.
                            try
                            {
                                sc.Send(mail);
                            }
                            catch (SmtpException)
                            {
                                result_send = false;
                                return result_send;
                            }
                        }
                        else
                        {
                            // The log records the address the server rejected, not the whole
                            // recipient list.
                            System.IO.File.AppendAllText(emailSenderLogFilePathStr, "邮件发送操作中发生了错误,错误邮箱:" + ex.InnerExceptions[k].FailedRecipient + "\r\n");
                            System.IO.File.AppendAllText(emailSenderLogFilePathStr, "无法发送邮件...\r\n");
                            result_send = false;
                            return result_send;
                        }
                    }
                }
                catch (Exception sendException)
                {
                    // The text shown in the message box contains the full recipient list, not just
                    // the current entry.
                    string errorMessage = to_email_str + "发送邮件给-->" + sendException.Message + "-->服务器:" + email_server + "发送邮件--" + DateTime.Now.ToString() + "\r\n";

                    System.Windows.Forms.MessageBox.Show(errorMessage);

                    string message = sendException.Message.Trim();

                    // A match against these phrases only sets email_user_alert. The result is
                    // false whether or not anything matches.
                    if ((message.IndexOf("账户受限") >= 0) || (message.IndexOf("exceeded the allowable rate") >= 0)
                        || (message.IndexOf("向进站服务器连结已被") >= 0) || (message.IndexOf("There was a problem sending") >= 0)
                        || (message.IndexOf("remote name could not be resolved") >= 0) || (message.IndexOf("加入-->网址：www.sample.example") >= 0)
                        || (message.IndexOf("send mail error") >= 0) || (message.IndexOf("服务器限额") >= 0)
                        || (message.IndexOf("拒绝在此进出站服务器上连续中转") >= 0) || (message.IndexOf("relay") >= 0)
                        || (message.IndexOf("Message size exceeds fixed limit") >= 0) || (message.IndexOf("正被拒绝") >= 0) || (message.IndexOf("接受者数排除限制") >= 0))
                    {
                        email_user_alert = "发送邮件系统检测到发送邮件出错激,您的邮箱可能被限使用,建议换邮箱取消发送纪录,排错后重置发送纪录重试";// 隐含错误信息
                    }

                    result_send = false;
                    return result_send;
                }
            }

            // Reached only when no entry caused an early return, so every non-blank address has
            // been handed to the server.
            result_send = true;

            return result_send;
        }

        /// <summary>
        /// Overwrites the stored recipient list for good, so any later call to Send() with no
        /// argument uses toEmail too.
        /// </summary>
        public bool Send(string toEmail)
        {
            to_email_str = toEmail;

            return Send();
        }



    }
}
