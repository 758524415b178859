namespace Torvaza
{
    /// <summary>
    /// The underlying values run 0 to 3 in this order, and inserting a member shifts those after
    /// it.
    /// </summary>
    public enum 等高线类型
    {
        计曲线,
        首曲线,
        间曲线,
        其它线,
    } 
}
