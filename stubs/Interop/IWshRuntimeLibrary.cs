namespace IWshRuntimeLibrary { public class WshShell {} }
