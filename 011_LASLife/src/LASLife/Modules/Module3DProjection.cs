//---------------------------------------------------------------------
// Outline:
// This class handles the processing and user interface of the
// 3D projection. 
//---------------------------------------------------------------------
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using VelmeTro.General;
using VelmeTro.GUI;
using System.Xml.Serialization;
using System.Globalization;
using SoftwarePatterns;
using TaldeVel;
using GUISubject;
using ResLibrary;
using ImageProcessing;

namespace LASLife.Modules
{
	/// <summary>
	/// Control panel for the projection filter. It keeps its spin boxes, check boxes and combo
	/// boxes in step with a shared ProjectionFilter.ParameterSet entry and writes each user edit
	/// back into that entry. It also exchanges rotations with an external rotation entry. Controls
	/// are built in InitComponent and filled from the current parameters in InitialiseControls.
	/// ArrangeControls shows, moves and resizes the groups whenever the movie mode, the stereo mode
	/// or the input image description changes.
	/// </summary>
	public class Module3DProjection : LMSControlPanel
	{
		#region Private members

		/// <summary>
		/// Four framed groups. Group 1 holds the viewing angles, which become the start rotation in
		/// movie mode. Group 2 holds the end rotation, group 3 the method and options, and group 4
		/// the stereo settings. ArrangeControls decides which of them are visible and where groups
		/// 3 and 4 sit.
		/// </summary>
		private RALVONOFrameLabel lmsFrameLabel1;
		private RALVONOFrameLabel lmsFrameLabel2;
		private RALVONOFrameLabel lmsFrameLabel3;
		private RALVONOFrameLabel lmsFrameLabel4;
		private LMSLabel lmsLabel1;
		/// <summary>
		/// Viewing angle spin boxes cover -360 to 360 and show one decimal. Their ValueChanged
		/// handlers store the angle in ParameterSet.ViewingAngle and push the same rotation into
		/// the external rotation entry.
		/// </summary>
		private LMSNumericUpDown numViewingAngleX;
		private LMSLabel lmsLabel2;
		private LMSNumericUpDown numViewingAngleZ;
		private LMSLabel lmsLabel3;
		private LMSNumericUpDown numViewingAngleY;
		private LMSLabel lmsLabel4;
		/// <summary>
		/// End rotation spin boxes have the same range as the viewing angles. Their group is
		/// visible only in movie mode, where group 1 is relabelled as the start rotation.
		/// </summary>
		private LMSNumericUpDown numEndRotationX;
		private LMSLabel lmsLabel6;
		private LMSNumericUpDown numEndRotationY;
		private LMSLabel lmsLabel5;
		private LMSNumericUpDown numEndRotationZ;
		/// <summary>
		/// Slice thickness runs from 0.1 to 99 in steps of 0.1 and is copied unchanged into
		/// ParameterSet.SliceThickness.
		/// </summary>
		private LMSNumericUpDown numSliceThickness;
		private LMSLabel lmsLabel7;
		/// <summary>
		/// Holds a percentage, while the parameter set holds a fraction, so 35 here is 0.35 in
		/// ParameterSet.Transparency. It shares its position with cboHCCChannelIndex.
		/// </summary>
		private LMSNumericUpDown numTransparency;
		private LMSLabel lblTransparency;
		/// <summary>
		/// Lists the channels as 1-based numbers, while its SelectedIndex is the 0-based
		/// HCCChannelIndex. It is shown only for the height color coded method, in the place
		/// numTransparency takes for the other methods.
		/// </summary>
		private LMSComboBox cboHCCChannelIndex;
		private LMSLabel lblHCCChannelIndex;
		/// <summary>
		/// Its Maximum follows the bit depth of channel 0 as 2^resolution - 1. The value is cut to
		/// a whole number before it is stored.
		/// </summary>
		private LMSNumericUpDown numThreshold;
		private LMSLabel lblThreshold;

		/// <summary>
		/// Movie mode switch. Turning it on or off changes the frame count, the angle presets, the
		/// end rotation group, the Set Start and Set End buttons, and the panel width.
		/// </summary>
		private LMSCheckBox chkMovie;
        /// <summary>
        /// Public, and no handler is attached to it in this class. ArrangeControls enables it
        /// exactly when chkMovie is disabled.
        /// </summary>
        public LMSCheckBox chkPreviewAll;
		private LMSCheckBox chkStereo;
		/// <summary>
		/// Number of movie frames, 2 to 999, default 20. It is visible only while chkMovie is
		/// checked.
		/// </summary>
		private LMSNumericUpDown numFrames;
		private LMSLabel lmsLabel8;
		private LMSLabel lblNumFrames;
		/// <summary>
		/// The selected index is cast straight to EProjectionMethod, and the method is cast back to
		/// an int to select an item. The item order must therefore match the enum's numeric values.
		/// </summary>
		private LMSComboBox cboMethod;
		/// <summary>
		/// Copy the current external rotation into the start (viewing) angles or the end rotation.
		/// Both buttons are visible only in movie mode.
		/// </summary>
		private LMSButton lmsButtonSetStart;
		private LMSButton lmsButtonSetEnd;
		/// <summary>
		/// Stereo eye angle, 0 to 20 in whole steps, stored as ParameterSet.StereoEyeAngle.
		/// </summary>
		private LMSNumericUpDown numStereoAngle;
		private LMSLabel lblStereoAngle;
		/// <summary>
		/// Stereo channel, shown 1-based and stored 0-based in StereoProjectionChannel. Its Maximum
		/// is reset to the channel count of the current image.
		/// </summary>
		private LMSNumericUpDown numStereoChannel;
		private LMSLabel lblStereoChannel;

		/// <summary>
		/// Cached description of the current input image. It is replaced whenever its entry
		/// changes, and it is read for the threshold range, the channel lists and the dimension
		/// checks in ArrangeControls.
		/// </summary>
		private DMImageDescription m_CurrentImageDesc = new DMImageDescription();

		/// <summary>
		/// Shared parameter set for the projection filter. Every handler below works the same way:
		/// Get the set, change one field, Set it again, then call SubjectManager.Update.
		/// </summary>
		private ITSubjectEntry<ProjectionFilter.ParameterSet>
			m_EntryProjectionFilterParams;
		/// <summary>
		/// Rotation shared with other parts of the program. Edits in the angle fields are pushed
		/// into it. Changes coming from outside are pulled into the viewing angle by
		/// OnUpdateObserver, or taken on demand by the Set Start and Set End buttons.
		/// </summary>
		private ITSubjectEntry<Rotation3D> m_EntryExternalRotation;
        private ITSubjectEntry<TaldeVel.DMImageDescription>
            m_EntryCurrentInputImageDesc;

        /// <summary>
        /// The order of the steps matters. The image description is read before InitComponent
        /// because the threshold maximum is computed from it there. The observer is created before
        /// InitComponent because InitialiseControls runs change handlers that pass m_Observer to
        /// SubjectManager.Update.
        /// </summary>
        public Module3DProjection(
            ITSubjectEntry<ProjectionFilter.ParameterSet>
                ProjectionFilterParameterSet, ITSubjectEntry<Rotation3D>
                ExternalRotation, ITSubjectEntry<TaldeVel.
                DMImageDescription> CurrentInputImageDesc)
		{
			m_EntryProjectionFilterParams = ProjectionFilterParameterSet;
			m_EntryExternalRotation = ExternalRotation;
            m_EntryCurrentInputImageDesc = CurrentInputImageDesc;
            m_CurrentImageDesc = 
                m_EntryCurrentInputImageDesc.Get() as DMImageDescription;

			// Setup the observer and its update handler.
			m_Observer = SubjectManager.CreateObserver("Module3DProjectionSettings");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			// All three entries are registered, so OnUpdateObserver runs when any of them changes
			// and uses HasEntryChanged to find out which ones did.
			m_Observer.Register(m_EntryProjectionFilterParams);
			m_Observer.Register(m_EntryExternalRotation);
            m_Observer.Register(m_EntryCurrentInputImageDesc);

            InitComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The observers are released whether or not disposing is true. The null checks cover
			// an observer that was never created.
			if(null != m_Observer)
			{
				m_Observer.Dispose();
			}
            if(null != m_ObserverChangeButtons)
            {
                m_ObserverChangeButtons.Dispose();
            }
			// Only the designer component container depends on the disposing flag.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Update handler of the observer.
		/// </summary>
        protected void OnUpdateObserver(object sender, EventArgs e)
		{
            // New input image. The threshold range is rebuilt from channel 0's bit depth: 12 bits
            // gives (1 << 12) - 1 = 4095, and 8 bits gives 255. A current value of 1000 would be
            // cut to 255 after a switch to an 8-bit image. With no channels, the old range is
            // kept.
            if (m_Observer.HasEntryChanged(m_EntryCurrentInputImageDesc))
            {
                m_CurrentImageDesc =
                    m_EntryCurrentInputImageDesc.Get() as DMImageDescription;
                if (m_CurrentImageDesc.NumberOfChannels > 0)
                {
                    numThreshold.Maximum =
                        (1 << (int)m_CurrentImageDesc.
                            GetChannelDescription(0).Resolution) - 1;
                    if (numThreshold.Value > numThreshold.Maximum)
                    {
                        numThreshold.Value = numThreshold.Maximum;
                    }
                }
                // The channel list and the stereo channel limit follow the new channel count. The
                // layout is redone because the image's dimensions decide whether movie mode is
                // offered.
                InitializeChannelCombobox();
				InitializeStereoChannelNum();
                ArrangeControls();
            }

			// The parameter set was changed, possibly from elsewhere, so every field is copied
			// into its control. The transparency fraction becomes a percentage (0.35 shows as 35),
			// and the 0-based stereo channel is shown 1-based (0 shows as 1).
			if (m_Observer.HasEntryChanged(m_EntryProjectionFilterParams))
			{
				ImageProcessing.ProjectionFilter.ParameterSet rPar =
					(ImageProcessing.ProjectionFilter.ParameterSet)
					m_EntryProjectionFilterParams.Get();

                chkMovie.Checked = rPar.CreateMovie;

                // The enum value is used directly as the item index, which relies on the item
                // order described at cboMethod.
                int iPM = (int)rPar.ProjectionMethod;
                cboMethod.SelectedIndex = iPM;

                numSliceThickness.Value = (decimal)rPar.SliceThickness;

				numTransparency.Value = (decimal)(rPar.Transparency * 100.0);
				cboHCCChannelIndex.SelectedIndex = rPar.HCCChannelIndex;
				numThreshold.Value = rPar.Threshold;
				
				// The angles and stereo fields are set through ValueWithoutEvent, while the
				// controls above are set through their ordinary properties.
				numViewingAngleX.ValueWithoutEvent =
					(decimal)rPar.ViewingAngle.X;
				numViewingAngleY.ValueWithoutEvent =
					(decimal)rPar.ViewingAngle.Y;
				numViewingAngleZ.ValueWithoutEvent =
					(decimal)rPar.ViewingAngle.Z;
				numEndRotationX.ValueWithoutEvent =
					(decimal)rPar.EndRotation.X;
				numEndRotationY.ValueWithoutEvent =
					(decimal)rPar.EndRotation.Y;
				numEndRotationZ.ValueWithoutEvent =
					(decimal)rPar.EndRotation.Z;
				numStereoChannel.ValueWithoutEvent =
					rPar.StereoProjectionChannel + 1;
				numStereoAngle.ValueWithoutEvent = (decimal)rPar.StereoEyeAngle;
				
				chkStereo.Checked = rPar.StereoOn;
				
				// CreateMovie or StereoOn may have changed, and both decide which groups are shown
				// and how wide the panel is.
				ArrangeControls();
			}

			// An external rotation is taken over as the viewing angle only outside movie mode, or
			// for images with more than three dimensions, where ArrangeControls disables movie
			// mode. During a movie on a 3D stack it is ignored here and is captured only through
			// the Set Start and Set End buttons.
			if (m_Observer.HasEntryChanged(m_EntryExternalRotation))
			{
				if (!chkMovie.Checked || m_CurrentImageDesc.NumberOfDimensions > 3)
				{
					ProjectionFilter.ParameterSet rPar = 
						(ProjectionFilter.ParameterSet)
						m_EntryProjectionFilterParams.Get();
					// Only the viewing angle follows the external rotation; the end rotation is
					// left as it was.
					rPar.ViewingAngle = (Rotation3D)
						m_EntryExternalRotation.Get();
					numViewingAngleX.ValueWithoutEvent =
						(decimal)rPar.ViewingAngle.X;
					numViewingAngleY.ValueWithoutEvent =
						(decimal)rPar.ViewingAngle.Y;
					numViewingAngleZ.ValueWithoutEvent =
						(decimal)rPar.ViewingAngle.Z;
					m_EntryProjectionFilterParams.Set(rPar);
					// Here SubjectManager.Update is called without an argument, whereas the
					// control handlers pass m_Observer.
					SubjectManager.Update();
				}
			}
		}

		#endregion

		#region Component Designer section

		/// <summary>
		/// Builds all controls and their fixed designer positions for the movie layout, with group
		/// 3 at x = 344. It then hands over to InitialiseControls, which loads the current
		/// parameters and lets ArrangeControls adapt the layout.
		/// </summary>
		private void InitComponent()
		{
			PanelState = ControlPanelState.Closed;
			PanelStyle = ControlPanelStyle.Module;
			// The caption text comes from the resource object, as do all other label texts in this
			// panel.
			Text = ResObj.Instance.GetString("ID_Process_3DProjection");
			this.Name = "ProcessControl3DProj";
			this.HelpIcon = true;
			m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");

			this.HelpClicked  += new
				System.EventHandler(this.Module3DProjection_HelpClicked);
			//
			// Viewing Angles Group box
			//
			this.lmsFrameLabel1 = new RALVONOFrameLabel();
			this.lmsLabel3 = new LMSLabel();
			this.numViewingAngleY = new LMSNumericUpDown();
			this.lmsLabel2 = new LMSLabel();
			this.numViewingAngleZ = new LMSNumericUpDown();
			this.lmsLabel1 = new LMSLabel();
			this.numViewingAngleX = new LMSNumericUpDown();
			this.lmsFrameLabel1.SuspendLayout();
			this.SuspendLayout();
			// 
            // lmsLabel3
            // 
            this.lmsLabel3.Font = new System.Drawing.Font(
                VelmeTro.General.FontHelper.FontName,
                    12F, System.Drawing.FontStyle.Bold,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel3.LMSContextMenu = null;
			this.lmsLabel3.Location = new System.Drawing.Point(100, 76);
			this.lmsLabel3.Name = "lmsLabel3";
			this.lmsLabel3.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel3.TabIndex = 5;
			this.lmsLabel3.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_lmsLabel3");
			// 
			// numViewingAngleY
			// 
			this.numViewingAngleY.DecimalPlaces = 1;
			this.numViewingAngleY.Hexadecimal = false;
			// decimal(int[]) takes {low, middle, high, flags}. Here the value is 1 with a scale of
			// 0, so the arrows step by one degree.
			this.numViewingAngleY.Increment = new decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.numViewingAngleY.InterceptArrowKeys = false;
            this.numViewingAngleY.LMSContextMenu = null;
			this.numViewingAngleY.Location = new System.Drawing.Point(24, 76);
			this.numViewingAngleY.Maximum = new decimal(new int[] {
																	  360,
																	  0,
																	  0,
																	  0});
			// In the flags word, -2147483648 sets only the sign bit, so this minimum is -360.
			this.numViewingAngleY.Minimum = new decimal(new int[] {
																	  360,
																	  0,
																	  0,
																	  -2147483648});
			this.numViewingAngleY.Name = "numViewingAngleY";
			this.numViewingAngleY.ReadOnly = false;
			this.numViewingAngleY.Size = new System.Drawing.Size(60, 23);
			this.numViewingAngleY.TabIndex = 4;
			this.numViewingAngleY.TextAlign = HorizontalAlignment.Center;
			this.numViewingAngleY.ThousandsSeparator = false;
			this.numViewingAngleY.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	0});
			// The key filter named for the end rotation is shared by every decimal field in this
			// panel.
			this.numViewingAngleY.ValueChanged +=
				new EventHandler(this.numViewingAngleY_ValueChanged);
			this.numViewingAngleY.KeyPress +=
				new KeyPressEventHandler(this.numEndRotation_KeyPress);
			// 
			// lmsLabel2
			// 
			this.lmsLabel2.Font = new System.Drawing.Font(
                VelmeTro.General.FontHelper.FontName,
                    12F, System.Drawing.FontStyle.Bold,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel2.LMSContextMenu = null;
			this.lmsLabel2.Location = new System.Drawing.Point(100, 120);
			this.lmsLabel2.Name = "lmsLabel2";
			this.lmsLabel2.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel2.TabIndex = 3;
			this.lmsLabel2.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_lmsLabel2");
			// 
			// numViewingAngleZ
			// 
			this.numViewingAngleZ.DecimalPlaces = 1;
			this.numViewingAngleZ.Hexadecimal = false;
			this.numViewingAngleZ.Increment = new decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.numViewingAngleZ.InterceptArrowKeys = false;
            this.numViewingAngleZ.LMSContextMenu = null;
			this.numViewingAngleZ.Location = new System.Drawing.Point(24, 120);
			this.numViewingAngleZ.Maximum = new decimal(new int[] {
																	  360,
																	  0,
																	  0,
																	  0});
			this.numViewingAngleZ.Minimum = new decimal(new int[] {
																	  360,
																	  0,
																	  0,
																	  -2147483648});
			this.numViewingAngleZ.Name = "numViewingAngleZ";
			this.numViewingAngleZ.ReadOnly = false;
			this.numViewingAngleZ.Size = new System.Drawing.Size(60, 23);
			this.numViewingAngleZ.TabIndex = 2;
			this.numViewingAngleZ.TextAlign = HorizontalAlignment.Center;
			this.numViewingAngleZ.ThousandsSeparator = false;
			this.numViewingAngleZ.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	0});
			this.numViewingAngleZ.ValueChanged +=
				new EventHandler(this.numViewingAngleZ_ValueChanged);
			this.numViewingAngleZ.KeyPress +=
				new KeyPressEventHandler(this.numEndRotation_KeyPress);
			// 
			// lmsLabel1
			// 
			this.lmsLabel1.Font = new System.Drawing.Font(
                VelmeTro.General.FontHelper.FontName,
                    12F, System.Drawing.FontStyle.Bold,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point(100, 32);
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel1.TabIndex = 1;
			this.lmsLabel1.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_lmsLabel4");
			// 
			// numViewingAngleX
			// 
			this.numViewingAngleX.DecimalPlaces = 1;
			this.numViewingAngleX.Hexadecimal = false;
			this.numViewingAngleX.Increment = new decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.numViewingAngleX.InterceptArrowKeys = false;
            this.numViewingAngleX.LMSContextMenu = null;
			this.numViewingAngleX.Location = new System.Drawing.Point(24, 32);
			this.numViewingAngleX.Maximum = new decimal(new int[] {
																	  360,
																	  0,
																	  0,
																	  0});
			this.numViewingAngleX.Minimum = new decimal(new int[] {
																	  360,
																	  0,
																	  0,
																	  -2147483648});
			this.numViewingAngleX.Name = "numViewingAngleX";
			this.numViewingAngleX.ReadOnly = false;
			this.numViewingAngleX.Size = new System.Drawing.Size(60, 23);
			this.numViewingAngleX.TabIndex = 0;
			this.numViewingAngleX.TextAlign = HorizontalAlignment.Center;
			this.numViewingAngleX.ThousandsSeparator = false;
			this.numViewingAngleX.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	0});
			this.numViewingAngleX.ValueChanged +=
				new EventHandler(this.numViewingAngleX_ValueChanged);
			this.numViewingAngleX.KeyPress +=
				new KeyPressEventHandler(this.numEndRotation_KeyPress);
			//
			// lmsFrameLabel1
			//
			this.lmsFrameLabel1.Controls.Add(this.lmsLabel3);
			// Each number field sits at x = 24 with its single-letter axis label at x = 100 on the
			// same row. Rows are at y = 32, 76 and 120.
			this.lmsFrameLabel1.Controls.Add(this.numViewingAngleY);
			this.lmsFrameLabel1.Controls.Add(this.lmsLabel2);
			this.lmsFrameLabel1.Controls.Add(this.numViewingAngleZ);
			this.lmsFrameLabel1.Controls.Add(this.lmsLabel1);
			this.lmsFrameLabel1.Controls.Add(this.numViewingAngleX);
			this.lmsFrameLabel1.Font = new System.Drawing.Font(
                VelmeTro.General.FontHelper.FontName, 8.25F,
                FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.lmsFrameLabel1.LMSContextMenu = null;
			this.lmsFrameLabel1.Location = new System.Drawing.Point(16, 25);
			this.lmsFrameLabel1.Name = "lmsFrameLabel1";
			this.lmsFrameLabel1.Size = new System.Drawing.Size(150, 170);
			this.lmsFrameLabel1.TabIndex = 0;
			this.lmsFrameLabel1.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_ViewingAngle");
			//
			// End Rotation Group Box
			//
			this.lmsFrameLabel2 = new RALVONOFrameLabel();
			this.lmsLabel5 = new LMSLabel();
			this.numEndRotationY = new LMSNumericUpDown();
			this.lmsLabel6 = new LMSLabel();
			this.numEndRotationZ = new LMSNumericUpDown();
			this.lmsLabel4 = new LMSLabel();
			this.numEndRotationX = new LMSNumericUpDown();
			this.lmsFrameLabel2.SuspendLayout();
			//
			// lmsLabel5
			//
			this.lmsLabel5.Font = new System.Drawing.Font(
                VelmeTro.General.FontHelper.FontName,
                12F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel5.LMSContextMenu = null;
			this.lmsLabel5.Location = new System.Drawing.Point(100, 120);
			this.lmsLabel5.Name = "lmsLabel5";
			this.lmsLabel5.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel5.TabIndex = 11;
			this.lmsLabel5.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_lmsLabel5");
			//
			// numEndRotationY
			//
			this.numEndRotationY.DecimalPlaces = 1;
			this.numEndRotationY.Hexadecimal = false;
			this.numEndRotationY.Increment = new decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.numEndRotationY.InterceptArrowKeys = false;
            this.numEndRotationY.LMSContextMenu = null;
			this.numEndRotationY.Location = new System.Drawing.Point(24, 76);
			this.numEndRotationY.Maximum = new decimal(new int[] {
																	 360,
																	 0,
																	 0,
																	 0});
			this.numEndRotationY.Minimum = new decimal(new int[] {
																	 360,
																	 0,
																	 0,
																	 -2147483648});
			this.numEndRotationY.Name = "numEndRotationY";
			this.numEndRotationY.ReadOnly = false;
			this.numEndRotationY.Size = new System.Drawing.Size(60, 23);
			this.numEndRotationY.TabIndex = 10;
			this.numEndRotationY.TextAlign = HorizontalAlignment.Center;
			this.numEndRotationY.ThousandsSeparator = false;
			this.numEndRotationY.Value = new decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			this.numEndRotationY.ValueChanged +=
				new EventHandler(this.numEndRotationY_ValueChanged);
			this.numEndRotationY.KeyPress +=
				new KeyPressEventHandler(this.numEndRotation_KeyPress);
			//
			// lmsLabel6
			//
			this.lmsLabel6.Font = new System.Drawing.Font(
                VelmeTro.General.FontHelper.FontName,
                12F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel6.LMSContextMenu = null;
			this.lmsLabel6.Location = new System.Drawing.Point(100, 76);
			this.lmsLabel6.Name = "lmsLabel6";
			this.lmsLabel6.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel6.TabIndex = 9;
			this.lmsLabel6.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_lmsLabel6");
			//
			// numEndRotationZ
			//
			this.numEndRotationZ.DecimalPlaces = 1;
			this.numEndRotationZ.Hexadecimal = false;
			this.numEndRotationZ.Increment = new decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.numEndRotationZ.InterceptArrowKeys = false;
            this.numEndRotationZ.LMSContextMenu = null;
			this.numEndRotationZ.Location = new System.Drawing.Point(24, 120);
			this.numEndRotationZ.Maximum = new decimal(new int[] {
																	 360,
																	 0,
																	 0,
																	 0});
			this.numEndRotationZ.Minimum = new decimal(new int[] {
																	 360,
																	 0,
																	 0,
																	 -2147483648});
			this.numEndRotationZ.Name = "numEndRotationZ";
			this.numEndRotationZ.ReadOnly = false;
			this.numEndRotationZ.Size = new System.Drawing.Size(60, 23);
			this.numEndRotationZ.TabIndex = 8;
			this.numEndRotationZ.TextAlign = HorizontalAlignment.Center;
			this.numEndRotationZ.ThousandsSeparator = false;
			this.numEndRotationZ.Value = new decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			this.numEndRotationZ.ValueChanged +=
				new EventHandler(this.numEndRotationZ_ValueChanged);
			this.numEndRotationZ.KeyPress +=
				new KeyPressEventHandler(this.numEndRotation_KeyPress);
			//
			// lmsLabel4
			//
			this.lmsLabel4.Font = new System.Drawing.Font(
                VelmeTro.General.FontHelper.FontName,
                12F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel4.LMSContextMenu = null;
			this.lmsLabel4.Location = new System.Drawing.Point(100, 32);
			this.lmsLabel4.Name = "lmsLabel4";
			this.lmsLabel4.Size = new System.Drawing.Size(16, 16);
			// The X end rotation label reads the same resource text as the X viewing angle label.
			this.lmsLabel4.TabIndex = 3;
			this.lmsLabel4.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_lmsLabel4");
			//
			// numEndRotationX
			//
			this.numEndRotationX.DecimalPlaces = 1;
			this.numEndRotationX.Hexadecimal = false;
			this.numEndRotationX.Increment = new decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.numEndRotationX.InterceptArrowKeys = false;
            this.numEndRotationX.LMSContextMenu = null;
			this.numEndRotationX.Location = new System.Drawing.Point(24, 32);
			this.numEndRotationX.Maximum = new decimal(new int[] {
																	 360,
																	 0,
																	 0,
																	 0});
			this.numEndRotationX.Minimum = new decimal(new int[] {
																	 360,
																	 0,
																	 0,
																	 -2147483648});
			this.numEndRotationX.Name = "numEndRotationX";
			this.numEndRotationX.ReadOnly = false;
			this.numEndRotationX.Size = new System.Drawing.Size(60, 23);
			this.numEndRotationX.TabIndex = 2;
			this.numEndRotationX.TextAlign = HorizontalAlignment.Center;
			this.numEndRotationX.ThousandsSeparator = false;
			this.numEndRotationX.Value = new decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			this.numEndRotationX.ValueChanged +=
				new EventHandler(this.numEndRotationX_ValueChanged);
			this.numEndRotationX.KeyPress +=
				new KeyPressEventHandler(this.numEndRotation_KeyPress);
			//
			// lmsFrameLabel2
			//
			this.lmsFrameLabel2.Controls.Add(this.lmsLabel5);
			this.lmsFrameLabel2.Controls.Add(this.numEndRotationY);
			this.lmsFrameLabel2.Controls.Add(this.lmsLabel6);
			this.lmsFrameLabel2.Controls.Add(this.numEndRotationZ);
			this.lmsFrameLabel2.Controls.Add(this.lmsLabel4);
			this.lmsFrameLabel2.Controls.Add(this.numEndRotationX);
			// Group 2 starts at x = 180. In the still layout, ArrangeControls moves group 3 to
			// this position while group 2 is hidden.
			this.lmsFrameLabel2.Font = new Font("UniversCond", 8);
            this.lmsFrameLabel2.LMSContextMenu = null;
			this.lmsFrameLabel2.Location = new System.Drawing.Point(180, 25);
			this.lmsFrameLabel2.Name = "lmsFrameLabel2";
			this.lmsFrameLabel2.Size = new System.Drawing.Size(150, 170);
			this.lmsFrameLabel2.TabIndex = 1;
			this.lmsFrameLabel2.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_EndRotation");
			//
			//Options Group Box
			//
			this.lmsFrameLabel3 = new RALVONOFrameLabel();
			this.lblNumFrames = new LMSLabel();
			this.lmsLabel8 = new LMSLabel();
			this.cboMethod = new LMSComboBox();
			this.chkMovie = new LMSCheckBox();
            this.chkPreviewAll = new LMSCheckBox();
			this.chkStereo = new LMSCheckBox();
			this.lmsLabel7 = new LMSLabel();
			this.lblTransparency = new LMSLabel();
			this.lblHCCChannelIndex = new LMSLabel();
			this.lblThreshold = new LMSLabel();
			this.numSliceThickness = new LMSNumericUpDown();
			this.numTransparency = new LMSNumericUpDown();
			this.cboHCCChannelIndex = new LMSComboBox();
			this.numThreshold = new LMSNumericUpDown();
			this.numFrames = new LMSNumericUpDown();
			this.lmsFrameLabel3.SuspendLayout();
			//
			//movie movement setting buttons
			//
			this.lmsButtonSetStart = new LMSButton();
			this.lmsButtonSetEnd = new LMSButton();
			//
			//Stereo Group Box
			//

			this.lmsFrameLabel4 = new RALVONOFrameLabel();
			this.lblStereoChannel = new LMSLabel();
			this.numStereoChannel = new LMSNumericUpDown();
			this.lblStereoAngle = new LMSLabel();
			this.numStereoAngle = new LMSNumericUpDown();
			//
			// lblNumFrames
			//
			this.lblNumFrames.Font = new Font("UniversCond", 8);
			this.lblNumFrames.LMSContextMenu = null;
			this.lblNumFrames.Location = new System.Drawing.Point(80, 124);
			this.lblNumFrames.Name = "lblNumFrames";
			this.lblNumFrames.Size = new System.Drawing.Size(100, 24);
			this.lblNumFrames.TabIndex = 6;
			this.lblNumFrames.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_lblNumFrames");
			this.lblNumFrames.Visible = true;
			//
			// lmsLabel8
			//
			this.lmsLabel8.Font = new Font("UniversCond", 8);
			this.lmsLabel8.LMSContextMenu = null;
			this.lmsLabel8.Location = new System.Drawing.Point(140, 36);
			this.lmsLabel8.Name = "lmsLabel8";
			this.lmsLabel8.Size = new System.Drawing.Size(76, 24);
			this.lmsLabel8.TabIndex = 5;
			this.lmsLabel8.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_lmsLabel8");
			//
			// cboMethod
			//
			this.cboMethod.BackColor = System.Drawing.SystemColors.Control;
			this.cboMethod.DataSource = null;
			this.cboMethod.Font = new Font("UniversCond", 8);
			this.cboMethod.ForeColor = Color.White;
			this.cboMethod.ItemHeight = 13;
			// The item order, which is Maximum, Average, Transparent and HeightColorCoded, is tied
			// to EProjectionMethod through the index casts in this class.
			this.cboMethod.Items.AddRange(new object[] {
													ResObj.Instance.GetString("ID_Module3DProjection_Maximum"),
													ResObj.Instance.GetString("ID_Module3DProjection_Average"),
													ResObj.Instance.GetString("ID_Module3DProjection_Transparent"),
													ResObj.Instance.GetString("ID_Module3DProjection_HeightColorCoded")});
			this.cboMethod.LMSContextMenu = null;
			this.cboMethod.Location = new System.Drawing.Point(16, 32);
			this.cboMethod.MaxDropDownItem = 10;
			this.cboMethod.Name = "cboMethod";
			this.cboMethod.ReadOnly = false;
			this.cboMethod.SelectedIndex = -1;
			this.cboMethod.SelectedItem = null;
			this.cboMethod.Size = new System.Drawing.Size(116, 23);
			this.cboMethod.TabIndex = 4;
			// ReadOnly is assigned twice, and the later value, true, is the one that holds.
			this.cboMethod.ReadOnly = true;
			this.cboMethod.SelectedIndexChanged +=
				new EventHandler(this.cboMethod_SelectedIndexChanged);
			//
			// lmsButtonSetStart
			//
			this.lmsButtonSetStart.BackColor = System.Drawing.SystemColors.Control;
			this.lmsButtonSetStart.FixAlignment = true;
			this.lmsButtonSetStart.FixButtonSize = ButtonSize.Small;
			this.lmsButtonSetStart.Font = new Font("UniversCond", 8);
			this.lmsButtonSetStart.ForeColor = System.Drawing.Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
			this.lmsButtonSetStart.LMSContextMenu = null;
			// Both buttons sit at y = 201 with a height of 25, below the groups. That is why the
			// movie layout is 238 high instead of 208.
			this.lmsButtonSetStart.Location = new System.Drawing.Point(40, 201);
			this.lmsButtonSetStart.Name = "lmsButtonSetStart";
			this.lmsButtonSetStart.SecondTextLine = "";
			this.lmsButtonSetStart.Size = new System.Drawing.Size(100, 25);
			this.lmsButtonSetStart.TabIndex = 1;
			this.lmsButtonSetStart.Text = ResObj.Instance.
				GetString("ID_Module_Crop_SetStart");
			this.lmsButtonSetStart.Valid = false;
			this.lmsButtonSetStart.Click +=
				new EventHandler(this.lmsButtonSetStart_Click);
			//
			// lmsButtonSetEnd
			//
			this.lmsButtonSetEnd.BackColor = System.Drawing.SystemColors.Control;
			this.lmsButtonSetEnd.FixAlignment = true;
			this.lmsButtonSetEnd.FixButtonSize = ButtonSize.Small;
			this.lmsButtonSetEnd.Font = new Font("UniversCond", 8);
			this.lmsButtonSetEnd.ForeColor =
				System.Drawing.Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(255)));
			this.lmsButtonSetEnd.LMSContextMenu = null;
			this.lmsButtonSetEnd.Location = new System.Drawing.Point(205, 201);
			this.lmsButtonSetEnd.Name = "lmsButtonSetEnd";
			this.lmsButtonSetEnd.SecondTextLine = "";
			this.lmsButtonSetEnd.Size = new System.Drawing.Size(100, 25);
			this.lmsButtonSetEnd.TabIndex = 2;
			this.lmsButtonSetEnd.Text = ResObj.Instance.
				GetString("ID_Module_Crop_SetEnd");
			this.lmsButtonSetEnd.Valid = false;
			this.lmsButtonSetEnd.Click +=
				new EventHandler(this.lmsButtonSetEnd_Click);
			//
			// chkMovie
			//
			this.chkMovie.BackColor = System.Drawing.SystemColors.Control;
			this.chkMovie.Font = new Font("UniversCond", 8);
			this.chkMovie.ForeColor = System.Drawing.Color.Black;
            this.chkMovie.LMSContextMenu = null;
			this.chkMovie.Location = new System.Drawing.Point(16, 95);
			this.chkMovie.Name = "chkMovie";
			this.chkMovie.Size = new System.Drawing.Size(128, 21);
			this.chkMovie.TabIndex = 2;
			this.chkMovie.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_chkMovie");
			this.chkMovie.CheckedChanged +=
				new EventHandler(this.chkMovie_CheckedChanged);
            //
            // chkPreviewAll
            //
            this.chkPreviewAll.BackColor = System.Drawing.SystemColors.Control;
            this.chkPreviewAll.Font = new System.Drawing.Font("UniversCond", 8F);
            this.chkPreviewAll.ForeColor = System.Drawing.Color.Black;
            this.chkPreviewAll.LMSContextMenu = null;
            this.chkPreviewAll.Location = 
                new System.Drawing.Point(16, this.chkMovie.Bottom + 8);
            this.chkPreviewAll.Name = "chkPreviewAll";
            this.chkPreviewAll.Size = new System.Drawing.Size(128, 21);
            this.chkPreviewAll.Text = "Preview all stacks";
            this.chkPreviewAll.Checked = false;
			//
			// chkStereo
			//
			this.chkStereo.BackColor = System.Drawing.SystemColors.Control;
			this.chkStereo.Font = new Font("UniversCond", 8);
			this.chkStereo.ForeColor = System.Drawing.Color.Black;
			this.chkStereo.LMSContextMenu = null;
			this.chkStereo.Location = new System.Drawing.Point(16, 65);
			this.chkStereo.Name = "chkStereo";
			this.chkStereo.Size = new System.Drawing.Size(128, 21);
			this.chkStereo.TabIndex = 3;
			this.chkStereo.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_chkStereo");
			this.chkStereo.CheckedChanged +=
				new EventHandler(this.chkStereo_CheckedChanged);
			//
			// lmsLabel7
			//
			this.lmsLabel7.Font = new Font("UniversCond", 8);
			this.lmsLabel7.LMSContextMenu = null;
			this.lmsLabel7.Location = new System.Drawing.Point(280, 40);
			this.lmsLabel7.Name = "lmsLabel7";
			this.lmsLabel7.Size = new System.Drawing.Size(80, 24);
			this.lmsLabel7.TabIndex = 1;
			this.lmsLabel7.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_lmsLabel7");
			//
			// numSliceThickness
			//
			this.numSliceThickness.DecimalPlaces = 2;
			this.numSliceThickness.Hexadecimal = false;
			// A flags value of 65536 puts 1 into the scale byte (bits 16 to 23), which divides by
			// 10. So this increment is 0.1, the minimum is 0.1 and the default value of 10 is 1.0.
			this.numSliceThickness.Increment = new decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 65536});
			this.numSliceThickness.InterceptArrowKeys = false;
            this.numSliceThickness.LMSContextMenu = null;
			this.numSliceThickness.Location = new System.Drawing.Point(220, 36);
			this.numSliceThickness.Maximum = new decimal(new int[] {
																	   99,
																	   0,
																	   0,
																	   0});
			this.numSliceThickness.Minimum = new decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   65536});
			this.numSliceThickness.Name = "numSliceThickness";
			this.numSliceThickness.ReadOnly = false;
			this.numSliceThickness.Size = new System.Drawing.Size(60, 23);
			this.numSliceThickness.TabIndex = 0;
			this.numSliceThickness.TextAlign = HorizontalAlignment.Center;
			this.numSliceThickness.ThousandsSeparator = false;
			this.numSliceThickness.Value = new decimal(new int[] {
																	 10,
																	 0,
																	 0,
																	 65536});
			this.numSliceThickness.ValueChanged +=
				new System.EventHandler(this.numSliceThickness_ValueChanged);
			this.numSliceThickness.KeyPress +=
				new KeyPressEventHandler(this.numEndRotation_KeyPress);
			//
			// lblTransparency
			//
			this.lblTransparency.Font = new Font("UniversCond", 8);
			this.lblTransparency.LMSContextMenu = null;
			this.lblTransparency.Location = new System.Drawing.Point(284, 80);
			this.lblTransparency.Name = "lblTransparency";
			this.lblTransparency.Size = new System.Drawing.Size(80, 24);
			this.lblTransparency.TabIndex = 1;
			this.lblTransparency.Text = "% " + ResObj.Instance.
				GetString("ID_Module3DProjection_lblTransparency");
			//
			// numTransparency
			//
			this.numTransparency.DecimalPlaces = 0;
			this.numTransparency.Hexadecimal = false;
			// Low word 10 with scale 1 gives 1.0, so the percentage steps by one. The minimum and
			// the default below are also 1.0, which is 1 percent.
			this.numTransparency.Increment = new decimal(new int[] {
																	   10,
																	   0,
																	   0,
																	   65536});
			this.numTransparency.InterceptArrowKeys = false;
            this.numTransparency.LMSContextMenu = null;
			this.numTransparency.Location = new System.Drawing.Point(220, 76);
			this.numTransparency.Maximum = new decimal(new int[] {
																	 100,
																	 0,
																	 0,
																	 0});
			this.numTransparency.Minimum = new decimal(new int[] {
																	 10,
																	 0,
																	 0,
																	 65536});
			this.numTransparency.Name = "numTransparency";
			this.numTransparency.ReadOnly = false;
			this.numTransparency.Size = new System.Drawing.Size(60, 23);
			this.numTransparency.TabIndex = 11;
			this.numTransparency.TextAlign = HorizontalAlignment.Center;
			this.numTransparency.ThousandsSeparator = false;
			this.numTransparency.Value = new decimal(new int[] {
																   10,
																   0,
																   0,
																   65536});
			this.numTransparency.ValueChanged +=
				new EventHandler(this.numTransparency_ValueChanged);
			this.numTransparency.KeyPress +=
				new KeyPressEventHandler(this.numEndRotation_KeyPress);
			//
			// lblHCCChannelIndex
			//
			this.lblHCCChannelIndex.Font = new Font("UniversCond", 8);
			this.lblHCCChannelIndex.LMSContextMenu = null;
			// This label takes the same spot as lblTransparency, and cboHCCChannelIndex takes the
			// same spot as numTransparency. The method handlers keep only one pair visible.
			this.lblHCCChannelIndex.Location = new System.Drawing.Point(284, 80);
			this.lblHCCChannelIndex.Name = "lblHCCChannelIndex";
			this.lblHCCChannelIndex.Size = new System.Drawing.Size(80, 24);
			this.lblHCCChannelIndex.TabIndex = 1;
			this.lblHCCChannelIndex.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_lblHCCChannelIndex");
			//
			// cboHCCChannelIndex
			//
			this.cboHCCChannelIndex.BackColor = System.Drawing.SystemColors.Control;
			this.cboHCCChannelIndex.DataSource = null;
			this.cboHCCChannelIndex.Font = new Font("UniversCond", 8);
			this.cboHCCChannelIndex.ForeColor = Color.White;
			this.cboHCCChannelIndex.ItemHeight = 13;
			this.cboHCCChannelIndex.LMSContextMenu = null;
			this.cboHCCChannelIndex.Location = new System.Drawing.Point(220, 76);
			this.cboHCCChannelIndex.MaxDropDownItem = 10;
			this.cboHCCChannelIndex.Name = "cboHCCChannelIndex";
			this.cboHCCChannelIndex.ReadOnly = false;
			this.cboHCCChannelIndex.SelectedIndex = 0;
			this.cboHCCChannelIndex.SelectedItem = null;
			this.cboHCCChannelIndex.Size = new System.Drawing.Size(60, 23);
			this.cboHCCChannelIndex.TabIndex = 4;
			this.cboHCCChannelIndex.ReadOnly = true;
			this.cboHCCChannelIndex.SelectedIndexChanged +=
				new EventHandler(this.cboHCCChannelIndex_SelectedIndexChanged);
			//
			// lblThreshold
			//
			this.lblThreshold.Font = new Font("UniversCond", 8);
			this.lblThreshold.LMSContextMenu = null;
			this.lblThreshold.Location = new System.Drawing.Point(284, 124);
			this.lblThreshold.Name = "lblThreshold";
			this.lblThreshold.Size = new System.Drawing.Size(80, 24);
			this.lblThreshold.TabIndex = 1;
			this.lblThreshold.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_lblThreshold");
			//
			// numThreshold
			//
			uint uiRes = 8;
			if (m_CurrentImageDesc.NumberOfChannels > 0)
			{
				uiRes = m_CurrentImageDesc.GetChannelDescription(0).Resolution;
			}
			this.numThreshold.DecimalPlaces = 0;
			this.numThreshold.Hexadecimal = false;
			this.numThreshold.Increment = new decimal(new int[] {
																	10,
																	0,
																	0,
																	65536});
			this.numThreshold.InterceptArrowKeys = false;
            this.numThreshold.LMSContextMenu = null;
			this.numThreshold.Location = new System.Drawing.Point(220, 120);
			this.numThreshold.Maximum = new decimal((1 << (int)uiRes) - 1);
			// The minimum is 0 with scale 1, which is 0.0. The default below is 100 with scale 1,
			// which is 10.0.
			this.numThreshold.Minimum = new decimal(new int[] {
																  0,
																  0,
																  0,
																  65536});
			this.numThreshold.Name = "numThreshold";
			this.numThreshold.ReadOnly = false;
			this.numThreshold.Size = new System.Drawing.Size(60, 23);
			this.numThreshold.TabIndex = 12;
			this.numThreshold.TextAlign = HorizontalAlignment.Center;
			this.numThreshold.ThousandsSeparator = false;
			this.numThreshold.Value = new decimal(new int[] {
																100,
																0,
																0,
																65536});
			this.numThreshold.ValueChanged +=
				new EventHandler(this.numThreshold_ValueChanged);
			this.numThreshold.KeyPress +=
				new KeyPressEventHandler(this.numEndRotation_KeyPress);
			//
			// lmsFrameLabel3
			//
			this.lmsFrameLabel3.Controls.Add(this.lblNumFrames);
			this.lmsFrameLabel3.Controls.Add(this.lmsLabel8);
			this.lmsFrameLabel3.Controls.Add(this.cboMethod);
			this.lmsFrameLabel3.Controls.Add(this.numFrames);
			this.lmsFrameLabel3.Controls.Add(this.chkMovie);
            this.lmsFrameLabel3.Controls.Add(this.chkPreviewAll);
			this.lmsFrameLabel3.Controls.Add(this.chkStereo);
			this.lmsFrameLabel3.Controls.Add(this.lmsLabel7);
			this.lmsFrameLabel3.Controls.Add(this.lblTransparency);
			this.lmsFrameLabel3.Controls.Add(this.lblHCCChannelIndex);
			this.lmsFrameLabel3.Controls.Add(this.lblThreshold);
			this.lmsFrameLabel3.Controls.Add(this.numSliceThickness);
			this.lmsFrameLabel3.Controls.Add(this.numTransparency);
			this.lmsFrameLabel3.Controls.Add(this.cboHCCChannelIndex);
			this.lmsFrameLabel3.Controls.Add(this.numThreshold);
			this.lmsFrameLabel3.Font = new Font("UniversCond", 8);
            this.lmsFrameLabel3.LMSContextMenu = null;
			this.lmsFrameLabel3.Location = new System.Drawing.Point(344, 25);
			this.lmsFrameLabel3.Name = "lmsFrameLabel3";
			this.lmsFrameLabel3.Size = new System.Drawing.Size(370, 170);
			this.lmsFrameLabel3.TabIndex = 2;
			this.lmsFrameLabel3.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_Options");
			//
			// Stereo Group Box
			//

			this.lmsFrameLabel4.Font = new Font("UniversCond", 8);
			this.lmsFrameLabel4.LMSContextMenu = null;
			// For now it sits at group 3's right edge, 344 + 370 = 714. ArrangeControls sets its
			// final Left whenever it is shown.
			this.lmsFrameLabel4.Location = new System.Drawing.Point(this.lmsFrameLabel3.Right, 25);
			this.lmsFrameLabel4.Name = "lmsFrameLabel4";
			this.lmsFrameLabel4.Size = new System.Drawing.Size(170, 170);
			this.lmsFrameLabel4.TabIndex = 2;
			this.lmsFrameLabel4.Text = ResObj.Instance.
				GetString("ID_Module3DProjection_StereoOptions");

			this.lmsFrameLabel4.Controls.Add(this.lblStereoChannel);
			this.lmsFrameLabel4.Controls.Add(this.numStereoChannel);
			this.lmsFrameLabel4.Controls.Add(this.lblStereoAngle);
			this.lmsFrameLabel4.Controls.Add(this.numStereoAngle);
			//
			//lblStereoChannel
			//
			this.lblStereoChannel.Font = new Font("UniversCond", 8);
			this.lblStereoChannel.LMSContextMenu = null;
			this.lblStereoChannel.Location = new System.Drawing.Point(80, 40);
			this.lblStereoChannel.Name = "lblStereoChannel";
			this.lblStereoChannel.Size = new System.Drawing.Size(80, 24);
			this.lblStereoChannel.TabIndex = 1;
			this.lblStereoChannel.Text = ResObj.Instance.GetString("ID_Module3DProjection_lblStereoChannel");
			//
			//numStereoChannel
			//
			this.numStereoChannel.DecimalPlaces = 0;
			this.numStereoChannel.Hexadecimal = false;
			this.numStereoChannel.Increment = new decimal(new int[] {1,0,0,0});
			this.numStereoChannel.InterceptArrowKeys = false;
			this.numStereoChannel.LMSContextMenu = null;
			this.numStereoChannel.Location = new System.Drawing.Point(16, 36);
			// The range starts as 1 to 9. InitializeStereoChannelNum then narrows the Maximum to
			// the image's channel count.
			this.numStereoChannel.Maximum = new decimal(new int[] {9,0,0,0});
			this.numStereoChannel.Minimum = new decimal(new int[] {1,0,0,0});
			this.numStereoChannel.Name = "numStereoChannel";
			this.numStereoChannel.ReadOnly = false;
			this.numStereoChannel.Size = new System.Drawing.Size(60, 23);
			this.numStereoChannel.TabIndex = 0;
			this.numStereoChannel.TextAlign = HorizontalAlignment.Center;
			this.numStereoChannel.ThousandsSeparator = false;
			this.numStereoChannel.Value = new decimal(new int[] {0,0,0,0});
			this.numStereoChannel.ValueChanged += new EventHandler(this.numStereoChannel_ValueChanged);
			//
			//lblStereoAngle
			//
			this.lblStereoAngle.Font = new Font("UniversCond", 8);
			this.lblStereoAngle.LMSContextMenu = null;
			this.lblStereoAngle.Location = new System.Drawing.Point(80, 80);
			this.lblStereoAngle.Name = "lblStereoAngle";
			this.lblStereoAngle.Size = new System.Drawing.Size(80, 24);
			this.lblStereoAngle.TabIndex = 1;
			this.lblStereoAngle.Text = ResObj.Instance.GetString("ID_Module3DProjection_lblStereoAngle");
			//
			//numstereoAngle
			//
			this.numStereoAngle.DecimalPlaces = 0;
			this.numStereoAngle.Hexadecimal = false;
			this.numStereoAngle.Increment = new decimal(new int[] {1,0,0,0});
			this.numStereoAngle.InterceptArrowKeys = false;
			this.numStereoAngle.LMSContextMenu = null;
			this.numStereoAngle.Location = new System.Drawing.Point(16, 76);
			this.numStereoAngle.Maximum = new decimal(new int[] {20,0,0,0});
			this.numStereoAngle.Minimum = new decimal(new int[] {0,0,0,0});
			this.numStereoAngle.Name = "numStereoAngle";
			this.numStereoAngle.ReadOnly = false;
			this.numStereoAngle.Size = new System.Drawing.Size(60, 23);
			this.numStereoAngle.TabIndex = 0;
			this.numStereoAngle.TextAlign = HorizontalAlignment.Center;
			this.numStereoAngle.ThousandsSeparator = false;
			this.numStereoAngle.Value = new decimal(new int[] {0,0,0,0});
			this.numStereoAngle.ValueChanged += new EventHandler(this.numStereoAngle_ValueChanged);
			//
			// numFrames
			//
			this.numFrames.DecimalPlaces = 0;
			this.numFrames.Hexadecimal = false;
			this.numFrames.Increment = new decimal(new int[] {
																 1,
																 0,
																 0,
																 0});
			this.numFrames.InterceptArrowKeys = false;
            this.numFrames.LMSContextMenu = null;
			this.numFrames.Location = new System.Drawing.Point(16, 120);
			this.numFrames.Maximum = new decimal(new int[] {
															   999,
															   0,
															   0,
															   0});
			this.numFrames.Minimum = new decimal(new int[] {
															   2,
															   0,
															   0,
															   0});
			this.numFrames.Name = "numFrames";
			this.numFrames.ReadOnly = false;
			this.numFrames.Size = new System.Drawing.Size(62, 23);
			this.numFrames.TabIndex = 3;
			this.numFrames.TextAlign = HorizontalAlignment.Center;
			this.numFrames.ThousandsSeparator = false;
			this.numFrames.Value = new decimal(new int[] {
															 20,
															 0,
															 0,
															 0});
			this.numFrames.Visible = true;
			this.numFrames.ValueChanged +=
				new EventHandler(this.numFrames_ValueChanged);
			// Frame counts use a stricter filter that doesn't accept a decimal separator.
			this.numFrames.KeyPress += 
				new KeyPressEventHandler(this.numFrames_KeyPress);
			//
			// Module3DProjection
			//
			this.Controls.Add(this.lmsFrameLabel4);
			this.Controls.Add(this.lmsFrameLabel3);
			this.Controls.Add(this.lmsFrameLabel2);
			this.Controls.Add(this.lmsFrameLabel1);
			this.Controls.Add(this.lmsButtonSetStart);
			this.Controls.Add(this.lmsButtonSetEnd);
			// Width is 344 + 370 + 16 = 730, the movie layout without stereo. InitialiseControls
			// captures this as m_MovieSize.
			this.Size = new System.Drawing.Size(this.lmsFrameLabel3.Left +
				this.lmsFrameLabel3.Width + 16, 208);
			this.lmsFrameLabel1.ResumeLayout(false);
			this.lmsFrameLabel2.ResumeLayout(false);
			this.lmsFrameLabel3.ResumeLayout(false);
			this.ResumeLayout(false);

            // This runs last because it needs every control created and every handler attached.
            InitialiseControls();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Fills the list with the numbers 1 to N for N channels. For 3 channels, the items are 1,
		/// 2 and 3 at indexes 0, 1 and 2. With no channels the list stays empty, so callers set
		/// SelectedIndex only after this has run.
		/// </summary>
		private void InitializeChannelCombobox()
		{
			int iNumberOfChannels = m_CurrentImageDesc.NumberOfChannels;
			cboHCCChannelIndex.Items.Clear();
			for (int iChannelDesc = 0; iChannelDesc < iNumberOfChannels; iChannelDesc++)
			{
				cboHCCChannelIndex.Items.Add(iChannelDesc + 1);
			}
		}

		private void InitializeStereoChannelNum()
		{
			
			int iNumberOfChannels = m_CurrentImageDesc.NumberOfChannels;
			// Limits the stereo channel to the channel count. With 2 channels, the field accepts 1
			// to 2, stored as 0 to 1.
			numStereoChannel.Maximum = iNumberOfChannels;
		
		}

        private void InitialiseControls()
        {
            // Loads every stored parameter into its control. Some of these assignments already run
            // the change handlers, which write back into the same entry.
            ImageProcessing.ProjectionFilter.ParameterSet rPar =
                (ImageProcessing.ProjectionFilter.ParameterSet)
                m_EntryProjectionFilterParams.Get();

            // The movie layout is captured from the designer positions before ArrangeControls
            // first moves frame 3 or changes the width. Setting chkMovie and chkStereo below
            // already runs ArrangeControls through their handlers, and capturing it afterwards
            // would store the still layout or zero.
            m_MovieOptionsPosition = lmsFrameLabel3.Left;
            m_MovieSize = Width;

            chkMovie.Checked = rPar.CreateMovie;

            int iPM = (int)rPar.ProjectionMethod;
            cboMethod.SelectedIndex = iPM;

            numSliceThickness.Value = (decimal) rPar.SliceThickness;

            // A stored fraction of 0.2 shows as 20.
            numTransparency.Value = (decimal) (rPar.Transparency * 100.0);

            // The channel list has to be filled before HCCChannelIndex is selected, because an
            // index into an empty list isn't valid.
            InitializeChannelCombobox();
            InitializeStereoChannelNum();
			cboHCCChannelIndex.SelectedIndex = rPar.HCCChannelIndex;

            numThreshold.Value = rPar.Threshold;

            // The angles and stereo values are loaded without raising their change handlers.
            numViewingAngleX.ValueWithoutEvent = (decimal)rPar.ViewingAngle.X;
            numViewingAngleY.ValueWithoutEvent = (decimal)rPar.ViewingAngle.Y;
            numViewingAngleZ.ValueWithoutEvent = (decimal)rPar.ViewingAngle.Z;
            numEndRotationX.ValueWithoutEvent = (decimal)rPar.EndRotation.X;
            numEndRotationY.ValueWithoutEvent = (decimal)rPar.EndRotation.Y;
            numEndRotationZ.ValueWithoutEvent = (decimal)rPar.EndRotation.Z;
			numStereoAngle.ValueWithoutEvent = (decimal)rPar.StereoEyeAngle;
			numStereoChannel.ValueWithoutEvent = rPar.StereoProjectionChannel+1;

			chkStereo.Checked = rPar.StereoOn;

			// This mirrors the visibility rules in cboMethod_SelectedIndexChanged, so the right
			// fields show even when the SelectedIndex assignment above raised no change event.
			if (rPar.ProjectionMethod == 
                EProjectionMethod.ProjectEMaximumTransparent)
			{
				numTransparency.Show();
				numThreshold.Show();
				lblTransparency.Show();
				lblThreshold.Show();
				cboHCCChannelIndex.Hide();
				lblHCCChannelIndex.Hide();
			}
			else if (rPar.ProjectionMethod == 
                EProjectionMethod.ProjectEHeightColorCoded)
			{
				cboHCCChannelIndex.Show();
				lblHCCChannelIndex.Show();
				numTransparency.Hide();
				numThreshold.Show();
				lblTransparency.Hide();
				lblThreshold.Show();
			}
			else
			{
				numTransparency.Hide();
				numThreshold.Show();
				lblTransparency.Hide();
				lblThreshold.Show();
				cboHCCChannelIndex.Hide();
				lblHCCChannelIndex.Hide();
			}

			ArrangeControls();
            // A direct call runs the movie handler even when chkMovie.Checked kept its value. With
            // CreateMovie false, the three viewing angles are reset to 0 and FrameCount 1 is
            // stored. With it true, start Y becomes -45, end Y becomes 45, the other axes become 0
            // and FrameCount takes numFrames. Either way, the loaded viewing angles are replaced
            // at start-up.
            chkMovie_CheckedChanged(this, null);
        }

		private void cboMethod_SelectedIndexChanged(object sender,
			System.EventArgs e)
		{
			// The index is cast to EProjectionMethod unchanged, so index 2 becomes the enum member
			// with value 2.
			int iPM = cboMethod.SelectedIndex;
			ProjectionFilter.ParameterSet rPar = 
				(ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			rPar.ProjectionMethod = (EProjectionMethod) iPM;
			// Stereo is allowed again for every method, and the height color coded branch then
			// withdraws it.
			chkStereo.Enabled = true;
			if (rPar.ProjectionMethod ==
                EProjectionMethod.ProjectEMaximumTransparent)
			{
				numTransparency.Show();
				numThreshold.Show();
				lblTransparency.Show();
				lblThreshold.Show();
				cboHCCChannelIndex.Hide();
				lblHCCChannelIndex.Hide();
			}
			else if (rPar.ProjectionMethod == 
                EProjectionMethod.ProjectEHeightColorCoded)
			{
				cboHCCChannelIndex.Show();
				lblHCCChannelIndex.Show();
				// The list is rebuilt in case the channel count changed, and then the previous
				// channel is selected again.
				InitializeChannelCombobox();
				cboHCCChannelIndex.SelectedIndex = rPar.HCCChannelIndex;
				numTransparency.Hide();
				numThreshold.Show();
				lblTransparency.Hide();
				lblThreshold.Show();
				// Stereo and height color coded projection are mutually exclusive. StereoOn is
				// cleared in this rPar as well as in the box, so the Set below doesn't turn it
				// back on. Unchecking the box runs chkStereo_CheckedChanged, which stores the
				// change and redoes the layout on its own.
				if (rPar.StereoOn)
				{
					rPar.StereoOn = false;
					chkStereo.Checked = false;
				}
				chkStereo.Enabled = false;
			}
			else
			{
				numTransparency.Hide();
				numThreshold.Show();
				lblTransparency.Hide();
				lblThreshold.Show();
				cboHCCChannelIndex.Hide();
				lblHCCChannelIndex.Hide();
			}
            m_EntryProjectionFilterParams.Set(rPar);
            SubjectManager.Update(m_Observer);
		}

		private void numEndRotationX_ValueChanged(object sender,
			System.EventArgs e)
		{
			ProjectionFilter.ParameterSet rPar = 
				(ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			// Casting a decimal to int truncates toward zero, so 12.7 is stored as 12 and -12.7 as
			// -12. The field shows one decimal, but only whole degrees reach the parameter set.
			rPar.EndRotation.X = (int)numEndRotationX.Value;
            // The end rotation is also published as the external rotation, so other listeners to
            // that entry follow the edit.
            m_EntryExternalRotation.Set(rPar.EndRotation);
            m_EntryProjectionFilterParams.Set(rPar);
            SubjectManager.Update(m_Observer);
		}

		private void numEndRotationY_ValueChanged(object sender,
			System.EventArgs e)
		{
			ProjectionFilter.ParameterSet rPar = 
				(ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			rPar.EndRotation.Y = (int)numEndRotationY.Value;
            m_EntryExternalRotation.Set(rPar.EndRotation);
            m_EntryProjectionFilterParams.Set(rPar);
            SubjectManager.Update(m_Observer);
		}

		private void numEndRotationZ_ValueChanged(object sender,
			System.EventArgs e)
		{
			ProjectionFilter.ParameterSet rPar = 
				(ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			rPar.EndRotation.Z = (int)numEndRotationZ.Value;
            m_EntryExternalRotation.Set(rPar.EndRotation);
            m_EntryProjectionFilterParams.Set(rPar);
            SubjectManager.Update(m_Observer);
		}

		private void numViewingAngleX_ValueChanged(object sender,
			EventArgs e)
		{
			ProjectionFilter.ParameterSet rPar = 
				(ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			// Truncated the same way as the end rotation, so 30.9 is stored as 30 degrees.
			rPar.ViewingAngle.X = (int)numViewingAngleX.Value;
            // The new viewing angle is published as the external rotation as well.
            m_EntryExternalRotation.Set(rPar.ViewingAngle);
            m_EntryProjectionFilterParams.Set(rPar);
            SubjectManager.Update(m_Observer);
		}

		private void numViewingAngleY_ValueChanged(object sender,
			EventArgs e)
		{
			ProjectionFilter.ParameterSet rPar = 
				(ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			rPar.ViewingAngle.Y = (int)numViewingAngleY.Value;
            m_EntryExternalRotation.Set(rPar.ViewingAngle);
            m_EntryProjectionFilterParams.Set(rPar);
            SubjectManager.Update(m_Observer);
		}

		private void numViewingAngleZ_ValueChanged(object sender,
			EventArgs e)
		{
			ProjectionFilter.ParameterSet rPar = 
				(ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			rPar.ViewingAngle.Z = (int)numViewingAngleZ.Value;
            m_EntryExternalRotation.Set(rPar.ViewingAngle);
            m_EntryProjectionFilterParams.Set(rPar);
            SubjectManager.Update(m_Observer);
		}

		/// <summary>
		/// Public so it can be called from outside. It recomputes which groups show, where groups 3
		/// and 4 sit, and the panel size. It works from the current image description and the check
		/// boxes, and it does not write the parameter set.
		/// </summary>
		public void ArrangeControls()
		{
			// Working with a stack needs X, Y and Z dimensions. Without them, the angle groups are
			// disabled.
			bool bAllowStackProcessing =
				(m_CurrentImageDesc.HasDimension(
					EDimIdentifier.DimIDX) &&
				m_CurrentImageDesc.HasDimension(
					EDimIdentifier.DimIDY) &&
                m_CurrentImageDesc.HasDimension(
					EDimIdentifier.DimIDZ));
			ImageProcessing.ProjectionFilter.ParameterSet rPar =
				(ImageProcessing.ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			// Movie mode needs a stack with fewer than four dimensions. An XYZ image enables it.
			// An image with a fourth dimension disables it and enables chkPreviewAll instead.
			chkMovie.Enabled = bAllowStackProcessing &&
                (m_CurrentImageDesc.NumberOfDimensions < 4);
            chkPreviewAll.Enabled = !chkMovie.Enabled;
			// The frame count is shown only while the movie box is checked, even if that box is
			// disabled.
			lblNumFrames.Visible = chkMovie.Checked;
			numFrames.Visible = chkMovie.Checked;
			numFrames.Enabled = chkMovie.Enabled &&
				chkMovie.Enabled;
            
			lmsFrameLabel1.Enabled = bAllowStackProcessing;
			lmsFrameLabel2.Enabled = bAllowStackProcessing;
            
			// The end rotation group appears only when movie mode is both checked and possible for
			// this image.
			lmsFrameLabel2.Visible = chkMovie.Checked &&
                (m_CurrentImageDesc.NumberOfDimensions < 4);
			if (chkMovie.Checked && 
				(m_CurrentImageDesc.NumberOfDimensions < 4))
			{
                // Movie layout: group 3 goes back to the captured designer position (344) and the
                // panel back to the captured width (730). A height of 238 leaves room for the Set
                // buttons at y = 201, which are 25 high.
                lmsFrameLabel3.Left = m_MovieOptionsPosition;
				lmsFrameLabel1.Text = ResObj.Instance.GetString("ID_Module3DProjection_StartRotation");

                Width = m_MovieSize;
                Height = 238;
				lmsButtonSetStart.Visible = true;
				lmsButtonSetEnd.Visible = true;
			}
			else
			{
				// Still layout: group 3 moves into group 2's place at x = 180, and the width
				// becomes 180 + 370 + 16 = 566.
				Height = 208;
                lmsFrameLabel3.Left = lmsFrameLabel2.Left;
				lmsFrameLabel1.Text = ResObj.Instance.GetString("ID_Module3DProjection_ViewingAngle");
				Width = lmsFrameLabel3.Left + lmsFrameLabel3.Width + 16;
				lmsButtonSetStart.Visible = false;
				lmsButtonSetEnd.Visible = false;
			}

			// The stereo group is added to the right of group 3. Because the width was just set
			// from a fixed base, the += doesn't pile up over repeated calls. In the still layout
			// this gives Left = 180 + 370 + 16 = 566 and Width = 566 + 170 + 16 = 752. In the
			// movie layout it gives 730 and 916.
			lmsFrameLabel4.Visible = chkStereo.Checked;
			if (lmsFrameLabel4.Visible)
			{
				lmsFrameLabel4.Left = lmsFrameLabel3.Right + 16;
				Width += lmsFrameLabel4.Width + 16;
			}
		}
		
		private void cboHCCChannelIndex_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            ImageProcessing.ProjectionFilter.ParameterSet rPar =
			(ProjectionFilter.ParameterSet)
			m_EntryProjectionFilterParams.Get();
            // The 0-based index is stored as is, so picking the item shown as 2 stores 1.
            rPar.HCCChannelIndex = cboHCCChannelIndex.SelectedIndex;

            m_EntryProjectionFilterParams.Set(rPar);
            SubjectManager.Update(m_Observer);
		}

		/// <summary>
		/// Switches between still and movie projection. It resets the angle fields to presets, sets
		/// FrameCount, stores the result and redoes the layout.
		/// </summary>
		private void chkMovie_CheckedChanged(object sender,
			System.EventArgs e)
		{
			ImageProcessing.ProjectionFilter.ParameterSet rPar =
				(ImageProcessing.ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			rPar.CreateMovie = chkMovie.Checked;

			if (chkMovie.Checked)
			{
				// In movie mode, FrameCount takes the current numFrames value, 20 by default.
				rPar.FrameCount = (int)numFrames.Value;

				// These presets give a start at Y = -45 and an end at Y = 45, with X and Z at 0.
				// Assigning through Value can run the per-axis handlers, which store each axis and
				// publish it as the external rotation.
				numViewingAngleY.Value = (decimal)-45.0;
				numEndRotationY.Value = (decimal)45.0;
				numViewingAngleX.Value = (decimal)0.0;
				numEndRotationX.Value = (decimal)0.0;
				numViewingAngleZ.Value = (decimal)0.0;
				numEndRotationZ.Value = (decimal)0.0;
				// The presets are copied into this rPar as well, so the Set below carries them
				// whatever the per-axis handlers stored in the meantime.
				rPar.EndRotation.X = (double)numEndRotationX.Value;
				rPar.EndRotation.Y = (double)numEndRotationY.Value;
				rPar.EndRotation.Z = (double)numEndRotationZ.Value;
				rPar.ViewingAngle.X = (double)numViewingAngleX.Value;
				rPar.ViewingAngle.Y = (double)numViewingAngleY.Value;
				rPar.ViewingAngle.Z = (double)numViewingAngleZ.Value;
			}
			else
			{
				// In the still mode the viewing angles go back to 0, the end rotation is left
				// unchanged and a single frame is requested.
				numViewingAngleY.Value = (decimal)0.0;
				numViewingAngleX.Value = (decimal)0.0;
				numViewingAngleZ.Value = (decimal)0.0;
				rPar.ViewingAngle.X = (double)numViewingAngleX.Value;
				rPar.ViewingAngle.Y = (double)numViewingAngleY.Value;
				rPar.ViewingAngle.Z = (double)numViewingAngleZ.Value;
				rPar.FrameCount = 1;
			}
			
			m_EntryProjectionFilterParams.Set(rPar);
			
			// ArrangeControls reads chkMovie.Checked, so the new mode takes effect in the layout
			// right away.
			ArrangeControls();
			SubjectManager.Update(m_Observer);
		}

		/// <summary>
		/// Stereo on or off only changes StereoOn and the layout. The stereo channel and angle keep
		/// their stored values.
		/// </summary>
		private void chkStereo_CheckedChanged(object sender, System.EventArgs e)
		{
			ImageProcessing.ProjectionFilter.ParameterSet rPar =
				(ImageProcessing.ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			rPar.StereoOn = chkStereo.Checked;
			m_EntryProjectionFilterParams.Set(rPar);
			
			ArrangeControls();
			SubjectManager.Update(m_Observer);
		}

		private void numFrames_ValueChanged(object sender, EventArgs e)
		{
			ImageProcessing.ProjectionFilter.ParameterSet rPar =
				(ImageProcessing.ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			// The field's range keeps this between 2 and 999.
			rPar.FrameCount = (int)numFrames.Value;
			m_EntryProjectionFilterParams.Set(rPar);
			SubjectManager.Update(m_Observer);
		}

		private void numSliceThickness_ValueChanged(object sender,
			System.EventArgs e)
		{
			ImageProcessing.ProjectionFilter.ParameterSet rPar =
				(ImageProcessing.ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			// Stored without conversion, so 1.25 in the field is 1.25 in the parameter set.
			rPar.SliceThickness = (double)numSliceThickness.Value;
			m_EntryProjectionFilterParams.Set(rPar);
			SubjectManager.Update(m_Observer);
		}


		private void numStereoChannel_ValueChanged(object sender, EventArgs e)
		{
			ImageProcessing.ProjectionFilter.ParameterSet rPar =
				(ImageProcessing.ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			// The field is 1-based and the parameter set is 0-based, so 3 in the field is stored
			// as channel 2.
			rPar.StereoProjectionChannel = (int)(numStereoChannel.Value - 1);
			m_EntryProjectionFilterParams.Set(rPar);
			SubjectManager.Update(m_Observer);
		}

		private void numStereoAngle_ValueChanged(object sender, EventArgs e)
		{
			ImageProcessing.ProjectionFilter.ParameterSet rPar =
				(ImageProcessing.ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			rPar.StereoEyeAngle = (double)numStereoAngle.Value;
			m_EntryProjectionFilterParams.Set(rPar);
			SubjectManager.Update(m_Observer);
		}

		private void numTransparency_ValueChanged(object sender,
			System.EventArgs e)
		{
			ImageProcessing.ProjectionFilter.ParameterSet rPar =
				(ImageProcessing.ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			// A value of 35 percent is stored as 0.35.
			rPar.Transparency = (double) numTransparency.Value / 100.0;
			m_EntryProjectionFilterParams.Set(rPar);
			SubjectManager.Update(m_Observer);
		}

		private void numThreshold_ValueChanged(object sender, EventArgs e)
		{
			ImageProcessing.ProjectionFilter.ParameterSet rPar =
				(ImageProcessing.ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			// The field shows no decimals. The cast drops any fraction, so 127.6 would be stored
			// as 127.
			rPar.Threshold = (int)numThreshold.Value;
			m_EntryProjectionFilterParams.Set(rPar);
			SubjectManager.Update(m_Observer);
		}

		private void numFrames_KeyPress(object sender,
			KeyPressEventArgs e)
		{
			// Accepts digits (Char.IsNumber, which also accepts other Unicode numeric characters),
			// backspace (character 8) and the culture's group separator. Every other key,
			// including the decimal separator and a minus sign, is marked handled and so dropped.
			NumberFormatInfo numFo = CultureInfo.CurrentCulture.NumberFormat;
			char ch = numFo.NumberGroupSeparator[0];

			if(!Char.IsNumber(e.KeyChar) && e.KeyChar != 8 &&
				e.KeyChar != ch)
				e.Handled = true;
		}

		private void numEndRotation_KeyPress(object sender,
			KeyPressEventArgs e)
		{
			// Used by the angle, slice thickness, transparency and threshold fields. It accepts
			// the same keys as numFrames_KeyPress plus the culture's decimal separator, for
			// example ',' with '.' as the group separator in de-DE. A minus sign is among the
			// dropped keys.
			NumberFormatInfo numFo = CultureInfo.CurrentCulture.NumberFormat;
			char ch1 = numFo.NumberGroupSeparator[0];
			char ch2 = numFo.NumberDecimalSeparator[0];

			if(!Char.IsNumber(e.KeyChar) && e.KeyChar != 8 &&
				e.KeyChar != ch2 && e.KeyChar != ch1)
				e.Handled = true;
		}

		private void Module3DProjection_HelpClicked(object sender,
			System.EventArgs e)
		{
			// Publishes this panel's Name, "ProcessControl3DProj", as the help ID, then updates
			// through this panel's observer.
			GUISubjectNode.Instance.HelpID.Set(this.Name);
			m_Observer.Update();
		}

		/// <summary>
		/// Takes the current external rotation as the movie's start angle. It has no
		/// SubjectManager.Update call of its own. The fields are set through Value, so their
		/// ValueChanged handlers store each axis again as a truncated whole number and publish it.
		/// </summary>
		private void lmsButtonSetStart_Click(object sender, System.EventArgs e)
		{
			ImageProcessing.ProjectionFilter.ParameterSet rPar =
				(ImageProcessing.ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			rPar.ViewingAngle = (Rotation3D)
				m_EntryExternalRotation.Get();
			m_EntryProjectionFilterParams.Set(rPar);

			numViewingAngleX.Value = (decimal)rPar.ViewingAngle.X;
			numViewingAngleY.Value = (decimal)rPar.ViewingAngle.Y;
			numViewingAngleZ.Value = (decimal)rPar.ViewingAngle.Z;
		}

		/// <summary>
		/// Takes the current external rotation as the movie's end angle. The components are copied
		/// one by one into the existing EndRotation, and then the fields are set through Value,
		/// which can run the end rotation handlers.
		/// </summary>
		private void lmsButtonSetEnd_Click(object sender, EventArgs e)
		{
			
			ImageProcessing.ProjectionFilter.ParameterSet rPar =
				(ImageProcessing.ProjectionFilter.ParameterSet)
				m_EntryProjectionFilterParams.Get();
			Rotation3D rViewingAngle = rPar.ViewingAngle;
			Rotation3D rEndRotation = (Rotation3D)
				m_EntryExternalRotation.Get();
			rPar.EndRotation.X = rEndRotation.X;
			rPar.EndRotation.Y = rEndRotation.Y;
			rPar.EndRotation.Z = rEndRotation.Z;

			m_EntryProjectionFilterParams.Set(rPar);

			numEndRotationX.Value = (decimal)rEndRotation.X;
			numEndRotationY.Value = (decimal)rEndRotation.Y;
			numEndRotationZ.Value = (decimal)rEndRotation.Z;
			
		}
		#endregion

		#region Private members

		/// <summary>
		/// The observer is created in the constructor, receives all three entry changes and is
		/// passed to SubjectManager.Update by the handlers. Both observers are released in Dispose.
		/// </summary>
		protected IObserver m_Observer;
		protected IObserver m_ObserverChangeButtons;
		/// <summary>
		/// Captured once in InitialiseControls from the designer layout, as group 3's x = 344 and a
		/// panel width of 730. ArrangeControls restores the movie layout from these values.
		/// </summary>
		private int m_MovieOptionsPosition;
		private int m_MovieSize;
		/// <summary>
		/// Loaded from the resources in InitComponent.
		/// </summary>
		protected Bitmap m_Bitmap_Chain;
		
		#endregion
	}
} // end of namespace LASLife.Modules
