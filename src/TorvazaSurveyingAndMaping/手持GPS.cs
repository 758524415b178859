/*
 * Converts point coordinates between text files, GPX waypoint files and lists of points carrying a
 * name and B, L, H values. Text tables in degree-minute-second form become decimal-degree
 * waypoints inserted into a GPX framework. GPX waypoints are read back into the same
 * degree-minute-second form. A GPS log export is parsed into latitude, longitude and elevation
 * triples. The first public method feeds its parsed list to the writing overload. The last two
 * methods form a pipeline: the text export is parsed into Point3D values, then copied into a
 * rows-by-three array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    public class 手持GPS
    {
        public struct 点名BLH
        {
            public string 点名;
            /// <summary>
            /// B, L and H are kept as strings, so the same struct carries degree-minute-second text
            /// when read from GPX and decimal degrees when written to GPX.
            /// </summary>
            public string B;
            public string L;
            public string H;
        }

        /// <summary>
        /// Relative path, so the temporary file is created in the current working directory.
        /// </summary>
        private string mytempFile = "GPS临时添加点.gpx";
        private SimpleSurveyCompute surveyCompute = new SimpleSurveyCompute();
        

        public 手持GPS()
        {
        }

        /// <summary>
        ///   生成添加新点后的GPS数据GPX文件(大地84坐标文件, GPS数据XML文件框架, 添加一点的XML串框架, 添加新点后的GPS数据GPX文件)
        /// </summary>
        /// <remarks> 根据初测坐标成果表生成添加新点后的GPS数据GPX文件, 对边跑时发现新点状态的不识别点使用 </remarks>
        public void 生成添加新点后的GPS数据GPX文件(string 大地84坐标文件, string GPS数据XML文件框架, string 添加一点的XML串框架, string 添加新点后的GPS数据GPX文件)
        {
            string[] 行数组 = System.IO.File.ReadAllLines(大地84坐标文件);
            string[] 数组 = null;
            List<点名BLH> 新点集 = null;
            // The line array is passed to this helper before each line is split on a single space
            // below.
            TorvazaSys.单空格分隔行数据(TorvazaSys.分隔符, 行数组);
            新点集 = new List<点名BLH>();
            点名BLH 点名BLH = new 点名BLH();
            foreach (string 行串 in 行数组)
            {
                // Columns are name, B and L in degree-minute-second form, and H; a line with fewer
                // than four fields throws.
                数组 = 行串.Split(' ');
                点名BLH.点名 = 数组[0];
                double dpms = Convert.ToDouble(数组[1]);
                // Each angle goes from degree-minute-second to radians to decimal degrees, the
                // form GPX lat and lon use.
                double radin = surveyCompute.DpMSToRadin(dpms);
                double 度 = surveyCompute.RadinToDegree(radin);
                点名BLH.B = 度.ToString();
                dpms = Convert.ToDouble(数组[2]);
                radin = surveyCompute.DpMSToRadin(dpms);
                度 = surveyCompute.RadinToDegree(radin);
                点名BLH.L = 度.ToString();
                点名BLH.H = 数组[3];
                // Because 点名BLH is a struct, Add stores a copy, so reusing one variable across
                // lines does not change entries already added.
                新点集.Add(点名BLH);

            }//结束  foreach (string 行串 in 行数组)
            // The writing overload appends to the output file, so it is cleared first; otherwise a
            // rerun would stack a second document after the first.
            File.Delete(添加新点后的GPS数据GPX文件);
            生成添加新点后的GPS数据GPX文件(GPS数据XML文件框架, 添加一点的XML串框架, 新点集, 添加新点后的GPS数据GPX文件);
        }

        /// <summary>
        ///   生成添加新点后的GPS数据GPX文件(GPS数据XML文件框架, 添加一点的XML串框架, 新点集, 添加新点后的GPS数据GPX文件)
        /// </summary>
        public void 生成添加新点后的GPS数据GPX文件(string GPS数据XML文件框架, string 添加一点的XML串框架, List<点名BLH> 新点集, string 添加新点后的GPS数据GPX文件)
        {
            // The framework string is round-tripped through a temporary file only to break it into
            // lines; the file is deleted at once.
            File.WriteAllText(mytempFile, GPS数据XML文件框架);

            string 添加一个点XMl = "";
            string[] 行数组 = File.ReadAllLines(mytempFile);
            File.Delete(mytempFile);
            string 单行XML = "";

            // 写入前半部,去掉最后一行
            for (int i = 0; i < 行数组.Length - 1; i++)
            {
                // Every framework line but the last is copied. For a framework of "<gpx>" and
                // "</gpx>" this keeps "<gpx>", and the points are inserted before "</gpx>".
                单行XML = 单行XML + 行数组[i] + System.Environment.NewLine;
            }

            // 添加几个新点,在测试时发现新点的名字是gps没有录入的
            foreach (点名BLH 点名BLH in 新点集)
            {
                // The point template takes {0} name, {1} B, {2} L and {3} H.
                添加一个点XMl = string.Format(添加一点的XML串框架, 点名BLH.点名, 点名BLH.B, 点名BLH.L, 点名BLH.H);
                单行XML = 单行XML + 添加一个点XMl + System.Environment.NewLine;
            }

            // This indexes the last line, so the framework must contain at least one line.
            单行XML = 单行XML + 行数组[行数组.Length - 1];
            File.AppendAllText(添加新点后的GPS数据GPX文件, 单行XML);
        }

        /// <summary>
        ///   读取手持GPS中点的84大地坐标(XMLFile)
        /// </summary>
        public List<点名BLH> 读取手持GPS中点的84大地坐标(string XMLFile)
        {
            List<点名BLH> 点名BLH结构List集 = new List<点名BLH>();//记录GPS中独到的点名和84坐标
            点名BLH 点名BLH结构 = new 点名BLH();

            string xmlType="";
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            xmldoc.XmlResolver = null;
            xmldoc.Load(XMLFile);
            XmlNodeList childList = xmldoc.ChildNodes;//获取xml文件所有的结点（XML文档声明和trkpt）
            // Index 1 assumes the first child is the XML declaration and the second is the gpx
            // root element.
            XmlNode node = childList[1];
            if (node.Name != "gpx")//判断是不是gpx数据生成的XML
            {
                MessageBox.Show(string.Format("打开的XML文件不是GPX数据生成,\t{0}", XMLFile));
                // Callers get null, not an empty list, when the root is not gpx.
                return null;
            }
            xmlType = node.Name;
            XmlNodeList nodeList = xmldoc.ChildNodes;     //获取xml文件所有的结点（XML文档声明和trkpt）
            // 每行的变量
            string 点名 = "";
            string 纬度 = "";
            string 经度 = "";
            string 高程 = "";
            double x_84;
            double y_84;
            foreach (XmlNode node2 in node.ChildNodes)    //trkpt节点遍历经GPS路点
            {
                // Only wpt children of the root are read; track points and routes are ignored.
                if (node2.Name != "wpt")//确定是 <gpx> 下的 <wpt lat = "<B>" lon = "<L>">
                    continue;
                // lat and lon are read by name, whatever other attributes a waypoint has and in
                // any order; a waypoint without them is skipped.
                if (node2.Attributes["lat"] != null && node2.Attributes["lon"] != null)
                {
                    纬度 = node2.Attributes["lat"].Value;//lat 纬度 对应x坐标
                    经度 = node2.Attributes["lon"].Value;//lon 经度 对应y坐标
                    // A waypoint without ele or name keeps them empty, not the previous one's.
                    高程 = "";
                    点名 = "";
                    nodeList = node2.ChildNodes;
                    foreach (XmlNode eleNode in nodeList)//设置数据  节点不一定按顺序出现
                    {
                        if (eleNode.Name == "ele")
                        {
                            高程 = eleNode.InnerText;//高程
                            break;
                        }
                    }
                    foreach (XmlNode eleNode in nodeList)//设置数据  节点不一定按顺序出现
                    {
                        if (eleNode.Name == "name")
                        {
                            点名 = eleNode.InnerText;//点名
                            break;
                        }
                    }
                }
                else continue;

                x_84 = Convert.ToDouble(纬度);
                y_84 = Convert.ToDouble(经度);
                // lat and lon are decimal degrees in GPX; they are converted to radians and then
                // to degree-minute-second with 6 as the second argument, mirroring the conversion
                // in the first method.
                x_84 = surveyCompute.DegreeToRadin(x_84);
                y_84 = surveyCompute.DegreeToRadin(y_84);
                x_84 = surveyCompute.RadinToDpMS(x_84, 6);//dpms的方式
                y_84 = surveyCompute.RadinToDpMS(y_84, 6);//dpms的方式;

                点名BLH结构.点名 = 点名;
                点名BLH结构.B = x_84.ToString();
                点名BLH结构.L = y_84.ToString();
                点名BLH结构.H = 高程;
                点名BLH结构List集.Add(点名BLH结构);
            }

            return 点名BLH结构List集;
        }

        /// <summary>
        ///   从GPS数据文件得到GPS84大地坐标数组
        /// </summary>
        /// <param name="gps数据文件">GPS数据文件</param>
        /// <returns> 大地84坐标数组, 每行为一点, 3列依次为B, L, H </returns>
        public double[,] 得到GPS84大地坐标(string gps数据文件)
        {
            // Row i holds the i-th parsed point: column 0 latitude, 1 longitude, 2 elevation. An
            // empty parse gives a 0-by-3 array.
            double[,] 大地84坐标数组 = null;
            List<System.Windows.Media.Media3D.Point3D> P点集 = 提取GPS84大地坐标(gps数据文件);
            大地84坐标数组 = new double[P点集.Count, 3];
            int i = 0;
            foreach (System.Windows.Media.Media3D.Point3D P3D in P点集)
            {
                大地84坐标数组[i, 0] = P3D.X;
                大地84坐标数组[i, 1] = P3D.Y;
                大地84坐标数组[i, 2] = P3D.Z;
                i++;
            }
            return 大地84坐标数组;
        }

        /// <summary>
        ///   从GPS数据文件中提取GPS84大地坐标 (GPS数据文件txt)
        /// </summary>
        public List<System.Windows.Media.Media3D.Point3D> 提取GPS84大地坐标(string GPS数据文件txt)
        {
            // The log file is a relative path and is appended to on every call, each run headed by
            // a timestamp.
            string 日志文件 = "临时文件.txt";
            File.AppendAllText(日志文件, DateTime.Now.ToString() + "\n");
            File.AppendAllText(日志文件, "从GPS数据文件中提取GPS84大地坐标\n");
            File.AppendAllText(日志文件, "点号, B, L, H\n");

            List<System.Windows.Media.Media3D.Point3D> lstGPS84大地坐标 = new List<System.Windows.Media.Media3D.Point3D>();

            /// <code>
            ///   NO.,Type,UTC Date,UTC Time,Latitude,Lat R,Longitude,Lon R,Elevation(m),GPS Week,GPS Second(s)
            ///   1031,3D Fix,2009/12/08,06:53:30,28?15.219418",N,113?22.453715",E,37.987,1579,190410.000
            /// </code>
            string[] 行数组 = File.ReadAllLines(GPS数据文件txt);
            // After this helper runs, each line is split on single spaces, and the field positions
            // below depend on the result.
            TorvazaSys.单空格分隔行数据(TorvazaSys.分隔符, 行数组);
            int 行数 = 0;
            int 列数 = 0;
            string[] 数组 = null;

            foreach (string 行 in 行数组)
            {
                行数 = 行数 + 1;
                if (行.Length == 0)
                    continue;
                数组 = 行.Split(' ');
                列数 = 数组.Length;
                // Header lines and lines with fewer than 11 fields are skipped, so blank or short
                // rows produce no point.
                if (列数 < 11 || 数组[0] == "NO.")
                    continue;

                string 度str = 数组[6].Replace("?", "");
                string 分str = 数组[7];
                string 度str2 = 数组[8].Replace("¢X", "");
                string 分str2 = 数组[9];
                // Degrees plus minutes over 60: for the sample latitude, 28 and 15.219418 give 28
                // + 0.25365697 = 28.25365697 degrees.
                double 度 = Convert.ToDouble(度str) + Convert.ToDouble(分str) / 60;
                double 度2 = Convert.ToDouble(度str2) + Convert.ToDouble(分str2) / 60;
                double 高 = Convert.ToDouble(数组[10]);
                度 = surveyCompute.DegreeToRadin(度);
                // The decimal degrees are converted through radians to degree-minute-second with 4
                // as the second argument, unlike the 6 used for GPX waypoints.
                度 = surveyCompute.RadinToDpMS(度, 4);
                度2 = surveyCompute.DegreeToRadin(度2);
                度2 = surveyCompute.RadinToDpMS(度2, 4);
                // X is latitude, Y is longitude and Z is the elevation field taken unchanged.
                lstGPS84大地坐标.Add(new System.Windows.Media.Media3D.Point3D(度, 度2, 高));

                // Field 1 is written to the log as the point label alongside the converted values.
                File.AppendAllText(日志文件, 数组[1] + ", " + 度.ToString() + ", " + 度2.ToString() + ", " + 高.ToString() + "\n");

            }// foreach (string 行 in 行数组)

            return lstGPS84大地坐标;
        }
    }
}
