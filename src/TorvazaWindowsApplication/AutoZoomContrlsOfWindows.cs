/*
 * Records a container's original size and stores each child control's width, height, left, top and
 * font size in its Tag as a colon-separated string. On resize, it rescales every control from
 * those stored values by the container's width and height ratios, skipping fields flagged as fixed
 * for controls named in PropertyOfControl. SetWidthAndHeightOfWindows must run before SetControls
 * or SetControls0, because the resize methods read the recorded originals and every Tag. The class
 * also saves and restores a window's size in the registry through WshShell, and copies a
 * background image or colour down the control tree.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;
using IWshRuntimeLibrary;
using System.Collections.Generic;

namespace Torvaza.TorvazaWindowsApplication
{
    public class AutoZoomContrlsOfWindows
    {
        /// <summary>
        /// Static, so every instance shares one shell object for the registry reads and writes
        /// below.
        /// </summary>
        public static WshShell reg = new WshShellClass();
        /// <summary>
        /// Per-name overrides checked by RecursionResetControlsSize; when several entries share a
        /// name, the first match in list order wins.
        /// </summary>
        public List<PropertyOfControls> PropertyOfControl;

        #region 实现动态控件宽度、高度、位置自适应
        private int intWidth = 0;//原窗体的宽度
        private int intHeight = 0;//原窗体的高度
        /// <summary>
        /// Zero means no PictureBox was recorded, and SetControls then uses the plain height ratio.
        /// </summary>
        private int old_cons_Height = 0;//原窗体中指定类型控件的高度
        /// <summary>
        /// When true, only direct children are tagged and resized, with no recursion into nested
        /// controls.
        /// </summary>
        private bool is_SurfaceLayer_background = false;
        /// <summary>
        /// Each true flag makes the resize restore that value unscaled from the Tag.
        /// </summary>
        public struct PropertyOfControls
        {
            public string ctrName;//控件名称

            public bool ctrWidthIsFixed;//自适应是否固定控件宽度
            public bool ctrHeightIsFixed;//自适应是否固定控件高度
            public bool ctrLeftIsFixed;//自适应是否固定控件左边位置
            public bool ctrTopIsFixed;//自适应是否固定控件上边位置


            public bool ctrFontIsFixed;//设置调整大小时是否固定字号
            
        }

        /// <summary>
        /// 初始化控件属性列表
        /// </summary>
        public AutoZoomContrlsOfWindows()
        {
            PropertyOfControl = new List<PropertyOfControls>();
        }
        /// <summary>  
        /// 保存窗体原始宽度、高度及其中控件的原始尺寸、位置和字号
        /// </summary>  
        /// <param name="cons">控件</param>  
        /// <param name="surfaceLayer1">为true时只处理表层控件</param>
        public void SetWidthAndHeightOfWindows(Control cons, bool surfaceLayer1)
        {
            this.intWidth = cons.Width;//保存原窗口宽度
            this.intHeight = cons.Height;//保存原窗体高度

            // Only direct children are scanned, and only the first PictureBox counts. The
            // type-name comparison is exact, so a subclass of PictureBox does not match.
            foreach (Control con in cons.Controls)
            {
                //记录指定类型控件的原始高度，缩放时该控件的高度不参与高度比率计算。
                if (con.GetType().ToString() == "System.Windows.Forms.PictureBox")
                {
                    old_cons_Height = con.Height;
                    break;
                }
            }
            this.is_SurfaceLayer_background = surfaceLayer1;
            trans_to_regval(cons);
        }
        private void trans_to_regval(Control con)//保存窗体中控件尺寸、位置和字号的原始数据
        {
            foreach (Control cons in con.Controls)
            {
                // Produces text such as "100:30:12:8:9", and any existing Tag is overwritten. The
                // resize methods split this text on ':' and read fields 0 to 4 by position, so the
                // field order must stay as it is.
                string strTag = cons.Width.ToString() + ":" + cons.Height.ToString() + ":" + cons.Left.ToString() + ":" + cons.Top.ToString() + ":" + cons.Font.Size.ToString();
                cons.Tag = strTag;
                // Nested children are tagged with their own values relative to their parent.
                if (!is_SurfaceLayer_background && cons.Controls.Count > 0)
                    trans_to_regval(cons);
            }
        }
        /// <summary>
        /// 按给定比率重新设置控件宽度、高度、位置及字号
        /// </summary>
        /// <param name="newx"></param>
        /// <param name="newy"></param>
        /// <param name="cons"></param>
        /// <param name="fontSizeChange"></param>
        public void SetControls0(float newx,
            float newy, Control cons, bool fontSizeChange)
        {
            //遍历窗体中的控件，重新设置控件的值
            foreach (Control con in cons.Controls)
            {
                //获取控件的Tag属性值，并分割后存储字符串数组
                string[] mytag = con.Tag.ToString().Split(new char[] { ':' });
                //根据窗体缩放的比例确定控件的值
                float a = Convert.ToSingle(mytag[0]) * newx;
                // The cast truncates toward zero. For example, a height of 30 at ratio 1.25 gives
                // 37.5, which becomes 37.
                con.Width = (int)a;//宽度
                a = Convert.ToSingle(mytag[1]) * newy;
                con.Height = (int)(a);//高度
                a = Convert.ToSingle(mytag[2]) * newx;
                con.Left = (int)a;//左边距
                a = Convert.ToSingle(mytag[3]) * newy;
                con.Top = (int)(a);//顶边距

                if (fontSizeChange)
                {
                    // Font size follows the vertical ratio only, and the Font constructor rejects
                    // a size of zero or less.
                    float currentSize = Convert.ToSingle(mytag[4]) * newy;//字体大小
                    con.Font = new System.Drawing.Font(con.Font.Name, currentSize, con.Font.Style, con.Font.Unit);
                }
                if (!is_SurfaceLayer_background && con.Controls.Count > 0)
                {
                    RecursionResetControlsSize(newx, newy, con, fontSizeChange);
                }
            }
        }
        public void SetControls(Control cons, bool fontSizeChange)//根据窗体大小调整其中控件大小（字体大小等）
        {
            float newx = 0;
            float newy = 0;//新窗体和原窗体的宽度和高度的大小比率
            // Integer width over the recorded width, using float division. For example, 1000 / 800
            // gives 1.25.
            newx = (float)cons.Width / intWidth;//新窗体和原窗体的宽度大小比率
            if (old_cons_Height == 0)
            {
                newy = (float)cons.Height / intHeight;//新窗体和原窗体的高度比率
            }
            else//高度比率不计入指定类型控件的高度
            {
                // Uses the PictureBox's current height, not its tagged height. If no PictureBox is
                // among the direct children, newy stays 0.
                foreach (Control con in cons.Controls)
                {
                    if (con.GetType().ToString() == "System.Windows.Forms.PictureBox")
                    {
                        // Scales only the height outside the PictureBox. For example, with 600
                        // recorded and 100 for the PictureBox, a new height of 700 with the
                        // PictureBox still 100 gives 600 / 500 = 1.2.
                        newy = (float)(cons.Height - con.Height) / (float)(intHeight - old_cons_Height);
                        break;
                    }
                }
            }
            // Top-level children go through the recursive path, so the fixed flags apply at every
            // depth.
            RecursionResetControlsSize(newx, newy, cons, fontSizeChange);
        }
        /// <summary>
        /// 将控件的宽，高，坐标，字体大小全部按比例缩放  
        /// </summary>
        /// <param name="a">乘数：新控件宽/控件原始宽</param>
        /// <param name="b">乘数：新控件高/控件原始高</param>
        /// <param name="cons"></param>        
        /// <param name="fontSizeChange">是否改变字号大小 如果改变会影响性能 (只更新一次即可)</param>
        private void RecursionResetControlsSize(float a, float b, Control cons, bool fontSizeChange)
        {//如果没有使用临时变量PropertyOfControl来保存控件状态，就不能使用用临时变量PropertyOfControl来进行判断。
            // Reused across iterations; the flag i stops a match from an earlier control being
            // applied to a later one.
            PropertyOfControls PropertyOfControl1 = new PropertyOfControls();
            foreach (Control con in cons.Controls)
            {
                string[] mytag = con.Tag.ToString().Split(new char[] { ':' });
                //和临时变量PropertyOfControl进行比较，根据控件名查找，存在时按其设置决定是否固定。
                bool i = true;
                // Linear search by Name for each control, so cost grows with list length times
                // control count.
                foreach (var p in PropertyOfControl)
                {
                    bool ischeck = (p.ctrName == con.Name);
                    if (ischeck)
                    {
                        PropertyOfControl1 = p; //提取控件属性。 
                        i = false;
                        break;
                    }
                }
                // True unless a matching entry marks the width fixed. A fixed width is reset to
                // its tagged original, which undoes any earlier scaling.
                bool bw = !i ? (PropertyOfControl1.ctrWidthIsFixed ? false : true) : true;
                if (bw) //已经调整控件的宽度自适应时
                {
                    float sWidth = Convert.ToSingle(mytag[0]) * a;//识别mytag中的Width
                    con.Width = (int)sWidth;
                }
                else
                {//没有调整控件的宽度自适应时，应当让控件的宽度保持原来的
                    float sWidth = Convert.ToSingle(mytag[0]);//识别mytag中的Width
                    con.Width = (int)sWidth;
                }
                bool bh = !i ? (PropertyOfControl1.ctrHeightIsFixed ? false : true) : true;
                if (bh) //已经调整控件的高度自适应时
                {
                    float sHeight = Convert.ToSingle(mytag[1]) * b;//识别mytag中的高度
                    con.Height = (int)(sHeight);//（窗体高度/窗体原来的高度)*控件的高度
                }
                else
                {//没有调整控件的高度自适应时，应当让控件的高度保持原来的
                    float sHeight = Convert.ToSingle(mytag[1]);//识别mytag中的高度
                    con.Height = (int)(sHeight);
                }
                bool bl = !i ? (PropertyOfControl1.ctrLeftIsFixed ? false : true) : true;
                if (bl) //已经调整控件的左边位置自适应时
                {
                    float sLeft = Convert.ToSingle(mytag[2]) * a;//识别mytag中的Lift
                    con.Left = (int)sLeft;//（窗体宽度/窗体原来的宽度)*控件的左边位置
                }
                else
                {//没有调整控件的左边位置自适应时，应当让控件的左边位置保持原来的
                    float sLeft = Convert.ToSingle(mytag[2]);//识别mytag中的Lift
                    con.Left = (int)sLeft;
                }
                bool bt = !i ? (PropertyOfControl1.ctrTopIsFixed ? false : true) : true;
                if (bt) //已经调整控件的顶部位置自适应时
                {
                    float sTop = Convert.ToSingle(mytag[3]) * b;//识别mytag中的Top
                    con.Top = (int)(sTop);//（窗体高度/窗体原来的高度)*控件的上边距
                }
                else
                {//没有调整控件的顶部位置自适应时，应当让控件的顶部位置保持原来的
                    float sTop = Convert.ToSingle(mytag[3]);//识别mytag中的Top
                    con.Top = (int)(sTop);
                }

                //根据窗体缩放的比例确定控件的字体的值
                if (fontSizeChange)
                {
                    // The font scales by b even when the height is fixed.
                    float currentSize = Convert.ToSingle(mytag[4]) * b;//字体大小
                    con.Font = new System.Drawing.Font(con.Font.Name, currentSize,
                        con.Font.Style, con.Font.Unit);
                }

                if (!is_SurfaceLayer_background && con.Controls.Count > 0)
                {
                    // Passes the same ratios down, so nested positions scale consistently relative
                    // to their already-scaled parents.
                    RecursionResetControlsSize(a, b, con, fontSizeChange);
                }
            }

        }
        #endregion 实现动态控件宽度、高度、位置自适应
        #region 记录窗体宽度和高度

        /// <summary>
        /// 将窗体宽度和高度写入注册表，路径前缀由Module1_LdREGRoot指定
        /// </summary>
        /// <param name="frmWindows"></param>
        /// <param name="Module1_LdREGRoot"></param>
        public void WriteRegWindowsWidthAndHeight(Control frmWindows,string Module1_LdREGRoot)//写入窗体宽度
        {
            string strWidth;//Set Width string variable.
            string strHeight;//Set Height string variable.
            object vnt;
            object vnt1;
            int n;
            //Set reg Variable.
            
            strWidth = frmWindows.Name + "_Width";//Get Width string variable.
            // WshShell's RegWrite takes the value type as text. The full name is the prefix plus
            // the form's Name and a suffix, so two forms with the same Name share values.
            vnt1 = "REG_DWORD";
            vnt = Convert.ToString(frmWindows.Width);
            // The value is written as a string, and RegWrite converts it to the requested DWORD
            // type.
            reg.RegWrite( Module1_LdREGRoot + strWidth , ref vnt , ref vnt1);
            n = frmWindows.Width;
            //Get Height string variable.
            strHeight = frmWindows.Name + "_Height";
            vnt1 = "REG_DWORD";
            vnt = Convert.ToString(frmWindows.Height);
            reg.RegWrite( Module1_LdREGRoot + strHeight , ref vnt , ref vnt1);
            n = frmWindows.Height;
        }
        /// <summary>
        /// 按参数Module1_LdREGRoot指定的注册表路径前缀，读取窗体宽度和高度
        /// </summary>
        /// <param name="frmWindows"></param>
        /// <param name="Module1_LdREGRoot"></param>
        public void ReadRegWindowsWidthAndHeight(Control frmWindows,string Module1_LdREGRoot)//读取窗体宽度和高度       
        {
            string strWidth;//Set Width string variable.
            string strHeight;//Set Height string variable.
            // Any failure is silently ignored, such as a missing value or non-numeric data, and
            // the window keeps its current size for that field.
            try 
            {
                    strWidth = frmWindows.Name + "_Width";//Get Width string variable.
                    // The width is applied before the height is read, so if only the height read
                    // fails the window keeps the new width.
                    frmWindows.Width = Convert.ToInt32(reg.RegRead(Module1_LdREGRoot + strWidth));

                    strHeight = frmWindows.Name + "_Height";//Get Height string variable.
                    frmWindows.Height = Convert.ToInt32(reg.RegRead( Module1_LdREGRoot + strHeight));
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 控件统一背景色或背景图片
        /// <summary>
        /// 将子控件的背景图片设置为与该控件相同，并递归处理子控件的子控件。
        /// </summary>
        /// <param name="control1"></param>
        public static void SetSubFormBackgroundImage(Control control1)//控件背景图片设置
        {//设置子窗体背景图片，如果该控件的控件有子控件，递归进行设置
            // Each recursion uses the child as the new source. Since the child already holds
            // control1's image, every descendant ends up with the same image.
            foreach (Control con in control1.Controls)
            {
                con.BackgroundImage = control1.BackgroundImage;
                //判断该控件是否还有子控件
                if (con.Controls.Count > 0)
                {
                    SetSubFormBackgroundImage(con);//递归调用
                }
            }

            // Stretch is set only on controls that have children; leaf controls keep their own
            // layout.
            control1.BackgroundImageLayout = ImageLayout.Stretch;

        }
        /// <summary>
        /// 将子控件的背景颜色设置为与该控件相同，并递归处理子控件的子控件。
        /// </summary>
        /// <param name="control1"></param>
        public static void SetSubFormBackColor(Control control1)//控件颜色设置
        {//设置子窗体背景颜色，如果该控件的控件有子控件，递归进行设置
            foreach (Control con in control1.Controls)
            {
                // Propagates the same colour by the same chaining as the image version.
                con.BackColor = control1.BackColor;
                //判断该控件是否还有子控件
                if (con.Controls.Count > 0)
                {
                    SetSubFormBackColor(con);//递归调用
                }
            }
        }
        /// <summary>
        /// 将子控件的背景图片设置为与该控件相同，排除控件中的控件不设置，但仍递归处理其子控件。
        /// </summary>
        /// <param name="control1"></param>
        /// <param name="排除控件"></param>
        public static void SetSubFormBackgroundImage(Control control1, Control[] 排除控件)//控件背景图片设置
        {//设置子窗体背景图片，如果该控件的控件有子控件，递归进行设置
            // An excluded control keeps its own image, but its children copy the excluded
            // control's image because it becomes their source. Matching uses reference identity.
            foreach (Control con in control1.Controls)
            {
                //★排除函数
                if (Array.IndexOf(排除控件, con) == -1) { con.BackgroundImage = control1.BackgroundImage; }
                //判断该控件是否还有子控件
                if (con.Controls.Count > 0)
                    SetSubFormBackgroundImage(con, 排除控件);//递归调用
            }

            // As in the other overload, only parents get Stretch layout.
            control1.BackgroundImageLayout = ImageLayout.Stretch;

        }
        /// <summary>
        /// 将子控件的背景颜色设置为与该控件相同，排除控件中的控件不设置，但仍递归处理其子控件。
        /// </summary>
        /// <param name="control1"></param>
        /// <param name="排除控件"></param>
        public static void SetSubFormBackColor(Control control1, Control[] 排除控件)//控件颜色设置
        {//设置子窗体背景颜色，如果该控件的控件有子控件，递归进行设置
            foreach (Control con in control1.Controls)
            {
                //★排除函数
                if (Array.IndexOf(排除控件, con) == -1) { con.BackColor = control1.BackColor; }

                //判断该控件是否还有子控件
                if (con.Controls.Count > 0)
                {
                    SetSubFormBackColor(con, 排除控件);//递归调用
                }

            }
        }
        /// <summary>
        /// 参考控件有背景图片时，使用相同背景图片；否则使用相同背景颜色，并统一其子控件。
        /// </summary>
        /// <param name="referenceContrl"></param>
        /// <param name="this1"></param>
        public static void SameBackColorOrImage(Control referenceContrl, Control this1)
        {//背景颜色及图片相同
            // An image takes precedence, and the reference colour is ignored whenever an image is
            // present.
            if (referenceContrl.BackgroundImage != null)
            {
                //控件背景图片设置
                this1.BackgroundImage = referenceContrl.BackgroundImage;
                SetSubFormBackgroundImage(this1);
            }
            else
            {
                // The target's existing background image is left in place; only the colour is
                // copied.
                this1.BackColor = referenceContrl.BackColor;
                //控件颜色设置
                SetSubFormBackColor(this1);
            }
        }
        /// <summary>
        /// 参考控件有背景图片时，使用相同背景图片；否则使用相同背景颜色，并统一其子控件，排除控件中的控件不设置。
        /// </summary>
        /// <param name="referenceContrl"></param>
        /// <param name="this1"></param>
        /// <param name="排除控件"></param>
        public static void SameBackColorOrImage(Control referenceContrl, Control this1, Control[] 排除控件)
        {//背景颜色及图片相同
            // Same precedence as the two-argument overload, with the exclusions passed down to
            // every level of recursion.
            if (referenceContrl.BackgroundImage != null)
            {
                //控件背景图片设置
                this1.BackgroundImage = referenceContrl.BackgroundImage;
                //循环设置背景图片
                SetSubFormBackgroundImage(this1, 排除控件);
            }
            else
            {
                this1.BackColor = referenceContrl.BackColor;
                //控件颜色设置
                SetSubFormBackColor(this1, 排除控件);
            }
        }
        #endregion 控件统一背景色或背景图片
    }
}
