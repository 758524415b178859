namespace ADODB { public class Connection {} public class Recordset {} public enum CursorLocationEnum {} public enum CursorTypeEnum {} public enum LockTypeEnum {} }
