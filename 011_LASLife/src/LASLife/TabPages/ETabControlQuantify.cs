using System.Windows.Forms;

using Alrinor.LMSSoftware;
using LASLife.Modules;
using LASLife.TabPages.Experiments;
using LASLife.TabPages.ResultAccess;
using LASLife.JobManager;
using LASLife.Tools;
using LASLife.MacroInterface;

namespace LASLife.TabPages {
    /// <summary>
    /// Tab pages numbered 0 to 5 in declaration order; reordering changes the stored values.
    /// </summary>
    public enum ETabControlQuantify {
        eExperiment,
        eTools,
        eCharts,
        eStatistics,
        eMotionSpyCharts,
        eCalculators
    }
}
