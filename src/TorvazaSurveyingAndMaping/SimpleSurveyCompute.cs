/*
 * Surveying reductions: left angles between directions, 2C and index error from face-left and
 * face-right readings, vertical angles, height differences from slant or level distances, tape
 * temperature corrections, settlement values, and small SQL query helpers. Methods named with
 * Chinese words mostly pass angle arguments through DpMSToRadin before comparing them with Math.PI
 * or taking trigonometric values, and several convert results back through RadinToDpMS. The
 * English-named distance and height methods take angles that go straight into Math.Cos, Math.Sin
 * or Math.Tan. None of the shown methods keeps state between calls, and the static 垂直角计算 overload
 * creates its own instance to reach the instance converters. 返回一个字段值 and 返回记录数 both read through
 * 返回查询结果表, while 返回查询记录数 goes through TorvazaDataBaseApplication.QueryDataSet with a connection
 * string.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 测绘类
    /// </summary>
    public partial class SimpleSurveyCompute
    {
        /// <summary>
        /// 计算两方向的左角
        /// </summary>
        /// <param name="起方向">两方向法</param>
        /// <param name="末方向">两方向法</param>
        /// <returns>角度值</returns>
        public double 得到两方向的左角(double 起方向, double 末方向)
        {
            double angle;

            // The end direction minus the start direction, measured in the converted unit that the
            // Math.PI comparison assumes.
            angle = DpMSToRadin(末方向) - DpMSToRadin(起方向);

            // A negative difference is wrapped by one full turn, so the result lies in [0, 2π)
            // when both inputs are within one turn; converted start 350° and end 10° give -340°,
            // which becomes 20° (in radians).
            if (angle < 0)
                angle = angle + Math.PI * 2;
            return angle;
        }

        //返回查询记录数
        public int 返回查询记录数(string sql,string 数据库连接串)
        { 
        
            TorvazaDataBaseApplication TorvazaDataBaseApplication1;
            DataTable dt;
            int recordCount = 0;
            try
            {
                dt = new DataTable();//创建DataTable对象 
                TorvazaDataBaseApplication1 = new TorvazaDataBaseApplication(); 
                // Only the first table of the returned DataSet is counted, and a query that yields
                // no result set throws on Tables[0], which ends up in the catch below.
                dt = TorvazaDataBaseApplication1.QueryDataSet(sql, 数据库连接串).Tables[0];//获取dataset对象 
                recordCount = dt.Rows.Count;
                
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception with the original message and stack
                // trace in its text, so callers cannot catch the original exception type.
                throw new Exception(e.Message + "\n" + e.StackTrace);
            }
            return recordCount;
        }

        ///<summary>
        ///根据sql语句返回一个字段的值
        ///</summary>
        ///<param name="strSQL">输入sql语句</param>
        ///<param name="StrCon">输入数据库连接字符串</param> 
        public string 返回一个字段值(string strSQL, SqlConnection StrCon)
        {
            DataTable dt = null;
            string 值;
            dt = 返回查询结果表(ref strSQL, StrCon);

            // An empty result returns "" instead of throwing on Rows[0].
            if (dt.Rows.Count == 0 || dt.Columns.Count == 0)
            {
                值 = "";
            }
            else
            {
                // A database NULL in that cell also comes back as "", because DBNull's ToString
                // gives an empty string.
                值 = dt.Rows[0][0].ToString();//返回行和列都为0的单单元格中值 
            }
            return 值;
        }

        ///<summary>根据sql语句返回查询记录数</summary>
        ///<param name="strSQL">输入sql语句</param>
        ///<param name="StrCon">输入数据库连接对象</param>      
        public int 返回记录数(string strSQL, SqlConnection StrCon)
        {
            DataTable dt;
            int count;

            dt = 返回查询结果表(ref strSQL, StrCon);
            // A table with no columns also has no rows, so either check yields 0, the same value
            // as Rows.Count.
            if (dt.Rows.Count == 0 || dt.Columns.Count == 0)
            {
                count = 0;
            }
            else
            {
                count = dt.Rows.Count;
            }
            return count;
        }
       

        ///<summary>根据sql语句返回一个结果表</summary>
        ///<param name="strSQL">输入sql语句</param>
        ///<param name="conn">输入数据库连接对象</param>        
        public DataTable 返回查询结果表(ref string strSQL, SqlConnection conn)
        {
            SqlDataAdapter sda;
            DataTable dt;
            // strSQL is passed by ref but is only read here, so callers' strings come back
            // unchanged.
            sda = new SqlDataAdapter(strSQL, conn);
            dt = new DataTable();
            // Fill opens the connection when it is closed and closes it again afterwards, and a
            // connection that is already open is left open.
            sda.Fill(dt);
            return dt;
        }

        /// <summary>
        /// 计算球气差
        /// </summary>
        /// <param name="大气遮光系数">大气遮光系数</param>
        /// <param name="水平距">水平距</param>
        public double 球气差改正(double 大气遮光系数, double 水平距)
        {
            // (1 - k)·D² / (2·6371000); with k = 0.14 and D = 1000 this gives 0.86 × 1,000,000 /
            // 12,742,000 ≈ 0.0675.
            double 球气差 = (1 - 大气遮光系数) * (水平距 * 水平距) / (2 * 6371000);
            return 球气差;
        }

        /// <summary>
        /// 计算球气差，设定大气遮光系数为0.14
        /// </summary>
        /// <param name="水平距">水平距</param>
        public double 球气差改正( double 水平距)
        {
            double 大气遮光系数 = 0.14;
            // Example: D = 500 with the fixed 0.14 gives 0.86 × 250,000 / 12,742,000 ≈ 0.0169.
            double 球气差 = 球气差改正(大气遮光系数, 水平距);
            return 球气差;
        }
    

        /// <summary>
        /// 计算钢尺的位移值
        /// </summary>
        /// <param name="当次温度">当次温度</param>
        /// <param name="初始温度">初始温度</param>
        /// <param name="当次读数">当次读数</param>
        /// <param name="初始读数">初始读数</param>
        /// <param name="钢尺改正系数">钢尺改正系数</param>
        /// <returns></returns>
        public double 位移改正(double 当次温度, double 初始温度, double 当次读数, double 初始读数, double 钢尺改正系数)
        {
            // The displacement is the temperature-corrected current reading minus the uncorrected
            // initial reading.
            double 位移值 = 尺长改正(当次温度, 初始温度, 当次读数, 初始读数, 钢尺改正系数) - 初始读数;
            return 位移值;
        }

        /// <summary>
        /// 计算钢尺的尺长改正值
        /// </summary>
        /// <param name="当次温度">当次温度</param>
        /// <param name="初始温度">初始温度</param>
        /// <param name="当次读数">当次读数</param>
        /// <param name="初始读数">初始读数</param>
        /// <param name="钢尺改正系数">钢尺改正系数</param>
        /// <returns></returns>
        public double 尺长改正(double 当次温度, double 初始温度, double 当次读数, double 初始读数, double 钢尺改正系数)
        {
            // The temperature term scales the initial reading, not the current one; initial 10,
            // coefficient 0.0000117 and a 5° rise give t = 0.000585, so a current reading of
            // 10.002 becomes 10.002585, and 位移改正 then returns 0.002585.
            double t = 初始读数 * 钢尺改正系数 * (当次温度 - 初始温度);
            double 钢尺尺长改正 = 当次读数 + t;
            return 钢尺尺长改正;
        }


        //计算两点间高差
        public double 两点间高差(double 低点斜距, double 低点垂直角, double 低点标高, double 高点斜距, double 高点垂直角, double 高点标高)
        {
            // Each slant distance times the sine of its converted vertical angle gives that
            // point's rise from the station, and the difference of the two marks (高点标高 - 低点标高) is
            // then subtracted from the difference of the rises.
            double h = 高点斜距 * Math.Sin(DpMSToRadin((高点垂直角))) - 低点斜距 * Math.Sin(DpMSToRadin((低点垂直角))) - (高点标高 - 低点标高);
            return h;
        }

        /// <summary>
        /// 计算水平方向2C值
        /// </summary>
        /// <param name="dL">盘左</param>
        /// <param name="dR">盘右</param>
        /// <param name="value2C">输出2C值</param>
        /// <param name="levelAngle">盘左和盘右的归算角度</param>
        public void LevelAngleAnd2CValue(double dL, double dR, out double value2C, out double levelAngle)
        {
            // The face-right reading is moved by half a turn toward the face-left side: plus π
            // when below π, minus π otherwise. With converted L = 30° and R = 210.01°, R - π =
            // 30.01°, so 2C is the -0.01° difference (in radians) scaled by Const.P206265, and
            // levelAngle is 30.005° in radians.
            if (DpMSToRadin(dR) < Math.PI)
            {
                value2C = Const.P206265 * (DpMSToRadin(dL) - (DpMSToRadin(dR) + Math.PI));
                // levelAngle stays in radians and is not converted back through RadinToDpMS.
                levelAngle = (DpMSToRadin(dL) + DpMSToRadin(dR) + Math.PI) / 2.0;
            }
            else
            {
                value2C = Const.P206265 * (DpMSToRadin(dL) - (DpMSToRadin(dR) - Math.PI));
                levelAngle = (DpMSToRadin(dL) + DpMSToRadin(dR) - Math.PI) / 2.0;
            }
        }

        /// <summary>
        /// 盘左盘右求水平方向2C值
        /// </summary>
        /// <param name="L">盘左</param>
        /// <param name="R">盘右</param>
        /// <returns>计算后的2C值</returns>
        public double 水平方向2C值(double L, double R)
        {
            // Uses the same half-turn branches as LevelAngleAnd2CValue, so the two methods give
            // the same 2C value for the same readings.
            if (DpMSToRadin(R) < Math.PI)
                return Const.P206265 * (DpMSToRadin(L) - (DpMSToRadin(R) + Math.PI));//under 180.
            else return Const.P206265 * (DpMSToRadin(L) - (DpMSToRadin(R) - Math.PI));//over 180.
        }

        /// <summary>
        /// 盘左盘右归算盘左值
        /// </summary>
        /// <param name="L">盘左值</param>
        /// <param name="R">盘右值</param>
        /// <returns>盘左盘右归算盘左值</returns>
        public double 盘左盘右归算盘左值(double L, double R)
        {
            double o;

            // Same mean of face-left and shifted face-right as levelAngle in LevelAngleAnd2CValue,
            // returned in radians.
            if (DpMSToRadin(R) < Math.PI)
                o = (DpMSToRadin(L) + DpMSToRadin(R) + Math.PI) / 2.0;
            else o = (DpMSToRadin(L) + DpMSToRadin(R) - Math.PI) / 2.0;

            return o;
        }
                
        /// <summary>
        /// 垂直角计算
        /// </summary>
        /// <param name="盘左">盘左读数</param>
        /// <param name="盘右">盘右读数</param>
        /// <param name="垂直角指标差1">输出垂直角指标差</param>
        /// <param name="垂直角1">输出垂直角</param>
        public void 垂直角计算(double 盘左, double 盘右, out double 垂直角指标差1, out double 垂直角1)
        {
            垂直角指标差1 = 垂直角指标差(盘左, 盘右);
            垂直角1 = 垂直角(盘左, 盘右);
        }

        /// <summary>
        /// 垂直角计算
        /// </summary>
        /// <param name="盘左">盘左读数</param>
        /// <param name="盘右">盘右读数</param>   
        /// <returns>垂直角</returns>
        public double 垂直角(double 盘左, double 盘右)
        {
            // (R - L - π) / 2: converted readings L = 87° and R = 273° give (273 - 87 - 180) / 2 =
            // 3°, in radians.
            double 垂直角1 = (DpMSToRadin(盘右) - DpMSToRadin(盘左) - Math.PI) / 2.0;//垂直角计算
            return 垂直角1;
        }

        /// <summary>  
        /// 垂直角指标差的计算
        /// </summary>
        /// <param name="盘左">盘左垂直角</param>
        /// <param name="盘右">盘右垂直角</param>
        /// <returns>垂直角指标差</returns>
        public double 垂直角指标差(double 盘左, double 盘右)
        {
            // Half the amount by which L + R misses a full turn, scaled by Const.P206265;
            // converted L = 87° and R = 273.01° give 0.005° (in radians) before scaling.
            double 垂直角指标差1 = Const.P206265 * ((DpMSToRadin(盘左) + DpMSToRadin(盘右) - 2.0 * Math.PI) / 2.0);//指标差计算
            return 垂直角指标差1;
        }
        
        /// <summary>
        /// 垂直角计算
        /// </summary>
        /// <param name="垂直角盘左">盘左垂直角</param>
        /// <param name="垂直角盘右">盘右垂直角</param>
        /// <param name="指标差">输出垂直角指标差</param>
        public double 垂直角计算(double 垂直角盘左, double 垂直角盘右, out double 指标差)
        {
            double a;
            try
            {

                // A reading of exactly 0 is replaced by 360 before conversion, so it is taken as a
                // full turn in the L + R and R - L formulas.
                if (垂直角盘左 == 0)
                    垂直角盘左 = 垂直角盘左 + 360;
                if (垂直角盘右 == 0)
                    垂直角盘右 = 垂直角盘右 + 360;
                垂直角计算(垂直角盘左, 垂直角盘右, out 指标差, out a);
                // Only the angle is passed back through RadinToDpMS (5 places). 指标差 keeps the
                // Const.P206265 scaling from 垂直角指标差.
                a = RadinToDpMS(a, 5);


            }
            catch (Exception e)
            {
                指标差 = 0;
                a = 0;
                throw new Exception(e.Message + "\n" + e.StackTrace);
            }
            return a;
        }

        /// <summary>
        /// Same result as the three-argument overload with the index error discarded; the
        /// settlement example uses it to get vertical angles already run through RadinToDpMS.
        /// </summary>
        public double 垂直角计算(double 垂直角盘左, double 垂直角盘右)
        {
            double a;
            double 指标差;
            try
            {
                指标差 = 0;
                a = 垂直角计算(垂直角盘左, 垂直角盘右, out 指标差);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + "\n" + e.StackTrace);
            }
            return a;
        }
         

        /// <summary>
        /// 竖直度盘读数归算
        /// </summary>
        /// <param name="盘左">盘左读数盘左垂直角</param>
        /// <param name="盘右">盘右读数盘左垂直角返回归算后的垂直角</param>
        /// <param name="垂直角">垂直角</param>
        /// <returns>指标差</returns>
        public static double 垂直角计算(ref double 盘左, ref double 盘右, out double 垂直角)
        {
            double 指标差;
            SimpleSurveyCompute ss;
            try
            {
                // Zero readings become 360, as in the instance overload.
                if (盘右 == 0)
                    盘右 = 盘右 + 360;
                if (盘左 == 0)
                    盘左 = 盘左 + 360;

                指标差 = 0;
                // A static method cannot call the instance converters directly, so a fresh
                // instance is created for them.
                ss = new SimpleSurveyCompute();
                垂直角 = (ss.DpMSToRadin(盘右) - ss.DpMSToRadin(盘左) - Math.PI) / 2.0;
                // Unlike 垂直角指标差, the index error here is not scaled by Const.P206265; it is run
                // through RadinToDpMS with 4 places below.
                指标差 = (ss.DpMSToRadin(盘右) + ss.DpMSToRadin(盘左) - Math.PI * 2) / 2.0;
                // The ref arguments are overwritten with readings that have no index error, π/2 -
                // α and 3π/2 + α; α = 3° gives 87° and 273°, and their sum is exactly one turn.
                盘左 = Math.PI / 2 - 垂直角;
                盘右 = Math.PI * 1.5 + 垂直角;
                盘左 = ss.RadinToDpMS(盘左, 4);
                盘右 = ss.RadinToDpMS(盘右, 4);
                指标差 = ss.RadinToDpMS(指标差, 4);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + "\n" + e.StackTrace);
            }
            return 指标差;
        }

        /// <summary>
        /// 数仪高增量的计算
        /// </summary>
        /// <param name="后视点平距">后视点平距</param>
        /// <param name="后视点初始垂直角">后视点初始垂直角</param>
        /// <param name="后视点后次垂直角">后视点后次垂直角</param>
        /// <returns></returns>
        public double 数仪高增量计算(double 后视点平距, double 后视点初始垂直角, double 后视点后次垂直角)
        {
            // D·(tan a₀ - tan a₁); D = 10 with converted angles -1° and -2° gives 10 × (-0.017455
            // + 0.034921) ≈ 0.1747.
            double 数仪高增量 = 后视点平距 * (Math.Tan(DpMSToRadin(后视点初始垂直角)) - Math.Tan(DpMSToRadin(后视点后次垂直角)));
            return 数仪高增量;
        }

        /// <summary>
        /// 无关性沉降量的计算
        /// </summary>
        /// <param name="数仪高增量">数仪高增量</param>
        /// <param name="初始平距">初始平距</param>
        /// <param name="后次平距">后次平距</param>
        /// <param name="初始垂直角">初始垂直角</param>
        /// <param name="后次垂直角">后次垂直角</param>
        /// <returns></returns>
        public double 无关性沉降量计算(double 数仪高增量, double 初始平距, double 后次平距, double 初始垂直角, double 后次垂直角)
        {

            // The change in the settlement point's rise (D₁·tan a₁ - D₀·tan a₀), corrected by the
            // instrument-height increment from 数仪高增量计算.
            double 无关性沉降量 = 后次平距 * Math.Tan(DpMSToRadin(后次垂直角)) - 初始平距 * Math.Tan(DpMSToRadin(初始垂直角)) + 数仪高增量;
            return 无关性沉降量;
        }

        /// <summary>
        /// 在地铁或者隧道的沉降量观测中，需要求取不得变动的后视点垂直角，后视点应在隧道的顶端，
        /// 沉降点在隧道的底端，在倾斜水准的条件下，后视点会有一个垂直机数仪高增量。
        ///    又由于，在沉降的过程中，沉降点四周也会发生沉降点或隆起点，因此两次的水准仪设站地点是不尽相同的。
        ///    两个地点的仪器的高度虽然都是1米，但是由于在沉降的过程中，其余点会发生隆起和下沉，2次设站地点的水准仪基准面也就不可能那么纯粹。
        ///    DSZJ为数仪高增量
        ///    DNJ为初始平距
        ///    DMJ为后次平距
        ///    CZJ为初始垂直角
        ///    HZJ为后次垂直角 
        /// </summary>
        public void 无关性沉降量计算例子()
        {
            double DSZJ, DNJ, DMJ, CZJ, HZJ, ΔX;
            double 后视点平距, 后视点初始垂直角, 后视点后次垂直角;
            后视点平距 = 10;
            后视点初始垂直角 = -1.13;
            后视点后次垂直角 = -2.0852;
            // 0.001 is subtracted from the computed increment before it is used.
            DSZJ = 数仪高增量计算(后视点平距, 后视点初始垂直角, 后视点后次垂直角) - 0.001;
            DNJ = 72.1603;
            DMJ = 72.14963;
            // These angles come back through RadinToDpMS, and 无关性沉降量计算 passes them through
            // DpMSToRadin again before taking tangents.
            CZJ = 垂直角计算(86.4557, 273.1424);
            HZJ = 垂直角计算(86.54, 273.0604);
            ΔX = 无关性沉降量计算(DSZJ, DNJ, DMJ, CZJ, HZJ);          
        }

        /// <summary>
        /// The angle goes straight into Math.Cos, unlike 平距, which converts it first; 100 at 0.5236
        /// rad (30°) gives about 86.60.
        /// </summary>
        public double SlantToLevelDistance(double slantDistance, double verticalAngle)
        {
            double d = slantDistance * Math.Cos(verticalAngle);
            return d;
        }


        /// <summary>
        /// 由斜距计算高差
        /// </summary>
        /// <param name="斜距">计算测站点到观测点的斜距</param>
        /// <param name="垂直角">计算的垂直角</param>
        /// <param name="仪器高">仪器高</param>
        /// <param name="觇标高">觇标高</param>
        /// <returns>高差</returns>
        public double 由斜距计算高差(double 斜距, double 垂直角, double 仪器高, double 觇标高)
        {
            // The angle is used as given in Math.Sin, so it must already be in radians; 100 at 0.1
            // rad with i = 1.5 and v = 1.6 gives about 9.883.
            double 高差h = 斜距 * Math.Sin(垂直角) + 仪器高 - 觇标高;
            return 高差h;
        }

        /// <summary>
        /// 盘左测量垂直角时将其统一垂直角为
        /// 正计算垂直角
        /// </summary>
        /// <param name="垂直角盘左">垂直角盘左</param>
        /// <returns>垂直角盘左返回垂直角</returns>
        public double 由盘左求垂直角(double 垂直角盘左)
        {
            double 垂直角;
            // π/2 minus the face-left reading; a converted reading of 85° gives +5° (in radians).
            垂直角 = Math.PI / 2.0 - DpMSToRadin(垂直角盘左);
            return 垂直角;
        }

        /// <summary>
        /// 由平距或斜距和垂直角计算高差
        /// </summary>
        /// <param name="levelDistance">距离</param>
        /// <param name="verticalAngle">垂直角</param>
        /// <param name="i">仪高</param>
        /// <param name="v">镜站高</param>
        /// <param name="isLevelDistance">是否是平距,true为平距，否则对距离进行平距转换</param>
        public double AltitudeDifference(double levelDistance, double verticalAngle, double i, double v, Boolean isLevelDistance)
        {
            double h;
            // A call with a bool fifth argument picks this overload, while a double there picks
            // the overload with the atmospheric coefficient.
            if (isLevelDistance)
            {
                h = levelDistance * Math.Tan(verticalAngle) + i - v;
            }
            else
            {
                // cos and then tan make this equal to slant·sin(angle) + i - v, apart from
                // rounding.
                h = SlantToLevelDistance(levelDistance, verticalAngle) * Math.Tan(verticalAngle) + i - v;
            }

            return h;
        }

        /// <summary>
        /// 由平距和垂直角计算高差
        /// </summary>
        /// <param name="levelDistance">平距</param>
        /// <param name="verticalAngle">垂直角</param>
        /// <param name="i">仪高</param>
        /// <param name="v">镜站高</param>
        /// <returns>高差</returns>
        public double AltitudeDifference(double levelDistance, double verticalAngle, double i, double v)
        {
            // 100 at 0.05 rad with i = v gives 100 × tan 0.05 ≈ 5.004.
            double h = levelDistance * Math.Tan(verticalAngle) + i - v;
            return h;
        }

        /// <summary>
        /// 四等高程控制网，五等导线按照计算格式表格的形式集中，便于填写计算，四等水准为高差方式，
        /// 五等导线为边长单位到斜距。
        /// </summary>
        /// <param name="dL">垂直角盘左</param>
        /// <param name="dR">垂直角盘右</param>
        /// <param name="ix">输出垂直角指标差</param>
        /// <param name="verticalAngle">输出垂直角度</param>
        /// <param name="slantDistance">斜距</param>
        /// <param name="i">仪器高</param>
        /// <param name="v">觇标高</param>
        /// <returns>高差</returns>
        public double AltitudeDifference(double dL, double dR, out double ix, out double verticalAngle, double slantDistance, double i, double v)
        {
            double m;
            // The 垂直角计算 overload with two out values gives the angle in radians, as cos and tan
            // below take it.
            垂直角计算(dL, dR, out ix, out verticalAngle);
            // The level distance from cos, times tan, reduces to slant·sin(angle) + i - v; ix is
            // returned scaled by Const.P206265.
            m = AltitudeDifference(SlantToLevelDistance(slantDistance, verticalAngle), verticalAngle, i, v);
            return m; 
        }        
        
        /// <summary>
        /// 根据斜距和垂直角计算测点的平距
        /// </summary>
        /// <param name="斜距">斜距</param>
        /// <param name="垂直角">垂直角</param>
        /// <returns>平距</returns>
        public double 平距(double 斜距, double 垂直角)
        {
            double d;
            // The angle is converted first, so callers pass the same form as the other
            // Chinese-named methods, not radians.
            垂直角 = DpMSToRadin(垂直角);
            d = 斜距 * Math.Cos(垂直角);
          
            return d;
        }

        /// <summary>
        /// 由平距计算斜距
        /// </summary>
        /// <param name="平距">平距</param>
        /// <param name="垂直角">垂直角</param>
        /// <returns>斜距</returns>
        public double 斜距(double 平距, double 垂直角)
        {
            double d;
            垂直角 = DpMSToRadin(垂直角);
            // Dividing by the cosine makes the result grow without bound as the converted angle
            // nears 90°.
            d = 平距 / Math.Cos(垂直角);

            return d;
        }
        /// <summary>
        /// 平距计算斜距
        /// </summary>
        /// <param name="levelDistance"></param>
        /// <param name="verticalAngle"></param>
        /// <returns></returns>
        public double LevelToSlantDistance(double levelDistance, double verticalAngle)
        {
            // Radian counterpart of 斜距; 86.60 at 0.5236 rad gives about 100.
            double d = levelDistance / Math.Cos(verticalAngle);
            return d;
        }
        /// <summary>
        /// 根据平距和方位角计算DX，DY的值
        /// </summary>
        /// <param name="levelDistance">平距</param>
        /// <param name="azimuthAngle">方位角</param>
        /// <param name="dx">输出的Dx</param>
        /// <param name="dy">输出的Dy</param>
        public void ComputeDxDy(double levelDistance, double azimuthAngle, out double dx, out double dy)
        {
            // X comes from the cosine and Y from the sine, so the azimuth is measured from the X
            // axis; 100 at π/2 gives dx ≈ 0 and dy = 100.
            dx = levelDistance * Math.Cos(azimuthAngle);
            dy = levelDistance * Math.Sin(azimuthAngle);
        }
        /// <summary>
        /// 根据平距和垂直角计算高差，
        ///高差计算考虑球气差改正.普通三角高程测量一般不考虑球气差改正。
        /// </summary>
        /// <param name="平距">平距</param>
        /// <param name="垂直角">垂直角</param>
        /// <param name="i">仪高</param>
        /// <param name="v">镜站高</param>
        /// <param name="大气遮光系数">大气遮光系数</param>
        public double AltitudeDifference(double 平距, double 垂直角, double i, double v, double 大气遮光系数)
        {
            double o;
            double h;
            // The correction uses the level distance and is added to the height difference; at 平距
            // = 1000, angle 0, i = v and coefficient 0.14, h ≈ 0.0675.
            o = 球气差改正(大气遮光系数, 平距);          
            h = 平距 * Math.Tan(垂直角) + i - v + o;
           

            return h;
        }

    }
} 
