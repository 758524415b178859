namespace Microsoft.Office.Interop.Word { public class ApplicationClass {} public class Document {} public class Range {} public class Selection {} public class Table {} public class Font {} }
