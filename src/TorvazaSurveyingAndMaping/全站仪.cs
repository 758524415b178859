/*
 * Converts a total-station XML export into comma-separated text lines. The constructor copies the
 * export and derives the output path, and the three public conversion entry points each load that
 * copy through XMLToNode. They pick one or more station elements from the fourth child of the
 * document's second top-level node. NDHVToNode flattens each station into NDHVv records, using
 * NDHVUp for each observation, and 全站仪XMLToTxt appends them to the output file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;


namespace Torvaza.TorvazaSurveyingAndMaping
{
    public class 全站仪
    {
        /// <summary>
        /// Output path: the input path with ".txt" appended, so "s.xml" becomes "s.xml.txt".
        /// </summary>
        string 文件路径输出 { get; set; }
        string Xml文件路径 { get; set; }
        public 全站仪(string 全站仪Xml文件)
        {
            // The copy is taken here, once, so every later load reads the file as it was at
            // construction.
            this.Xml文件路径 = this.复制Xml文件(全站仪Xml文件);
            this.文件路径输出 = 全站仪Xml文件 + ".txt";
        }

        /// <summary>
        /// 全站仪XML转Txt
        /// </summary>
        /// <param name="观测值集"></param>
        public void 全站仪XMLToTxt(List<NDHVv> 观测值集)
        {

            // Appends without clearing, so callers that want a fresh file delete it first. The
            // written fields are name, slope distance, horizontal angle, vertical angle and
            // height; 平距 is never written, and null fields print as empty.
            foreach (var item in 观测值集)
            {
                File.AppendAllText(this.文件路径输出, $"{item.点名},{item.斜距},{item.水平角},{item.垂直角},{item.标高}\r\n");
            }
        }

        /// <summary>
        /// 全站仪XML转Txt
        /// </summary>
        public void 全站仪XMLToTxtFirst()
        {
            XmlNodeList 全站仪Node = this.XMLToNode();
            // Index 2 is the first element the conversions read; elements 0 and 1 are skipped here
            // and in the All loop.
            List<NDHVv> 观测值集 = NDHVToNode(全站仪Node[2]);
            // Deleting first keeps repeated runs from piling onto old output, since the writer
            // only appends.
            File.Delete(this.文件路径输出);
            this.全站仪XMLToTxt(观测值集);
        }

        /// <summary>
        /// 全站仪XML转Txt
        /// </summary>
        public void 全站仪XMLToTxtEnd()
        {
            XmlNodeList 全站仪Node = this.XMLToNode();
            List<NDHVv> 观测值集 = NDHVToNode(全站仪Node[全站仪Node.Count - 1]);
            File.Delete(this.文件路径输出);
            this.全站仪XMLToTxt(观测值集);
        }

        /// <summary>
        /// 全站仪XML转Txt
        /// </summary>
        public void 全站仪XMLToTxtAll()
        {
            XmlNodeList 全站仪Node = this.XMLToNode();
            File.Delete(this.文件路径输出);
            // Every element from index 2 onward is written, each block followed by a separator
            // line starting with "#".
            for (int i = 2; i < 全站仪Node.Count; i++)
            {
                List<NDHVv> 观测值集 = NDHVToNode(全站仪Node[i]);
                this.全站仪XMLToTxt(观测值集);
                File.AppendAllText(this.文件路径输出, $"#\t\t20210812\t\t\t\t\t\t\t\t\r\n");
            }
        }

        XmlNodeList XMLToNode()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(this.Xml文件路径);
            // Fixed positions, not names: a file whose top-level nodes differ in order or count
            // throws or reads the wrong element.
            XmlNode node = doc.ChildNodes[1].ChildNodes[3];
            XmlNodeList nodeList = node.ChildNodes;

            return nodeList;
        }
        List<NDHVv> NDHVToNode(XmlNode node)
        {

            string 目标点 = "";
            string 斜距第一 = "";
            string 水平角第二 = "";
            string 标高中第二 = "";

            List<NDHVv> list = new List<NDHVv>();
            NDHVv value = new NDHVv();

            // The station name and its slope distance come from the second and third attributes by
            // position.
            目标点 = node.Attributes[1].Value;
            斜距第一 = node.Attributes[2].Value;
            foreach (XmlNode item3 in node.ChildNodes)
            {
                if (item3.Name == "Dir")
                {
                    // When several Dir children occur, the last one's values win.
                    水平角第二 = item3.Attributes[1].Value;
                    XmlNode PointOrPole = item3.ChildNodes[0];
                    标高中第二 = PointOrPole.Attributes[0].Value;
                }

                if (item3.Name == "Obs" && item3.Attributes["Face"].Value == "1")
                {
                    NDHVUp(list, item3);
                }
                if (item3.Name == "Obs" && item3.Attributes["Face"].Value == "2")
                {
                    NDHVUp(list, item3);
                }
                // A Pole loop adds a bare "P" marker record, then the observation held in the
                // loop's second child.
                if (item3.Name == "Loop" && item3.Attributes["Face"].Value == "Pole")
                {
                    value = new NDHVv();
                    value.点名 = "P";
                    list.Add(value);
                    XmlNode node5 = item3.ChildNodes[1];
                    NDHVUp(list, node5);
                }
            }

            // Inserting this first and the station record below at index 0 gives the order:
            // station, Dir reference, then observations. Without a Dir child, its name and angle
            // stay "".
            value = new NDHVv();
            value.点名 = 标高中第二;
            value.斜距 = "0.00";
            value.水平角 = 水平角第二;
            value.垂直角 = "+90.00.00";
            value.标高 = "0";
            list.Insert(0, value);

            value = new NDHVv();
            value.点名 = 目标点;
            value.斜距 = 斜距第一;
            list.Insert(0, value);


            return list;
        }

        /// <summary>
        /// Builds one record from an observation node and appends it to the list.
        /// </summary>
        private static void NDHVUp(List<NDHVv> list, XmlNode 观测节点)
        {
            NDHVv value = new NDHVv();
            XmlNodeList PointOrPoleChild = 观测节点.ChildNodes;
            foreach (XmlNode item4 in PointOrPoleChild)
            {
                if (item4.Name == "PointOrPole")
                {
                    // Only the first PointOrPole child supplies the name.
                    value.点名 = item4.Attributes["Name"].Value;
                    break;
                }
            }

            XmlAttributeCollection ObsAttributes = 观测节点.Attributes;
            // Attributes are mapped as named here: Hz to 标高, V to 水平角, SD to 斜距, HD to 平距, D to
            // 垂直角; others are ignored.
            foreach (XmlAttribute item5 in ObsAttributes)
            {
                if (item5.Name == "Hz")
                {
                    value.标高 = 观测节点.Attributes["Hz"].Value;
                }
                else if (item5.Name == "V")
                {
                    value.水平角 = 观测节点.Attributes["V"].Value;
                }
                else if (item5.Name == "SD")
                {
                    value.斜距 = 观测节点.Attributes["SD"].Value;
                }
                else if (item5.Name == "HD")
                {
                    value.平距 = 观测节点.Attributes["HD"].Value;
                }
                else if (item5.Name == "D")
                {
                    value.垂直角 = 观测节点.Attributes["D"].Value;
                }

            }

            // The distance is tagged by its source. SD "12.345" becomes "12.345-", HD alone
            // "12.300" becomes "12.300-L", and neither gives "0.00".
            if (value.斜距 == null && value.平距 == null)
            {
                value.斜距 = "0.00";
            }
            else if (value.斜距 != null)
            {
                value.斜距 = value.斜距 + "-";
            }
            else if (value.平距 != null)
            {
                value.斜距 = value.平距 + "-L";
            }
            if (value.水平角 == null)
            {
                value.水平角 = "+00.00.00";
            }
            if (value.垂直角 == null)
            {
                value.垂直角 = "+90.00.00";
            }
            list.Add(value);
        }

        /// <summary>
        /// Copies the export to a new file beside it (extension .copy.xml), rereading it with the
        /// system default encoding; later loads read this copy and the input is left as it is.
        /// </summary>
        string 复制Xml文件(string xml文件)
        {


            string[] 行集 = File.ReadAllLines(xml文件, Encoding.Default);
            // Example: "survey.xml" becomes "survey.copy.xml". WriteAllLines with no encoding
            // writes UTF-8, so the copy holds the text re-encoded from the default code page.
            string 副本文件 = Path.ChangeExtension(xml文件.Replace("<", ""), ".copy.xml");
            File.WriteAllLines(副本文件, 行集);

            return 副本文件;
        }

        /// <summary>
        /// One output row; every field is the raw attribute text or a fixed default, never parsed
        /// as a number.
        /// </summary>
        public struct NDHVv
        {
            public string 点名;

            public string 斜距;

            public string 平距;

            public string 水平角;

            public string 垂直角;

            public string 标高;
        }
    }
}
