using System;
using System.Text.RegularExpressions;

namespace Torvaza
{
    public class studyClass
    {
        /// <summary>
        /// 去掉前台得到的HTML格式标记
        /// </summary>
        public static string StripHTML(string strHtml)
        {
            // Order matters: script blocks are removed before the generic tag pattern, so script
            // bodies go along with their tags. Entities are decoded only after tags are stripped,
            // so an encoded &lt; becomes a literal '<' that the tag pattern never sees.
            // Attribute names and values are matched atomically and a value needs '=', so text after a
            // stray '<' fails at once instead of being tried every way it can be split.
            string[] aryReg ={
            @"<script[^>]*?>[\s\S]*?</script>",
            @"<(\/\s*)?!?((\w+:)?\w+)((?>[\w:-]+)(\s*=\s*(?>(([""'])(\\[""'tbnr]|[^\7])*?\7|[^\s""'=<>`]+))|.{0})|\s)*?(\/\s*)?>",
            @"([\r\n])[\s]+",
            @"&(quot|#34);",
            @"&(amp|#38);",
            @"&(lt|#60);",
            @"&(gt|#62);", 
            @"&(nbsp|#160);", 
            @"&(iexcl|#161);",
            @"&(cent|#162);",
            @"&(pound|#163);",
            @"&(copy|#169);",
            @"&#(\d+);",
            @"-->",
            @"<!--.*\n"
            };

            // Each entry is the replacement for the pattern at the same index in aryReg, so both
            // arrays must stay the same length and in the same order. If strReplace is shorter,
            // the loop throws IndexOutOfRangeException.
            string[] strReplace = { "", "", "", "\"", "&", "<", ">", "   ", "\xa1",  "\xa2", "\xa3", "\xa9", "", "\r\n", "" };

            string strOutput = strHtml;
            // Each pass works on the output of the previous pass, so a later pattern can match
            // text produced by an earlier replacement.
            for (int i = 0; i < aryReg.Length; i++)
            {
                // A new Regex is built for every pattern on every call, and all of them use
                // IgnoreCase, so "&QUOT;" is decoded the same as "&quot;".
                Regex regex = new Regex(aryReg[i], RegexOptions.IgnoreCase);
                strOutput = regex.Replace(strOutput, strReplace[i]);
            }

            // Any '<' or '>' still left is removed here, including ones just decoded from &lt; and
            // &gt;. This means those entities never survive into the result.
            strOutput = strOutput.Replace("<", "");
            strOutput = strOutput.Replace(">", "");
            // This also removes the "\r\n" that the "-->" pattern inserted. The returned text
            // therefore has no CRLF line breaks.
            strOutput = strOutput.Replace("\r\n", "");

            return strOutput;
        }


        /// <summary>
        /// This is a console demo that only writes output. It blocks on a message box between
        /// examples 2 and 3.
        /// </summary>
        public static void 正则表达式例子()
        {
            System.Text.RegularExpressions.Regex reg;
            MatchCollection mc;//设定一个匹配对象来保存获得的结果
            string[] arCls;//设定字符串数值
            string strInput, strPattern;//设定表达式,输入字符串类型

            //
            //================1、Exsample：简单的匹配获取类型=================
            //
            strInput = "abcdefg";
            strPattern = @"a";
            mc = Regex.Matches(strInput, strPattern, RegexOptions.IgnoreCase);
            foreach (Match pMatch in mc)
            {
                Console.WriteLine(pMatch.Index);
            }

            string[] aryPattern = { @"(?=<a\s*)/w", @"b", @"c\w", @"^a", @"g$", @"[a-c]", @"(?<text>d)", @"(?<text>d)", @"[^a]" };
            foreach (string pattern in aryPattern)
            {
                strPattern = pattern;
                mc = Regex.Matches(strInput, strPattern, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                foreach (Match pMatch in mc)
                {
                    Console.WriteLine(pMatch.Index);
                }
            }

            //
            //================2、Exsample：获取匹配的内容=================
            //
            strInput = "<StringArray> <String>66</String> <String>77</String> <String><![CDATA[ <asff> ]]></String> <String>0.00</String> </StringArray> ";
            // The [^<]+ part cannot match the CDATA entry, because its content holds '<'. So only
            // 66, 77 and 0.00 are matched.
            strPattern = @"<String[^>]*>(?<text>[^<]+)</String>";
            mc = Regex.Matches(strInput, strPattern, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
            foreach (Match pMatch in mc)
            {
                Console.WriteLine(pMatch);
            }
            System.Windows.Forms.MessageBox.Show("");

            //
            //================3、Exsample：拆分字符串=================
            //
            reg = new Regex(@"\s");
            arCls = reg.Split("<StringArray> <String>66</String> <String>77</String> </StringArray>");
            foreach (string s in arCls)
            {
                Console.WriteLine(s);
            }

            // When Regex.Split is used with a capture group, the captured tag names are included
            // in the resulting array alongside the text between tags.
            reg = new Regex(@"<(\w+)[^>]*>");//匹配所有XML标记
            arCls = reg.Split(@"<list_row><id>47</id><parentid>38</parentid><name>开班信息</name><filename>2004-11-5_35301149571.html</filename><filepath>/news/2004_11/2004-11-5_35301149571.html</filepath><isseria>0</isseria><joinupdateseria>0</joinupdateseria><seriano>0</seriano><orderno>0</orderno></list_row>
  <list_row><id>28</id><parentid>0</parentid><name>新闻中心</name><filename>2004-7-13_193516412554.html</filename><filepath>/news/2004_07/2004-7-13_193516412554.html</filepath><isseria>0</isseria><joinupdateseria>0</joinupdateseria><seriano>0</seriano><orderno>1</orderno></list_row> ");
            foreach (string s in arCls)
            {
                Console.WriteLine(s);
            }

            //
            //================4、Exsample：判断是否匹配=================
            //
            string strText = "<script language=\"javascript\" type=\"text/javascript\" src=\"../../UpFile/ADS/brain.js\"></script>";
            reg = new Regex("<script[^>]*?>[\\s\\S]*?<\\/script>", RegexOptions.IgnoreCase);
            if (reg.IsMatch(strText))
            {
                Console.WriteLine("匹配");
            }
            else
            {
                Console.WriteLine("不匹配");
            }

            strText = "style='Z-INDEX: 1000; VISIBILITY: visible; width: 100%; height: 750; background: black;'";
            reg = new Regex("(style=['\"][\\w:;\\s'\\\\/\\-]+['\"])|(on[\\w]+=['\"]([\\w.;:\\[\\]\\(\\)]+)['\"])", RegexOptions.IgnoreCase);
            if (reg.IsMatch(strText))
            {
                Console.WriteLine("匹配");
            }
            else
            {
                Console.WriteLine("不匹配");
            }

            strText = @"#Layer1 {Z-INDEX: 1000; VISIBILITY: visible; width: 100%; height: 750; background: black;}";
            reg = new Regex("(style=\"[\\w:;\\s]+\")|(on[\\w]+=\"([\\w.;:\\[\\]\\(\\)]+)\")", RegexOptions.IgnoreCase);
            if (reg.IsMatch(strText))
            {
                Console.WriteLine("匹配");
            }
            else
            {
                Console.WriteLine("不匹配");
            }

            for (int i = 0; i < 100; i++)
            {
                Console.WriteLine("{0} * 8 = {1}", i, i * 8);
            }
        }

    }
}
