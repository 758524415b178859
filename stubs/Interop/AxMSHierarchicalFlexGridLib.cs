namespace AxMSHierarchicalFlexGridLib { public class AxMSHFlexGrid : System.Windows.Forms.Control {} }
