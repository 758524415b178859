/*
 * Derives national topographic sheet numbers from a longitude and latitude. Each input goes
 * through DpMSToRadin and then RadinToDegree, and the result is multiplied by 3600 to get
 * arc-seconds. 计算百万图号 then picks the 4° by 6° million-scale cell, and 计算图号 picks the row and
 * column of the sub-sheet inside that cell for a given sheet size. 计算全部图幅号 runs this for every
 * scale in a table, 计算图幅号 for one scale, and 计算图幅号1 for a fixed test point. The 图号标准化 overloads
 * strip label text from the results.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;
namespace Torvaza.TorvazaSurveyingAndMaping
{
    public partial class SimpleSurveyCompute
    {
        public List<string> 图号标准化(List<string> 图幅号)
        {
            List<string> ret = new List<string>();
            foreach (string item in 图幅号)
            {

                // Split with count 2 keeps any later colons in the second part. An item with no
                // full-width colon yields one element, so [1] throws IndexOutOfRangeException. 地形图
                // is then removed from the text after the colon.
                ret.Add(item.Split(new char[] { '：' }, 2)[1].Replace("地形图", ""));
            }
            return ret;
        }


        public List<string> 计算全部图幅号(double 经度, double 纬度)
        {
            List<string> 经纬图号 = new List<string>();
            string 经纬图号_其余 = "";
            double 经度秒, 纬度秒;
            SimpleSurveyCompute tempSimpleSurveyCompute = new SimpleSurveyCompute();
            // Arc-seconds are the unit that 计算百万图号 divides by 14400 and 21600, and the unit of the
            // gaps in the table.
            经度秒 = tempSimpleSurveyCompute.RadinToDegree(tempSimpleSurveyCompute.DpMSToRadin(经度)) * 3600;
            纬度秒 = tempSimpleSurveyCompute.RadinToDegree(tempSimpleSurveyCompute.DpMSToRadin(纬度)) * 3600;
            string 百万图号 = this.计算百万图号(经度秒, 纬度秒);


            // The million-scale entry is added before the table scales, so it is always at index 0
            // of the result.
            经纬图号.Add("国家1：1000000经纬网图：" + 百万图号);

            // Each entry has the form "label：scale, 经差″, 纬差″, 比例尺码, 行数", the fields in 计算图号's
            // argument order (GB/T 13989). The label is the text before the first comma, and it
            // keeps its full-width colon.
            string[] 比例尺信息表 = { "五十万图：50,10800,7200,B,2", "二十五万图：25,5400,3600,C,4", "十万图：10,1800,1200,D,12", "五万图：5,900,600,E,24", "二点五万图：2.5,450,300,F,48", "一万图：1.0,225,150,G,96", "五千图：0.5,112.5,75,H,192", "二千图：0.2,37.5,25,I,576" };
            foreach (string 图幅比例尺信息 in 比例尺信息表)
            {
                string[] 图幅信息 = 图幅比例尺信息.Split(',');
                // Field 0 is not used in the computation. Fields 1 to 4 give 计算图号 the sheet width
                // and height in seconds, the scale letter and the row count.
                经纬图号_其余 = this.计算图号(经度秒, 纬度秒, Convert.ToDouble(图幅信息[1].Trim()), Convert.ToDouble(图幅信息[2].Trim()), 图幅信息[3].Trim(), Convert.ToInt32(图幅信息[4].Trim()));
                // The suffix from 计算图号 starts with '-', so joining it straight to the million code
                // gives a form such as I-49-E-009-002.
                经纬图号.Add(string.Format("国家{0}经纬网图", 图幅信息[0].Replace(":", "")) + 百万图号 + 经纬图号_其余);
            }
            return 经纬图号;
        }
        /// <param name="经差">秒</param>
        /// <param name="纬差">秒</param>
        public string 计算图幅号(double 经度, double 纬度, double 经差, double 纬差, string 比例尺码, int 行数)
        {
            SimpleSurveyCompute tempSimpleSurveyCompute = new SimpleSurveyCompute();
            double 经度秒, 纬度秒;
            string 百万图号, 子图号 = "", 经纬图号;

            经度秒 = tempSimpleSurveyCompute.RadinToDegree(tempSimpleSurveyCompute.DpMSToRadin(经度)) * 3600;
            纬度秒 = tempSimpleSurveyCompute.RadinToDegree(tempSimpleSurveyCompute.DpMSToRadin(纬度)) * 3600;
            百万图号 = this.计算百万图号(经度秒, 纬度秒);
            子图号 = this.计算图号(经度秒, 纬度秒, 经差, 纬差, 比例尺码, 行数);
            // Returns the bare number with no label, for example I-49 followed by -E-009-002.
            经纬图号 = 百万图号 + 子图号;
            return 经纬图号;
        }
        public string 图号标准化(string 图号)
        {
            // Unlike the list overload, any text before a colon is kept; only 地形图 is removed.
            string ret = 图号.Replace("地形图", "");
            return ret;
        }
        public string 计算图幅号1()
        {
            //测试计算用，按示例经纬度依次计算各比例尺图号
            string 经纬图号 = "", 百万图号, 子图号 = "";
            SimpleSurveyCompute tempSimpleSurveyCompute = new SimpleSurveyCompute();
            double 纬度, 经度, 经度秒, 纬度秒, 经差, 纬差;
            string 比例尺码; int 行数;

            经度 = 108.1846;
            纬度 = 34.5001;

            经度秒 = tempSimpleSurveyCompute.RadinToDegree(tempSimpleSurveyCompute.DpMSToRadin(经度)) * 3600;
            纬度秒 = tempSimpleSurveyCompute.RadinToDegree(tempSimpleSurveyCompute.DpMSToRadin(纬度)) * 3600;

            百万图号 = this.计算百万图号(经度秒, 纬度秒);
            经纬图号 += "百万" + 百万图号;

            经差 = 10800;
            纬差 = 7200;
            比例尺码 = "B";
            行数 = 2;
            子图号 = this.计算图号(经度秒, 纬度秒, 经差, 纬差, 比例尺码, 行数);
            经纬图号 += "\r\n国家1：50万经纬网图" + 百万图号 + 子图号;

            经差 = 5400;
            纬差 = 3600;
            比例尺码 = "C";
            行数 = 4;
            子图号 = this.计算图号(经度秒, 纬度秒, 经差, 纬差, 比例尺码, 行数);
            经纬图号 += "\r\n国家1：25万经纬网图" + 百万图号 + 子图号;

            经差 = 1800;
            纬差 = 1200;
            比例尺码 = "D";
            行数 = 12;
            子图号 = this.计算图号(经度秒, 纬度秒, 经差, 纬差, 比例尺码, 行数);
            经纬图号 += "\r\n国家1：10万经纬网图" + 百万图号 + 子图号;

            经差 = 900;
            纬差 = 600;
            比例尺码 = "E";
            行数 = 24;
            子图号 = this.计算图号(经度秒, 纬度秒, 经差, 纬差, 比例尺码, 行数);
            经纬图号 += "\r\n国家1：5万经纬网图" + 百万图号 + 子图号;

            经差 = 450;
            纬差 = 300;
            比例尺码 = "F";
            行数 = 48;
            子图号 = this.计算图号(经度秒, 纬度秒, 经差, 纬差, 比例尺码, 行数);
            经纬图号 += "\r\n国家2：2500经纬网图" + 百万图号 + 子图号;

            经差 = 225;
            纬差 = 150;
            比例尺码 = "G";
            行数 = 96;
            子图号 = this.计算图号(经度秒, 纬度秒, 经差, 纬差, 比例尺码, 行数);
            经纬图号 += "\r\n国家2：1万经纬网图" + 百万图号 + 子图号;

            经差 = 112.5;
            纬差 = 75;
            比例尺码 = "H";
            行数 = 192;
            子图号 = this.计算图号(经度秒, 纬度秒, 经差, 纬差, 比例尺码, 行数);
            经纬图号 += "\r\n国家2：5千经纬网图" + 百万图号 + 子图号;

            return 经纬图号;
        }


        #region 图幅号计算
        /// <summary>
        /// 计算百万图号 无需给出比例尺码，自动生成
        /// </summary>
        /// <param name="经度秒">秒</param>
        /// <param name="纬度秒">秒</param>
        public string 计算百万图号(double 经度秒, double 纬度秒)
        {
            string 行码, 列码;
            int 行, 列;
            string 首次行列;
            // 14400″ is 4° of latitude and 21600″ is 6° of longitude. Example: 124200″ gives 8.625
            // + 1, truncated to 9, and 9 + 64 is 'I'. 389880″ gives 18.05 + 31, truncated to
            // column 49, so the result is I-49.
            行 = (int)(纬度秒 / 14400d + 1);
            列 = (int)(经度秒 / 21600d + 31);
            行码 = ((char)(行 + 64)).ToString();
            列码 = 列.ToString();
            首次行列 = 行码 + "-" + 列码;
            return 首次行列;
        }

        /// <summary>
        /// 计算图号 行码列码之间加-号相连，上级图号已标注
        /// </summary>
        /// <param name="经差">秒</param>
        /// <param name="纬差">秒</param>
        public string 计算图号(double 经度秒, double 纬度秒, double 经差, double 纬差, string 比例尺码, int 行数)
        {
            string 列码, 行码;
            int 列, 行;
            string 首次行列;

            // Sub-rows are counted from the top of the 4° band, so the index of the row from the
            // bottom is subtracted from 行数. 行数 must equal 14400 / 纬差, or the top row will not come
            // out as 1. Example: 纬差 600, offset 8640″ gives index 14, and 24 - 14 = 10.
            行 = 行数 - (int)(纬度秒 % 14400d / 纬差);
            // Example with 纬差 600 and 行数 24: 124200 % 14400 = 9000, 9000 / 600 = 15, and 24 - 15 =
            // 9, padded to 009.
            行码 = 行.ToString();
            行码 = "00" + 行码;
            // Taking the right 3 characters of the 00-prefixed text pads to three digits, and
            // every count in the table, up to 576, fits.
            行码 = Strings.Right(行码, 3);
            // Columns count from the west edge of the 6° cell, starting at 1. With 经差 900: 389880
            // % 21600 = 1080, 1080 / 900 truncates to 1, so the column is 2.
            列 = (int)(经度秒 % 21600d / 经差) + 1;
            列码 = 列.ToString();
            列码 = "00" + 列码;
            列码 = Strings.Right(列码, 3);
            首次行列 = "-" + 比例尺码 + "-" + 行码 + "-" + 列码;

            return 首次行列;
        }

        #endregion
        /// <summary>
        /// The body is empty. The methods above create instances with it only to call the angle
        /// conversion helpers.
        /// </summary>
        public SimpleSurveyCompute()
        {
        }
    }
}
