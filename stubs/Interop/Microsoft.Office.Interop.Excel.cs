namespace Microsoft.Office.Interop.Excel { public class ApplicationClass {} }
