using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Torvaza.TorvazaWindowsApplication;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>Settings kept in the registry through the WshShell stand-in.</summary>
    public class RegistryTests : IDisposable
    {
        const string Key = @"Software\TorvazaTests";
        const string Root = @"HKEY_CURRENT_USER\" + Key + @"\";

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        }

        [Fact] // D5: connection settings written under LdREGRoot and read back
        public void ConnectionSettings_WrittenAndReadBack()
        {
            var app = new TorvazaADODBApplication("", "", Root + "DBSetup", "", "", "");
            app.BulitDBLDCmmEDWriteRegedit("服务器", "数据库", "用户", "密码");
            Assert.Equal("服务器", Registry.GetValue(Root + "DBSetup", "ServerIP", null));
            string server = "", db = "", user = "", password = "";
            app.BulitDBLDCmmEDReadRegedit(ref server, ref db, ref user, ref password);
            Assert.Equal(new[] { "服务器", "数据库", "用户", "密码" }, new[] { server, db, user, password });
        }

        [Fact] // O5: a window's size saved to the registry (as numbers) and restored
        public void WindowSize_SavedAndRestored()
        {
            var form = new Form { Name = "窗体", Size = new Size(321, 234) };
            var zoom = new AutoZoomContrlsOfWindows();
            zoom.WriteRegWindowsWidthAndHeight(form, Root);
            Assert.Equal(321, Registry.GetValue(Root.TrimEnd('\\'), "窗体_Width", null));
            form.Size = new Size(500, 400);
            zoom.ReadRegWindowsWidthAndHeight(form, Root);
            Assert.Equal(new Size(321, 234), form.Size);
            zoom.ReadRegWindowsWidthAndHeight(form, Root + @"未存\"); // nothing saved there: the size stays
            Assert.Equal(new Size(321, 234), form.Size);
        }
    }
}
