/*
 * Customizes how Windows Explorer shows a folder by writing Desktop.ini entries through the
 * kernel32 profile-string API, and moves a folder into a per-drive FolderSafe store and back by
 * scripting cmd.exe. Every public instance method works on the single folder path given to the
 * constructor. ChangeIcon, ChangeImage and Disguise each clear the attributes on an existing
 * Desktop.ini, write their keys, then mark both the file and the folder as System. Encrypt records
 * an MD5 hash of the password in the registry before moving the folder, and Decrypt checks that
 * same hash before copying the folder back, so both must hash with UserMd5.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Diagnostics;
namespace Torvaza.torvazaDirectoryFile
{
    /// <summary>
    /// Holds one target folder; the parameterless constructor leaves pathOfFolder null, so the
    /// folder methods need the other constructor.
    /// </summary>
    public class ChangeFolder
    {
        /// <summary>
        /// Folder path with no trailing backslash, e.g. "D:\\Photos\\Trip"; every method appends
        /// "\\Desktop.ini" or takes the last segment after it.
        /// </summary>
        private string pathOfFolder;

        /// <summary>
        /// 无参的构造函数
        /// </summary>
        public ChangeFolder()
        {

        }

        /// <summary>
        /// 指定文件夹路径的构造函数
        /// </summary>
        /// <param name="pathOfFolder"></param>
        public ChangeFolder(string pathOfFolder)
        {
            this.pathOfFolder = pathOfFolder;
        }
        /// <summary>
        /// 修改文件夹图标
        /// </summary>
        /// <param name="iconPath">图标文件路径</param>
        /// <param name="index">图标索引</param>
        public void ChangeIcon(string iconPath, string index)
        {
            // Windows reads IconFile and IconIndex under [.ShellClassInfo] in a folder's
            // Desktop.ini to pick its icon.
            const string strSection = ".ShellClassInfo"; 
            const string strIndexKey = "iconindex";
            const string strKey = "iconfile";             

            if ((new FileInfo(pathOfFolder + "\\Desktop.ini")).Exists)
            {
                FileAttributes ft = new FileInfo(pathOfFolder + "\\Desktop.ini").Attributes;

                // FileAttributes.Normal is only valid on its own, so the text contains "Normal"
                // only when no other flag is set; anything else, such as the
                // ReadOnly|Hidden|System left by an earlier call, is reset so the file can be
                // rewritten.
                bool notNormal = (ft.ToString().IndexOf("Normal") == -1);
                if (notNormal)
                {
                    (new FileInfo(pathOfFolder + "\\Desktop.ini")).Attributes = FileAttributes.Normal;
                }
            }

            // The INI API creates Desktop.ini if it is missing and replaces an existing key's
            // value; its return value is ignored here.
            WritePrivateProfileString(strSection, strIndexKey, index, pathOfFolder + "\\Desktop.ini");
            WritePrivateProfileString(strSection, strKey, iconPath, pathOfFolder + "\\Desktop.ini");

            // This replaces all of the folder's attributes with System alone; Explorer only reads
            // Desktop.ini in a folder marked System or ReadOnly.
            File.SetAttributes(pathOfFolder, FileAttributes.System);
            File.SetAttributes(pathOfFolder + "\\Desktop.ini", FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);
        }

        /// <summary>
        /// 改文件夹图片
        /// </summary>
        /// <param name="imagePath">路径</param>
        public void ChangeImage(string imagePath)
        {
            // The GUID-named key is written in two places: as a key under [ExtShellFolderViews]
            // whose value is itself, and as its own section holding IconArea_Image.
            const string strSection = "ExtShellFolderViews";  
            const string strKey = "{BE098140-A513-11D0-A3A4-00C04FD706EC}";             
            const string strValue = "IconArea_Image";                 

            if ((new FileInfo(pathOfFolder + "\\Desktop.ini")).Exists)
            {
                FileAttributes ft = new FileInfo(pathOfFolder + "\\Desktop.ini").Attributes;

                bool notNormal = ft.ToString().IndexOf("Normal") == -1;
                if (notNormal)
                {
                    (new FileInfo(pathOfFolder + "\\Desktop.ini")).Attributes = FileAttributes.Normal;
                }
            }

            WritePrivateProfileString(strSection, strKey, strKey, pathOfFolder + "\\Desktop.ini");
            // Here strKey is the section name, so the image path lands in a [{BE098140-...}]
            // section, not under ExtShellFolderViews.
            WritePrivateProfileString(strKey, strValue, imagePath, pathOfFolder + "\\Desktop.ini");

            File.SetAttributes(pathOfFolder, FileAttributes.System);
            File.SetAttributes(pathOfFolder + "\\Desktop.ini", FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);
         }

        /// <summary>
        /// 文件夹伪装
        /// </summary>
        /// <param name="type">后缀类型 </param>
        public void Disguise(int type)
        {

            const string strSection1 = "ExtShellFolderViews";  
            const string strSection2 = "{BE098140-A513-11D0-A3A4-00C04FD706EC}"; 

            // Stays null only on the out-of-range branch, which returns before the value would be
            // written.
            string StrValue = null;
            string inipath = pathOfFolder + "\\Desktop.ini";

            bool exists = (new FileInfo(inipath)).Exists;
            if (exists)
            {
                FileInfo iniFile = new FileInfo(inipath);

                FileAttributes ft = iniFile.Attributes;

                bool notNormal = (ft.ToString().IndexOf("Normal") == -1);

                if (notNormal)
                {
                    iniFile.Attributes = FileAttributes.Normal;
                }
            }

            // Any type from 0 to 5 starts from a fresh Desktop.ini; e.g. type 2 writes the ".rar"
            // entry. File.Delete does not throw when the file is absent.
            if (type >= 0 && type < 6)
            {
                File.Delete(inipath);

                string[] disguiseMode = new string[6];
                disguiseMode[0] = "\\3991c272-426d-492c-9339-66eec6ed4a75.7z";  
                disguiseMode[1] = "\\3991c272-426d-492c-9339-66eec6ed4a75.zip"; 
                disguiseMode[2] = "\\3991c272-426d-492c-9339-66eec6ed4a75.rar"; 
                disguiseMode[3] = "\\3991c272-426d-492c-9339-66eec6ed4a75.dll"; 
                disguiseMode[4] = "\\3991c272-426d-492c-9339-66eec6ed4a75";   
                disguiseMode[5] = "\\3991c272-426d-492c-9339-66eec6ed4a75.txt";

                StrValue = disguiseMode[type];
            }
            else
            {
                // An out-of-range type, e.g. -1 or 6, just deletes Desktop.ini, leaving the
                // folder's System attribute in place.
                File.Delete(inipath);
                return;
            }

            WritePrivateProfileString(strSection1, strSection2, StrValue, inipath);
            // The file is rewritten and then locked as ReadOnly|Hidden|System, the same end state
            // as ChangeIcon and ChangeImage.
            File.SetAttributes(inipath, FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);

            File.SetAttributes(pathOfFolder,  FileAttributes.System);
        }
        /// <summary>
        /// 文件夹加密
        /// </summary>
        /// <param name="password"></param>
        public void Encrypt(string password)
        {
            string pwd, path, drive;
            Process pro;

            path = pathOfFolder;
            // Only the hash is stored; Decrypt hashes the typed password the same way and compares
            // strings.
            pwd = UserMd5(password);

            RegistryKey localMachine = Registry.LocalMachine;

            RegistryKey softwareKey = localMachine.OpenSubKey("SOFTWARE", true);

            // Creates or opens HKLM\SOFTWARE\SOFTWARE, which needs write access to HKLM; each
            // locked folder is one value whose name is its full path, so locking the same path
            // again overwrites its hash.
            RegistryKey passwordKey = softwareKey.CreateSubKey("SOFTWARE");
            passwordKey.SetValue(path, pwd);

            // Takes the drive prefix, e.g. "D:\\Photos\\Trip" gives "D:", so the store always sits
            // at the root of the folder's own drive.
            drive = pathOfFolder.Substring(0, 2);

            // cmd reads the commands below from redirected stdin; the final "exit" ends it so
            // ReadToEnd can return and WaitForExit does not hang.
            pro = new Process();
            pro.StartInfo.FileName = "cmd.exe";
            pro.StartInfo.UseShellExecute = false;
            pro.StartInfo.RedirectStandardInput = true;
            pro.StartInfo.RedirectStandardOutput = true;
            pro.StartInfo.RedirectStandardError = true;
            pro.StartInfo.CreateNoWindow = true;
            pro.Start();
            StreamWriter sIn = pro.StandardInput;

            string strRst = null;
            sIn.WriteLine("md " + Quote(drive + "\\FolderSafe"));
            // cipher /E marks FolderSafe for EFS encryption, so the folders and copies created
            // inside it afterwards are encrypted.
            sIn.WriteLine("cipher /E " + Quote(drive + "\\FolderSafe"));
            sIn.WriteLine("md " + Quote(drive + "\\FolderSafe\\Data"));
            sIn.WriteLine("md " + Quote(drive + "\\FolderSafe\\Temp"));
            sIn.WriteLine("md " + Quote(drive + "\\FolderSafe\\Store\\"));
            // Copies the folder to Store under its last path segment, e.g.
            // "D:\\FolderSafe\\Store\\Trip"; /E copies subfolders including empty ones, /I treats
            // the target as a folder, /H includes hidden and system files, /Y suppresses overwrite
            // prompts.
            sIn.WriteLine("xcopy /E /I /H /Y " + Quote(pathOfFolder) + " " + Quote(drive + "\\FolderSafe\\Store\\" + pathOfFolder.Substring(pathOfFolder.LastIndexOf("\\") + 1)));
            // The original is deleted only when xcopy reported errorlevel 0, then recreated empty
            // so the path still exists.
            sIn.WriteLine("if not errorlevel 1 rd /S /Q " + Quote(pathOfFolder));
            sIn.WriteLine("md " + Quote(pathOfFolder));
            sIn.WriteLine("attrib +S +H " + Quote(drive + "\\FolderSafe\\Data"));
            sIn.WriteLine("attrib +S +H " + Quote(drive + "\\FolderSafe\\Store\\"));
            sIn.WriteLine("exit");

            strRst = pro.StandardOutput.ReadToEnd();
            Console.WriteLine(strRst);
            pro.WaitForExit();
            pro.Close();

            // Leaves a 256-byte-buffered empty marker file in the emptied folder; Decrypt deletes
            // it by the same name.
            File.Create(pathOfFolder + "\\1234567890.txt", 256).Close();

            if (File.Exists(drive + "\\FolderSafe\\desktop.ini"))
            {
                FileInfo f = new FileInfo(drive + "\\FolderSafe\\desktop.ini");
                FileAttributes ft = f.Attributes;

                bool check = (ft.ToString().IndexOf("Normal") == -1);
                if (check)
                {
                    f.Attributes = FileAttributes.Normal;
                }
            }

            // Gives FolderSafe the same Desktop.ini entry that Disguise(0) writes for a folder.
            WritePrivateProfileString("ExtShellFolderViews", "{BE098140-A513-11D0-A3A4-00C04FD706EC}", "\\3991c272-426d-492c-9339-66eec6ed4a75.7z", drive + "\\FolderSafe\\desktop.ini");

            File.SetAttributes(drive + "\\FolderSafe", FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);
            File.SetAttributes(drive + "\\FolderSafe\\desktop.ini", FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);
        }
        /// <summary>
        /// 文件夹解密
        /// </summary>
        /// <param name="pwd"></param>
        public void Decrypt(string pwd)
        {

            string drive, name, parent, markFile;
            Process pro;

            RegistryKey localMachine = Registry.LocalMachine;
            RegistryKey softwareKey = localMachine.OpenSubKey("SOFTWARE", true);
            RegistryKey passwordKey = softwareKey.OpenSubKey("SOFTWARE", true);

            // A missing key and a missing value both read as "none", so either one means the
            // folder was never locked.
            string storedPassword = passwordKey == null ? "none" : (string)passwordKey.GetValue(pathOfFolder, "none");

            if (storedPassword == "none")
            {
                MessageBox.Show("该文件夹未加密");
                return;
            }

            // Compares uppercase hex hashes, so a wrong password is rejected before any file is
            // touched.
            if (storedPassword != UserMd5(pwd))
            {
                MessageBox.Show("密码错误");
                return;
            }

            drive = pathOfFolder.Substring(0, 2);

            if (File.Exists(drive + "\\FolderSafe\\desktop.ini"))
            {
                FileInfo f = new FileInfo(drive + "\\FolderSafe\\desktop.ini");
                FileAttributes ft = f.Attributes;

                bool check = (ft.ToString().IndexOf("Normal") == -1);
                if (check)
                {
                    f.Attributes = FileAttributes.Normal;
                }
            }

            // For "D:\\Photos\\Trip", name is "Trip"; it has to match the Store subfolder name
            // that Encrypt built from the same path.
            name = pathOfFolder.Substring(pathOfFolder.LastIndexOf("\\") + 1);
            parent = pathOfFolder.Substring(0, pathOfFolder.LastIndexOf("\\") + 1);

            pro = new Process();
            pro.StartInfo.FileName = "cmd.exe";
            pro.StartInfo.UseShellExecute = false;
            pro.StartInfo.RedirectStandardInput = true;
            pro.StartInfo.RedirectStandardOutput = true;
            pro.StartInfo.RedirectStandardError = true;
            pro.StartInfo.CreateNoWindow = true;
            pro.Start();
            StreamWriter sIn = pro.StandardInput;

            string strRst = null;
            // The md lines recreate the store folders if they are missing, so the xcopy below has
            // a source path to read.
            sIn.WriteLine("md " + Quote(drive + "\\FolderSafe\\Data"));
            sIn.WriteLine("md " + Quote(drive + "\\FolderSafe\\Store\\"));
            // Copies the stored folder back over the original path, then cipher /D decrypts it;
            // the copy in Store is not removed.
            sIn.WriteLine("xcopy /E /I /H /Y " + Quote(drive + "\\FolderSafe\\Store\\" + name) + " " + Quote(pathOfFolder));
            sIn.WriteLine("cipher /D " + Quote(pathOfFolder));
            sIn.WriteLine("exit");

            strRst = pro.StandardOutput.ReadToEnd();
            Console.WriteLine(strRst);
            pro.WaitForExit();
            pro.Close();

            markFile = pathOfFolder + "\\1234567890.txt";
            if (File.Exists(markFile))
            {
                File.Delete(markFile);
            }

            // Deletes only this folder's registry value, so other locked folders on any drive keep
            // their hashes.
            passwordKey.DeleteValue(pathOfFolder);

            // ValueCount counts the hashes still stored for other folders; when none are left, the
            // script also clears desktop.ini's attributes and re-hides FolderSafe, otherwise it
            // only re-hides Data and Store.
            if (passwordKey.ValueCount == 0)
            {
                pro.StartInfo.FileName = "cmd.exe";
                pro.StartInfo.UseShellExecute = false;
                pro.StartInfo.RedirectStandardInput = true;
                pro.StartInfo.RedirectStandardOutput = true;
                pro.StartInfo.RedirectStandardError = true;
                pro.StartInfo.CreateNoWindow = true;
                pro.Start();
                sIn = pro.StandardInput;

                sIn.WriteLine("attrib +S +H " + Quote(drive + "\\FolderSafe\\Data"));
                sIn.WriteLine("attrib +S +H " + Quote(drive + "\\FolderSafe\\Store\\"));
                sIn.WriteLine("attrib +S +H " + Quote(drive + "\\FolderSafe\\Temp"));
                // Strips System, Hidden and ReadOnly so FolderSafe\\desktop.ini becomes an
                // ordinary visible file once no folder is locked.
                sIn.WriteLine("attrib -S -H -R " + Quote(drive + "\\FolderSafe\\desktop.ini"));
                sIn.WriteLine("attrib -S -H " + Quote(drive + "\\FolderSafe\\Temp\\"));
                sIn.WriteLine("attrib +S +H " + Quote(drive + "\\FolderSafe"));
                sIn.WriteLine("exit");

                strRst = pro.StandardOutput.ReadToEnd();
                Console.WriteLine(strRst);
                pro.WaitForExit();
                pro.Close();
            }
            else
            {
                pro.StartInfo.FileName = "cmd.exe";
                pro.StartInfo.UseShellExecute = false;
                pro.StartInfo.RedirectStandardInput = true;
                pro.StartInfo.RedirectStandardOutput = true;
                pro.StartInfo.RedirectStandardError = true;
                pro.StartInfo.CreateNoWindow = true;
                pro.Start();
                sIn = pro.StandardInput;

                sIn.WriteLine("attrib +S +H " + Quote(drive + "\\FolderSafe\\Data"));
                sIn.WriteLine("attrib +S +H " + Quote(drive + "\\FolderSafe\\Store\\"));
                sIn.WriteLine("exit");

                strRst = pro.StandardOutput.ReadToEnd();
                Console.WriteLine(strRst);
                pro.WaitForExit();
                pro.Close();
            }
        }  
         /// <summary>
         /// 获取string类型MD5值
         /// </summary>
         /// <param name="str"></param>
         /// <returns></returns>
        public static string UserMd5(string str)
        {

            // Builds uppercase hex with no zero padding, e.g. byte 0x0A gives "A" and 0xFF gives
            // "FF", so hashes can vary in length; Encrypt and Decrypt stay consistent only because
            // both call this method.
            string pwd = "";
            MD5 md5 = MD5.Create();
            // UTF-8 bytes of the input are hashed, so the same password typed with different
            // Unicode text gives a different hash.
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            for (int i = 0; i < hash.Length; i++)
            {
                pwd += hash[i].ToString("X");
            }
            return pwd;
        }

        private static string Quote(string path)
        {
            // Wraps a path in double quotes so a path with spaces stays a single argument to md,
            // xcopy, cipher and attrib.
            return "\"" + path + "\"";
        }
        /********************************************
        *修改图标以及隐藏的dll函数
        * */

        [DllImport("kernel32")]
        private static extern Int64 WritePrivateProfileString(string lpSectionName,           
                                                              string lpKeyName,           
                                                              string lpString,               
                                                              string lpFileName);

        [DllImport("kernel32")]//     lpappName,                                       lpKeyName,         Value,         Filepath
        private static extern int GetPrivateProfileString(string lpApplicationName,      //  欲在其中查找条目的小节名称
                                                          string lpKeyName,              //  欲获取的项名
                                                          string lpDefault,              //  若指定的条目没找到，则返回的默认值
                                                          StringBuilder lpReturnedString,//  指向一缓冲区，该缓冲区用来装载返回的字符串
                                                          int nSize,                     //  lpReturnedString缓冲区的大小（字符数）
                                                          string lpFileName);            //  初始化文件名

    }
}
