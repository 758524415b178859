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
using System.Runtime.CompilerServices;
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
		/// and the instance calls then throw NullReferenceException. NoInlining keeps every wrapper
		/// as its own stack frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object Rai5hoRZCnMKlBUNpRh (Object a, Object b)
		{
			// An invalid pattern in b throws ArgumentException here. The matches themselves are
			// found lazily, as the collection is read.
			return Regex.Matches((string) a, (string) b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void VjwvidR21XP3nBAVEjG (Object a, Object b)
		{
			提取文本串中的邮箱((string) a, (string) b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object RJPXyBRImpJTKWGFG0G (Object a)
		{
			return File.ReadAllText((string) a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object eSm9M1RgU0YKRRFJXxW (Object a, Object b)
		{
			return((Regex) a).Matches((string) b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void dFD3L9RfG5mtPwGjkGs (Object a, Object b)
		{
			// Creates the file if it does not exist yet.
			File.AppendAllText((string) a, (string) b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object HqSKcgRoDTW4GBtknRX (Object a, Object b, Object c)
		{
			return Regex.Replace((string) a, (string) b, (MatchEvaluator) c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object Gn9qO6RHf3huYqhdoQa (Object a)
		{
			return File.ReadAllLines((string) a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object O3CBgdRYxvswHDlwtgn (Object a)
		{
			return 去空行去重复记录((string[]) a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object t5leRbRO89RbS9W95Kc (Object a)
		{
			// This reports the detected encoding only after the reader has read. Before the first
			// read it gives the encoding passed to the constructor.
			return((StreamReader) a).CurrentEncoding;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void lGJkG2RAb7p39o0EWCc (Object a, Object b)
		{
			单空格分隔行数据((string[]) a, (string[]) b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool tctxSpRNXmfdGQA0d2s (Object a)
		{
			return File.Exists((string) a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object tKesRsRajIClcchd6q6 (Object a)
		{
			return 绝对路径分项((string) a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double zoxoXeRdWRp64dGnXH1 (Object a, double startNx, double startEy, double endNx, double endEy)
		{
			return((TorvazaSurveyingAndMaping.SimpleSurveyCompute) a).TwoPointDistance(startNx, startEy, endNx, endEy);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double eoP1u0RmNk3QdiTQD4r (double a)
		{
			return Math.Abs(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int j1XR7TRRZDHoSjxePQa (Object a)
		{
			return((List<TorvazaSurveyingAndMaping.Point>) a).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int SsfSvoRwcH6bwbGhSEa (Object a, Object b, int c, int d)
		{
			// Read may return fewer than d bytes before the end of the stream, and returns 0 only
			// at the end, so callers must loop.
			return((Stream) a).Read((byte[]) b, c, d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void qv3jZoRGilf31xWTaaw (Object a)
		{
			((Stream) a).Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object bHHludRhAMHrnKPP3HR (Object a)
		{
			return((string) a).ToCharArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object Q5d6SoRUpWQUBVNBms5 (Object a, Object b, int c, int d)
		{
			return((Encoding) a).GetBytes((char[]) b, c, d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object QIOOqSRnheRr616iBph (Object a, Object b)
		{
			return((Encoding) a).GetChars((byte[]) b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object Xw1ubJRQ7eOIq80Mkgk ()
		{
			return Screen.PrimaryScreen;
		}

		/// <summary>
		/// Bounds covers the whole screen, taskbar included.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Rectangle Ei7q2gRvVPTiUVswv0y (Object a)
		{
			return((Screen) a).Bounds;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int j9Y19WRW9hCbGWiF8D0 (Object a)
		{
			return((Control) a).Width;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FldPqQRpKot5W7EvCm8 (Object a, int b)
		{
			((Control) a).Left = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int eQfQHyRyFc4OMIjT4Hv (Object a)
		{
			return((Control) a).Height;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void bYviuARjDwg1lwDS9UD (Object a, int b)
		{
			((Control) a).Top = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object uB3siKRL9DAuEPw5TJj (Object a)
		{
			return 去掉重复的字符串项((string[]) a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object xlIWFLRXdXaagm0WtrU (Object a, int b)
		{
			// Keeps only the text before index b: "abcdef" with 3 gives "abc". An index past the
			// length throws.
			return((string) a).Remove(b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object LreiJbRcaQMqvTD6CIn (Object a, int b)
		{
			// Keeps the text from index b on: "abcdef" with 3 gives "def".
			return((string) a).Substring(b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object OgXlkrR4JOQ7wjGnNVh (Object a, char b, char c)
		{
			return((string) a).Replace(b, c);
		}

		

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object KE84lwRbqxiYTaZqZY5 (Object a)
		{
			return 字符串数组To双精度数组((string[]) a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void eHoUiJRs6mDCqowwO9E (Object a, Object b, bool c)
		{
			// With c false, an existing target file makes this throw IOException. With c true it
			// is overwritten.
			File.Copy((string) a, (string) b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object v93c5mR1YJpYNaReFFx (Object a, Object b, Object c)
		{
			return 备份文件((string) a, (string) b, (string) c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double s25cY2RxF95ly83xgo3 (double a, int b)
		{
			// Midpoints round to even: 0.125 with 2 digits gives 0.12, not 0.13. b must be 0 to
			// 15.
			return Math.Round(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void xKepfqRtL8ieL0PR3oV (Object a, Object b)
		{
			单空格分隔行数据((string) a, (string[]) b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object D3nfRURShjKZLc2merq ()
		{
			return Process.GetProcesses();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object bmltuPR52rVIpX4YZue (Object a)
		{
			return((Process) a).ProcessName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int c5hLM3R7sOHo3v5iMor (Object a)
		{
			return((Process) a).Id;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object fRbW0GRDbinxQ30exlD (Object a)
		{
			// Reading Modules throws Win32Exception for processes the caller may not inspect, such
			// as a 64-bit process seen from a 32-bit one.
			return((Process) a).Modules;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int fQnqcJRM4uAu8VMN6yQ (Object a)
		{
			return((ReadOnlyCollectionBase) a).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object RpFoKRReOat9Fs1Gy4U (Object a, int b)
		{
			return((ProcessModuleCollection) a)[b];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object TmFECCRPyXKQiA4YC9E (Object a)
		{
			return((ProcessModule) a).FileName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object I5LnYpR6xqQJv9Crkqo (Object a)
		{
			return Process.GetProcessesByName((string) a);
		}

		/// <summary>
		/// Kill ends the process at once, with no chance to save or clean up.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void xrtxFUR9UcwMeWcfatW (Object a)
		{
			((Process) a).Kill();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object QleGDnRVoJgbohLNXLQ (Object a)
		{
			return((Process) a).StartInfo;
		}

		/// <summary>
		/// CreateNoWindow takes effect only when UseShellExecute is false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void qlm5lYRFv5YhoLdbE2s (Object a, bool b)
		{
			((ProcessStartInfo) a).CreateNoWindow = b;
		}

		/// <summary>
		/// Start returns false when an existing process was reused and no new one started.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool LiM41NR0ICSYFIyJ7OL (Object a)
		{
			return((Process) a).Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BArNovRijQK9Dx2vGXj (Object a, Object b, int c, int d)
		{
			((Stream) a).Write((byte[]) b, c, d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object CMlgy4RTMuZK53GRUws (Object a)
		{
			// This blocks on the network. An unknown host throws SocketException.
			return Dns.GetHostEntry((string) a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object n2AjouRluC94x2XW0K5 (Object a)
		{
			return((IPHostEntry) a).AddressList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object oJVwKcRCOSvvr1e7fx0 (Object a, int b, int c)
		{
			// b and c are the offset and length within the char array. Text that is not valid
			// base64 throws FormatException.
			return Convert.FromBase64CharArray((char[]) a, b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object wt7y4fRuUnJS38Q5PBf (Object a)
		{
			// An unknown encoding name throws ArgumentException.
			return Encoding.GetEncoding((string) a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object S8r1ONRBNegUe58mRoo (Object a, Object b)
		{
			return((Encoding) a).GetString((byte[]) b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object VJmgGYRkyscIQvSZGUZ (Object a, Object b, StringSplitOptions c)
		{
			// With RemoveEmptyEntries, runs of separators give no empty items: "a  b" split on
			// space yields two items, not three.
			return((string) a).Split((char[]) b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte NPmeMMR3omyXU0nKLij (Object a, int b)
		{
			// b must be 2, 8, 10 or 16. "ff" in base 16 gives 255, and values above 255 throw
			// OverflowException.
			return Convert.ToByte((string) a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object hc3DPNRqhx0sm5eLPtb (Object a)
		{
			return((List<byte>) a).ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte N26VUVR8V6fETRNtZFK (Object a, NumberStyles b)
		{
			// With NumberStyles.HexNumber, "1A" gives 26. A "0x" prefix is not accepted.
			return byte.Parse((string) a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object RLYriIRKZ5nYOpcugaX (Object a, Object b, int c, int d)
		{
			return((Encoding) a).GetString((byte[]) b, c, d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void TfK1XSRr4BK5y6OnChT (Object a)
		{
			// Reverses the array in place.
			Array.Reverse((Array) a);
		}
		

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int U6s1KMRJPmc6TrMj3cC (Object a)
		{
			return ((MatchCollection) a).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object sMFhPsRERvbYSuCfAac (Object a, Object b)
		{
			return Regex.Match((string) a, (string) b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int jLTAmtRzmA1x60HHBPY (Object a)
		{
			return 得到字符串字节数((string) a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object axlLSiwZlFuwji1j5o8 (Object a)
		{
			return((ArrangedElementCollection) a).GetEnumerator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object N2GQCew2Rr8DZYEcdDw (Object a)
		{
			return((MemberInfo) a).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object HoWYlowInuDCe9NDiVD (Object a)
		{
			return((Control) a).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void MPOYlGwgwHnMUY1UGcZ (Object a)
		{
			Console.Write((string) a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int Rj2HsvwfkkGkFcqH9yE (Object a)
		{
			return((ArrangedElementCollection) a).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object OSixwlwoV7wCAixaAC8 (Object a)
		{
			return((DirectoryInfo) a).GetFiles();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int DCEwxVwH3nKSecpeVhS (Object a, Object b)
		{
			// This comparison is culture-sensitive. An empty b returns 0, and text that is absent
			// returns -1.
			return((string) a).IndexOf((string) b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void YnBOm4wYyuU2ClQmwWH ()
		{
			Console.WriteLine();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void zvZJIywOm4pHQTMrdiR (Object a, Object b)
		{
			Console.Write((string) a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void zP2tynwAo5ypcKJm86H (Object a, Object b, Object c)
		{
			Console.Write((string) a, b, c);
		}

		/// <summary>
		/// Pads with spaces on the left to a total width of b. A longer string comes back
		/// unchanged, and a negative b throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object mKnq1awNRsPNabCT6AF (Object a, int b)
		{
			return((string) a).PadLeft(b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Object TqbrJIwaKnnIlZLbLjk (Object a, int b)
		{
			return((string) a).PadRight(b);
		}
	}
}
