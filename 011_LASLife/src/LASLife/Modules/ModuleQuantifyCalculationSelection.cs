/*
 * Offers a panel with one combo box that picks the quantification calculator and writes the choice
 * into the shared CurrentCalculator entry. The constructor stores the subject entries and the
 * result collection. It then builds an observer on those entries, fills the combo box and
 * subscribes to license-change messages. A license change rebuilds the list with the same items,
 * so InstallControls and OnLicense_Changed must add them in the same order. Resizing keeps the
 * panel height tied to the combo box while the panel is expanded.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonDataStructures;
using Quantification;
using ResLibrary;
using SoftwarePatterns;
using VelmeTro.GUI;

namespace LASLife.Modules
{
    public class ModuleQuantifyCalculationSelection : LMSControlPanel
	{
		internal enum ECalcAction
		{
			eRecalculate = 1
			, eDeleteCalculation = 0
		}

		/// <summary>
		/// Created in CreateObserver and released in Dispose. The selection handler calls its
		/// Update after each calculator change.
		/// </summary>
		protected          IObserver                                                m_Observer;
		private            LMSComboBox                                              m_ComboBoxCalculatorSelection;
		private            ITSubjectEntry<ArrayList>                                m_CalculationSelectionEntry;
		private            ITSubjectEntry<ParamsImageRatioCalculator>               m_CalculatorImageRatioParameterSetEntry;
		private            QuantificationResultsCollection                          m_ResultCollection;
        private SortedList m_StackProfileResultObservers;

		/// <summary>
		/// CreateObserver has to run before InstallControls. Selecting the first item inside
		/// InstallControls can reach the selection handler, which calls m_Observer.Update and would
		/// otherwise find no observer.
		/// </summary>
		public ModuleQuantifyCalculationSelection(ChartSubjectEntries ChartSubjectEntries, QuantificationResultsCollection ResultCollection, SortedList StackProfileResultObservers) : base()
		{
			LinkHelp("DLG_quantify_select_a_calculator.html");
			m_CalculationSelectionEntry = ChartSubjectEntries.CalculatorSelection;
			m_CalculatorImageRatioParameterSetEntry = ChartSubjectEntries.CalculatorImageRatioParameterSet;
			m_ResultCollection = ResultCollection;
			m_StackProfileResultObservers = StackProfileResultObservers;
			Text = ResObj.Instance.GetString("ID_ModuleQuantifyCalculationSelection_Header");
			CreateObserver();
			InstallControls();

			// Register for messages, that LicenceState has Changed
			SoftwarePatterns.PostMessageEvent licenseState = CommonDataStructures.License.PostMessage_LicenseChanged.GetHandler();
			licenseState.Event += new PostMessageChangeHandler(OnLicense_Changed);


		}

		private void OnLicense_Changed( object source, PostMessageArgs Args )
		{
			// Rebuilds the whole list so that the licensed and the unlicensed label of the ratio
			// item can swap places, while the four items keep positions 0 to 3.
			m_ComboBoxCalculatorSelection.Items.Clear();
			m_ComboBoxCalculatorSelection.Items.Add(ResObj.Instance.GetString("ID_QuantificationCalculator_None"));
			m_ComboBoxCalculatorSelection.Items.Add(ResObj.Instance.GetString(
				"ID_QuantificationCalculator_ROIChannel"));
			bool active = CommonDataStructures.License.BaseLicenseHelper.HasRatioImgLicense();
			if (active)
			{
				m_ComboBoxCalculatorSelection.Items.Add(ResObj.Instance.GetString(
					"ID_QuantificationCalculator_CalciumImaging"));
			}
			else
			{
				// Without a license the ratio item is still added, only with a suffix. This keeps
				// every later item at the same index as in the enum cast in the selection handler.
				m_ComboBoxCalculatorSelection.Items.Add(ResObj.Instance.GetString(
					"ID_QuantificationCalculator_CalciumImaging") +"  NO LICENSE");
			}
			m_ComboBoxCalculatorSelection.Items.Add(ResObj.Instance.GetString(
                    "ID_QuantificationCalculator_RelFluo"));
			// Going back to index 0 selects the none entry after every license change, dropping
			// the earlier choice as far as the selection handler receives the change.
			m_ComboBoxCalculatorSelection.SelectedIndex = 0;
		}

		private void CreateObserver()
		{
			m_Observer = SubjectManager.CreateObserver("ModuleQuantifyCalculationSelection");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_ResultCollection.SubjectEntry);
			m_Observer.Register(m_CalculationSelectionEntry);
			m_Observer.Register(m_CalculatorImageRatioParameterSetEntry);
			m_Observer.Register(QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator);
			// Runs the observer once, right after the four entries are registered.
			m_Observer.Update();
		}

		protected override void Dispose(bool disposing)
		{
			// The observer is released whether or not disposing is true; components is touched
			// only on the managed path.
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnResize(System.EventArgs e)
		{
			//update size
			base.OnResize(e);
			// While the base panel is animating, the height is left alone so that SetSize does not
			// compete with the animation.
			if (!m_bDoAnimation)
			{
				SetSize();
			}
		}

		protected void OnUpdateObserver(object sender, System.EventArgs e)
		{
		}

		private void InstallControls()
		{
			m_ComboBoxCalculatorSelection = new LMSComboBox();
			m_ComboBoxCalculatorSelection.Width = 150;
			m_ComboBoxCalculatorSelection.Location = new Point(10,30);
			m_ComboBoxCalculatorSelection.SelectedIndexChanged += new EventHandler(m_ComboBoxCalculatorSelection_SelectedIndexChanged);

			// The order is fixed because the selection handler casts the index straight to
			// EROIChannelCalculatorType: none, ROI channel, calcium imaging, then relative
			// fluorescence.
			m_ComboBoxCalculatorSelection.Items.Add(ResObj.Instance.GetString("ID_QuantificationCalculator_None"));
			m_ComboBoxCalculatorSelection.Items.Add(ResObj.Instance.GetString(
				"ID_QuantificationCalculator_ROIChannel"));

			bool active = CommonDataStructures.License.BaseLicenseHelper.HasRatioImgLicense();
			if (active)
			{
				m_ComboBoxCalculatorSelection.Items.Add(ResObj.Instance.GetString(
					"ID_QuantificationCalculator_CalciumImaging"));
			}
			else
			{
				m_ComboBoxCalculatorSelection.Items.Add(ResObj.Instance.GetString(
					"ID_QuantificationCalculator_CalciumImaging") +"  NO LICENSE" );
			}
			m_ComboBoxCalculatorSelection.Items.Add(ResObj.Instance.GetString(
                    "ID_QuantificationCalculator_RelFluo"));

			// The handler is already attached, so this selection can set the current calculator to
			// eNoCalculation while the panel is being constructed.
			m_ComboBoxCalculatorSelection.SelectedIndex = 0;
			Controls.Add(m_ComboBoxCalculatorSelection);
		}

		private void m_ComboBoxCalculatorSelection_SelectedIndexChanged(object sender, EventArgs e)
		{
			// An index of -1 means nothing is selected, for example right after Items.Clear, and
			// is ignored.
			if( m_ComboBoxCalculatorSelection.SelectedIndex >= 0 )
			{
				// Index 2 becomes eRatioImgCalculation whether or not the item carries the
				// no-license suffix.
				EROIChannelCalculatorType calculatorType = (EROIChannelCalculatorType)m_ComboBoxCalculatorSelection.SelectedIndex;
				switch( calculatorType )
				{
					case EROIChannelCalculatorType.eNoCalculation:
						QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator.Set( EROIChannelCalculatorType.eNoCalculation );
						m_Observer.Update();
						break;
					case EROIChannelCalculatorType.eNormalCalculation:
						QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator.Set( EROIChannelCalculatorType.eNormalCalculation );
						m_Observer.Update();
						break;
					case EROIChannelCalculatorType.eRatioImgCalculation:
						QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator.Set( EROIChannelCalculatorType.eRatioImgCalculation );
						m_Observer.Update();
						break;
                    case EROIChannelCalculatorType.eRelFluo:
                        QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator.Set(EROIChannelCalculatorType.eRelFluo);
                        m_Observer.Update();
                        break;
				}	
			}
		}
		
        private void SetSize()
		{
			m_ComboBoxCalculatorSelection.Location = new Point(10,30);
			// check for window-size and if was changed then use new size
			if (Height != m_ComboBoxCalculatorSelection.Bottom + 10 && PanelState == ControlPanelState.Expanded)
			{
				Height = m_ComboBoxCalculatorSelection.Bottom + 10;
				SendSizeChangedEvent();
			}
		}
	}
}
