namespace Torvaza
{
    /// <summary>
    /// Members default to 0 through 3 in the order declared, so reordering changes stored values.
    /// </summary>
    public enum 等高线样式
    {
        二维多线段,
        样条曲线,
        拟合3B样条二维多线段,
        拟合3B样条曲线,
    }
}
