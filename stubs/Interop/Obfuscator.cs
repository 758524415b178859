// Stand-in for the obfuscator's runtime that the first commit's files call: its hidden-string
// look-ups. They decode nothing and map no id to any text: each returns the empty string.
namespace pTBFgOIJZrlc37S7ER
{
    public static class VY48ebKNHgwDP6EfSo
    {
        public static string WTPdOsm7o9(int id) { return ""; }
    }
}

public static class StaticProjectData
{
    public static string DecodeString(int id) { return ""; }
}

namespace Torvaza.TorvazaSurveyingAndMaping
{
    public static class HiddenStrings
    {
        public static string 取字符串(int id) { return ""; }
    }
}

namespace Torvaza.TorvazaWindowsApplication
{
    // Found before Microsoft.VisualBasic.Conversion by the files of this namespace; Str is
    // Visual Basic's own, handed on.
    public static class Conversion
    {
        public static string Chr(int id) { return ""; }

        public static string Str(object number) { return Microsoft.VisualBasic.Conversion.Str(number); }
    }
}
