/*
 * Converts a map sheet number into six-degree and three-degree zone numbers and their central
 * meridians, returned as one delimited string. Input is accepted as a 10-character fixed-width
 * code or as a 14-character form containing a marker string. Either form is split into the
 * million-sheet row and column, a scale code, and a sheet row and column. The six-degree values
 * come from the million-sheet column alone. The three-degree zone is then chosen from the
 * six-degree meridian by which band of the zone's columns the sheet column falls in, and the scale
 * code sets how many columns a zone has. Validation failures are shown with MessageBox and reach
 * the caller as empty fields or an empty result.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    public partial class SimpleSurveyCompute
    {
        /// <summary>
        /// Forwards an id to HiddenStrings.取字符串; every message, caption, scale code, marker and
        /// separator used below is fetched through this by number.
        /// </summary>
        static string 取字符串(int id)
        {
            return HiddenStrings.取字符串(id);
        }

        /// <summary>
        /// 由图幅号得到带号及中央子午线
        /// </summary>
        /// <param name="图幅号">图幅号</param>
        public string 图幅号_带号中央子午线(string 图幅号)
        {
            int 百万列号N = 0, 行号N = 0, 列号N = 0, 六度带号N = 0, 六度中央子午线N = 0;
            int 三度带号N = 0, 三度中央子午线N = 0;
            bool 出错B = false;
            string 百万行号S = "", 百万列号S = "", 比例尺代码S = "", 行号S = "", 列号S = "";
            string 三度带号S = "", 三度中央子午线S = "", 六度带号S = "", 六度中央子午线S = "";
            string 成果S, ReturnV;
            string[] 内S;

            // Input without the marker string (id 19668) must be exactly 10 characters long. The
            // message appends the actual length, and an empty string is returned so callers can
            // detect the failure.
            if (图幅号.Length != 10 && !图幅号.Contains(取字符串(19668)))
            {
                MessageBox.Show(取字符串(28320) + 图幅号.Length);
                ReturnV = "";
                return ReturnV;
            }

            // Input that contains the marker must be exactly 14 characters long; otherwise it is
            // rejected in the same way with a different message.
            if (图幅号.Length != 14 && 图幅号.Contains(取字符串(19668)))
            {
                MessageBox.Show(取字符串(28366) + 图幅号.Length);
                ReturnV = "";
                return ReturnV;
            }

            if (图幅号.Length == 10 && !图幅号.Contains(取字符串(19668)))
            {
                // Fixed-width layout: position 0 is the million-sheet row and 1–2 the
                // million-sheet column. Position 3 is the scale code, 4–6 the sheet row and 7–9
                // the sheet column. The row is kept only as text and is not used afterwards.
                百万行号S = 图幅号.Substring(0, 1);
                百万列号S = 图幅号.Substring(1, 2);
                比例尺代码S = 图幅号.Substring(3, 1);
                行号S = 图幅号.Substring(4, 3);
                列号S = 图幅号.Substring(7, 3);
            }
            else if (图幅号.Length == 14 && 图幅号.Contains(取字符串(19668)))
            {
                // The long form is split on '-', and its first five fields are read in the same
                // order as the fixed-width layout.
                内S = 图幅号.Split(new char[] { '-' });

                百万行号S = 内S[0];

                百万列号S = 内S[1];

                比例尺代码S = 内S[2];

                行号S = 内S[3];

                列号S = 内S[4];
            }

            try
            {
                // Trial conversion: a non-numeric column or row field lands in the catch, which
                // sets 出错B. The computation block is then skipped, so the result is four empty
                // fields joined by separators.
                百万列号N = Convert.ToInt32(百万列号S);
                行号N = Convert.ToInt32(行号S);
                列号N = Convert.ToInt32(列号S);
            }
            catch
            {
                出错B = true;
                三度带号S = "";
                三度中央子午线S = "";
                六度带号S = "";
                六度中央子午线S = "";

                MessageBox.Show(取字符串(28446), 取字符串(8680));
            }

            if (!出错B)
            {
                百万列号N = Convert.ToInt32(百万列号S);
                行号N = Convert.ToInt32(行号S);
                列号N = Convert.ToInt32(列号S);

                // The six-degree zone is the million-sheet column minus 30, and its central
                // meridian is zone*6-3. For example, million column 50 gives zone 20 and meridian
                // 117.
                六度带号N = 百万列号N - 30;
                六度中央子午线N = 六度带号N * 6 - 3;
                六度带号S = 六度带号N.ToString();
                六度中央子午线S = 六度中央子午线N.ToString();

                // For the scale codes with ids 14300 and 46, no three-degree values are derived
                // and a message is shown; the six-degree values are still returned.
                if (比例尺代码S == 取字符串(14300) || 比例尺代码S == 取字符串(46))
                {
                    三度带号S = "";
                    三度中央子午线S = "";
                    MessageBox.Show(取字符串(28466), 取字符串(8680));
                }

                // Each scale-code block accepts either of two looked-up codes. It splits a zone's
                // sheet columns into three bands: the first quarter maps to the three-degree zone
                // numbered one below meridian/3, the middle half to meridian/3, and the last
                // quarter to one above it. This scale has 4 columns, banded as 1, 2–3 and 4.
                if (比例尺代码S == 取字符串(28492) || 比例尺代码S == 取字符串(52))
                {
                    if (列号N == 1)
                    {
                        // A six-degree meridian 6z-3 is always a multiple of 3, so this division
                        // is exact. With meridian 117, column 1 gives three-degree zone 38 and
                        // meridian 114.
                        三度带号N = 六度中央子午线N / 3 - 1;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N >= 2 && 列号N <= 3)
                    {
                        三度带号N = 六度中央子午线N / 3;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N == 4)
                    {
                        三度带号N = 六度中央子午线N / 3 + 1;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N > 4)
                    {
                        六度带号S = "";
                        六度中央子午线S = "";
                        三度带号S = "";
                        三度中央子午线S = "";
                        MessageBox.Show(取字符串(28446), 取字符串(8680));
                    }

                    三度带号S = 三度带号N.ToString();
                    三度中央子午线S = 三度中央子午线N.ToString();
                }

                // This scale has 12 columns per zone, banded as 1–3, 4–9 and 10–12; any column
                // above 12 triggers the out-of-range message.
                if (比例尺代码S == 取字符串(28498) || 比例尺代码S == 取字符串(58))
                {
                    if (列号N >= 1 && 列号N <= 3)
                    {
                        三度带号N = 六度中央子午线N / 3 - 1;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N >= 4 && 列号N <= 9)
                    {
                        三度带号N = 六度中央子午线N / 3;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N >= 10 && 列号N <= 12)
                    {
                        三度带号N = 六度中央子午线N / 3 + 1;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N > 12)
                    {
                        MessageBox.Show(取字符串(28446), 取字符串(8680));
                        六度带号S = "";
                        六度中央子午线S = "";
                        三度带号S = "";
                        三度中央子午线S = "";
                    }

                    三度带号S = 三度带号N.ToString();
                    三度中央子午线S = 三度中央子午线N.ToString();
                }

                // This scale has 24 columns, banded as 1–6, 7–18 and 19–24.
                if (比例尺代码S == 取字符串(28504) || 比例尺代码S == 取字符串(64))
                {
                    if (列号N >= 1 && 列号N <= 6)
                    {
                        三度带号N = 六度中央子午线N / 3 - 1;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N >= 7 && 列号N <= 18)
                    {
                        三度带号N = 六度中央子午线N / 3;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N >= 19 && 列号N <= 24)
                    {
                        三度带号N = 六度中央子午线N / 3 + 1;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N > 24)
                    {
                        六度带号S = "";
                        六度中央子午线S = "";
                        三度带号S = "";
                        三度中央子午线S = "";
                        MessageBox.Show(取字符串(28446), 取字符串(8680));
                    }

                    三度带号S = 三度带号N.ToString();
                    三度中央子午线S = 三度中央子午线N.ToString();
                }

                // This scale has 48 columns, banded as 1–12, 13–36 and 37–48.
                if (比例尺代码S == 取字符串(28510) || 比例尺代码S == 取字符串(70))
                {
                    if (列号N >= 1 && 列号N <= 12)
                    {
                        三度带号N = 六度中央子午线N / 3 - 1;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N >= 13 && 列号N <= 36)
                    {
                        三度带号N = 六度中央子午线N / 3;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N >= 37 && 列号N <= 48)
                    {
                        三度带号N = 六度中央子午线N / 3 + 1;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N > 48)
                    {
                        六度带号S = "";
                        六度中央子午线S = "";
                        三度带号S = "";
                        三度中央子午线S = "";
                        MessageBox.Show(取字符串(28446), 取字符串(8680));
                    }

                    三度带号S = 三度带号N.ToString();
                    三度中央子午线S = 三度中央子午线N.ToString();
                }

                // This scale has 96 columns, banded as 1–24, 25–72 and 73–96.
                if (比例尺代码S == 取字符串(28516) || 比例尺代码S == 取字符串(28522))
                {
                    if (列号N >= 1 && 列号N <= 24)
                    {
                        三度带号N = 六度中央子午线N / 3 - 1;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N >= 25 && 列号N <= 72)
                    {
                        三度带号N = 六度中央子午线N / 3;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N >= 73 && 列号N <= 96)
                    {
                        三度带号N = 六度中央子午线N / 3 + 1;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N > 96)
                    {
                        六度带号S = "";
                        六度中央子午线S = "";
                        三度带号S = "";
                        三度中央子午线S = "";
                        MessageBox.Show(取字符串(28446), 取字符串(8680));
                    }

                    三度带号S = 三度带号N.ToString();
                    三度中央子午线S = 三度中央子午线N.ToString();
                }

                // This scale has 192 columns, banded as 1–48, 49–144 and 145–192. For example,
                // column 100 with meridian 117 falls in the middle band, giving three-degree zone
                // 39 and meridian 117.
                if (比例尺代码S == 取字符串(14294) || 比例尺代码S == 取字符串(28152))
                {
                    if (列号N >= 1 && 列号N <= 48)
                    {
                        三度带号N = 六度中央子午线N / 3 - 1;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N >= 49 && 列号N <= 144)
                    {
                        三度带号N = 六度中央子午线N / 3;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N >= 145 && 列号N <= 192)
                    {
                        三度带号N = 六度中央子午线N / 3 + 1;
                        三度中央子午线N = 三度带号N * 3;
                    }
                    else if (列号N > 192)
                    {
                        六度带号S = "";
                        六度中央子午线S = "";
                        三度带号S = "";
                        三度中央子午线S = "";
                        MessageBox.Show(取字符串(28446), 取字符串(8680));
                    }

                    三度带号S = 三度带号N.ToString();
                    三度中央子午线S = 三度中央子午线N.ToString();
                }
            }

            // The order is six-degree zone, six-degree meridian, three-degree zone and
            // three-degree meridian, joined by the separator with id 1316. Blanked fields keep
            // their separators, so every field stays at a fixed position.
            成果S = 六度带号S + 取字符串(1316) + 六度中央子午线S + 取字符串(1316) + 三度带号S + 取字符串(1316) + 三度中央子午线S;

            ReturnV = 成果S;
            return ReturnV;
        }
    }
}
