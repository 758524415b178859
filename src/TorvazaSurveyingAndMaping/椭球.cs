/*
 * Models a reference ellipsoid and computes radii of curvature at a geodetic latitude B, given in
 * radians because it goes straight into Math.Sin, Cos and Tan. The base class 椭球 holds the shape
 * parameters as public fields, and its methods read only those base fields; M and N feed R, and N
 * feeds RA. Each subclass declares same-named fields with new, fills them in its constructor (or
 * in 自定义 for 椭球自定义), then copies them into the base fields so the inherited methods see them. A
 * subclass-typed variable reads the hidden copy, while a 椭球-typed one reads the base copy.
 */
using System;
using System.Windows.Forms;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 椭球,椭球体，椭球体接口
    /// </summary>
    public class 椭球
    {

        /// <summary>
        /// These base fields are the ones every method below reads, so subclasses must copy their
        /// values here or the methods compute with zeros.
        /// </summary>
        public double a;//赤道半径
        /// <summary>
        /// Stored but not read by any method in this class.
        /// </summary>
        public double 扁率;//=1/原始数值
        public double b;//极半径


        public double e12;//第二偏心率e'2=(a2-b2)/b2
        public double e2;//第一偏心率(a2-b2)/a2
        /// <summary>
        /// Subclasses set this to a²/b, the radius of curvature at the pole; no method here reads
        /// it.
        /// </summary>
        public double c;



        /// <summary>
        /// 辅助量η2=e'2*cos2B
        /// </summary>
        /// <param name="B"></param>
        /// <returns></returns>
        public double n2(double B)
        { 
          // At B = 0 this equals e12 itself, and it falls to 0 at the poles.
          double q = e12 * Math.Cos(B)* Math.Cos(B);
           return q;
        }

        public double t(double B)
        {
            // Grows without bound as B approaches ±π/2.
            double q = Math.Tan(B);
            return q;
        }

        /// <summary>
        ///求椭圆曲率半径/卯酉圈曲率，大地重量椭球的卯酉圈是通过地面测量点的椭球子午圈的法线与短轴交点的轨迹
        /// </summary>
        /// <param name="B"></param>
        /// <returns></returns>
        public double N(double B)
        {
            // The divisor is W = sqrt(1 - e2·sin²B), so B = 0 gives N = a, and the poles give
            // a/sqrt(1-e2) = a²/b, the value kept in c.
            double q = a / Math.Sqrt(1 - e2 * Math.Sin(B) * Math.Sin(B));
            return q;
        }

        /// <summary>
        /// 求方位角A方向的法截弧曲率半径
        /// </summary>
        /// <param name="B"></param>
        /// <param name="A"></param>
        /// <returns></returns>
        public double RA(double B, double A)
        {
            double at;
            double bt;
            double ct;
            at = N(B);
            // bt = 1 + η²·cos²A, with η² as in n2, so A = 0 gives N/(1+η²), which equals M, and A
            // = π/2 gives N.
            bt = 1 + e12 * Math.Cos(B) * Math.Cos(B) * Math.Cos(A) * Math.Cos(A);
            ct = at / bt;
            return ct;
        }

        /// <summary>
        /// 子午圈曲率半径M=a*(1-e2)/(1-e2*sin2B)^1.5,//椭球的子午圈曲率半径是指通过地球极轴的圆截面在过椭球上一点的法线
        /// </summary>
        /// <returns></returns>
        public double M(double B)
        {
            double a1;double z;
            
            // a1 is W², and a1 * Math.Sqrt(a1) below forms W³ without Math.Pow.
            a1 = 1 - e2 * Math.Sin(B) * Math.Sin(B);
            // At B = 0, a1 = 1, so M = a(1-e2) = b²/a, its smallest value; M grows toward the
            // poles, where it equals N.
            z= a * (1 - e2) / (a1 * Math.Sqrt(a1));
              
            return z;
        }

        /// <summary>
        /// 平均曲率半径，以子午线曲率半径M与卯酉与曲率半径N的几何平均值表示为平均曲率半径R
        /// </summary>
        /// <param name="B"></param>
        /// <returns></returns>
        public double R(double B)
        {
            // The result always lies between M and N.
            double pa = Math.Sqrt(M(B) * N(B));
            return pa;




        }
    }

    
    /// <summary>
    /// 椭球体54
    /// </summary>
        public class 椭球54:椭球
        {
            /// <summary>
            /// Hides the base field, so the constructor writes both copies.
            /// </summary>
            public new double a;
            public new double 扁率;
            public new double b;
            public new double e12;
            public new double e2;
            public new double c;

            public 椭球54()
            {
                 a=6378245 ;
                 // Dividing by a double literal makes this real division, not integer division to
                 // 0.
                 扁率=1/298.3;
                 b= 6356863.01877305 ;
                // With e1 = a/b, e12 = (a²-b²)/b² and e2 = (a²-b²)/a²; the flattening above is
                // taken as given, not derived from a and b.
                double e1 = a / b;
                 e12= (Math.Pow(e1,2)-1) ;
                 e2 =(Math.Pow(e1,2) - 1) / Math.Pow(e1,2);
                 c =Math.Pow(a,2) / b ;
                // Required because the inherited N, M, RA and R read base fields; without these
                // copies they stay 0, and N then returns 0.
                base.a = a;
                base.b = b;
                base.c = c;
                base.e2 = e2;
                base.e12 = e12;
                base.扁率 = 扁率;
            


            }

        }

    /// <summary>
    /// 椭球体80
    /// </summary>
        public class 椭球80:椭球
        {
            public new double a;
            public new double 扁率;
            public new double b;
            public new double e12;
            public new double e2;
            public new double c;

            public 椭球80()
            {
                a =6378140 ;
                扁率 =1/298.257 ;
                b= 6356755.288157528 ;
                double e1 = a / b;
                  e12= (Math.Pow(e1,2)-1) ;
                 e2 =(Math.Pow(e1,2) - 1) / Math.Pow(e1,2);
                 c =Math.Pow(a,2) / b ;
                base.a = a;
                base.b = b;
                base.c = c;
                base.e2 = e2;
                base.e12 = e12;
                base.扁率 = 扁率;

            }
            
        }

    /// <summary>
    /// 椭球体84
    /// </summary>
        public class 椭球84:椭球
        {
            public new double a;
            public new double 扁率;
            public new double b;
            public new double e12;
            public new double e2;
            public new double c;

            public 椭球84()
            {               
                a= 6378137;
                 扁率 = 1/298.257223563;
                 b= 6356752.3142;
                double e1 = a / b;
                      e12= (Math.Pow(e1,2)-1) ;
                 e2 =(Math.Pow(e1,2) - 1) / Math.Pow(e1,2);
                 c =Math.Pow(a,2) / b ;
                base.a = a;
                base.b = b;
                base.c = c;
                base.e2 = e2;
                base.e12 = e12;
                base.扁率 = 扁率;

            }
        }

        /// <summary>
        /// 椭球体2000
        /// </summary>
        public class 椭球2000 : 椭球
        {
            public new double a;
            public new double 扁率;
            public new double b;
            public new double e12;
            public new double e2;
            public new double c;

            public 椭球2000()
            {
                a = 6378137;
                扁率 = 1 / 298.257222101;
                b = 6356752.31414036;
                double e1 = a / b;
                e12 = (Math.Pow(e1, 2) - 1);
                e2 = (Math.Pow(e1, 2) - 1) / Math.Pow(e1, 2);
                c = Math.Pow(a, 2) / b;
                base.a = a;
                base.b = b;
                base.c = c;
                base.e2 = e2;
                base.e12 = e12;
                base.扁率 = 扁率;
            }
        }



        /// <summary>
        /// 自定义椭球体，可动态输入参数改变椭球体的计算方式
        /// </summary>
        public class 椭球自定义 : 椭球
        {
            public new double a;
            public new double b;
            public new double e2;
            public new double e12;
            public new double 扁率;
            public new double c;

            /// <summary>
            /// Until 自定义 is called every field is 0, so N, M, RA and R all return 0.
            /// </summary>
            public 椭球自定义()
            {

            }

            /// <summary>
            /// b1 must be nonzero, since e12 and c divide by it.
            /// </summary>
            public void 自定义(double a1, double b1)
            {
                // a1 must be nonzero as well, since e2 and 扁率 divide by a; a zero double divisor
                // gives infinity or NaN, not an exception.
                a = a1;
                b = b1;
                // For example, a = 2 and b = 1 give e2 = 0.75, 扁率 = 0.5, e12 = 3 and c = 4.
                e2 = 1- (b * b) / (a * a);
                扁率 = (a - b) / a;
                e12 = (a * a) / (b * b) - 1;
                c = a * a/b;
                // Each call replaces both copies, so the inherited methods immediately use the new
                // shape.
                base.a = a;
                base.b = b;
                base.c = c;
                base.e2 = e2;
                base.e12 = e12;
                base.扁率 = 扁率;
            }
        }


    
}
