namespace EQAlign.Controls
{
    public delegate void ProccessBlockEvent(UCProcessBlock sender, bool value);
    /// <summary>
    /// Values are fixed explicitly, so reordering the members keeps the stored numbers.
    /// </summary>
    public enum eChartMode { fullgraph = 0, realtime = 1 }
}
