/*
 * Declares a process-block callback with a flag, and two chart modes.
 */
namespace EQAlign.Controls
{
    public delegate void ProccessBlockEvent(UCProcessBlock sender, bool value);
    public enum eChartMode { fullgraph = 0, realtime = 1 }
}
