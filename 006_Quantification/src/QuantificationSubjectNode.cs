/*
 * Process-wide singleton holding boolean subject entries for quantification view states and
 * measuring-tool states, each created with its default when the instance is built.
 */
using SoftwarePatterns;

namespace Quantification
{
    public sealed class QuantificationSubjectNode : SubjectNode
    {
        /// <summary>
        /// Built during type initialization, so Instance always returns the same object, and its
        /// entries are already set.
        /// </summary>
        private static readonly QuantificationSubjectNode m_Instance =
            new QuantificationSubjectNode();

        private QuantificationSubjectNode()
            : base("QuantificationSubjectNode")
        {
            InitializeEntries();
        }

        public static QuantificationSubjectNode Instance
        {
            get
            {
                return m_Instance;
            }
        }

        public ITSubjectEntry<bool> ChannelRoiSelectionVisible;
        public ITSubjectEntry<bool> OtherGraphsSelectionVisible;

        // Measuring Tool States
        public ITSubjectEntry<bool> RangeMarkerActiveState;
        public ITSubjectEntry<bool> LockRangeMarkersState;
        public ITSubjectEntry<bool> DataPickerActiveState;

        /// <summary>
        /// Called from the private constructor; the entry fields stay null until it runs. Defaults:
        /// both selection lists visible, range markers locked, range marker and data picker off.
        /// </summary>
        private void InitializeEntries()
        {
            ChannelRoiSelectionVisible = m_Subject.CreateEntry<bool>("ChannelRoiSelectionVisible", true);
            OtherGraphsSelectionVisible = m_Subject.CreateEntry<bool>("OtherGraphsSelectionVisible", true);

            RangeMarkerActiveState = m_Subject.CreateEntry<bool>("RangeMarkerActiveState", false);
            LockRangeMarkersState = m_Subject.CreateEntry<bool>("LockRangeMarkersState", true);
            DataPickerActiveState = m_Subject.CreateEntry<bool>("DataPickerActiveState", false);
        }
    }
}
