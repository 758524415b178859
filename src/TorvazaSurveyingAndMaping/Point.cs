using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Torvaza;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 点类，参与平面/三维测量
    /// </summary>
    public class Point
    {
        /// <summary>
        /// 未给出点名时使用的默认点名
        /// </summary>
        private const string 默认点名 = "未命名点";
        /// <summary>
        /// 是否为临时已知点
        /// </summary>
        public Boolean 临时已知 = false;
        /// <summary>
        /// 该点的概算
        /// </summary>
        public 概算 概算s = null;
        /// <summary>
        /// 温度
        /// </summary>
        public double? 温度;
        /// <summary>
        /// 气压
        /// </summary>
        public double? 气压;
        /// <summary>
        /// 湿度
        /// </summary>
        public double? 湿度;
        /// <summary>
        /// 坐标类型
        /// </summary>
        public string 坐标类型;
        /// <summary>
        /// 高程类型
        /// </summary>
        public string 高程类型;
        /// <summary>
        /// 点名
        /// </summary>
        public string 点名;
        /// <summary>
        /// 点号
        /// </summary>
        public int 点号;
        /// <summary>
        /// 点类型
        /// </summary>
        public string 点类型;
        /// <summary>
        /// 特殊点
        /// </summary>
        public string 特殊点;
        /// <summary>
        /// 备注
        /// </summary>
        public string 备注 = "";
        /// <summary>
        /// 该点在参考椭球体下的x坐标
        /// </summary>
        public double x = 0;
        /// <summary>
        /// 该点在参考椭球体下的y坐标
        /// </summary>
        public double y = 0;
        /// <summary>
        /// 该点在参考椭球体下的h坐标
        /// </summary>
        public double h = 0;
        /// <summary>
        /// x坐标的观测改正数
        /// </summary>
        public double dx = 0;
        /// <summary>
        /// y坐标的观测改正数
        /// </summary>
        public double dy = 0;
        /// <summary>
        /// h坐标的观测改正数
        /// </summary>
        public double dh = 0;
        /// <summary>
        /// 观测边数
        /// </summary>
        public int 观测边数 = 0;
        /// <summary>
        /// 观测方向数
        /// </summary>
        public int 观测方向数 = 0;
        /// <summary>
        /// 垂直角观测数
        /// </summary>
        public int 垂直角观测数 = 0;
        /// <summary>
        /// 设站点集
        /// </summary>
        public List<设站点> 设站点集 = new List<设站点>();
        /// <summary>
        /// 是否是设站点
        /// </summary>
        public bool 是设站点;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="PointName">点名</param>
        /// <param name="X">x坐标</param>
        /// <param name="Y">y坐标</param>
        /// <param name="H">h坐标</param>
        /// <param name="TxtRemark">点类型</param>
        public Point(string PointName, double X, double Y, double H, string TxtRemark)
        {
            // Only name, coordinates and point type are set; corrections stay 0, 温度/气压/湿度 stay
            // null and 设站点集 starts as a new empty list.
            点名 = PointName;
            x = X;
            y = Y;
            h = H;
            点类型 = TxtRemark;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="PointName">点名</param>
        /// <param name="X">x坐标</param>
        /// <param name="Y">y坐标</param>
        /// <param name="H">h坐标</param>
        public Point(string PointName, double X, double Y, double H)
        {
            // 点类型 is left null here, unlike the (X, Y) and (X, Y, H) constructors, which set it to
            // an empty string.
            点名 = PointName;
            x = X;
            y = Y;
            h = H;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="PointName">点名</param>
        /// <param name="X">x坐标</param>
        /// <param name="Y">y坐标</param>
        public Point(string PointName, double X, double Y)
        {
            // h keeps its field default of 0, and 点类型 stays null.
            点名 = PointName;
            x = X;
            y = Y;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="X">x坐标</param>
        /// <param name="Y">y坐标</param>
        public Point(double X, double Y)
        {
            // Unnamed points all share the same default name, so a name alone cannot tell two of
            // them apart.
            点名 = 默认点名;
            x = X;
            y = Y;
            h = 0;
            点类型 = "";
        }

        /// <summary>
        /// 构造函数:已知该点在参考椭球体下的坐标，进行实例化
        /// </summary>
        /// <param name="X">该点在参考椭球体下的x坐标</param>
        /// <param name="Y">该点在参考椭球体下的y坐标</param>
        /// <param name="H">该点在参考椭球体下的h坐标</param>
        public Point(double X, double Y, double H)
        {
            点名 = 默认点名;
            x = X;
            y = Y;
            h = H;
            点类型 = "";
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="PointName">点名</param>
        public Point(string PointName)
        {
            // A point built from a name alone starts at the origin, with every coordinate 0.
            点名 = PointName;
            x = 0;
            y = 0;
            h = 0;
            点类型 = "";
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public Point()
        {
            // Name and type are empty strings rather than null, and this parameterless constructor
            // is the one XmlSerializer calls in 深复制点.
            点名 = "";
            x = 0;
            y = 0;
            h = 0;
            点类型 = "";
        }

        /// <summary>
        /// 求点与尺度的乘积
        /// </summary>
        /// <param name="M">尺度因子</param>
        /// <param name="point">点</param>
        /// <returns>返回point的M倍放缩的点</returns>
        public static Point operator *(double M, Point point)
        {
            // Only name, x, y, dx and dy carry over. h, dh, 点类型, counts and setups come from the
            // new Point() instead, so h is 0: 2 * (x=1, y=3, h=5) gives (2, 6, 0).
            Point newPoint;//定义新点
            newPoint = new Point();//初始化新点
            newPoint.点名 = point.点名;
            newPoint.x = M * point.x;
            newPoint.y = M * point.y;
            newPoint.dx = M * point.dx;
            newPoint.dy = M * point.dy;
            return newPoint;//返回新点
        }

        /// <summary>
        /// 复制点集
        /// </summary>
        /// <param name="PointList">点集</param>
        /// <returns>返回复制的点集</returns>
        public static List<Point> CopyList(List<Point> PointList)
        {
            //生成返回数据的列表
            List<Point> NewPointList = new List<Point>();
            //生成复制的某点
            Point NewPoint = new Point();
            //遍历要复制的点集
            foreach (Point point in PointList)
            {
                //对每个点进行复制
                NewPoint = point.复制点();
                //将复制点加入列表
                NewPointList.Add(NewPoint);
            }
            //返回复制的点列表
            return NewPointList;
        }

        /// <summary>
        /// 复制一个点（浅复制）
        /// </summary>
        /// <returns>返回该点的复制点</returns>
        public Point 复制点()
        {
            // Memberwise copy: 设站点集 and 概算s are references shared with the original, so adding a
            // setup to the copy also changes the source point.
            Point copyPoint = MemberwiseClone() as Point;
            return copyPoint;
        }

        /// <summary>
        /// 序列化该点以进行深复制
        /// </summary>
        /// <returns>返回该点的序列化对象</returns>
        public Point 深复制点()
        {
            // Only public read/write members are written by XmlSerializer, so whatever it cannot
            // serialize is not copied; the stream is never disposed here.
            MemoryStream MyStream = new MemoryStream();
            XmlSerializer Serializer = new XmlSerializer(typeof(Point));
            Serializer.Serialize(MyStream, this);
            // The stream must be rewound after writing, or Deserialize starts at the end and finds
            // no XML.
            MyStream.Position = 0;
            // Unlike 复制点, this gives the copy its own 设站点集 list, rebuilt from the serialized data.
            Point cloneP = Serializer.Deserialize(MyStream) as Point;
            return cloneP;
        }

        /// <summary>
        /// 对传入的点集进行复制
        /// </summary>
        /// <param name="点集">点集，不能为null</param>
        /// <returns>复制的点集</returns>
        public static List<Point> 复制点集(List<Point> 点集)
        {
            // Each element is copied shallowly, so the new list is independent but the points'
            // setup lists are still shared; a null 点集 throws in the foreach.
            List<Point> copy = new List<Point>();
            foreach (Point p in 点集)
            {
                copy.Add(p.复制点());
            }
            return copy;
        }

        /// <summary>
        /// 复制该点（浅复制）
        /// </summary>
        /// <returns>返回该点的复制点</returns>
        public Point Clone()
        {
            // Same shallow copy as 复制点; both share reference members with the source.
            Point copyPoint = MemberwiseClone() as Point;
            return copyPoint;
        }
    }
}
