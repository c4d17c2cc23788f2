/*
 * A variant of the graph selection panel that follows the currently active intensity tool. It
 * starts with the line profile list entry and also watches the CurrentIntensityTool entry. When
 * that entry changes, UpdateSubjectEntries unregisters the old list entry, picks the entry for the
 * new tool type, rebuilds the list and registers the new entry.
 */
using SoftwarePatterns;
using Quantification;

namespace LASLife.Modules
{
	/// <summary>
    /// Docu module for selecting the other graphs of the currently active intensity tool.
	/// </summary>
	public class ModuleQuantifyOtherGraphsSelection_Global : ModuleQuantifyOtherGraphsSelection
	{
        /// <summary>
        /// Docu Constructor to init the module ModuleQuantifyOtherGraphsSelection_Global
        /// </summary>
        public ModuleQuantifyOtherGraphsSelection_Global() : base(QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries.OtherGraphSelection)
        {
            // Registered here, after the base constructor has created the observer.
            m_Observer.Register(QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool);
            UpdateSubjectEntries();
        }

        /// <summary>
        /// Docu update all subjectEntries
        /// </summary>
        private void UpdateSubjectEntries()
        {
            // The old entry is unregistered first, so changes to a list that is no longer shown do
            // not trigger rebuilds.
            m_Observer.UnRegister(m_OtherGraphsListEntry);

            QuanificationLogic.SQuantifySubjectEntries qse = QuanificationLogic.Instance.QuantifyEntries;
            EQuantifyIntensityToolType type = (EQuantifyIntensityToolType)qse.CurrentIntensityTool.Get();
            switch (type)
            {
                case EQuantifyIntensityToolType.LineProfile:
                    m_OtherGraphsListEntry = qse.LineProfileEntries.OtherGraphSelection;
                    break;

                case EQuantifyIntensityToolType.StackProfile:
                    m_OtherGraphsListEntry = qse.StackProfileEntries.OtherGraphSelection;
                    break;

                case EQuantifyIntensityToolType.Histogram:
                    m_OtherGraphsListEntry = qse.HistogramEntries.OtherGraphSelection;
                    break;

                case EQuantifyIntensityToolType.PSF:
                    m_OtherGraphsListEntry = qse.PSFEntries.OtherGraphSelection;
                    break;

                // Any tool type without its own case falls back to the line profile list.
                default:
                    m_OtherGraphsListEntry = qse.LineProfileEntries.OtherGraphSelection;
                    break;            
            }

            //update of by other graph entry scheme
            UpdateOtherGraphs();

            m_Observer.Register(m_OtherGraphsListEntry);
        }

        /// <summary>
        /// Docu update routine of the current display
        /// </summary>
        protected override void OnUpdate()
        {
            // The tool change is handled before the base update, so the base class checks the
            // newly selected list entry and not the previous one.
            if (m_Observer.HasEntryChanged(Quantification.QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool))
                UpdateSubjectEntries();

            base.OnUpdate();
        }

	}
}
