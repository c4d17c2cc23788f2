using System;
using System.Text;
using System.Data;
using System.Timers;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


using GUISubject;

using ResLibrary;

using SoftwarePatterns;

using CommonDataStructures.License;

using TaldeVel;
using HWServerConnection;

using VelmeTro.GUI;
using VelmeTro.General;
using LASAF.Forms;
using LASLife.Configuration;
using LASLife.Modules;

namespace LASLife.Configuration
{	
	/// <summary>
	/// ConfigModuleObjectives contains all settings available for Objectivelens
	/// </summary>
	public class ConfigModuleObjectives : ConfigBaseModule
	{
		protected LMSControlPanel      m_PanelPinhole;
		/// <summary>
		/// Choice of UV pinhole optic for the selected objective; InitUVLens fills it with the
		/// LensName of each UV lens wheel slot in wheel order, and its handler checks the selected
		/// index against the wheel's SlotIndexMin and SlotIndexMax.
		/// </summary>
		protected LMSComboBox m_ComboBoxUVPinholeOptic = null;
		/// <summary>
		/// Holds the same wheel lens names in the same order as the UV combo, but its selection is
		/// stored in the objective's PHOptic405 value.
		/// </summary>
		protected LMSComboBox m_ComboBox405PinholeOptic = null;

		/// <summary>
		/// Panel to the right of the list box that holds every caption/value label pair and both
		/// pinhole optic combos.
		/// </summary>
		protected LMSControlPanel      m_PanelObjConfig;
		
		/// <summary>
		/// Item i is the Name of ObjectiveList[i]; UpdateCurrentObjective uses
		/// Microscope.SlotPosition directly as an index into this list.
		/// </summary>
		protected LMSListBox       m_ListBoxObjective;

		/// <summary>
		/// Each property is shown as a pair: a bold caption with resource text in the column at x
		/// 20, and a "Value" label in the column at xLabelPos that InitCurrentValues fills from the
		/// selected objective.
		/// </summary>
		protected LMSLabel		   m_LabelType;
		protected LMSLabel		   m_LabelTypeValue;
		protected LMSLabel         m_LabelMagnification;
		protected LMSLabel		   m_LabelMagnificationValue;		
		protected LMSLabel		   m_LabelNumericalAperture;
		protected LMSLabel		   m_LabelNumericalApertureValue;		
		protected LMSLabel		   m_LabelImmersion;
		protected LMSLabel		   m_LabelImmersionValue;
		protected LMSLabel		   m_LabelObjectiveDescription;
		protected LMSLabel		   m_LabelObjectiveDescriptionValue;
		protected LMSLabel		   m_LabelCoverglass;
		protected LMSLabel		   m_LabelCoverglassValue;		
		protected LMSLabel		   m_LabelResolutionXY; 
		protected LMSLabel		   m_LabelResolutionXYValue;		
		protected LMSLabel		   m_LabelResolutionZ; 
		protected LMSLabel		   m_LabelResolutionZValue;	
		protected LMSLabel		   m_LabelFreeWorkingDistance;
		protected LMSLabel		   m_LabelFreeWorkingDistanceValue;
		protected LMSLabel		   m_LabelFocusDepth;
		protected LMSLabel		   m_LabelFocusDepthValue;
		protected LMSLabel		   m_LabelFocusOffset;
		protected LMSLabel		   m_LabelFocusOffsetValue;
		protected LMSLabel		   m_LabelPhaseRing;
		protected LMSLabel		   m_LabelPhaseRingValue;
		protected LMSLabel		   m_LabelICPrisms;
		protected LMSLabel		   m_LabelICPrismsValue;
		protected LMSLabel		   m_LabelTechnique;
		protected LMSLabel		   m_LabelTechniqueValue;	
		protected LMSLabel		   m_LabelCondPrismDic;
		protected LMSLabel		   m_LabelCondPrismDicValue;
		/// <summary>
		/// Shows the UV pinhole optic name last handled by UpdatePHOpticArrayUV, or is blank when
		/// the selected objective is not a UV objective.
		/// </summary>
		protected LMSLabel		   m_LabelUVPinholeOptic;
		protected LMSLabel		   m_LabelUVPinholeOpticValue;
		/// <summary>
		/// Shows the 405 pinhole optic name last handled by Update405PinholeOptic, or is blank for
		/// a non-UV objective.
		/// </summary>
		protected LMSLabel		   m_Label405PinholeOptic;
		protected LMSLabel		   m_Label405PinholeOpticValue;
		protected LMSLabel		   m_LabelOrderNumber;
		protected LMSLabel		   m_LabelOrderNumberValue;

		/// <summary>
		/// Created by InitDicControl below the list box; OnUpdateObserver refreshes its values and
		/// switches its visibility with the acquisition data source.
		/// </summary>
		protected FormMicroscopeDIC m_DICForm = null;
			
		string UVValidText = "";


		/// <summary>
		/// Constructor
		/// </summary>
		public ConfigModuleObjectives()
		{
			
			// OnUpdateObserver checks six of the seven nodes registered below with
			// HasEntryChanged; ObjectiveList has no such check, so if a change to it raises the
			// event, only the steps that run on every notification respond.
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.SlotPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.ObjectiveList.UpdateFlag);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CurrentSlotPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CanDoUVLensWheel);			
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.ObjectiveList);


			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.CS_SubMethodCurrIDForTLD);

			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);
			
			LinkHelp("DLG_configuration_objective_configuration.html");

			// Puts the list selection on the objective currently on the stand, provided the slot
			// position is inside the list.
			UpdateCurrentObjective();
		}
		
		

		/// <summary>
		/// Dispose
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets call in case something is updated ...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void OnUpdateObserver(object sender, EventArgs e)
		{
			// A new slot position on the stand moves the list selection to the matching entry and
			// updates the header text.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.SlotPosition))
			{
				UpdateCurrentObjective();
			}

			// The rebuild leaves the list with nothing selected; the check a few lines down then
			// pulls the selection back to the stand's slot in the same call.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.ObjectiveList.UpdateFlag))
			{
				InitObjectiveControls();
			}

			// Casting a negative index to uint wraps it, so -1 becomes 4294967295, which differs
			// from any real slot position; with nothing selected the comparison below is therefore
			// true.
			uint selectValue = (uint) m_ListBoxObjective.SelectedIndex;
			uint currValue = (uint) ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();
			
			// This runs on every observer notification, but the list is pulled back to the lens on
			// the stand only while nothing is selected, so a user click is kept.
			if(m_ListBoxObjective.SelectedIndex < 0 && selectValue != currValue)
				UpdateCurrentObjective();
			

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CurrentSlotPosition))
			{
				try 
				{
					int index = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CurrentSlotPosition.Get();
				}
				catch (Exception exception)
				{
					DebugSystem.Trace(exception.ToString());
				}
			}

			// The wheel being added or removed refills both combos and sets whether they can be
			// used.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CanDoUVLensWheel))
			{
				InitUVLens();
			}

			// A change of this submethod lets the DIC form reload its values.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.CS_SubMethodCurrIDForTLD))
			{
				m_DICForm.UpdateDICValues();
			}

			// Same visibility rule as in InitDicControl: the DIC form is shown only while the data
			// source type is confocal.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType))
			{
				m_DICForm.Visible = ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value == (uint)BRABETIX.EDataSource.eDataSourceConfocal;
			}

			GetLensPreselectedLists();
		}

		/// <summary>
		/// Change the objective
		/// </summary>
		void UpdateCurrentObjective()
		{
			// The slot position is used as a list index. With 6 entries, slot 2 selects entry 2
			// and copies its text into the header; slot 6 or a negative slot fails the range check
			// and leaves the current selection and header unchanged.
			int Objective = (int)ServerStateNode_Root.Instance.Microscope.SlotPosition.Value;
			int entries = m_ListBoxObjective.Items.Count;
			
			if(Objective >= 0 && Objective < entries)
			{
				m_ListBoxObjective.SelectedIndex = Objective;
				m_LabelHWDescription.Text = (string)m_ListBoxObjective.SelectedItem;
			}
		}

		/// <summary>
		/// Enables the UV combo only for a UV objective, then applies the objective's stored
		/// PHOpticUV name to the label and the combo. An index outside ObjectiveList, such as -1
		/// while nothing is selected, changes nothing.
		/// </summary>
		void SetUVObjectiveLens(int index)
		{
			// Passed on as the write flag, so UpdatePHOpticArrayUV writes the stored name back to
			// a UV objective and blanks the label for a non-UV one.
			bool UVIsVisible = true;

			HWServerConnection.ServerStateNode_ObjectiveList objectiveList = HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList;

			if(index >= 0 && index < objectiveList.Count)
			{				
				HWServerConnection.ServerStateNode_ObjectiveInfo objective = (HWServerConnection.ServerStateNode_ObjectiveInfo)objectiveList[index];
				
				if(objective.IsUV.Value)
				{
					m_ComboBoxUVPinholeOptic.Enabled = true;
				}
				else
				{
					m_ComboBoxUVPinholeOptic.Enabled = false;
				}
				
				// A null name leaves the label and the combo as they are.
				string name = (string)objective.PHOpticUV.Get();

				if(name != null)
				{
					// IndexOf searches the wheel lens names added by InitUVLens; a name that is
					// not among them gives -1, and assigning -1 below clears the combo selection.
					int opticIndex = m_ComboBoxUVPinholeOptic.Items.IndexOf(name);						
					UpdatePHOpticArrayUV(name, index, UVIsVisible);
					// If this changes the selection, the combo's SelectedIndexChanged handler runs
					// and writes the entry at the new index, as long as that index lies within the
					// wheel's slot range.
					m_ComboBoxUVPinholeOptic.SelectedIndex = opticIndex;
				}	
			}
		}

		/// <summary>
		/// Same steps as SetUVObjectiveLens, but for the 405 combo, the PHOptic405 value and
		/// Update405PinholeOptic.
		/// </summary>
		void SetUV405ObjectiveLens(int index)
		{
			bool UVIsVisible = true;

			HWServerConnection.ServerStateNode_ObjectiveList objectiveList = HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList;

			if(index >= 0 && index < objectiveList.Count)
			{				
				HWServerConnection.ServerStateNode_ObjectiveInfo objective = (HWServerConnection.ServerStateNode_ObjectiveInfo)objectiveList[index];
				
				if(objective.IsUV.Value)
				{
					m_ComboBox405PinholeOptic.Enabled = true;
				}
				else
				{
					m_ComboBox405PinholeOptic.Enabled = false;
				}

				// A null name leaves the 405 label and combo as they are.
				string name = (string)objective.PHOptic405.Get();

				if(name != null)
				{
					int opticIndex = m_ComboBox405PinholeOptic.Items.IndexOf(name);						
					Update405PinholeOptic(name, index, UVIsVisible);
					m_ComboBox405PinholeOptic.SelectedIndex = opticIndex;
				}	
			}
		}

		
		protected void GetLensPreselectedLists()
		{
		}

		/// <summary>
		/// Refills both combos from the UV lens wheel when CanDoUVLensWheel is true and then
		/// applies the selected objective's stored names to them. When it is false the items are
		/// left as they are and both combos are disabled. Any exception is traced, written to the
		/// console and reported in a message box.
		/// </summary>
		protected void InitUVLens()
		{
			try
			{
				bool UVIsVisible = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CanDoUVLensWheel.Get();
					
				if(UVIsVisible)
				{
					int currIndex = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CurrentSlotPosition.Get();							

					// Items are cleared first, so each call, including repeated ones from the
					// observer when CanDoUVLensWheel changes, leaves one full set of names.
					m_ComboBoxUVPinholeOptic.Items.Clear();
					m_ComboBox405PinholeOptic.Items.Clear();
					// Both combos receive every slot's name in the same enumeration order, which
					// is why the 405 handler can read its name from the UV combo's item list.
					foreach(HWServerConnection.ServerStateNode_UVLens slot in ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel)
					{
						m_ComboBoxUVPinholeOptic.Items.Add((string)slot.LensName.Get());
						m_ComboBox405PinholeOptic.Items.Add((string)slot.LensName.Get());
					}

					// Has to run after the combos are filled, because SetUVObjectiveLens and
					// SetUV405ObjectiveLens look up the stored names with IndexOf in these items.
					SetUVObjectiveLens(m_ListBoxObjective.SelectedIndex);
					SetUV405ObjectiveLens(m_ListBoxObjective.SelectedIndex);
				}				
					
				// These assignments run after the per-objective calls, so whenever the wheel is
				// available both combos end up enabled, replacing the Enabled value that
				// SetUVObjectiveLens and SetUV405ObjectiveLens set from IsUV.
				m_ComboBoxUVPinholeOptic.Enabled = UVIsVisible;
				m_ComboBox405PinholeOptic.Enabled = UVIsVisible;
			}
			catch(Exception exception)
			{
				DebugSystem.Trace(exception.ToString());

				Console.WriteLine("Exception :" + exception.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleObjectives_MessageBox1"));
			}
		}
		

		/// <summary>
		/// Another objective was choosed in the Listbox.
		/// </summary>
		void m_ListBoxObjective_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Fills the labels first, then the combos. If InitCurrentValues throws, for example
			// for index -1 after the list is cleared, the combo updates are skipped and a message
			// box is shown.
			try
			{
				InitCurrentValues( m_ListBoxObjective.SelectedIndex );
				
				UpdateObjectives( m_ListBoxObjective.SelectedIndex );

				SetUVObjectiveLens(m_ListBoxObjective.SelectedIndex);
				SetUV405ObjectiveLens(m_ListBoxObjective.SelectedIndex);
			}
			catch (Exception exception)
			{
				DebugSystem.Trace(exception.ToString());

				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleObjectives_MessageBox2"));	
			}
		}

		/// <summary>
		/// Does nothing
		/// </summary>
		/// <param name="index"></param>
		void UpdateObjectives( Int32 index )
		{
			
		}

		protected override void OnResize(EventArgs e)
		{						
			base.OnResize (e);		
		}

		/// <summary>
		/// Uses the same layout formula as CreateControls. If the UV combo's bottom is 380, the tab
		/// control becomes 450 high and the panel 480 by 400; with a tab bottom of 460 the module
		/// becomes 500 high. Each size is assigned only when it differs from the current one.
		/// </summary>
		protected override void RelocateTabControls()
		{
			base.RelocateTabControls();
			
			// The UV combo sits in the lowest row (y 360), so its bottom decides how tall the tab
			// control has to be.
			if(m_TabControl.Height != m_ComboBoxUVPinholeOptic.Bottom + 70)
				m_TabControl.Size = new Size(m_TabControl.Size.Width, m_ComboBoxUVPinholeOptic.Bottom + 70);

			m_PanelObjConfig.Size = new Size(480, m_TabControl.Height - 50);

			if(Height != m_TabControl.Bottom + 40)
				Height = m_TabControl.Bottom + 40;
			
		}

		protected override void InitModule()
		{
			// Sets the module caption from resources and a fixed control name.
			Text     = ResObj.Instance.GetString("ID_ConfigModuleObjectives_Caption");
			Name     = "ConfigModuleObjectives";
		}

		protected override void CreateControls()
		{
			// Order matters: the header is set first, the list box and combos must exist before
			// InitObjectiveControls and InitUVLens fill them, and the DIC form is placed relative
			// to the list box's final position.
			InitDescriptionControls();
			CreateListboxObjective();
			InitObjectiveControls();
			GetLensPreselectedLists();
			InitUVLens();
			InitDicControl();

			// In the free version no initial values are loaded; the labels stay empty until an
			// objective is selected in the list.
			if(!LicenseHelper.IsFreeVersion)
			{
				try 
				{
					// CurrSelObjectiveID is used as an ObjectiveList index; a failure is traced
					// and reported in a message box instead of stopping control creation.
					InitCurrentValues( (int) GUISubjectNode.Instance.CurrSelObjectiveID.Get());
				}
				catch (Exception exception)
				{
					DebugSystem.Trace(exception.ToString());

					RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleObjectives_MessageBox2"));
				}
			}

			// Initial layout: the tab control reaches 70 px below the UV combo, the panel is 450
			// wide and 40 px shorter than the tab control, and the module reaches 40 px below the
			// tab control.
			m_TabControl.Size = new Size(m_TabControl.Size.Width, m_ComboBoxUVPinholeOptic.Bottom + 70);

			m_PanelObjConfig.Size = new Size(450, m_TabControl.Height - 40);

			Height = m_TabControl.Bottom + 40;
		}

		/// <summary>
		/// Creates the Listbox with all Objectivenames
		/// </summary>
		protected void CreateListboxObjective()
		{
			// Read once here; when true, the captions and combos of both pinhole optic rows are
			// hidden.
			bool IsQuasar = (bool)GUISubjectNode.Instance.IsQuasar.Get();
			// ListBox   
			m_ListBoxObjective = new LMSListBox();
			m_ListBoxObjective.Name = "m_ListBoxObjective";
			m_ListBoxObjective.SelectedIndexChanged += new System.EventHandler(this.m_ListBoxObjective_SelectedIndexChanged);
			m_ListBoxObjective.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			
			// The enabler object is not stored in any field.
			new ScanDependentEnabler(m_ListBoxObjective);
			
			// The list box occupies x 20 to 270, so the panel placed 50 px to its right starts at
			// x 320.
			m_ListBoxObjective.Location = new System.Drawing.Point(20, 10);
			m_ListBoxObjective.Size = new System.Drawing.Size(250, 250);
			m_ListBoxObjective.VisibleItems = 10;	
						
			// objective configuration panel
			m_PanelObjConfig = new LMSControlPanel();
			m_PanelObjConfig.PanelStyle = ControlPanelStyle.Large;
			m_PanelObjConfig.Floating = false;
			m_PanelObjConfig.Text = "";
			m_PanelObjConfig.CaptionLine = false;
			m_PanelObjConfig.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_PanelObjConfig.Location = new Point(m_ListBoxObjective.Right + 50, 10);

			// sub panel label for ObjectiveDescription
			m_LabelObjectiveDescription = new LMSLabel();
			m_LabelObjectiveDescription.Name = "m_LabelObjectiveDescription";
			m_LabelObjectiveDescription.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelObjectiveDescription.AutoSize = true;
			m_LabelObjectiveDescription.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelObjectiveDescription.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelObjectiveDescription.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelObjDescription");
			m_LabelObjectiveDescription.Location = new Point(20, 10);
			// The description caption is AutoSize and already has its text, so its Right reflects
			// the text width. If Right is 150, every value label is placed at x 230, and the 405
			// combo is offset from this same column.
			int xLabelPos = m_LabelObjectiveDescription.Right + 80;
				
			// sub panel value for ObjectiveDescription
			m_LabelObjectiveDescriptionValue = new LMSLabel();
			m_LabelObjectiveDescriptionValue.AutoSize = true;
			m_LabelObjectiveDescriptionValue.Name = "m_LabelObjectiveDescriptionValue";
			m_LabelObjectiveDescriptionValue.Font = FontHelper.GetUniversB67Font(10, FontStyle.Regular);
			m_LabelObjectiveDescriptionValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelObjectiveDescriptionValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelObjectiveDescriptionValue.ForeColor = LMSColor.DustyGray;
			m_LabelObjectiveDescriptionValue.Location = new Point(xLabelPos, 10);


			// sub panel label for Type
			m_LabelType = new LMSLabel();
			m_LabelType.Name = "m_LabelType";
			m_LabelType.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelType.AutoSize = true;
			m_LabelType.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelType.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelType.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelType");
			// Rows are 20 px apart, from y 10 for the description down to y 310 for the order
			// number.
			m_LabelType.Location = new Point(20, 30);
			// sub panel value for Type
			m_LabelTypeValue = new LMSLabel();
			m_LabelTypeValue.Name = "m_LabelTypeValue";
			m_LabelTypeValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelTypeValue.AutoSize = true;
			m_LabelTypeValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelTypeValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelTypeValue.ForeColor = LMSColor.DustyGray;
			m_LabelTypeValue.Location = new Point(xLabelPos, 30);
 
			// sub panel label for Magnification
			m_LabelMagnification = new LMSLabel();
			m_LabelMagnification.Name = "m_LabelMagnification";
			m_LabelMagnification.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelMagnification.AutoSize = true;
			m_LabelMagnification.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelMagnification.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelMagnification.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelMagnification");
			m_LabelMagnification.Location = new Point(20, 50);
			// sub panel value for Magnification
			m_LabelMagnificationValue = new LMSLabel();
			m_LabelMagnificationValue.Name = "m_LabelTypeValue";
			m_LabelMagnificationValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelMagnificationValue.AutoSize = true;
			m_LabelMagnificationValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelMagnificationValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelMagnificationValue.ForeColor = LMSColor.DustyGray;
			m_LabelMagnificationValue.Location = new Point(xLabelPos, 50);
			
			// sub panel label for NumericalAperture
			m_LabelNumericalAperture = new LMSLabel();
			m_LabelNumericalAperture.Name = "m_LabelNumericalAperture";
			m_LabelNumericalAperture.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelNumericalAperture.AutoSize = true;
			m_LabelNumericalAperture.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelNumericalAperture.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelNumericalAperture.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelNumericalAperture");
			m_LabelNumericalAperture.Location = new Point(20, 70);
			// sub panel value for NumericalAperture
			m_LabelNumericalApertureValue = new LMSLabel();
			m_LabelNumericalApertureValue.Name = "m_LabelNumericalApertureValue";
			m_LabelNumericalApertureValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelNumericalApertureValue.AutoSize = true;
			m_LabelNumericalApertureValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelNumericalApertureValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelNumericalApertureValue.ForeColor = LMSColor.DustyGray;
			m_LabelNumericalApertureValue.Location = new Point(xLabelPos, 70);

			// sub panel label for Immersion
			m_LabelImmersion = new LMSLabel();
			m_LabelImmersion.Name = "m_LabelImmersion";
			m_LabelImmersion.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelImmersion.AutoSize = true;
			m_LabelImmersion.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelImmersion.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelImmersion.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelImmersion");
			m_LabelImmersion.Location = new Point(20, 90);
			// sub panel value for Immersion
			m_LabelImmersionValue = new LMSLabel();
			m_LabelImmersionValue.Name = "m_LabelImmersionValue";
			m_LabelImmersionValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelImmersionValue.AutoSize = true;
			m_LabelImmersionValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelImmersionValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelImmersionValue.ForeColor = LMSColor.DustyGray;
			m_LabelImmersionValue.Location = new Point(xLabelPos, 90);
			
			// sub panel label for Coverglass
			m_LabelCoverglass = new LMSLabel();
			m_LabelCoverglass.Name = "m_LabelCoverglass";
			m_LabelCoverglass.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelCoverglass.AutoSize = true;
			m_LabelCoverglass.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelCoverglass.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelCoverglass.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelCoverglass");
			m_LabelCoverglass.Location = new Point(20, 110);
			// sub panel value for Coverglass
			m_LabelCoverglassValue = new LMSLabel();
			m_LabelCoverglassValue.Name = "m_LabelCoverglassValue";
			m_LabelCoverglassValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelCoverglassValue.AutoSize = true;
			m_LabelCoverglassValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelCoverglassValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelCoverglassValue.ForeColor = LMSColor.DustyGray;
			m_LabelCoverglassValue.Location = new Point(xLabelPos, 110);


			// sub panel label for ResolutionXY
			m_LabelResolutionXY = new LMSLabel();
			m_LabelResolutionXY.Name = "m_LabelResolutionXY";
			m_LabelResolutionXY.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelResolutionXY.AutoSize = true;
			m_LabelResolutionXY.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelResolutionXY.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelResolutionXY.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelResolutionXY");
			m_LabelResolutionXY.Location = new Point(20, 130);
			// sub panel value for ResolutionXY
			m_LabelResolutionXYValue = new LMSLabel();
			m_LabelResolutionXYValue.Name = "m_LabelResolutionXYValue";
			m_LabelResolutionXYValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelResolutionXYValue.AutoSize = true;
			m_LabelResolutionXYValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelResolutionXYValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelResolutionXYValue.ForeColor = LMSColor.DustyGray;
			m_LabelResolutionXYValue.Location = new Point(xLabelPos, 130);

			// sub panel label for ResolutionZ
			m_LabelResolutionZ = new LMSLabel();
			m_LabelResolutionZ.Name = "m_LabelResolutionZ";
			m_LabelResolutionZ.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelResolutionZ.AutoSize = true;
			m_LabelResolutionZ.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelResolutionZ.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelResolutionZ.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelResolutionZ");
			m_LabelResolutionZ.Location = new Point(20, 150);
			// sub panel value for ResolutionZ
			m_LabelResolutionZValue = new LMSLabel();
			m_LabelResolutionZValue.Name = "m_LabelResolutionZValue";
			m_LabelResolutionZValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelResolutionZValue.AutoSize = true;
			m_LabelResolutionZValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelResolutionZValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelResolutionZValue.ForeColor = LMSColor.DustyGray;
			m_LabelResolutionZValue.Location = new Point(xLabelPos, 150);


			// sub panel label for Free Working Distance 
			m_LabelFreeWorkingDistance = new LMSLabel();
			m_LabelFreeWorkingDistance.Name = "m_LabelFreeWorkingDistance";
			m_LabelFreeWorkingDistance.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelFreeWorkingDistance.AutoSize = true;
			m_LabelFreeWorkingDistance.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelFreeWorkingDistance.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelFreeWorkingDistance.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelFreeWorkingDistance");
			m_LabelFreeWorkingDistance.Location = new Point(20, 170);
			// sub panel value for Free Working Distance 
			m_LabelFreeWorkingDistanceValue = new LMSLabel();
			m_LabelFreeWorkingDistanceValue.Name = "m_LabelFreeWorkingDistanceValue";
			m_LabelFreeWorkingDistanceValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelFreeWorkingDistanceValue.AutoSize = true;
			m_LabelFreeWorkingDistanceValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelFreeWorkingDistanceValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelFreeWorkingDistanceValue.ForeColor = LMSColor.DustyGray;
			m_LabelFreeWorkingDistanceValue.Location = new Point(xLabelPos, 170);


			// sub panel label for FocusDepth
			m_LabelFocusDepth = new LMSLabel();
			m_LabelFocusDepth.Name = "m_LabelFocusDepth";
			m_LabelFocusDepth.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelFocusDepth.AutoSize = true;
			m_LabelFocusDepth.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelFocusDepth.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelFocusDepth.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelFocusDepth");
			m_LabelFocusDepth.Location = new Point(20, 190);
			// sub panel value for FocusDepth
			m_LabelFocusDepthValue = new LMSLabel();
			m_LabelFocusDepthValue.Name = "m_LabelFocusDepthValue";
			m_LabelFocusDepthValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelFocusDepthValue.AutoSize = true;
			m_LabelFocusDepthValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelFocusDepthValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelFocusDepthValue.ForeColor = LMSColor.DustyGray;
			m_LabelFocusDepthValue.Location = new Point(xLabelPos, 190);

			// sub panel label for FocusOffset
			m_LabelFocusOffset = new LMSLabel();
			m_LabelFocusOffset.Name = "m_LabelFocusOffset";
			m_LabelFocusOffset.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelFocusOffset.AutoSize = true;
			m_LabelFocusOffset.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelFocusOffset.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelFocusOffset.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelFocusOffset");
			m_LabelFocusOffset.Location = new Point(20, 210);
			// sub panel value for FocusOffset
			m_LabelFocusOffsetValue = new LMSLabel();
			m_LabelFocusOffsetValue.Name = "m_LabelFocusOffsetValue";
			m_LabelFocusOffsetValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelFocusOffsetValue.AutoSize = true;
			m_LabelFocusOffsetValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelFocusOffsetValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelFocusOffsetValue.ForeColor = LMSColor.DustyGray;
			m_LabelFocusOffsetValue.Location = new Point(xLabelPos, 210);

			// sub panel label for PhaseRing
			m_LabelPhaseRing = new LMSLabel();
			m_LabelPhaseRing.Name = "m_LabelPhaseRing";
			m_LabelPhaseRing.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelPhaseRing.AutoSize = true;
			m_LabelPhaseRing.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelPhaseRing.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelPhaseRing.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelPhaseRing");
			m_LabelPhaseRing.Location = new Point(20, 230);
			// sub panel value for PhaseRing
			m_LabelPhaseRingValue = new LMSLabel();
			m_LabelPhaseRingValue.Name = "m_LabelPhaseRingValue";
			m_LabelPhaseRingValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelPhaseRingValue.AutoSize = true;
			m_LabelPhaseRingValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelPhaseRingValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelPhaseRingValue.ForeColor = LMSColor.DustyGray;
			m_LabelPhaseRingValue.Location = new Point(xLabelPos, 230);
			
			// sub panel label for ICPrisms
			m_LabelICPrisms = new LMSLabel();
			m_LabelICPrisms.Name = "m_LabelICPrisms";
			m_LabelICPrisms.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelICPrisms.AutoSize = true;
			m_LabelICPrisms.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelICPrisms.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelICPrisms.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelICPrisms");
			m_LabelICPrisms.Location = new Point(20, 250);
			// sub panel value for ICPrisms
			m_LabelICPrismsValue = new LMSLabel();
			m_LabelICPrismsValue.Name = "m_LabelPhaseRingValue";
			m_LabelICPrismsValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelICPrismsValue.AutoSize = true;
			m_LabelICPrismsValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelICPrismsValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelICPrismsValue.ForeColor = LMSColor.DustyGray;
			m_LabelICPrismsValue.Location = new Point(xLabelPos, 250);
			
			// sub panel label for Technique
			m_LabelTechnique = new LMSLabel();
			m_LabelTechnique.Name = "m_LabelTechnique";
			m_LabelTechnique.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelTechnique.AutoSize = true;
			m_LabelTechnique.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelTechnique.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelTechnique.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelTechnique");
			m_LabelTechnique.Location = new Point(20, 270);
			// sub panel value for Technique
			m_LabelTechniqueValue = new LMSLabel();
			m_LabelTechniqueValue.Name = "m_LabelTechniqueValue";
			m_LabelTechniqueValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelTechniqueValue.AutoSize = true;
			m_LabelTechniqueValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelTechniqueValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelTechniqueValue.ForeColor = LMSColor.DustyGray;
			m_LabelTechniqueValue.Location = new Point(xLabelPos, 270);

			// sub panel label for CondPrismDic
			m_LabelCondPrismDic = new LMSLabel();
			m_LabelCondPrismDic.Name = "m_LabelCondPrismDic";
			m_LabelCondPrismDic.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelCondPrismDic.AutoSize = true;
			m_LabelCondPrismDic.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelCondPrismDic.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelCondPrismDic.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelCondPrismDic");
			m_LabelCondPrismDic.Location = new Point(20, 290);
			// sub panel value for CondPrismDic
			m_LabelCondPrismDicValue = new LMSLabel();
			m_LabelCondPrismDicValue.Name = "m_LabelCondPrismDicValue";
			m_LabelCondPrismDicValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelCondPrismDicValue.AutoSize = true;
			m_LabelCondPrismDicValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelCondPrismDicValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelCondPrismDicValue.ForeColor = LMSColor.DustyGray;
			m_LabelCondPrismDicValue.Location = new Point(xLabelPos, 290);
			
			// sub panel label for OrderNumber
			m_LabelOrderNumber = new LMSLabel();
			m_LabelOrderNumber.Name = "m_LabelOrderNumber";
			m_LabelOrderNumber.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelOrderNumber.AutoSize = true;
			m_LabelOrderNumber.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelOrderNumber.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelOrderNumber.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelOrderNumber");
			m_LabelOrderNumber.Location = new Point(20, 310);
			// sub panel value for OrderNumber
			m_LabelOrderNumberValue = new LMSLabel();
			m_LabelOrderNumberValue.Name = "m_LabelOrderNumberValue";
			m_LabelOrderNumberValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelOrderNumberValue.AutoSize = true;
			m_LabelOrderNumberValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelOrderNumberValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelOrderNumberValue.ForeColor = LMSColor.DustyGray;
			m_LabelOrderNumberValue.Location = new Point(xLabelPos, 310);

			
			// sub panel label for 405 pinhole optic
			m_Label405PinholeOptic = new LMSLabel();
			m_Label405PinholeOptic.Name = "m_Label405PinholeOptic";
			m_Label405PinholeOptic.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_Label405PinholeOptic.AutoSize = true;
			m_Label405PinholeOptic.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_Label405PinholeOptic.TextAlign = ContentAlignment.MiddleLeft;
			m_Label405PinholeOptic.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_Label405PinholeOptic");
			// The two pinhole optic rows are 25 px apart, at y 335 and y 360, leaving room for the
			// combos next to them.
			m_Label405PinholeOptic.Location = new Point(20, 335);
			m_Label405PinholeOptic.Visible = (IsQuasar == false);
			
			// sub panel value for 405 pinhole optic
			m_Label405PinholeOpticValue = new LMSLabel();
			m_Label405PinholeOpticValue.Name = "m_Label405PinholeOpticValue";
			m_Label405PinholeOpticValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			// The fixed width of 120 keeps both combos in one column: the 405 combo at xLabelPos +
			// 120 + 10 and the UV combo at the value label's Right + 10, which is the same x. With
			// xLabelPos 230 both combos start at 360.
			m_Label405PinholeOpticValue.AutoSize = false;
			m_Label405PinholeOpticValue.Width = 120;
			m_Label405PinholeOpticValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_Label405PinholeOpticValue.TextAlign = ContentAlignment.MiddleLeft;
			m_Label405PinholeOpticValue.ForeColor = LMSColor.DustyGray;
			m_Label405PinholeOpticValue.Location = new Point(xLabelPos, 335);
			m_Label405PinholeOpticValue.Text = UVValidText + "--";

			m_ComboBox405PinholeOptic = new LMSComboBox();
			m_ComboBox405PinholeOptic.ReadOnly = true;
			m_ComboBox405PinholeOptic.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			// Picking an entry writes that lens name to PHOptic405 of the selected objective.
			m_ComboBox405PinholeOptic.SelectedIndexChanged += new EventHandler(m_ComboBox405PinholeOptic_SelectedIndexChanged);
            m_ComboBox405PinholeOptic.Location = new Point(xLabelPos + m_Label405PinholeOpticValue.Width + 10, 335);
			m_ComboBox405PinholeOptic.Width = 130;
			m_ComboBox405PinholeOptic.Visible = (IsQuasar == false);


			// sub panel label for UV Lens		
			m_LabelUVPinholeOptic = new LMSLabel();
			m_LabelUVPinholeOptic.Name = "m_LabelUVPinholeOptic";
			m_LabelUVPinholeOptic.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelUVPinholeOptic.AutoSize = true;
			m_LabelUVPinholeOptic.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelUVPinholeOptic.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelUVPinholeOptic.Text = ResObj.Instance.GetString("ID_ConfigModuleObjectives_LabelUVCorrectionOptic");
			m_LabelUVPinholeOptic.Location = new Point(20, 360);
			m_LabelUVPinholeOptic.Visible = (IsQuasar == false);
			
			// sub panel value for UV Lens
			m_LabelUVPinholeOpticValue = new LMSLabel();
			m_LabelUVPinholeOpticValue.Name = "m_LabelUVPinholeOpticValue";
			m_LabelUVPinholeOpticValue.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelUVPinholeOpticValue.AutoSize = false;
			m_LabelUVPinholeOpticValue.Width = 120;
			m_LabelUVPinholeOpticValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelUVPinholeOpticValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelUVPinholeOpticValue.ForeColor = LMSColor.DustyGray;
			m_LabelUVPinholeOpticValue.Location = new Point(xLabelPos, 360);
			m_LabelUVPinholeOpticValue.Text = UVValidText + "--";

			m_ComboBoxUVPinholeOptic = new LMSComboBox();
			m_ComboBoxUVPinholeOptic.ReadOnly = true;
			m_ComboBoxUVPinholeOptic.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			// Picking an entry writes that lens name to PHOpticUV of the selected objective.
			m_ComboBoxUVPinholeOptic.SelectedIndexChanged += new EventHandler(m_ComboBoxUVPinholeOptic_SelectedIndexChanged);
            m_ComboBoxUVPinholeOptic.Location = new Point(m_LabelUVPinholeOpticValue.Right + 10, 360);
			m_ComboBoxUVPinholeOptic.Width = 130;
			m_ComboBoxUVPinholeOptic.Visible = (IsQuasar == false);

			// The list box sits directly on the tab page, while the labels and combos are children
			// of the panel, so their locations are relative to the panel.
			m_TabPageBlank.Controls.Add(m_ListBoxObjective);
			m_PanelObjConfig.Controls.Add(m_LabelObjectiveDescription);
			m_PanelObjConfig.Controls.Add(m_LabelObjectiveDescriptionValue);
			m_PanelObjConfig.Controls.Add(m_LabelType);
			m_PanelObjConfig.Controls.Add(m_LabelTypeValue);
			m_PanelObjConfig.Controls.Add(m_LabelMagnification);
			m_PanelObjConfig.Controls.Add(m_LabelMagnificationValue);
			m_PanelObjConfig.Controls.Add(m_LabelNumericalAperture);
			m_PanelObjConfig.Controls.Add(m_LabelNumericalApertureValue);
			m_PanelObjConfig.Controls.Add(m_LabelImmersion);
			m_PanelObjConfig.Controls.Add(m_LabelImmersionValue);
			m_PanelObjConfig.Controls.Add(m_LabelCoverglass);
			m_PanelObjConfig.Controls.Add(m_LabelCoverglassValue);
			m_PanelObjConfig.Controls.Add(m_LabelResolutionXY);
			m_PanelObjConfig.Controls.Add(m_LabelResolutionXYValue);
			m_PanelObjConfig.Controls.Add(m_LabelResolutionZ);
			m_PanelObjConfig.Controls.Add(m_LabelResolutionZValue);
			m_PanelObjConfig.Controls.Add(m_LabelFreeWorkingDistance);
			m_PanelObjConfig.Controls.Add(m_LabelFreeWorkingDistanceValue);
			m_PanelObjConfig.Controls.Add(m_LabelFocusDepth);
			m_PanelObjConfig.Controls.Add(m_LabelFocusDepthValue);
			m_PanelObjConfig.Controls.Add(m_LabelFocusOffset);
			m_PanelObjConfig.Controls.Add(m_LabelFocusOffsetValue);
			m_PanelObjConfig.Controls.Add(m_LabelPhaseRing);
			m_PanelObjConfig.Controls.Add(m_LabelPhaseRingValue);
			m_PanelObjConfig.Controls.Add(m_LabelICPrisms);
			m_PanelObjConfig.Controls.Add(m_LabelICPrismsValue);
			m_PanelObjConfig.Controls.Add(m_LabelTechnique);
			m_PanelObjConfig.Controls.Add(m_LabelTechniqueValue);
			m_PanelObjConfig.Controls.Add(m_LabelCondPrismDic);
			m_PanelObjConfig.Controls.Add(m_LabelCondPrismDicValue);
			m_PanelObjConfig.Controls.Add(m_LabelUVPinholeOptic);
			m_PanelObjConfig.Controls.Add(m_LabelUVPinholeOpticValue);		
			m_PanelObjConfig.Controls.Add(m_Label405PinholeOptic);
			m_PanelObjConfig.Controls.Add(m_Label405PinholeOpticValue);		
			m_PanelObjConfig.Controls.Add(m_LabelOrderNumber);
			m_PanelObjConfig.Controls.Add(m_LabelOrderNumberValue);

			// The combos are added to the panel after the panel is on the tab page, but they are
			// still children of the panel.
			m_TabPageBlank.Controls.Add(m_PanelObjConfig);

            m_PanelObjConfig.Controls.Add(m_ComboBox405PinholeOptic);
			m_PanelObjConfig.Controls.Add(m_ComboBoxUVPinholeOptic);

			m_TabPageBlank.Controls.Add(m_PanelPinhole);
		}

		protected void InitDicControl()
		{
			// Placed after the list box has its final position, because the location below uses
			// the list box's Left and Bottom.
			m_DICForm = new FormMicroscopeDIC();

			m_DICForm.Visible = ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value == (uint)BRABETIX.EDataSource.eDataSourceConfocal;

			m_TabPageBlank.Controls.Add((Control)m_DICForm);

            // With the list box at y 10 and 250 high, the DIC form starts at (20, 270), 10 px
            // below it.
            m_DICForm.Location = new Point(m_ListBoxObjective.Left, m_ListBoxObjective.Bottom + 10);
			// Moves the form to the front of the tab page's z-order.
			m_DICForm.BringToFront();
		}

		protected void InitDescriptionControls()
		{
			// Sets the module header: image, identifier text and a blank description that
			// UpdateCurrentObjective later replaces with the selected objective's name.
			BottomLine                    = false;
			m_PictureBox.Image            = (Image)ResObj.Instance.GetBitmap("ID_Config_Objectives_enable");
			m_LabelHWIdentifier.Text      = ResObj.Instance.GetString("ID_ConfigModuleObjectives_HWIdentifier");
			m_LabelHWDescription.Text     = " ";
		}
				
		/// <summary>
		/// Creates and/or resets all controls for Objectivesettings
		/// </summary>
		protected void InitObjectiveControls()
		{
			try
			{
				// Clearing the list sets SelectedIndex to -1. The handler is detached meanwhile so
				// it does not run for index -1.
				m_ListBoxObjective.SelectedIndexChanged -= new System.EventHandler(this.m_ListBoxObjective_SelectedIndexChanged);
				m_ListBoxObjective.Items.Clear();
				m_ListBoxObjective.SelectedIndexChanged += new System.EventHandler(this.m_ListBoxObjective_SelectedIndexChanged);

				// Items follow ObjectiveList order, so entry i is ObjectiveList[i], which
				// InitCurrentValues, SetUVObjectiveLens and the pinhole handlers depend on. The
				// value labels are not cleared here and keep the previous objective's values until
				// a new selection is made.
				foreach (HWServerConnection.ServerStateNode_ObjectiveInfo objective in ServerStateNode_Root.Instance.Microscope.ObjectiveList)
				{
					m_ListBoxObjective.Items.Add(objective.Name.Value);
				}
			}
			catch(Exception exception)
			{
				// A failure is only traced, so the list can be left partly filled.
				DebugSystem.Trace(exception.ToString()+"\r\n");
			}
		}

		protected void InitCurrentValues(int nIndex)
		{
			// The objective is looked up by list index; if the element is not an ObjectiveInfo,
			// the `as` cast gives null and the first property access throws. Both callers catch
			// this and show a message box.
			HWServerConnection.ServerStateNode_ObjectiveInfo objective = (HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList[nIndex]) as HWServerConnection.ServerStateNode_ObjectiveInfo;

			m_LabelTypeValue.Text				  = objective.Type.Value;
			m_LabelMagnificationValue.Text		  = objective.Magnification.Value.ToString();
			m_LabelNumericalApertureValue.Text	  = objective.NumericalAperture.Value.ToString();
			m_LabelImmersionValue.Text			  = objective.Immersion.Value;
			m_LabelObjectiveDescriptionValue.Text = objective.Description.Value;
			m_LabelCoverglassValue.Text			  = objective.CoverGlass.Value;
			// Math.Round on a double rounds halves to the even neighbour, so 182.5 is shown as
			// 182, 183.5 as 184 and 183.6 as 184.
			m_LabelResolutionXYValue.Text		  = Math.Round(objective.ResolutionXY.Value).ToString();
			// The Z resolution label is filled from the ResolutionXZ value.
			m_LabelResolutionZValue.Text		  = Math.Round(objective.ResolutionXZ.Value).ToString();
			m_LabelFreeWorkingDistanceValue.Text  = objective.FreeWorkingDistance.Value.ToString();
			m_LabelFocusDepthValue.Text           = objective.FocusDepth.Value.ToString();
			m_LabelFocusOffsetValue.Text		  = objective.FocusOffset.Value.ToString();
			m_LabelPhaseRingValue.Text			  = objective.PhaseRing.Value;
			m_LabelICPrismsValue.Text			  = objective.ICPrism.Value;
			m_LabelTechniqueValue.Text			  = objective.Technique.Value;
			m_LabelCondPrismDicValue.Text		  = objective.CondPrismForDIC.Value;
			m_LabelOrderNumberValue.Text		  = objective.OrderNumber.Value.ToString();		
		}

		/// <summary>
		/// Takes the wheel's slot range and writes only when the selected index lies within it,
		/// inclusive. With SlotIndexMin 0 and SlotIndexMax 5, selecting entry 3 writes that name; a
		/// selection of -1, after IndexOf found no match, is skipped unless SlotIndexMin is
		/// negative.
		/// </summary>
		private void m_ComboBox405PinholeOptic_SelectedIndexChanged(object sender, EventArgs e)
		{
			int currentIndex = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CurrentSlotPosition.Get();
			int indexMax = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.SlotIndexMax.Get();
			int indexMin = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.SlotIndexMin.Get();
				
			if(indexMax >= m_ComboBox405PinholeOptic.SelectedIndex && indexMin <= m_ComboBox405PinholeOptic.SelectedIndex)
			{				
				// The name is read from the UV combo's items at the 405 combo's index; InitUVLens
				// fills both combos with the same names in the same order.
				string name = (string)m_ComboBoxUVPinholeOptic.Items[m_ComboBox405PinholeOptic.SelectedIndex];				
				Update405PinholeOptic(name, m_ListBoxObjective.SelectedIndex, true);
			}
		}

		/// <summary>
		/// Same range check as the 405 handler; a selected entry in [SlotIndexMin, SlotIndexMax] is
		/// written to PHOpticUV of the objective selected in the list.
		/// </summary>
		private void m_ComboBoxUVPinholeOptic_SelectedIndexChanged(object sender, EventArgs e)
		{
			int currentIndex = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.CurrentSlotPosition.Get();
			int indexMax = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.SlotIndexMax.Get();
			int indexMin = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.UVLensWheel.SlotIndexMin.Get();
				
			if(indexMax >= m_ComboBoxUVPinholeOptic.SelectedIndex && indexMin <= m_ComboBoxUVPinholeOptic.SelectedIndex)
			{				
				string name = (string)m_ComboBoxUVPinholeOptic.Items[m_ComboBoxUVPinholeOptic.SelectedIndex];				
				UpdatePHOpticArrayUV(name, m_ListBoxObjective.SelectedIndex, true);
			}
		}

		/// <summary>
		/// With bwrite true and a valid index, a UV objective gets its PHOpticUV set to name,
		/// followed by m_Observer.Update, and the label shows name; a non-UV objective leaves
		/// PHOpticUV unchanged and blanks the label. With bwrite false or an index outside
		/// ObjectiveList nothing is written and the label just shows name.
		/// </summary>
		private void UpdatePHOpticArrayUV(string name, int index, bool bwrite) 
		{
			bool bHide = false;

			if(bwrite)
			{
				HWServerConnection.ServerStateNode_ObjectiveList objectiveList = HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList;

				if(index >= 0 && index < objectiveList.Count)
				{				
					HWServerConnection.ServerStateNode_ObjectiveInfo objective = (HWServerConnection.ServerStateNode_ObjectiveInfo)objectiveList[index];				
				
					if(objective.IsUV.Value)
					{
						objective.PHOpticUV.Set(name);
						m_Observer.Update();
					}
					else
					{
						bHide = true;
					}
				}
			}

			if(!bHide)
			{		
				m_LabelUVPinholeOpticValue.Text = name;
			}
			else
			{			
				m_LabelUVPinholeOpticValue.Text = "";
			}
		}

		/// <summary>
		/// Same rules as UpdatePHOpticArrayUV, applied to PHOptic405 and the 405 value label; a
		/// non-UV objective blanks the label and nothing is written.
		/// </summary>
		private void Update405PinholeOptic(string name, int index, bool bwrite) 
		{
			bool bHide = false;

			if(bwrite)
			{				
				HWServerConnection.ServerStateNode_ObjectiveList objectiveList = HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList;

				if(index >= 0 && index < objectiveList.Count)
				{				
					HWServerConnection.ServerStateNode_ObjectiveInfo objective = (HWServerConnection.ServerStateNode_ObjectiveInfo)objectiveList[index];				
				
					if(objective.IsUV.Value)
					{
						objective.PHOptic405.Set(name);
						m_Observer.Update();
					}
					else
					{
						bHide = true;
					}
				}
			}

			if(!bHide)
			{		
				m_Label405PinholeOpticValue.Text = name;
			}
			else
			{			
				m_Label405PinholeOpticValue.Text = "";
			}
		}
	}
}
