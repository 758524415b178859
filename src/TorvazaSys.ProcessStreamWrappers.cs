/*
 * Static wrappers that each take loosely typed arguments, cast them to one concrete type and
 * forward to a single .NET call or to another method of this class, returning any result as Object
 * or a primitive. They cover regex matching, file and stream I/O, text encoding, screen and
 * control placement, process listing and control, DNS lookup, byte parsing, string slicing and
 * console output. None of them keeps state, so they can be called in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.Layout;




namespace Torvaza
{
	public partial class TorvazaSys
	{
		/// <summary>
		/// Each wrapper takes Object and casts it, so a wrong argument type throws
		/// InvalidCastException inside the wrapper and not at the caller. A null passes the cast,
		/// and the instance calls then throw NullReferenceException.
		/// </summary>
		internal static Object RegexMatches (Object a, Object b)
		{
			// The first argument is the input text and the second the pattern; an invalid pattern
			// throws ArgumentException here, but matching itself runs lazily when the collection
			// is counted or enumerated.
			return Regex.Matches((string) a, (string) b);
		}

		internal static void ExtractEmails (Object a, Object b)
		{
			// Casts both arguments and forwards to 提取文本串中的邮箱; its behaviour is set entirely by
			// that method.
			提取文本串中的邮箱((string) a, (string) b);
		}

		internal static Object ReadAllText (Object a)
		{
			return File.ReadAllText((string) a);
		}

		internal static Object RegexInstanceMatches (Object a, Object b)
		{
			// Uses the options and timeout already stored in the given Regex, unlike the static
			// overload above.
			return((Regex) a).Matches((string) b);
		}

		internal static void AppendAllText (Object a, Object b)
		{
			// Creates the file if it is missing, otherwise appends to its end.
			File.AppendAllText((string) a, (string) b);
		}

		internal static Object RegexReplaceWithEvaluator (Object a, Object b, Object c)
		{
			// The evaluator runs once per match, and its returned string replaces that match.
			return Regex.Replace((string) a, (string) b, (MatchEvaluator) c);
		}

		internal static Object ReadAllLines (Object a)
		{
			return File.ReadAllLines((string) a);
		}

		internal static Object RemoveEmptyAndDuplicateLines (Object a)
		{
			return 去空行去重复记录((string[]) a);
		}

		internal static Object GetReaderEncoding (Object a)
		{
			// A reader that detects encoding from a byte order mark only reports the detected
			// value after its first Read.
			return((StreamReader) a).CurrentEncoding;
		}

		internal static void SingleSpaceSeparateLines (Object a, Object b)
		{
			// This overload takes a string array as its first argument; SingleSpaceSeparateLinesBy
			// below passes a single string to the other 单空格分隔行数据 overload.
			单空格分隔行数据((string[]) a, (string[]) b);
		}

		internal static bool FileExists (Object a)
		{
			return File.Exists((string) a);
		}

		internal static Object SplitAbsolutePath (Object a)
		{
			return 绝对路径分项((string) a);
		}

		internal static double TwoPointDistance (Object a, double startNx, double startEy, double endNx, double endEy)
		{
			// Coordinates are passed as the start point's north and east values, then the end
			// point's.
			return((TorvazaSurveyingAndMaping.SimpleSurveyCompute) a).TwoPointDistance(startNx, startEy, endNx, endEy);
		}

		internal static double AbsoluteValue (double a)
		{
			return Math.Abs(a);
		}

		internal static int GetPointListCount (Object a)
		{
			return((List<TorvazaSurveyingAndMaping.Point>) a).Count;
		}

		internal static int ReadStream (Object a, Object b, int c, int d)
		{
			// Returns how many bytes were read, which can be fewer than d; 0 means end of stream,
			// so callers must loop to fill a buffer.
			return((Stream) a).Read((byte[]) b, c, d);
		}

		internal static void CloseStream (Object a)
		{
			((Stream) a).Close();
		}

		internal static Object StringToCharArray (Object a)
		{
			return((string) a).ToCharArray();
		}

		internal static Object GetCharBytes (Object a, Object b, int c, int d)
		{
			return((Encoding) a).GetBytes((char[]) b, c, d);
		}

		internal static Object GetByteChars (Object a, Object b)
		{
			return((Encoding) a).GetChars((byte[]) b);
		}

		internal static Object GetPrimaryScreen ()
		{
			return Screen.PrimaryScreen;
		}

		internal static Rectangle GetScreenBounds (Object a)
		{
			return((Screen) a).Bounds;
		}

		internal static int GetControlWidth (Object a)
		{
			return((Control) a).Width;
		}

		/// <summary>
		/// Combined with the width getters, this can centre a control; on a 1920-pixel screen a
		/// 400-wide control gets Left = (1920 - 400) / 2 = 760.
		/// </summary>
		internal static void SetControlLeft (Object a, int b)
		{
			((Control) a).Left = b;
		}

		internal static int GetControlHeight (Object a)
		{
			return((Control) a).Height;
		}

		internal static void SetControlTop (Object a, int b)
		{
			((Control) a).Top = b;
		}

		internal static Object RemoveDuplicateItems (Object a)
		{
			return 去掉重复的字符串项((string[]) a);
		}

		internal static Object RemoveFrom (Object a, int b)
		{
			// Remove keeps the first b characters, while SubstringFrom keeps the rest; for
			// "abcdef" and 2 they give "ab" and "cdef", and b outside 0..Length throws.
			return((string) a).Remove(b);
		}

		internal static Object SubstringFrom (Object a, int b)
		{
			return((string) a).Substring(b);
		}

		internal static Object ReplaceChar (Object a, char b, char c)
		{
			return((string) a).Replace(b, c);
		}

		

		internal static Object StringArrayToDoubleArray (Object a)
		{
			return 字符串数组To双精度数组((string[]) a);
		}

		internal static void CopyFile (Object a, Object b, bool c)
		{
			// When c is false and the target exists, File.Copy throws IOException instead of
			// overwriting.
			File.Copy((string) a, (string) b, c);
		}

		internal static Object BackupFile (Object a, Object b, Object c)
		{
			return 备份文件((string) a, (string) b, (string) c);
		}

		internal static double RoundDouble (double a, int b)
		{
			// Math.Round uses banker's rounding by default, so 0.5 rounds to 0 and 1.5 to 2 with b
			// = 0.
			return Math.Round(a, b);
		}

		internal static void SingleSpaceSeparateLinesBy (Object a, Object b)
		{
			单空格分隔行数据((string) a, (string[]) b);
		}

		internal static Object GetAllProcesses ()
		{
			return Process.GetProcesses();
		}

		internal static Object GetProcessName (Object a)
		{
			return((Process) a).ProcessName;
		}

		internal static int GetProcessId (Object a)
		{
			return((Process) a).Id;
		}

		internal static Object GetProcessModules (Object a)
		{
			// Reading Modules can throw Win32Exception for processes the caller cannot access.
			return((Process) a).Modules;
		}

		internal static int GetReadOnlyCollectionCount (Object a)
		{
			// ProcessModuleCollection derives from ReadOnlyCollectionBase, so this count works on
			// the result of GetProcessModules.
			return((ReadOnlyCollectionBase) a).Count;
		}

		internal static Object GetModuleAt (Object a, int b)
		{
			return((ProcessModuleCollection) a)[b];
		}

		internal static Object GetModuleFileName (Object a)
		{
			return((ProcessModule) a).FileName;
		}

		internal static Object GetProcessesByName (Object a)
		{
			return Process.GetProcessesByName((string) a);
		}

		/// <summary>
		/// Kill returns without waiting, so the process may still be running afterwards.
		/// </summary>
		internal static void KillProcess (Object a)
		{
			((Process) a).Kill();
		}

		internal static Object GetStartInfo (Object a)
		{
			return((Process) a).StartInfo;
		}

		internal static void SetCreateNoWindow (Object a, bool b)
		{
			((ProcessStartInfo) a).CreateNoWindow = b;
		}

		internal static bool StartProcess (Object a)
		{
			// Returns false when no new process resource was started.
			return((Process) a).Start();
		}

		internal static void WriteStream (Object a, Object b, int c, int d)
		{
			((Stream) a).Write((byte[]) b, c, d);
		}

		internal static Object GetHostEntry (Object a)
		{
			// Blocking network lookup; a name that cannot be resolved throws SocketException.
			return Dns.GetHostEntry((string) a);
		}

		internal static Object GetAddressList (Object a)
		{
			return((IPHostEntry) a).AddressList;
		}

		internal static Object FromBase64CharArray (Object a, int b, int c)
		{
			// Decodes c characters from index b; the range must hold complete Base64 groups or
			// FormatException is thrown.
			return Convert.FromBase64CharArray((char[]) a, b, c);
		}

		internal static Object GetEncodingByName (Object a)
		{
			return Encoding.GetEncoding((string) a);
		}

		internal static Object GetBytesString (Object a, Object b)
		{
			return((Encoding) a).GetString((byte[]) b);
		}

		internal static Object SplitByCharsWithOptions (Object a, Object b, StringSplitOptions c)
		{
			// With RemoveEmptyEntries, "a,,b" split on ',' gives ["a","b"]; with None it gives
			// ["a","","b"].
			return((string) a).Split((char[]) b, c);
		}

		internal static byte StringToByteInBase (Object a, int b)
		{
			// The base must be 2, 8, 10 or 16; "ff" in base 16 gives 255, and anything above 255
			// throws OverflowException.
			return Convert.ToByte((string) a, b);
		}

		internal static Object ByteListToArray (Object a)
		{
			return((List<byte>) a).ToArray();
		}

		internal static byte ParseByte (Object a, NumberStyles b)
		{
			return byte.Parse((string) a, b);
		}

		internal static Object GetBytesStringRange (Object a, Object b, int c, int d)
		{
			return((Encoding) a).GetString((byte[]) b, c, d);
		}

		internal static void ReverseArray (Object a)
		{
			Array.Reverse((Array) a);
		}
		

		internal static int GetMatchCount (Object a)
		{
			// Counting forces every match to be found.
			return ((MatchCollection) a).Count;
		}

		internal static Object RegexMatch (Object a, Object b)
		{
			// Returns the first match only; check Success, since a failed match is returned rather
			// than null.
			return Regex.Match((string) a, (string) b);
		}

		internal static int GetByteCount (Object a)
		{
			return 得到字符串字节数((string) a);
		}

		internal static Object GetArrangedElementEnumerator (Object a)
		{
			return((ArrangedElementCollection) a).GetEnumerator();
		}

		internal static Object GetMemberName (Object a)
		{
			return((MemberInfo) a).Name;
		}

		internal static Object GetControlName (Object a)
		{
			return((Control) a).Name;
		}

		internal static void ConsoleWrite (Object a)
		{
			Console.Write((string) a);
		}

		internal static int GetArrangedElementCount (Object a)
		{
			return((ArrangedElementCollection) a).Count;
		}

		internal static Object GetDirectoryFiles (Object a)
		{
			return((DirectoryInfo) a).GetFiles();
		}

		internal static int StringIndexOf (Object a, Object b)
		{
			// Culture-sensitive search that returns -1 when b is absent and 0 when b is empty.
			return((string) a).IndexOf((string) b);
		}

		internal static void ConsoleWriteLine ()
		{
			Console.WriteLine();
		}

		internal static void ConsoleWriteFormat (Object a, Object b)
		{
			// b fills {0} in the format, and in the next overload c fills {1}; "{0}-{1}" with 3
			// and 4 prints "3-4".
			Console.Write((string) a, b);
		}

		internal static void ConsoleWriteFormat (Object a, Object b, Object c)
		{
			Console.Write((string) a, b, c);
		}

		internal static Object PadLeftString (Object a, int b)
		{
			// Pads with spaces to a total width of b; if b is not greater than the length the
			// string is returned unchanged, and a negative b throws.
			return((string) a).PadLeft(b);
		}

		internal static Object PadRightString (Object a, int b)
		{
			return((string) a).PadRight(b);
		}
	}
}
