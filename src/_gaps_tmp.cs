namespace Torvaza.TorvazaSurveyingAndMaping { public class GeodeticSurvey {} public class 坐标转换参数 {} }
namespace Torvaza.控件类库 { public class Ldyh控件 : System.Windows.Forms.UserControl {} }
