/*
 * Six tab identifiers for a quantify tab control, in declaration order.
 */
using System.Windows.Forms;

using LASLife.Modules;

namespace LASLife.TabPages {
    public enum ETabControlQuantify {
        eExperiment,
        eTools,
        eCharts,
        eStatistics,
        eMotionSpyCharts,
        eCalculators
    }
}
