/*
 * Builds a WinForms panel for manual channel dye separation. The user stores reference
 * measurements in a lambda channel profile, sets the measurement area in voxels and toggles
 * per-channel intensity rescaling. Shared state lives in subject entries passed to the
 * constructor: the handlers write the parameter set, the measurement area and a boolean restart
 * entry, then call SubjectManager.Update. Two observers carry changes back into the controls: one
 * watches the parameter set, the profile's add and clear flags, the measurement area and the
 * experiment-tree selection; the other watches the crosshair ROI set. CanDoAdd decides whether Add
 * is enabled and is re-run after each change that can affect it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using GUISubject;
using CommonDataStructures;

using CommonDataStructures.ROIs;
using static ImageProcessing.ManualDyeSeparationFilter;
using ImageProcessing;

using LOG = ImageConversion;

using BRABETIX;
using ROISet = CommonDataStructures.ROIs.ROISet;

using SoftwarePatterns;
using VelmeTro;
using VelmeTro.GUI;

using ImageConversion;
using Quantification;

namespace LASLife.Modules
{
	/// <summary>
	/// Panel for the channel dye separation settings.
	/// </summary>
	/// 
	public class ModuleDyeSepChannel : LMSControlPanel
	{
		
		protected System.Drawing.Bitmap m_Bitmap_Chain;
		private VelmeTro.GUI.LMSLabel lmsLabelArea;
		private VelmeTro.GUI.LMSNumericUpDown lmsNumericUpDownVoxel;
		private VelmeTro.GUI.LMSLabel lmsLabelVoxels;
		private VelmeTro.GUI.LMSLabel lmslblMeasurementROIs;
		private VelmeTro.GUI.LMSListBox lmslstSelectedROI;
		private VelmeTro.GUI.LMSButton lmsButtonAdd;
		private VelmeTro.GUI.LMSButton lmsButtonClear;
		private VelmeTro.GUI.LMSButton lmsButtonClearAll;
		private VelmeTro.GUI.LMSButton lmsButtonUseReferences;

        /// <summary>
        /// Child panel holding the rescale option; it is created in the constructor before
        /// InitComponent because InitComponent positions it and adds it to this panel.
        /// </summary>
        private ModuleDyeSepFunctions m_FunctionControl;

		//observer pattern
        protected IObserver m_Observer;
        protected ITSubjectEntry<ParameterSet> m_EntryDyeSepFilterParams;
        protected ITSubjectEntry<int> m_EntryMeasArea;
        /// <summary>
        /// Boolean entry received as the constructor's Restart argument; the Add, Clear and Clear
        /// all handlers flip it so observers of that entry see a change.
        /// </summary>
        protected ITSubjectEntry<bool> m_EntryStackContents;
		protected ITSubjectEntry<int> m_Image;

        /// <summary>
        /// Separate observer that only watches the crosshair ROI set, so ROI edits update the Add
        /// button without running the main update handler.
        /// </summary>
        protected IObserver m_ObserverROI;
        protected ITSubjectEntry<ObjectChangeDescription> m_EntryROISet;

		/// <summary>
		/// Upper limit on stored references, one per channel; it is 0 until ResetControlValues
		/// derives it from the intensity matrix.
		/// </summary>
		private int m_NumChannels;
		private QuantifyLambdaChannelProfile m_StackProfile;
        /// <summary>
        /// Crosshair ROI set; CanDoAdd fetches it again from the repository on every call and
        /// overwrites this field.
        /// </summary>
        private ROISet m_ROISet;

		public ModuleDyeSepChannel( QuantifyLambdaChannelProfile StackProfile,
									ITSubjectEntry<ParameterSet> DyeSepParameterSet, ITSubjectEntry<int> MeasArea,
									ITSubjectEntry<bool> Restart)
		{		
			LinkHelp("DLG_process_channel_dye_separation.html");

			m_EntryDyeSepFilterParams = DyeSepParameterSet;
			m_StackProfile = StackProfile;
			m_EntryMeasArea = MeasArea;
			m_EntryStackContents = Restart;
			
			//initialize observer and link to the Subject object
			m_Observer = SubjectManager.CreateObserver("ModuleDyeSepChannel");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			//links Observer to Subject
			m_Observer.Register(m_EntryDyeSepFilterParams);
			// The profile's add and clear flags are watched so the buttons follow the profile's
			// own state.
			m_Observer.Register(m_StackProfile.CanDoAddEntry);
			m_Observer.Register(m_StackProfile.CanDoClearEntry);
			m_Observer.Register(m_EntryMeasArea);

            // Registered so that a new selection in the experiment tree makes the profile reset
            // its wanted dimensions.
            m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

            m_ROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Crosshair);
            m_EntryROISet = m_ROISet.SubjectEntry;
            m_ObserverROI = SubjectManager.CreateObserver("ModuleDyeSepROI");
            m_ObserverROI.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserverROI);
            m_ObserverROI.Register(m_EntryROISet);

            // The rescale checkbox state is seeded from the current parameter set so the panel
            // opens consistent with the shared parameters.
            ParameterSet parSet = (ParameterSet)m_EntryDyeSepFilterParams.Get();
            bool rescale = parSet.RescaleIntensityPerChannel;
            m_FunctionControl = new ModuleDyeSepFunctions(rescale, true);
            m_FunctionControl.RescaleEvent += new ModuleDyeSepFunctions.RescaleEventHandler(m_FunctionControl_RescaleEvent);

			InitComponent();
			InitModule();

			//set the control's contents according to res-xml file
			lmsLabelVoxels.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_DyeSepChannel_Voxels");
			lmsLabelArea.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_DyeSepChannel_MeasurementArea");
			lmslblMeasurementROIs.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_DyeSepChannel_MeasurementROIs");
			lmsButtonAdd.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_DyeSepChannel_Add");
			lmsButtonClear.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_DyeSepChannel_Clear");
			lmsButtonClearAll.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_DyeSepChannel_ClearAll");
			lmsButtonUseReferences.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_DyeSepChannel_UseReferences");
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_DyeSep_ManualDyeSep");

			lmsNumericUpDownVoxel.Update();

			// Uses CanDoAdd, whose channel limit is 0 here until ResetControlValues runs, so Add
			// starts disabled until then.
			lmsButtonAdd.Enabled = CanDoAdd();
			// Clear and Clear all share the single CanDoClearEntry flag, so they are always
			// enabled or disabled together.
			lmsButtonClear.Enabled = (bool)m_StackProfile.CanDoClearEntry.Get();
			lmsButtonClearAll.Enabled = (bool)m_StackProfile.CanDoClearEntry.Get();
		}
		private void InitModule()
		{
			Name = "ModuleDyeSepChannel";
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// Each handler is detached before its observer is disposed; removal with a new
				// delegate works because delegates to the same target and method compare equal.
				if(m_Observer != null)
				{
					m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
					m_Observer.Dispose();
					m_Observer = null;
				}

				if(m_ObserverROI != null)
				{
					m_ObserverROI.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserverROI);
					m_ObserverROI.Dispose();
					m_ObserverROI = null;
				}

			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Creates and lays out the child controls; it reads m_EntryMeasArea and m_FunctionControl,
		/// so both must be set before it runs.
		/// </summary>
		private void InitComponent()
		{
			HelpIcon = true;
			m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap( "ID_Bitmap_Chain" );

			this.lmsLabelArea = new VelmeTro.GUI.LMSLabel();
			this.lmsNumericUpDownVoxel = new VelmeTro.GUI.LMSNumericUpDown();
			this.lmsLabelVoxels = new VelmeTro.GUI.LMSLabel();
			this.lmslstSelectedROI = new VelmeTro.GUI.LMSListBox();
			this.lmsButtonAdd = new VelmeTro.GUI.LMSButton();
			this.lmsButtonClear = new VelmeTro.GUI.LMSButton();
			this.lmsButtonClearAll = new VelmeTro.GUI.LMSButton();
			this.lmsButtonUseReferences = new VelmeTro.GUI.LMSButton();
			this.lmslblMeasurementROIs = new VelmeTro.GUI.LMSLabel();
			this.SuspendLayout();

			// lmsLabelArea
			// 
			this.lmsLabelArea.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F);
			this.lmsLabelArea.LMSContextMenu = null;
			this.lmsLabelArea.Location = new System.Drawing.Point(280, 26);
			this.lmsLabelArea.Name = "lmsLabelArea";
			this.lmsLabelArea.Size = new System.Drawing.Size(112, 24);
			this.lmsLabelArea.TabIndex = 0;
			this.lmsLabelArea.Text = "Measurement Area:";
			this.lmsLabelArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsNumericUpDownVoxel
			// 
			this.lmsNumericUpDownVoxel.DecimalPlaces = 0;
			this.lmsNumericUpDownVoxel.Hexadecimal = false;
			// Decimal built from an int array whose low word is 1 and whose other words are 0,
			// i.e. the value 1; the same form gives the range of 1 to 1000 voxels below.
			this.lmsNumericUpDownVoxel.Increment = new System.Decimal(new int[] {
																					1,
																					0,
																					0,
																					0});
			this.lmsNumericUpDownVoxel.InterceptArrowKeys = false;
			this.lmsNumericUpDownVoxel.LMSContextMenu = null;
			this.lmsNumericUpDownVoxel.Location = new System.Drawing.Point(380, 26);
			this.lmsNumericUpDownVoxel.Maximum = new System.Decimal(new int[] {
																				  1000,
																				  0,
																				  0,
																				  0});
			this.lmsNumericUpDownVoxel.Minimum = new System.Decimal(new int[] {
																				  1,
																				  0,
																				  0,
																				  0});
			this.lmsNumericUpDownVoxel.Name = "lmsNumericUpDownVoxel";
			this.lmsNumericUpDownVoxel.ReadOnly = false;
			this.lmsNumericUpDownVoxel.Size = new System.Drawing.Size(64, 23);
			this.lmsNumericUpDownVoxel.TabIndex = 1;
			this.lmsNumericUpDownVoxel.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.lmsNumericUpDownVoxel.ThousandsSeparator = false;
			// The initial value is taken from the shared measurement-area entry before
			// ValueChanged is hooked up, so this assignment does not write back to the entry.
			int traj = (int)m_EntryMeasArea.Get();
			this.lmsNumericUpDownVoxel.Value = (Decimal) traj;
			this.lmsNumericUpDownVoxel.ValueChanged += new System.EventHandler(this.lmsNumericUpDownVoxel_ValueChanged);
			// 
			// lmsLabelVoxels
			// 
			this.lmsLabelVoxels.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F);
			this.lmsLabelVoxels.LMSContextMenu = null;
			this.lmsLabelVoxels.Location = new System.Drawing.Point(450, 26);
			this.lmsLabelVoxels.Name = "lmsLabelVoxels";
			this.lmsLabelVoxels.Size = new System.Drawing.Size(44, 24);
			this.lmsLabelVoxels.TabIndex = 2;
			this.lmsLabelVoxels.Text = "Voxels";
			this.lmsLabelVoxels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ModuleDyeSepChannel
			// 
			this.Size = new System.Drawing.Size(520, 160);
			Text = "Channel Dye Separation";

			// 
			// lmslblMeasurementROIs
			// 
			this.lmslblMeasurementROIs.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F);
			this.lmslblMeasurementROIs.LMSContextMenu = null;
			this.lmslblMeasurementROIs.Location = new System.Drawing.Point(8, 48);
			this.lmslblMeasurementROIs.Name = "lmslblMeasurementROIs";
			this.lmslblMeasurementROIs.Size = new System.Drawing.Size(128, 24);
			this.lmslblMeasurementROIs.TabIndex = 6;
			this.lmslblMeasurementROIs.Text = "Measurement ROIs:";
			// 
			// lmslstSelectedROI
			// 
			this.lmslstSelectedROI.BackColor = System.Drawing.SystemColors.Control;
			this.lmslstSelectedROI.DataSource = null;
			this.lmslstSelectedROI.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F);
			this.lmslstSelectedROI.ForeColor = System.Drawing.Color.Black;
			this.lmslstSelectedROI.ItemHeight = 13;
			this.lmslstSelectedROI.LMSContextMenu = null;
			this.lmslstSelectedROI.Location = new System.Drawing.Point(8, 26);
			this.lmslstSelectedROI.Name = "lmslstSelectedROI";
			this.lmslstSelectedROI.SelectedIndex = -1;
			this.lmslstSelectedROI.SelectedItem = null;
			this.lmslstSelectedROI.Size = new System.Drawing.Size(128, 200);
			this.lmslstSelectedROI.TabIndex = 7;
			this.lmslstSelectedROI.VisibleItems = 10;
			this.lmslstSelectedROI.Text = "---";
			// 
			// lmsButtonAdd
			// 
			this.lmsButtonAdd.BackColor = System.Drawing.SystemColors.Control;
			this.lmsButtonAdd.FixAlignment = true;
			this.lmsButtonAdd.FixButtonSize = VelmeTro.GUI.ButtonSize.StandardSize;
			this.lmsButtonAdd.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F);
			this.lmsButtonAdd.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonAdd.LMSContextMenu = null;
			this.lmsButtonAdd.Location = new System.Drawing.Point(150, 26);
			this.lmsButtonAdd.Name = "lmsButtonAdd";
			this.lmsButtonAdd.SecondTextLine = "";
			this.lmsButtonAdd.Size = new System.Drawing.Size(96, 25);
			this.lmsButtonAdd.TabIndex = 8;
			this.lmsButtonAdd.Text = "Add";
			this.lmsButtonAdd.Valid = false;
			this.lmsButtonAdd.Click += new System.EventHandler(this.lmsButtonAdd_Click);
			// 
			// lmsButtonClear
			// 
			this.lmsButtonClear.BackColor = System.Drawing.SystemColors.Control;
			this.lmsButtonClear.FixAlignment = true;
			this.lmsButtonClear.FixButtonSize = VelmeTro.GUI.ButtonSize.StandardSize;
			this.lmsButtonClear.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F);
			this.lmsButtonClear.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonClear.LMSContextMenu = null;
			this.lmsButtonClear.Location = new System.Drawing.Point(150, 66);
			this.lmsButtonClear.Name = "lmsButtonClear";
			this.lmsButtonClear.SecondTextLine = "";
			this.lmsButtonClear.Size = new System.Drawing.Size(96, 25);
			this.lmsButtonClear.TabIndex = 9;
			this.lmsButtonClear.Text = "Clear";
			this.lmsButtonClear.Valid = false;
			this.lmsButtonClear.Click += new System.EventHandler(this.lmsButtonClear_Click);
			// 
			// lmsButtonClearAll
			// 
			this.lmsButtonClearAll.BackColor = System.Drawing.SystemColors.Control;
			this.lmsButtonClearAll.FixAlignment = true;
			this.lmsButtonClearAll.FixButtonSize = VelmeTro.GUI.ButtonSize.StandardSize;
			this.lmsButtonClearAll.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F);
			this.lmsButtonClearAll.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonClearAll.LMSContextMenu = null;
			this.lmsButtonClearAll.Location = new System.Drawing.Point(150, 106);
			this.lmsButtonClearAll.Name = "lmsButtonClearAll";
			this.lmsButtonClearAll.SecondTextLine = "";
			this.lmsButtonClearAll.Size = new System.Drawing.Size(96, 25);
			this.lmsButtonClearAll.TabIndex = 10;
			this.lmsButtonClearAll.Text = "Clear all";
			this.lmsButtonClearAll.Valid = false;
			this.lmsButtonClearAll.Click += new System.EventHandler(this.lmsButtonClearAll_Click);
			// 
			// lmsButtonUseReferences
			// 
			this.lmsButtonUseReferences.BackColor = System.Drawing.SystemColors.Control;
			this.lmsButtonUseReferences.FixAlignment = true;
			this.lmsButtonUseReferences.FixButtonSize = VelmeTro.GUI.ButtonSize.StandardSize;
			this.lmsButtonUseReferences.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F);
			this.lmsButtonUseReferences.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonUseReferences.LMSContextMenu = null;
			this.lmsButtonUseReferences.Location = new System.Drawing.Point(150, 200);
			this.lmsButtonUseReferences.Name = "lmsButtonUseReferences";
			this.lmsButtonUseReferences.SecondTextLine = "";
			this.lmsButtonUseReferences.Size = new System.Drawing.Size(120, 25);
			this.lmsButtonUseReferences.TabIndex = 11;
			this.lmsButtonUseReferences.Text = "Use References";
			this.lmsButtonUseReferences.Valid = false;
			this.lmsButtonUseReferences.Visible = false;
			// 
			this.Controls.Add(this.lmsButtonClearAll);
			this.Controls.Add(this.lmsButtonClear);
			this.Controls.Add(this.lmsButtonAdd);
			this.Controls.Add(this.lmslstSelectedROI);
			// 
			UserControl dummycontrol = new UserControl();
			dummycontrol.Height = 90;
			dummycontrol.Width= 150;

			this.Controls.Add(this.lmsLabelVoxels);
			this.Controls.Add(this.lmsNumericUpDownVoxel);
			this.Controls.Add(this.lmsLabelArea);
			// 
            Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleFRETCalcApp_Text");
			int LeftPos =lmsLabelArea.Left;
			// The function panel is aligned with the left edge of the area label and placed just
			// below the voxel row at y 26.
			m_FunctionControl.Location=new System.Drawing.Point(LeftPos, 50);	// position in frame
			this.Controls.Add(m_FunctionControl);

			this.ResumeLayout(true);
		}

		/// <summary>
		/// Each registered entry is tested on its own, so one notification can refresh several
		/// controls at once.
		/// </summary>
		protected virtual void OnUpdateObserver(object sender, System.EventArgs e)
		{
			try
			{
                if (m_Observer.HasEntryChanged(m_EntryDyeSepFilterParams))
				{
					// A new parameter set can change the channel count, so the channel limit and
					// the reference list are rebuilt.
					ResetControlValues();
				}

				if (m_Observer.HasEntryChanged(m_EntryMeasArea))
				{
					lmsNumericUpDownVoxel.Value = (int)m_EntryMeasArea.Get();
				}

				if (m_Observer.HasEntryChanged(m_StackProfile.CanDoAddEntry))
				{
					lmsButtonAdd.Enabled = CanDoAdd();
					bool canDo = (bool)m_StackProfile.CanDoAddEntry.Get();
				}
				
				if (m_Observer.HasEntryChanged(m_StackProfile.CanDoClearEntry))
				{
					lmsButtonClear.Enabled = (bool)m_StackProfile.CanDoClearEntry.Get();
					lmsButtonClearAll.Enabled = (bool)m_StackProfile.CanDoClearEntry.Get();
				}

                if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
				{
					bool canDo = (bool)m_StackProfile.CanDoAddEntry.Get();
					// On a new experiment-tree selection the profile's wanted dimensions are
					// reset.
					m_StackProfile.ResetWantedDim();
				}
			}
			catch (System.Exception exc)
			{
				string message = exc.Message;
				throw exc;
			}
		}

        protected virtual void OnUpdateObserverROI(object sender, System.EventArgs e)
		{
            // Any change to the crosshair ROI set re-evaluates Add, since Add needs at least one
            // crosshair ROI.
            if (m_ObserverROI.HasEntryChanged(m_EntryROISet))
			{
				lmsButtonAdd.Enabled = CanDoAdd();
			}
		}



		/// <summary>
		/// Raised by the function panel; the parameter set is written back and published only when
		/// its rescale flag differs from the panel's, which avoids an update round for no change.
		/// </summary>
		private void m_FunctionControl_RescaleEvent(object sender, EventArgs e)
		{
			//get current entry
            ParameterSet parSet = (ParameterSet)m_EntryDyeSepFilterParams.Get();
			if (parSet.RescaleIntensityPerChannel != m_FunctionControl.Rescale)
			{
				parSet.RescaleIntensityPerChannel = m_FunctionControl.Rescale;
                //then set entry back to Subject
                m_EntryDyeSepFilterParams.Set(parSet);

                SubjectManager.Update(m_Observer);
			}
		}

		/// <summary>
		/// Copies the spinner value into the shared measurement-area entry and publishes it; the
		/// control's range keeps the value between 1 and 1000.
		/// </summary>
		private void lmsNumericUpDownVoxel_ValueChanged(object sender, EventArgs e)
		{
			int val = (int)lmsNumericUpDownVoxel.Value;

			m_EntryMeasArea.Set(val);

            SubjectManager.Update(m_Observer);
		}

		/// <summary>
		/// Stores a new reference in the profile, refreshes the list and, once at least two
		/// references exist, makes sure the restart entry ends up true with a visible change.
		/// </summary>
		private void lmsButtonAdd_Click(object sender, EventArgs e)
		{
			//add to StackProfile and update ROI listbox
			m_StackProfile.Add();
			UpdateReferenceList();

			if(m_StackProfile.GetAllStoredObjects().Count > 1)
			{
				// Trigger change in the observed 'Restart' entry
                bool reCalc = (bool)m_EntryStackContents.Get();
				// If the entry is already true, it is set false and then true again with an update
				// after each step, so observers are notified even though the final value is the
				// same.
				if (!reCalc)
				{
					m_EntryStackContents.Set(true);
                    SubjectManager.Update(m_Observer);
				}
				else
				{
					m_EntryStackContents.Set(false);
                    SubjectManager.Update(m_Observer);

					m_EntryStackContents.Set(true);
                    SubjectManager.Update(m_Observer);
				}
			}
		}

		/// <summary>
		/// Removes the selected reference; with no selection the index is -1 and nothing is
		/// removed, but the restart entry is still pulsed below.
		/// </summary>
		private void lmsButtonClear_Click(object sender, EventArgs e)
		{
			//delete ROI from StackProfile
			int idx = lmslstSelectedROI.SelectedIndex;
			
			if(idx >= 0)
			{
				m_StackProfile.Clear(idx);
				UpdateReferenceList();
			}
			
			// With fewer than two references left the restart entry must end false; if it is
			// already false it is pulsed true then false so observers still receive a change.
			if(m_StackProfile.GetAllStoredObjects().Count < 2)
			{
                bool reCalc = (bool)m_EntryStackContents.Get();
				if(reCalc)
				{
					m_EntryStackContents.Set(false);
                    SubjectManager.Update(m_Observer);
				}
				else
				{
					m_EntryStackContents.Set(true);
                    SubjectManager.Update(m_Observer);

					m_EntryStackContents.Set(false);
                    SubjectManager.Update(m_Observer);
				}
			}
			else
			{
                // With two or more references left a true entry is pulsed false then true to
                // request a recalculation; a false entry is left alone.
                bool reCalc = (bool)m_EntryStackContents.Get();
				if (reCalc)
				{
					m_EntryStackContents.Set(false);
                    SubjectManager.Update(m_Observer);

					m_EntryStackContents.Set(true);
                    SubjectManager.Update(m_Observer);
				}
			}
		}

		/// <summary>
		/// Empties the profile and, if the restart entry is true, sets it to false; no pulse is
		/// sent when it is already false.
		/// </summary>
		private void lmsButtonClearAll_Click(object sender, EventArgs e)
		{
            //delete all ROIs from StackProfile
			m_StackProfile.Clear();
			UpdateReferenceList();

			// Trigger change in the observed 'Restart' entry
            bool reCalc = (bool)m_EntryStackContents.Get();
			if (reCalc)
			{
				m_EntryStackContents.Set(false);
                SubjectManager.Update(m_Observer);
			}
		}

		/// <summary>
		/// Called when the parameter set changes: it syncs the rescale control, derives the channel
		/// limit and rebuilds the reference list.
		/// </summary>
		private void ResetControlValues()
		{
			ParameterSet parSet = (ParameterSet)m_EntryDyeSepFilterParams.Get();
			m_FunctionControl.Rescale = parSet.RescaleIntensityPerChannel;
			// The channel count is the length of the matrix's second dimension; for example a 4 by
			// 3 IntensityMatrix gives an upper bound of 2, so m_NumChannels becomes 3.
			m_NumChannels = parSet.IntensityMatrix.GetUpperBound(1);
			m_NumChannels++;

			lmslstSelectedROI.Items.Clear();

			UpdateReferenceList();
		}

		/// <summary>
		/// Rebuilds the list box from the profile's stored results, showing each result's Channels
		/// selector value in storage order.
		/// </summary>
		private void UpdateReferenceList()
		{
			ArrayList allElements = m_StackProfile.GetAllStoredObjects();
			lmslstSelectedROI.Items.Clear();

			foreach(ResultObject resElem in allElements)
			{
				lmslstSelectedROI.Items.Add(resElem.SelectorMap["Channels"]);
			}
			// The last item, the most recently stored reference, is selected so that Clear removes
			// it unless the user picks another.
			if (lmslstSelectedROI.Items.Count > 0)
			{
				lmslstSelectedROI.SelectedIndex = lmslstSelectedROI.Items.Count-1;
			}
			// The stored count may have changed, so the Add button state is recomputed here.
			lmsButtonAdd.Enabled = CanDoAdd();
		}

		/// <summary>
		/// Add is allowed only when the profile's add flag is true, the crosshair ROI set has at
		/// least one ROI, and fewer references are stored than there are channels; for example with
		/// 3 channels, 2 stored references and one crosshair ROI it returns true, and with 3 stored
		/// it returns false.
		/// </summary>
		private bool CanDoAdd()
		{
			
			bool canDo;
			ArrayList allElements = m_StackProfile.GetAllStoredObjects();

            m_ROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Crosshair);

            canDo = (bool)(m_StackProfile.CanDoAddEntry.Get()) && (m_ROISet.Count > 0);
			canDo = canDo && (allElements.Count<m_NumChannels); //max N entries
			return canDo;

		}


	}
}
