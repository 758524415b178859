/*
 * Converts arrays of survey points from one coordinate system to another using three-, four-,
 * five-, seven- or nine-parameter models, giving latitude/longitude/height or plane grid
 * coordinates. The six-argument constructor stores the systems, zones, parameter array and point
 * array, then fills the 目标坐标 field with latitude/longitude input for the models. Each "…BLH" entry
 * point reads that field and passes the shared 转换参数 array to a per-point or per-list worker. Each
 * "…NxEyH" entry point then projects the result with BLToNxEy using the target system and zone.
 * The four-parameter path works on the raw input grid values only.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using Media = System.Windows.Media;
namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 坐标转换
    /// </summary>
    public class 坐标转换
    {
        /// <summary>
        /// Helper that the series-formula methods use to turn stored angles into radians and back.
        /// </summary>
        SimpleSurveyCompute SS = new SimpleSurveyCompute();
        /// <summary>
        /// Projection helper; BLToNxEy calls it once per point.
        /// </summary>
        GeodeticSurvey GS = new GeodeticSurvey();

        /// <summary>
        /// Shared converter: the three- and seven-parameter paths use it to go between BLH and XYZ,
        /// and 原到四参数 uses it to turn grid input into latitude/longitude.
        /// </summary>
        坐标转换参数 换算 = new 坐标转换参数();
        string 原坐标系;

        string 目标坐标系;

        string 原分带;

        string 目标分带;

        double[] 转换参数;

        /// <summary>
        /// Copied from 转换参数.Length, so reading it throws when the constructor gets a null parameter
        /// array.
        /// </summary>
        int 转换参数个数;
        /// <summary>
        /// Input points as a rows-by-columns array; each row becomes one point in the list-based
        /// methods.
        /// </summary>
        double[,] 原坐标NxEy;
        /// <summary>
        /// True when the first input value is below 360, which the constructor takes to mean the
        /// input is already angular rather than grid metres.
        /// </summary>
        bool 原是几度带;
        /// <summary>
        /// Source points in latitude/longitude form, and not output despite the name; only the
        /// six-argument constructor sets it, so with the parameterless constructor every "…BLH"
        /// entry point gets null.
        /// </summary>
        double[,] 目标坐标 = null;
        /// <summary>
        /// Number of rows in the input array; the series-formula loops run to this count, not to
        /// the list's own Count.
        /// </summary>
        int 点个数;

        /// <summary>
        /// 坐标转换类
        /// </summary>
        public 坐标转换()
        {
        }

        /// <summary>
        /// 坐标转换类
        /// </summary>
        /// <param name="原坐标系1">0=WGS-84,1=CGCS-2000</param>
        /// <param name="目标坐标系1">0=西安-80坐标系,1=北京-54坐标系</param>
        /// <param name="原分带1"></param>
        /// <param name="目标分带1"></param>
        /// <param name="转换参数1">转换参数1</param>
        /// <param name="原坐标1">原坐标</param>
        public 坐标转换(string 原坐标系1, string 目标坐标系1, string 原分带1, string 目标分带1, double[] 转换参数1, double[,] 原坐标1)
        {
            原坐标系 = 原坐标系1;
            目标坐标系 = 目标坐标系1;
            原分带 = 原分带1;
            目标分带 = 目标分带1;
            转换参数 = 转换参数1;
            // Reading .Length here throws at once for a null parameter array, before any other
            // check.
            this.转换参数个数 = 转换参数.Length;
            原坐标NxEy = 原坐标1;
            // GetUpperBound(0) + 1 is the row count: a 5-by-3 array gives 4 + 1 = 5 points.
            点个数 = 原坐标1.GetUpperBound(0) + 1;
            // Only shows a message; construction carries on with the empty system name.
            if (原坐标系 == "")
            {
                MessageBox.Show("输入坐标系不正确");
            }
            // Reads the first row's first value, so an array with zero rows throws here. Example:
            // 34.5 gives true (angular input), 3845210.4 gives false (grid input).
            bool b = 原坐标NxEy[0, 0] < 360;

            if (b)
            {

                原是几度带 = true;

            }
            else
            {
                原是几度带 = false;

            }
            // Must run last, after the point array, source system, zone and flag are set, because
            // it reads all four to fill 目标坐标.
            原到四参数();
        }


        /// <summary>
        /// 三参数坐标转换得到目标坐标系的NxEyH
        /// </summary>
        public List<Media.Media3D.Point3D> 三参数坐标转换NxEyH()
        {
            // Gets target latitude/longitude/height first; the projection below keeps each point's
            // height unchanged.
            List<Media.Media3D.Point3D> 目标坐标BLH = 三参数坐标转换BLH();
            // Projects with the target system and target zone, not the source ones.
            List<Media.Media3D.Point3D> 目标坐标NERH = BLToNxEy(目标坐标BLH, 目标坐标系, 目标分带);
            return 目标坐标NERH;
        }

        /// <summary>
        /// 三参数坐标转换得到目标坐标系的BLH
        /// </summary>
        public List<Media.Media3D.Point3D> 三参数坐标转换BLH()
        {
            // Source list comes from the 目标坐标 field filled in the constructor, which holds
            // latitude/longitude form.
            List<Media.Media3D.Point3D> 原坐标BLH1 = TorvazaSys.数组转列表(目标坐标);
            // The first three entries of the shared parameter array are used as the X, Y and Z
            // shifts.
            List<Media.Media3D.Point3D> 目标坐标BLH = 三参原BLHTo目BLH(原坐标BLH1, 转换参数);
            return 目标坐标BLH;
        }

        /// <summary>
        /// 三参转换
        /// </summary>
        /// <param name="原坐标BLH1">原坐标的BLH</param>
        /// <returns>目标坐标的BLH</returns>
        public List<Media.Media3D.Point3D> 三参原BLHTo目BLH(List<Media.Media3D.Point3D> 原坐标BLH1, double[] 三参)
        {
            List<Media.Media3D.Point3D> 目标坐标BLH = new List<Media.Media3D.Point3D>();
            foreach (Media.Media3D.Point3D 原BLH in 原坐标BLH1)
            {
                目标坐标BLH.Add(三参原BLHTo目BLH(原BLH, 三参));

            }
                
            return 目标坐标BLH;
        }
        /// <summary>
        /// 三参转换
        /// </summary>
        /// <param name="原BLH">原坐标的BLH</param>
        /// <returns>目标坐标的BLH</returns>
        public Media.Media3D.Point3D 三参原BLHTo目BLH(Media.Media3D.Point3D 原BLH, double[] 三参)
        {
            // Needs at least three entries; further entries are ignored here.
            double dX = 三参[0];
            double dY = 三参[1];
            double dZ = 三参[2];
            // Converts with the source system's ellipsoid; the shift is applied in Cartesian
            // space.
            Media.Media3D.Point3D XYZ = 换算.BLH_XYZ(原BLH, 原坐标系);
            // Plain translation: XYZ (1000, 2000, 3000) with shifts (1, -2, 3) becomes (1001,
            // 1998, 3003).
            double XX = XYZ.X + dX;
            double YY = XYZ.Y + dY;
            double ZZ = XYZ.Z + dZ;
            // Converts back with the target system's ellipsoid, so the difference between the two
            // ellipsoids is also carried in the result.
            Media.Media3D.Point3D BLH = 换算.XYZ_BLH(new Media.Media3D.Point3D(XX, YY, ZZ), 目标坐标系);
            return BLH;
        }


        /// <summary>
        /// 四参数坐标转换得到目标坐标系的NxEyH
        /// </summary>
        public List<Media.Media3D.Point3D> 四参数坐标转换NxEy()
        {


            // Uses the raw input array, so a four-parameter run gets whatever the caller passed,
            // with no conversion to latitude/longitude.
            List<Media.Media3D.Point3D> 原坐标NxEy1 = TorvazaSys.数组转列表(原坐标NxEy);
            // Despite the callee's name, this maps plane coordinates to plane coordinates.
            List<Media.Media3D.Point3D> 目标坐标BLH = 四参原BLHTo目BLH(原坐标NxEy1, 转换参数);

            return 目标坐标BLH;
        }




        /// <summary>
        /// 四参数转换
        /// </summary>
        /// <param name="NxEy">原坐标的NxEy</param>
        /// <returns>目标坐标的NxEy</returns>
        public Media.Media3D.Point3D 四参原To目(Media.Media3D.Point3D NxEy, double[] 四参)
        {
            double x, y, z, m;
            // Parameters are read as north shift, east shift, rotation-like cross term and scale
            // offset, in that order.
            double X = 四参[0];
            double Y = 四参[1];
            double Z = 四参[2];
            m = 四参[3];
            // Linearized plane similarity: x = X + Z·Ny + Nx·(1+m). Example: parameters (10, 20,
            // 0, 0.001) and point (1000, 2000) give x = 10 + 0 + 1000 + 1 = 1011.
            x = X + Z * NxEy.Y + NxEy.X + NxEy.X * m;
            // Same example: y = 20 − 0 + 2000 + 2 = 2022; the cross term has the opposite sign to
            // x.
            y = Y - NxEy.X * Z + NxEy.Y + NxEy.Y * m;
            // Height passes through untouched.
            z = NxEy.Z;

            Media.Media3D.Point3D NxEy1 = new Media.Media3D.Point3D(x, y, z);

            return NxEy1;
        }

        /// <summary>
        /// 四参数转换
        /// </summary>
        /// <param name="原坐标NxEy">原坐标的NxEy</param>
        /// <returns>目标坐标的NxEy</returns>
        public List<Media.Media3D.Point3D> 四参原BLHTo目BLH(List<Media.Media3D.Point3D> 原坐标NxEy, double[] 四参)
        {
            List<Media.Media3D.Point3D> 目标坐标NxEy = new List<Media.Media3D.Point3D>();
            foreach (Media.Media3D.Point3D NxEy in 原坐标NxEy)
            {
                // Each point is transformed on its own; output order and count match the input
                // list.
                目标坐标NxEy.Add(四参原To目(NxEy, 四参));
            }

            return 目标坐标NxEy;
        }




        /// <summary>
        /// 七参数坐标转换得到目标坐标系的NXEYH
        /// </summary>
        public List<Media.Media3D.Point3D> 七参数坐标转换NxEyH()
        {
            // Same projection step as the three-parameter path, but on the seven-parameter result.
            List<Media.Media3D.Point3D> 目标坐标BLH = 七参数坐标转换BLH();
            List<Media.Media3D.Point3D> 目标坐标NERH = BLToNxEy(目标坐标BLH, 目标坐标系, 目标分带);
            return 目标坐标NERH;
        }

        /// <summary>
        /// 七参数坐标转换得到目标坐标系的BLH
        /// </summary>
        public List<Media.Media3D.Point3D> 七参数坐标转换BLH()
        {
            // Reads the same 目标坐标 source as the other "…BLH" entry points.
            List<Media.Media3D.Point3D> 原坐标BLH1 = TorvazaSys.数组转列表(目标坐标);
            List<Media.Media3D.Point3D> 目标坐标BLH = 七参原BLHTo目BLH(原坐标BLH1, 转换参数);
            return 目标坐标BLH;
        }

        /// <summary>
        /// 七参数转换
        /// </summary>
        /// <param name="BLH">原坐标的BLH</param>
        /// <returns>目标坐标的BLH</returns>
        public Media.Media3D.Point3D 七参原BLHTo目BLH(Media.Media3D.Point3D BLH, double[] 七参)
        {
            // Layout: indices 0–2 are shifts, 3–5 are the rotation terms Dx, Dy, Dz, and 6 is the
            // scale offset k; fewer than seven entries throws.
            double dX = 七参[0];
            double dY = 七参[1];
            double dZ = 七参[2];
            double Dx = 七参[3];
            double Dy = 七参[4];
            double Dz = 七参[5];
            double k = 七参[6];

            // Cartesian coordinates come from the source ellipsoid.
            Media.Media3D.Point3D XYZ = 换算.BLH_XYZ(BLH, 原坐标系);
            // Linearized small-angle form: each axis gets its shift, a cross-product rotation term
            // and (1+k) scaling. With all rotations and k at zero it reduces to the
            // three-parameter shift.
            double XX = dX - XYZ.Z * Dy + XYZ.Y * Dz + XYZ.X + XYZ.X * k;
            double YY = dY + XYZ.Z * Dx - XYZ.X * Dz + XYZ.Y + XYZ.Y * k;
            double ZZ = dZ - XYZ.Y * Dx + XYZ.X * Dy + XYZ.Z + XYZ.Z * k;
            // Result is returned in the target system's ellipsoid as latitude/longitude/height.
            Media.Media3D.Point3D BLH1 = 换算.XYZ_BLH(new Media.Media3D.Point3D(XX, YY, ZZ), 目标坐标系);
            return BLH1;
        }
        /// <summary>
        /// 七参数转换
        /// </summary>
        /// <param name="原坐标BLH1">原坐标的BLH</param>
        /// <returns>目标坐标的BLH</returns>
        public List<Media.Media3D.Point3D> 七参原BLHTo目BLH(List<Media.Media3D.Point3D> 原坐标BLH1, double[] 七参)
        {
            List<Media.Media3D.Point3D> 目标坐标BLH = new List<Media.Media3D.Point3D>();
            foreach (Media.Media3D.Point3D 原BLH in 原坐标BLH1)
            {
                // Per-point worker; it reads the system fields on every call, so they must not
                // change mid-list.
                目标坐标BLH.Add(七参原BLHTo目BLH(原BLH, 七参));
            }


            return 目标坐标BLH;
        }







        private void 原到四参数()
        {

            // Grid input (first value 360 or above) needs converting before any latitude/longitude
            // model can use it.
            if ( 原是几度带==false)
            {
                // Uses the source zone, so a wrong 原分带 changes every converted point.
                目标坐标 = 换算.NxEyToBL(原坐标NxEy, 原坐标系, 原分带);
                return;
            }

            // Angular input is used as is; the field refers to the same array as 原坐标NxEy, so
            // changes to one show in the other.
            目标坐标 = 原坐标NxEy;


            return;







        }



        /// <summary>
        /// BLH转NxEy
        /// </summary>
        public List<Media.Media3D.Point3D> BLToNxEy(List<Media.Media3D.Point3D> BLH, string 是54是80是84, string 是3是6)
        {
            double NxX = 0, EyY = 0;
            List<Media.Media3D.Point3D> NxEyH = new List<Media.Media3D.Point3D>();
            foreach (Media.Media3D.Point3D _BLH in BLH)
            {
                // The helper returns strings; the first two are the north and east values.
                string[] NxEy = GS.BLToNxEyNew1(是54是80是84, 是3是6, _BLH.X, _BLH.Y);


                NxX = Convert.ToDouble(NxEy[0]);
                EyY = Convert.ToDouble(NxEy[1]);

                // Height is carried from the input Z; an empty input list gives an empty result.
                NxEyH.Add(new Media.Media3D.Point3D(NxX, EyY, _BLH.Z));
            }
            return NxEyH;
        }

        #region
        /// <summary>
        /// 九参数坐标转换得到目标坐标系的NxEyH
        /// </summary>
        public List<Media.Media3D.Point3D> 九参数坐标转换NxEyH()
        {


            // Projects the nine-parameter result with the target system and zone.
            List<Media.Media3D.Point3D> 目标坐标BLH = 九参数坐标转换BLH();
            List<Media.Media3D.Point3D> 目标坐标NERH = BLToNxEy(目标坐标BLH, 目标坐标系, 目标分带);
            return 目标坐标NERH;
        }

        /// <summary>
        /// 九参数坐标转换得到目标坐标系的BLH
        /// </summary>
        public List<Media.Media3D.Point3D> 九参数坐标转换BLH()
        {
            // Nine-parameter model on the latitude/longitude source from the constructor.
            List<Media.Media3D.Point3D> 原坐标BLH1 = TorvazaSys.数组转列表(目标坐标);
            List<Media.Media3D.Point3D> 目标坐标BLH = 九参数转换BLH(原坐标BLH1, 转换参数);


            return 目标坐标BLH;
        }

        /// <summary>
        /// 九参数转换
        /// </summary>
        /// <returns>目标坐标的BLH</returns>
        public List<Media.Media3D.Point3D> 九参数转换BLH(List<Media.Media3D.Point3D> 原坐标BLH1, double[] 九参)
        {
            List<Media.Media3D.Point3D> 目标坐标 = new List<Media.Media3D.Point3D>();

            // Earth parameters Earth_a, Earth_f, Earth_e

            double Earth_a, Earth_f, Earth_e;
            // Ellipsoid constants come from the source system only; this model takes no second
            // ellipsoid.
            坐标转换参数.根据坐标系确定地球参数(原坐标系, out Earth_a, out Earth_f, out Earth_e);


            // Calculation Parameters
            double _Lat, _Long, _H, _sin_Lat, _cos_Lat, _tan_Lat, _sin_Long, _cos_Long;
            double _B, _L;
            double _V, _M, _N;
            // Indexes by 点个数, so the list must have at least that many points or the loop throws.
            for (int k = 0; k < this.点个数; k++)
            {
                // Math.Sin and Math.Cos need radians, so the stored angle goes through DpMSToRadin
                // first; X is latitude, Y is longitude.
                _Lat = this.SS.DpMSToRadin(原坐标BLH1[k].X);
                _Long = this.SS.DpMSToRadin(原坐标BLH1[k].Y);
                _H = 原坐标BLH1[k].Z;
                // Intermediate Variables
                _sin_Lat = Math.Sin(_Lat);
                _cos_Lat = Math.Cos(_Lat);
                _tan_Lat = Math.Tan(_Lat);
                _sin_Long = Math.Sin(_Long);
                _cos_Long = Math.Cos(_Long);
                // _V, _M and _N are the latitude-dependent radius terms that every correction
                // below divides or scales by.
                _V = 1 - Earth_f * _sin_Lat * _sin_Lat;
                _M = Earth_a * Math.Pow(_V, -0.5);
                _N = Earth_a * (1 - Earth_f) * Math.Pow(_V, -1.5);
                // _B is the longitude plus corrections from shifts 0–1 and terms 3–5. Index 5 is
                // subtracted directly, and dividing by cos of latitude makes it grow without limit
                // near the poles.
                _B = (-九参[0] * _sin_Long) / ((_M + _H) * _cos_Lat) + (九参[1] * _cos_Long) / ((_M + _H) * _cos_Lat) + (九参[3] * _tan_Lat) * _cos_Long +
                    九参[4] * _tan_Lat * _sin_Long - 九参[5] + _Long;

                // _L is the latitude plus corrections; indices 7 and 8 multiply the same factors
                // that 三参1转换 multiplies by da and df, so here they take that ellipsoid change as
                // free parameters.
                _L = -九参[0] * (_sin_Lat * _cos_Long) / (_N + _H) - 九参[1] * (_sin_Lat * _sin_Long) / (_N + _H) + 九参[2] * _cos_Lat / (_N + _H) - 九参[3] * _sin_Long +
                   九参[4] * _cos_Long - 九参[6] * _M * Earth_f * _sin_Lat * _cos_Lat / (_N + _H) +
                   九参[7] * (_M * Earth_f * _sin_Lat * _cos_Lat) / ((_N + _H) * Earth_a) + 九参[8] * (_N * (1 + _V) * _sin_Lat * _cos_Lat) / ((_N + _H) * (1 - Earth_e)) + _Lat;

                // The right side reads the input height before _H is overwritten; index 6 scales
                // (_M·_V + _H) like a scale term.
                _H = 九参[0] * _cos_Lat * _cos_Long + 九参[1] * _cos_Lat * _sin_Long + 九参[2] * _sin_Lat - 九参[3] * _M * Earth_f * _sin_Lat * _cos_Lat * _sin_Long +
                   九参[4] * _M * Earth_f * _sin_Lat * _cos_Lat * _cos_Long + 九参[6] * (_M * _V + _H) - 九参[7] * (_M / Earth_a) * _V + 九参[8] * (_N / (1 - Earth_e)) * _V * _sin_Lat * _sin_Lat + _H;

                // Angles go back through RadinToDpMS with argument 6 and are parsed to double, so
                // the output is in the same angle form as the input.
                _L = Convert.ToDouble(SS.RadinToDpMS(_L, 6));
                _B = Convert.ToDouble(SS.RadinToDpMS(_B, 6));
                // Keeps input order: X is the latitude-based value, Y the longitude-based value.
                目标坐标.Add(new Media.Media3D.Point3D(_L, _B, _H));

            }

            return 目标坐标;
        }

        #endregion

        #region
        /// <summary>
        /// 五参1坐标转换得到目标坐标系的NxEyH
        /// </summary>
        public List<Media.Media3D.Point3D> 五参1坐标转换NxEyH()
        {


            // Projects the five-parameter result with the target system and zone.
            List<Media.Media3D.Point3D> 目标坐标BLH = 五参1坐标转换BLH();
            List<Media.Media3D.Point3D> 目标坐标NERH = BLToNxEy(目标坐标BLH, 目标坐标系, 目标分带);
            return 目标坐标NERH;
        }

        /// <summary>
        /// 五参1坐标转换得到目标坐标系的BLH
        /// </summary>
        public List<Media.Media3D.Point3D> 五参1坐标转换BLH()
        {
            // Five-parameter model on the latitude/longitude source from the constructor.
            List<Media.Media3D.Point3D> 原坐标BLH1 = TorvazaSys.数组转列表(目标坐标);
            List<Media.Media3D.Point3D> 目标坐标BLH = 五参1转换(原坐标BLH1, 转换参数);


            return 目标坐标BLH;
        }

        /// <summary>
        /// 五参1转换
        /// </summary>
        /// <returns>目标坐标的BLH</returns>
        public List<Media.Media3D.Point3D> 五参1转换(List<Media.Media3D.Point3D> 原坐标BLH1, double[] 五参)
        {
            List<Media.Media3D.Point3D> 目标坐标 = new List<Media.Media3D.Point3D>();

            // Earth parameters Earth_a, Earth_f, Earth_e

            double Earth_a, Earth_f, Earth_e;
            // Only the source ellipsoid is read; parameters 3 and 4 take the place of the
            // ellipsoid differences.
            坐标转换参数.根据坐标系确定地球参数(原坐标系, out Earth_a, out Earth_f, out Earth_e);


            // Calculation Parameters
            double _Lat, _Long, _H, _sin_Lat, _cos_Lat, _sin_Long, _cos_Long;
            double _B, _L;
            double _V, _M, _N;
            // Same loop bound rule as the nine-parameter method: the list needs at least 点个数
            // points.
            for (int k = 0; k < this.点个数; k++)
            {
                _Lat = this.SS.DpMSToRadin(原坐标BLH1[k].X);
                _Long = this.SS.DpMSToRadin(原坐标BLH1[k].Y);
                _H = 原坐标BLH1[k].Z;
                // Intermediate Variables
                _sin_Lat = Math.Sin(_Lat);
                _cos_Lat = Math.Cos(_Lat);
                _sin_Long = Math.Sin(_Long);
                _cos_Long = Math.Cos(_Long);
                _V = 1 - Earth_f * _sin_Lat * _sin_Lat;
                _M = Earth_a * Math.Pow(_V, -0.5);
                _N = Earth_a * (1 - Earth_f) * Math.Pow(_V, -1.5);
                // Longitude correction comes only from the first two shifts; this model has no
                // rotation terms.
                _B = (-五参[0] * _sin_Long) / ((_M + _H) * _cos_Lat) + (五参[1] * _cos_Long) / ((_M + _H) * _cos_Lat)
                    + _Long;

                // Indices 3 and 4 multiply exactly the factors 三参1转换 calls _3_DAM and _3_DON, so
                // they act as given ellipsoid differences.
                _L = -五参[0] * (_sin_Lat * _cos_Long) / (_N + _H) - 五参[1] * (_sin_Lat * _sin_Long) / (_N + _H) + 五参[2] * _cos_Lat / (_N + _H)
                                + (五参[3] * _M * Earth_f * _sin_Lat * _cos_Lat) / ((_N + _H) * Earth_a) + (五参[4] * _N * (1 + _V) * _sin_Lat * _cos_Lat) / ((_N + _H) * (1 - Earth_e)) + _Lat;

                // Height uses the same pairing: index 3 with −(_M/a)·_V and index 4 with the
                // _3_DOE factor.
                _H = 五参[0] * _cos_Lat * _cos_Long + 五参[1] * _cos_Lat * _sin_Long + 五参[2] * _sin_Lat - (五参[3] * _M/Earth_a) * _V + (五参[4] * _N
                    / (1 - Earth_e)) * _V * _sin_Lat * _sin_Lat + _H;

                // Converted back to the input angle form before storing.
                _L = Convert.ToDouble(SS.RadinToDpMS(_L, 6));
                _B = Convert.ToDouble(SS.RadinToDpMS(_B, 6));
                目标坐标.Add(new Media.Media3D.Point3D(_L, _B, _H));

            }

            return 目标坐标;
        }

        #endregion




        #region
        /// <summary>
        /// 三参1坐标转换得到目标坐标系的NxEyH
        /// </summary>
        public List<Media.Media3D.Point3D> 三参1坐标转换NxEyH()
        {


            // Projects the 三参1 result with the target system and zone.
            List<Media.Media3D.Point3D> 目标坐标BLH = 三参1坐标转换BLH();
            List<Media.Media3D.Point3D> 目标坐标NERH = BLToNxEy(目标坐标BLH, 目标坐标系, 目标分带);
            return 目标坐标NERH;
        }

        /// <summary>
        /// 三参1坐标转换得到目标坐标系的BLH
        /// </summary>
        public List<Media.Media3D.Point3D> 三参1坐标转换BLH()
        {
            // Reads the shared 目标坐标 source like the other series-formula entry points.
            List<Media.Media3D.Point3D> 原坐标BLH1 = TorvazaSys.数组转列表(目标坐标);
            List<Media.Media3D.Point3D> 目标坐标BLH = 三参1转换(原坐标BLH1, 转换参数);


            return 目标坐标BLH;
        }

        /// <summary>
        /// 三参1转换
        /// </summary>
        /// <returns>目标坐标的BLH</returns>
        public List<Media.Media3D.Point3D> 三参1转换(List<Media.Media3D.Point3D> 原坐标BLH1, double[] 三参1)
        {
            List<Media.Media3D.Point3D> 目标坐标 = new List<Media.Media3D.Point3D>();

            // Earth parameters Earth_a, Earth_f, Earth_e
            double OldEarth_a, OldEarth_f, OldEarth_e;
            // Needs constants for both systems because this model computes the ellipsoid change
            // itself.
            坐标转换参数.根据坐标系确定地球参数(原坐标系, out OldEarth_a, out OldEarth_f, out OldEarth_e);

            double NewEarth_a, NewEarth_f, NewEarth_e;

            坐标转换参数.根据坐标系确定地球参数(目标坐标系, out NewEarth_a, out NewEarth_f, out NewEarth_e);

            // Target minus source of the first constant; the parameter array only supplies shifts.
            double da = -(OldEarth_a - NewEarth_a);
            // Target minus source of the third constant, named df; used as the second ellipsoid
            // difference.
            double df = -(OldEarth_e - NewEarth_e);

            // Calculation Parameters
            double _Lat, _Long, _H, _sin_Lat, _cos_Lat, _sin_Long, _cos_Long;
            double _B, _L;
            double _V, _M, _N;
            double _3_DAE, _3_DOE;
            for (int k = 0; k < this.点个数; k++)
            {
                _Lat = this.SS.DpMSToRadin(原坐标BLH1[k].X);
                _Long = this.SS.DpMSToRadin(原坐标BLH1[k].Y);
                _H = 原坐标BLH1[k].Z;
                // Intermediate Variables
                _sin_Lat = Math.Sin(_Lat);
                _cos_Lat = Math.Cos(_Lat);
                _sin_Long = Math.Sin(_Long);
                _cos_Long = Math.Cos(_Long);
                _V = 1 - OldEarth_f * _sin_Lat * _sin_Lat;
                _M = OldEarth_a * Math.Pow(_V, -0.5);
                _N = OldEarth_a * (1 - OldEarth_f) * Math.Pow(_V, -1.5);
                // Longitude correction from the two horizontal shifts only; da and df do not enter
                // it.
                _B = (-三参1[0] * _sin_Long) / ((_M + _H) * _cos_Lat) + (三参1[1] * _cos_Long) / ((_M + _H) * _cos_Lat) + _Long;

                // Latitude factors for the two ellipsoid differences, built from the source
                // ellipsoid only.
                double _3_DAM = (_M * OldEarth_f * _sin_Lat * _cos_Lat) / ((_N + _H) * OldEarth_a);
                double _3_DON = (_N * (1 + _V) * _sin_Lat * _cos_Lat) / ((_N + _H) * (1 - OldEarth_e));

                _L = -三参1[0] * (_sin_Lat * _cos_Long) / (_N + _H) - 三参1[1] * (_sin_Lat * _sin_Long) / (_N + _H) + 三参1[2] * _cos_Lat
                    / (_N + _H) + _Lat + _3_DAM * da + _3_DON * df;

                // Height factors for da and df; 五参1转换 and 九参数转换BLH use the same expressions with
                // their own parameters.
                _3_DAE = -(_M / OldEarth_a) * _V;
                _3_DOE = _N / (1 - OldEarth_e) * _V * _sin_Lat * _sin_Lat;

                // Input height plus shift projections plus the ellipsoid-change terms.
                _H = 三参1[0] * _cos_Lat * _cos_Long + 三参1[1] * _cos_Lat * _sin_Long + 三参1[2] * _sin_Lat + _H + _3_DAE * da + _3_DOE * df;

                // Returned to the input angle form before storing.
                _L = Convert.ToDouble(SS.RadinToDpMS(_L, 6));
                _B = Convert.ToDouble(SS.RadinToDpMS(_B, 6));
                目标坐标.Add(new Media.Media3D.Point3D(_L, _B, _H));

            }

            return 目标坐标;
        }

        #endregion





        #region
        /// <summary>
        /// 七参1坐标转换得到目标坐标系的BLH
        /// </summary>
        public List<Media.Media3D.Point3D> 七参1坐标转换BLH()
        {
            // Seven-parameter series model on the source read in the constructor.
            List<Media.Media3D.Point3D> 原坐标BLH1 = TorvazaSys.数组转列表(目标坐标);
            List<Media.Media3D.Point3D> 目标坐标BLH = 七参1转换BLH(原坐标BLH1, 转换参数);
            return 目标坐标BLH;
        }

        /// <summary>
        /// 七参1坐标转换得到目标坐标系的NxEyH
        /// </summary>
        public List<Media.Media3D.Point3D> 七参1坐标转换NxEyH()
        {
            // Projects the 七参1 result with the target system and zone.
            List<Media.Media3D.Point3D> 目标坐标BLH = 七参1坐标转换BLH();
            List<Media.Media3D.Point3D> 目标坐标NERH = BLToNxEy(目标坐标BLH, 目标坐标系, 目标分带);
            return 目标坐标NERH;
        }




        /// <summary>
        /// 七参1转换
        /// </summary>
        /// <returns>目标坐标的BLH</returns>
        public List<Media.Media3D.Point3D> 七参1转换BLH(List<Media.Media3D.Point3D> 原坐标BLH1, double[] 七参1)
        {
            List<Media.Media3D.Point3D> 目标坐标 = new List<Media.Media3D.Point3D>();

            // Earth parameters Earth_a, Earth_f, Earth_e
            double OldEarth_a, OldEarth_f, OldEarth_e;
            // Both ellipsoids are read here, as in 三参1转换, so da and df do not have to be passed
            // in.
            坐标转换参数.根据坐标系确定地球参数(原坐标系, out OldEarth_a, out OldEarth_f, out OldEarth_e);

            double NewEarth_a, NewEarth_f, NewEarth_e;

            坐标转换参数.根据坐标系确定地球参数(目标坐标系, out NewEarth_a, out NewEarth_f, out NewEarth_e);

            // da and df are worked out exactly as in 三参1转换.
            double da = -(OldEarth_a - NewEarth_a);
            double df = -(OldEarth_e - NewEarth_e);

            // Calculation Parameters
            double _Lat, _Long, _H, _sin_Lat, _cos_Lat, _tan_Lat, _sin_Long, _cos_Long;
            double _B, _L;
            double _V, _M, _N;
            for (int k = 0; k < this.点个数; k++)
            {
                _Lat = this.SS.DpMSToRadin(原坐标BLH1[k].X);
                _Long = this.SS.DpMSToRadin(原坐标BLH1[k].Y);
                _H = 原坐标BLH1[k].Z;
                // Intermediate Variables
                _sin_Lat = Math.Sin(_Lat);
                _cos_Lat = Math.Cos(_Lat);
                _tan_Lat = Math.Tan(_Lat);
                _sin_Long = Math.Sin(_Long);
                _cos_Long = Math.Cos(_Long);
                _V = 1 - OldEarth_f * _sin_Lat * _sin_Lat;
                _M = OldEarth_a * Math.Pow(_V, -0.5);
                _N = OldEarth_a * (1 - OldEarth_f) * Math.Pow(_V, -1.5);

                // Same longitude formula as the nine-parameter model: shifts 0–1 plus terms 3, 4
                // and the directly subtracted 5.
                _B = (-七参1[0] * _sin_Long) / ((_M + _H) * _cos_Lat) + (七参1[1] * _cos_Long) / ((_M + _H) * _cos_Lat) + (七参1[3] * _tan_Lat) * _cos_Long +
                    七参1[4] * _tan_Lat * _sin_Long - 七参1[5] + _Long;

                // Same latitude factors as in 三参1转换, scaled by the computed da and df instead of
                // parameters 7 and 8.
                double _7_DAM = (_M * OldEarth_f * _sin_Lat * _cos_Lat) / ((_N + _H) * OldEarth_a);
                double _7_DON = (_N * (1 + _V) * _sin_Lat * _cos_Lat) / ((_N + _H) * (1 - OldEarth_e));

                // Latitude gets shifts 0–2, terms 3, 4 and 6, then the computed ellipsoid change.
                _L = -七参1[0] * (_sin_Lat * _cos_Long) / (_N + _H) - 七参1[1] * (_sin_Lat * _sin_Long) / (_N + _H) + 七参1[2] * _cos_Lat / (_N + _H) - 七参1[3] * _sin_Long +
                   七参1[4] * _cos_Long - 七参1[6] * _M * OldEarth_f * _sin_Lat * _cos_Lat / (_N + _H) +
                    _Lat + _7_DAM * da + _7_DON * df;

                double _7_DAE = -(_M / OldEarth_a) * _V;
                double _7_DOE = _N / (1 - OldEarth_e) * _V * _sin_Lat * _sin_Lat;

                // The right side reads the input height before it is replaced; index 6 scales
                // (_M·_V + _H) as in the nine-parameter height.
                _H = 七参1[0] * _cos_Lat * _cos_Long + 七参1[1] * _cos_Lat * _sin_Long + 七参1[2] * _sin_Lat - 七参1[3] * _M * OldEarth_f * _sin_Lat * _cos_Lat * _sin_Long +
                   七参1[4] * _M * OldEarth_f * _sin_Lat * _cos_Lat * _cos_Long + 七参1[6] * (_M * _V + _H) + _H + _7_DAE * da + _7_DOE * df;

                _L = Convert.ToDouble(SS.RadinToDpMS(_L, 6));
                _B = Convert.ToDouble(SS.RadinToDpMS(_B, 6));
                // Stored as latitude value, longitude value, height, in the input angle form.
                目标坐标.Add(new Media.Media3D.Point3D(_L, _B, _H));

            }

            return 目标坐标;
        }

        #endregion


    }
}
