/*
 * Builds script command text for resizing an image, drawing a text watermark and generating a text
 * image by filling string templates fetched by numeric id through LoadString, then writes a header
 * and the joined commands to a script file. CreateSampleScript runs the three builders,
 * concatenates their output and hands it to WriteScript.
 */
using System.IO;
using System.Windows.Forms;

namespace ImageScripts
{
    internal partial class WatermarkCommandBuilder
    {
    #region Methods

        private void CreateSampleScript()
        {
            WatermarkCommandBuilder builder = new WatermarkCommandBuilder();
            string resize = builder.BuildResizeCommand(1.0, LoadString(21986));
            string watermark = builder.BuildTextWatermarkCommand(LoadString(22006), 14, 200, LoadString(12018), LoadString(22014));
            string textImage = builder.BuildTextImageCommand(LoadString(22024), 12, 100, LoadString(822), LoadString(22034), 42.0, LoadString(22046));
            string header = LoadString(22062);
            string scriptPath = LoadString(22074);
            // The order of concatenation is the order the commands appear in the written script.
            string command = watermark + resize + textImage;
            builder.WriteScript(header, command, scriptPath);
        }

        public string FormatTemplate(string f)
        {
            return string.Format(LoadString(22098), f);
        }
        
        //生成图片文字
        public string BuildTextImageCommand(string str, int x, int y, string fontName, string fontColor, double fontSize, string waterMarkBackin)
        {
            string t = LoadString(22124);
            // The array order fixes the template placeholders: {0} x, {1} y, {2} font name, {3}
            // colour, {4} text, {5} font size, {6} background.
            t = string.Format(t, new object[] { x, y, fontName, fontColor, str, fontSize, waterMarkBackin });
            // The same suffix template is appended by BuildTextWatermarkCommand.
            t = t + LoadString(6164);
            return t;
        }

        public string BuildTextWatermarkCommand(string str, int x, int y, string fontName, string fontColor)
        {
            string t = LoadString(22424);
            t = string.Format(t, new object[] { x, y, fontName, fontColor, str });
            t = t + LoadString(6164);
            return t;
        }

        /// <summary>
        /// 按百分比计算图片的目标宽和目标高
        /// </summary>
        /// <param name="per">百分比，1为原始图片大小</param>
        /// <param name="imagePath">图片路径</param>
        public string BuildResizeCommand(double per, string imagePath)
        {
            double w = 0;
            double h = 0;
            // Disposing the bitmap releases the image file before formatting; for example, per 0.5
            // on an 800x600 image gives 400 by 300.
            using (System.Drawing.Bitmap bit = new System.Drawing.Bitmap(imagePath))
            {
                w = per * bit.Width;
                h = per * bit.Height;
            }
            return FormatResizeArgument(w, h, imagePath);
        }
        
        public string FormatResizeArgument(double w, double h, string imagePath)
        {
            // Both zero and both positive select different templates; any other pair, such as one
            // zero or a negative value, shows a message and yields an empty command.
            if (w == 0 && h == 0)
            {
                return string.Format(LoadString(22610), w, h, imagePath);
            }
            if (w > 0 && h > 0)
            {
                return string.Format(LoadString(22664), w, h, imagePath);
            }
            MessageBox.Show(LoadString(22758));
            return "";
        }

        public void WriteScript(string header, string command, string scriptPath)
        {
            // Deleting first makes the append overwrite; a missing file does not throw here.
            File.Delete(scriptPath);
            string str = BuildScriptContent(header, command);
            File.AppendAllText(scriptPath, str);
        }

        public string BuildScriptContent(string header, string command)
        {
            // The header fills {0} and the command text fills {1}.
            return string.Format(LoadString(22788), header, command);
        }

        public WatermarkCommandBuilder() {
        }

        internal static string LoadString(int id)
        {
            return (string)pTBFgOIJZrlc37S7ER.VY48ebKNHgwDP6EfSo.WTPdOsm7o9(id);
        }
    #endregion
    }
}
