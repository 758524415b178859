namespace SQLDMO { internal class Placeholder_ {} }
