using System;
using Torvaza;

namespace Torvaza.TorvazaSurveyingAndMaping
{
  public partial class SimpleSurveyCompute
  {
    /// <summary>
    /// Both decoded tokens are removed from the input: the first is rewritten as the second, then
    /// the second is stripped. What is left is parsed as a packed degree value and converted to
    /// radians.
    /// </summary>
    public double D_M_SToRadin(string D_M_S)
    {
      D_M_S = D_M_S.Replace(StaticProjectData.DecodeString(448), StaticProjectData.DecodeString(1500));
      D_M_S = D_M_S.Replace(StaticProjectData.DecodeString(1500), "");
      return this.DpMSToRadin(TorvazaADODBApplication.ParseDouble(D_M_S));
    }

    public double RadinToDegree(double radin) => radin * 180.0 / Math.PI;

    public double DegreeToRadin(double Degree) => Degree * Math.PI / 180.0;

    /// <summary>
    /// Returns a bearing in radians in [0, 2π), turning from the dx axis toward the dy axis. Exact
    /// axis cases return first, so Atan never divides by zero.
    /// </summary>
    public double AzimuthAngle(double dx, double dy)
    {
      if (dx == 0.0)
      {
        if (dy > 0.0)
          return Math.PI / 2.0;
        if (dy < 0.0)
          return Math.PI * 3.0 / 2.0;
      }
      if (dy == 0.0)
      {
        if (dx > 0.0)
          return 0.0;
        if (dx < 0.0)
          return Math.PI;
      }
      // Atan only spans (-π/2, π/2), so the quadrant is restored below: dx=1, dy=-1 gives -π/4+2π
      // = 7π/4; dx=-1, dy=-1 gives π/4+π = 5π/4.
      double angle = Math.Atan(dy / dx);
      if (dx > 0.0 && dy > 0.0)
        return angle;
      if (dx > 0.0 && dy < 0.0)
        return angle + Math.PI * 2.0;
      return angle + Math.PI;
    }

    /// <summary>
    /// Bearing from the first point to the second, taken from the coordinate differences.
    /// </summary>
    public double AzimuthAngle(double 起点Nx, double 起点Ey, double 终点Nx, double 终点Ey)
    {
      double dx = 终点Nx - 起点Nx;
      double dy = 终点Ey - 起点Ey;
      return this.AzimuthAngle(dx, dy);
    }

    public double AzimuthAngle(Point 起点, Point 终点) => this.AzimuthAngle(起点.x, 起点.y, 终点.x, 终点.y);

    /// <summary>
    /// Same quadrant logic as AzimuthAngle, but |dx| below Const.Teeny counts as zero. For dx=0,
    /// dy=-3: -π/2+2π = 3π/2.
    /// </summary>
    public double fwj(double dx, double dy)
    {
      double fwj;
      if (Math.Abs(dx) < Const.Teeny)
      {
        fwj = Math.PI / 2.0 * Math.Sign(dy);
      }
      else
      {
        fwj = Math.Atan(dy / dx);
        if (dx < 0.0)
          return fwj + Math.PI;
      }
      if (dy < 0.0)
        fwj += Math.PI * 2.0;
      return fwj;
    }

    /// <summary>
    /// The angle from a to b wraps into [0, 2π): a=350, b=10 gives -340°+360° = 20°. DMS1 differs
    /// from DMS only when the decoded token occurs. The returned value is packed degrees with 4
    /// decimals.
    /// </summary>
    public string AngleOfAB(double a, double b, out string DMS, out string DMS1, int d)
    {
      double angle = this.DpMSToRadin(b) - this.DpMSToRadin(a);
      if (angle < 0.0)
        angle += Math.PI * 2.0;
      DMS = this.RadinToDMSString(angle, d);
      DMS1 = DMS;
      bool flag = DMS.IndexOf(StaticProjectData.DecodeString(1500)) >= 0;
      if (flag)
      {
        DMS1 = DMS.Replace(StaticProjectData.DecodeString(13342), "");
        DMS1 = DMS1.Replace(StaticProjectData.DecodeString(1500), StaticProjectData.DecodeString(28272));
      }
      return this.RadinToDpMS(angle, 4).ToString();
    }

    public double AngleOfAB(double a, double b)
    {
      double angle = this.DpMSToRadin(b) - this.DpMSToRadin(a);
      if (angle < 0.0)
        angle += Math.PI * 2.0;
      return angle;
    }

    /// <summary>
    /// Averages in radians because packed values are not linear. For 10.50 (10°50') and 11.10
    /// (11°10'), the naive mean is 10.80, but this returns 11.00.
    /// </summary>
    public double DpMSs平均值(double[] DpMSs, int 秒小数位数)
    {
      double sum = 0.0;
      for (int index = 0; index < DpMSs.Length; ++index)
        sum += this.DpMSToRadin(DpMSs[index]);
      return this.RadinToDpMS(sum / DpMSs.Length, 秒小数位数);
    }

    public double DMSStringToDpMS(string t1) => TorvazaADODBApplication.ParseDouble(t1.Replace(StaticProjectData.DecodeString(1500), "").Replace(StaticProjectData.DecodeString(13330), StaticProjectData.DecodeString(1500)).Replace(StaticProjectData.DecodeString(13336), "").Replace(StaticProjectData.DecodeString(13342), ""));

    /// <summary>
    /// Adding in radians carries seconds and minutes correctly: 10.50 + 11.10 gives 22°00'. The
    /// overloads with i pass the seconds decimal places.
    /// </summary>
    public double 度分秒角度加法(double a, double b, int i) => this.RadinToDpMS(this.DpMSToRadin(a) + this.DpMSToRadin(b), i);

    public double 度分秒角度加法(double a, double b) => this.RadinToDpMS(this.DpMSToRadin(a) + this.DpMSToRadin(b));

    public double 度分秒角度减法(double a, double b, int i) => this.RadinToDpMS(this.DpMSToRadin(a) - this.DpMSToRadin(b), i);

    public double 度分秒角度减法(double a, double b) => this.RadinToDpMS(this.DpMSToRadin(a) - this.DpMSToRadin(b));
  }
}
