// Stands in for IWshRuntimeLibrary, the COM library of the Windows Script Host Object Model: the
// shell's registry calls RegRead, RegWrite and RegDelete. They hand on to Microsoft.Win32.Registry
// (Mono keeps it in files), with WSH's naming rules: the name starts with its root
// (HKEY_CURRENT_USER or HKCU, HKEY_LOCAL_MACHINE or HKLM); a name ending in a backslash names a
// key (its default value), otherwise the last part names a value of the key before it.
using System;
using Microsoft.Win32;

namespace IWshRuntimeLibrary
{
    public interface IWshShell3
    {
        object RegRead(string Name);
        void RegDelete(string Name);
    }

    public class WshShell : IWshShell3
    {
        /// <summary>The value of that name; throws when the key or value is missing.</summary>
        public object RegRead(string Name)
        {
            string path, value;
            RegistryKey root = Split(Name, out path, out value);
            using (RegistryKey key = root.OpenSubKey(path))
            {
                object read = key == null ? null : key.GetValue(value);
                if (read == null) throw new ArgumentException("Unable to open registry key \"" + Name + "\" for reading.");
                return read;
            }
        }

        public void RegWrite(string Name, object Value, object Type)
        {
            RegWrite(Name, ref Value, ref Type);
        }

        /// <summary>
        /// Writes the value, creating its key. Type is "REG_SZ" (also when empty) or "REG_DWORD",
        /// whose value is taken as a number.
        /// </summary>
        public void RegWrite(string Name, ref object Value, ref object Type)
        {
            string path, value;
            RegistryKey root = Split(Name, out path, out value);
            string type = Convert.ToString(Type);
            object written;
            RegistryValueKind kind;
            if (type == "" || type == "REG_SZ")
            {
                written = Convert.ToString(Value);
                kind = RegistryValueKind.String;
            }
            else if (type == "REG_DWORD")
            {
                written = Convert.ToInt32(Value);
                kind = RegistryValueKind.DWord;
            }
            else throw new ArgumentException("Invalid registry value type \"" + type + "\" for \"" + Name + "\".");
            using (RegistryKey key = root.CreateSubKey(path))
                key.SetValue(value, written, kind);
        }

        /// <summary>Deletes the value, or the key when the name ends in a backslash; throws when it is missing.</summary>
        public void RegDelete(string Name)
        {
            string path, value;
            RegistryKey root = Split(Name, out path, out value);
            if (Name.EndsWith("\\"))
            {
                int last = path.LastIndexOf('\\');
                using (RegistryKey parent = last < 0 ? root : root.OpenSubKey(path.Substring(0, last), true))
                {
                    if (parent == null) throw new ArgumentException("Unable to remove registry key \"" + Name + "\".");
                    parent.DeleteSubKey(path.Substring(last + 1), true);
                }
                return;
            }
            using (RegistryKey key = root.OpenSubKey(path, true))
            {
                if (key == null) throw new ArgumentException("Unable to remove registry key \"" + Name + "\".");
                key.DeleteValue(value, true);
            }
        }

        /// <summary>The root of a WSH name, the key's path under it and the value's name ("" for a key).</summary>
        private static RegistryKey Split(string name, out string path, out string value)
        {
            int first = name.IndexOf('\\');
            string root = first < 0 ? name : name.Substring(0, first);
            string rest = first < 0 ? "" : name.Substring(first + 1);
            int last = rest.LastIndexOf('\\');
            path = last < 0 ? "" : rest.Substring(0, last);
            value = rest.Substring(last + 1);
            switch (root.ToUpperInvariant())
            {
                case "HKEY_CURRENT_USER":
                case "HKCU":
                    return Registry.CurrentUser;
                case "HKEY_LOCAL_MACHINE":
                case "HKLM":
                    return Registry.LocalMachine;
            }
            throw new ArgumentException("Invalid root in registry key \"" + name + "\".");
        }
    }

    public class WshShellClass : WshShell
    {
    }
}
