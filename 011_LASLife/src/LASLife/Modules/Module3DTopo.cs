/*
 * Builds and runs a control panel for a 3D projection view, with frames for the viewing angle, an
 * end rotation and projection options, and keeps them in step with three subject entries: a
 * projection parameter set, an external rotation and the current input image description. Each
 * value and selection handler reads the parameter set from its entry, changes one field, writes it
 * back and calls SubjectManager.Update. Changes made elsewhere come back through one observer,
 * whose handler copies the new values into the controls. ArrangeControls switches between a
 * compact layout and a wider movie layout; the movie layout adds an end rotation frame and set
 * start and set end buttons. The constructor reads the image description before building the
 * controls, because the threshold range depends on the first channel's bit resolution.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Windows.Forms;
using System.Drawing;
using VelmeTro.GUI;
using LASAF;
using VelmeTro;


using TaldeVel;
using ImageProcessing;
using Microsoft.Win32;
using MacroInterface;
using SoftwarePatterns;
using System.Globalization;
using GUISubject;
using HWServerConnection;
using ParameterSet = ImageProcessing.ProjectionFilter.ParameterSet;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for Module3DTopo.
	/// </summary>
	public class Module3DTopo : LMSControlPanel
	{
		private RALVONOFrameLabel lmsFrameLabel1;
		private RALVONOFrameLabel lmsFrameLabel2;
		private RALVONOFrameLabel lmsFrameLabel3;
		private LMSLabel lmsLabel1;
		private LMSNumericUpDown numViewingAngleX;
		private LMSLabel lmsLabel2;
		private LMSNumericUpDown numViewingAngleZ;
		private LMSLabel lmsLabel3;
		private LMSNumericUpDown numViewingAngleY;
		private LMSLabel lmsLabel4;
		private LMSNumericUpDown numEndRotationX;
		private LMSLabel lmsLabel6;
		private LMSNumericUpDown numEndRotationY;
		private LMSLabel lmsLabel5;
		private LMSNumericUpDown numEndRotationZ;
		private LMSNumericUpDown numSliceThickness;
		private LMSLabel lmsLabel7;
		private LMSNumericUpDown numTransparency;
        private LMSLabel lblTransparency;
		/// <summary>
		/// Channel choice for the height colour coded method; the item shown as i+1 stands for the
		/// zero-based channel index i.
		/// </summary>
		private LMSComboBox cboHCCChannelIndex;
		private LMSLabel lblHCCChannelIndex;
		private LMSNumericUpDown numThreshold;
		private LMSLabel lblThreshold;
		/// <summary>
		/// Movie option; InitComponent creates it hidden, but ArrangeControls still sets whether it
		/// is checked and enabled, and the layout depends on that.
		/// </summary>
		private LMSCheckBox chkMovie;
		private LMSNumericUpDown numFrames;
		private LMSLabel lmsLabel8;
		private LMSLabel lblNumFrames;
		/// <summary>
		/// Projection method selector; it is created read-only and hidden, yet its index is still
		/// set from the parameter set and its handler still runs.
		/// </summary>
		private LMSComboBox cboMethod;
        private LMSButton lmsButtonSetStart;
        private LMSButton lmsButtonSetEnd;

        /// <summary>
        /// Description of the current input image, read in the constructor and again whenever its
        /// entry changes; it sets the threshold range, the channel list and the layout choice in
        /// ArrangeControls.
        /// </summary>
        private DMImageDescription m_CurrentImageDesc = new DMImageDescription();

        /// <summary>
        /// Shared projection parameter set; handlers fetch it, change one field and store it back,
        /// so edits end up in the entry rather than only in the controls.
        /// </summary>
        private ITSubjectEntry<ParameterSet> m_EntryProjectionFilterParams;
        /// <summary>
        /// Rotation shared with the outside; the angle handlers write the edited rotation into it,
        /// and when it changes elsewhere OnUpdateObserver may copy it into the viewing angle.
        /// </summary>
        private ITSubjectEntry<Rotation3D> m_EntryExternalRotation;
        /// <summary>
        /// Entry for the input image description; a change to it refreshes the threshold range, the
        /// channel list and the layout.
        /// </summary>
        private ITSubjectEntry<DMImageDescription> m_EntryCurrentInputImageDesc;
        /// <summary>
        /// Observer named "Module3DTopoSettings", registered on all three entries; its UpdateEvent
        /// runs OnUpdateObserver, and the handlers pass it to SubjectManager.Update after writing
        /// an entry.
        /// </summary>
        protected IObserver m_Observer;
        /// <summary>
        /// Second observer; Dispose releases it when it is set.
        /// </summary>
        protected IObserver m_ObserverChangeButtons;

        /// <summary>
        /// Left edge of the options frame in the movie layout, recorded once in InitialiseControls
        /// from the position InitComponent gives it (344).
        /// </summary>
        private int m_MovieOptionsPosition;
        /// <summary>
        /// Panel width for the movie layout, recorded once in InitialiseControls; with the size set
        /// in InitComponent this is 344 + 370 + 16 = 730.
        /// </summary>
        private int m_MovieSize;
        protected Bitmap m_Bitmap_Chain = null;

        /// <summary>
        /// While true, ArrangeControls returns at once and leaves sizes and visibility unchanged.
        /// </summary>
        private bool m_bMinimized = false;

        /// <summary>
        /// The setter acts only on a real change of state. It sets the height to 25, stores the
        /// flag and runs ArrangeControls, which recomputes the height (208 or 238) only when the
        /// new state is not minimized.
        /// </summary>
        public bool Minimized
        {
            get { return m_bMinimized; }
            set
            {
                if (value != m_bMinimized)
                {
                    this.Height = 25;                   
                    m_bMinimized = value;
                    this.ArrangeControls();
                }
            }
        }


		/// <summary>
		/// Stores the three entries, reads the current image description and registers one observer
		/// on all three entries, then builds the controls. bIsTopo chooses the title and help page,
		/// replacing the title that InitComponent sets.
		/// </summary>
		public Module3DTopo(ITSubjectEntry<ParameterSet> ProjectionFilterParameterSet,
            ITSubjectEntry<Rotation3D> ExternalRotation, ITSubjectEntry<DMImageDescription> CurrentInputImageDesc, bool bIsTopo)
		{
			m_EntryProjectionFilterParams = ProjectionFilterParameterSet;
            m_EntryExternalRotation = ExternalRotation;
            m_EntryCurrentInputImageDesc = CurrentInputImageDesc;
            // This read must come before InitComponent, which sizes the threshold control from
            // this description's first channel resolution.
            m_CurrentImageDesc = m_EntryCurrentInputImageDesc.Get() as DMImageDescription;

            // Registered on all three entries, so a change to any of them runs OnUpdateObserver,
            // which then tests each entry separately.
            m_Observer = SubjectManager.CreateObserver("Module3DTopoSettings");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_EntryProjectionFilterParams);
            m_Observer.Register(m_EntryExternalRotation);
            m_Observer.Register(m_EntryCurrentInputImageDesc);

			//
			// Required for Windows Form Designer support
			//
			InitComponent();
            // True gives the topological 3D title and help page, false gives the contour plot
            // ones.
            if (bIsTopo)
            {
                this.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_Topo3D");
                this.LinkHelp("DLG_process_topological_3d_view.html");
            }
            else
            {
                this.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_Lambda3D");
                this.LinkHelp("DLG_process_contour_plot_3d_view.html");
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Each observer is disposed whatever the disposing flag is, and only when it exists.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }
            if (m_ObserverChangeButtons != null)
            {
                m_ObserverChangeButtons.Dispose();
            }
			// components is released only on an explicit dispose, when disposing is true.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Runs when a registered entry changes. Each of the three entries is checked separately,
        /// in the order image description, parameter set, external rotation, so one notification
        /// can refresh several groups of controls.
        /// </summary>
        protected void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(m_EntryCurrentInputImageDesc))
            {
                m_CurrentImageDesc = m_EntryCurrentInputImageDesc.Get() as DMImageDescription;
                if (m_CurrentImageDesc.NumberOfChannels > 0)
                {
                    // The threshold range follows the first channel's bit depth as 2^resolution −
                    // 1; for example, 8 bits gives 255 and 12 bits gives 4095.
                    numThreshold.Maximum = (1 << (int)m_CurrentImageDesc.GetChannelDescription(0).Resolution) - 1;
                    // When the depth drops, a threshold above the new maximum is pulled down to
                    // it; for example, 1000 becomes 255 after a change from 12 to 8 bits.
                    if (numThreshold.Value > numThreshold.Maximum)
                        numThreshold.Value = numThreshold.Maximum;
                }

                // The channel list is rebuilt for the new channel count, and the layout is redone
                // because the image dimensions decide whether the movie layout is possible.
                InitializeChannelCombobox();
                ArrangeControls();

            }
            // Copies every field of the changed parameter set into the controls, so the panel
            // shows values that were set elsewhere.
            if (m_Observer.HasEntryChanged(m_EntryProjectionFilterParams))
            {                
                ParameterSet NewParams = m_EntryProjectionFilterParams.Get() as ParameterSet;

                chkMovie.Checked = NewParams.CreateMovie;

                // The projection method's numeric value is used directly as the combo index, so
                // the combo items must stay in the enum's order.
                int nSelectedIndex = (int)NewParams.ProjectionMethod;
                cboMethod.SelectedIndex = nSelectedIndex;

                numSliceThickness.Value = (decimal)NewParams.SliceThickness;
                // Transparency is stored as a fraction and shown as a percentage: 0.35 becomes 35.
                numTransparency.Value = (decimal)(NewParams.Transparency * 100);
                cboHCCChannelIndex.SelectedIndex = NewParams.HCCChannelIndex;
                numThreshold.Value = (decimal)NewParams.Threshold;

                // The angles are set through ValueWithoutEvent rather than Value, unlike the
                // fields above, whose Value assignments can run their ValueChanged handlers and
                // write the set back.
                numViewingAngleX.ValueWithoutEvent = (decimal)NewParams.ViewingAngle.X;
                numViewingAngleY.ValueWithoutEvent = (decimal)NewParams.ViewingAngle.Y;
                numViewingAngleZ.ValueWithoutEvent = (decimal)NewParams.ViewingAngle.Z;

                numEndRotationX.ValueWithoutEvent = (decimal)NewParams.EndRotation.X;
                numEndRotationY.ValueWithoutEvent = (decimal)NewParams.EndRotation.Y;
                numEndRotationZ.ValueWithoutEvent = (decimal)NewParams.EndRotation.Z;

                ArrangeControls();
            }
            // An external rotation becomes the new viewing angle only when the movie option is off
            // or the image has more than three dimensions; otherwise the start and end angles stay
            // as set for the movie.
            if (m_Observer.HasEntryChanged(m_EntryExternalRotation))
            {
                if (!chkMovie.Checked || m_CurrentImageDesc.NumberOfDimensions > 3)
                {
                    ParameterSet Params = m_EntryProjectionFilterParams.Get() as ParameterSet;

                    // The object returned by the external entry becomes the parameter set's
                    // viewing angle, and its three components are then shown in the viewing angle
                    // boxes.
                    Params.ViewingAngle = m_EntryExternalRotation.Get() as Rotation3D;
                    numViewingAngleX.ValueWithoutEvent = (decimal)Params.ViewingAngle.X;
                    numViewingAngleY.ValueWithoutEvent = (decimal)Params.ViewingAngle.Y;
                    numViewingAngleZ.ValueWithoutEvent = (decimal)Params.ViewingAngle.Z;
                    // The set is written back and SubjectManager.Update is called without an
                    // observer argument, unlike the control handlers, which pass m_Observer.
                    m_EntryProjectionFilterParams.Set(Params);
                    SubjectManager.Update();
                }
                
            }
        }

		/// <summary>
		/// Builds all controls. The viewing angle frame is at x 16, the end rotation frame at 180
		/// and the options frame at 344, each 170 high, with the set start and set end buttons
		/// below at y 201. InitialiseControls then fills the controls from the parameter set.
		/// </summary>
		private void InitComponent()
		{
            this.PanelState = ControlPanelState.Default;
            this.PanelStyle = ControlPanelStyle.OutlookStyle;
            // Default title; the constructor replaces it as soon as this method returns.
            this.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_Topo3D");
            this.Name = "ProcessControl3DProj";

            m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");

			lmsFrameLabel1 = new RALVONOFrameLabel();
			lmsLabel3 = new LMSLabel();
			numViewingAngleY = new LMSNumericUpDown();
			lmsLabel2 = new LMSLabel();
			numViewingAngleZ = new LMSNumericUpDown();
			lmsLabel1 = new LMSLabel();
			numViewingAngleX = new LMSNumericUpDown();
			lmsFrameLabel2 = new RALVONOFrameLabel();
			lmsLabel5 = new LMSLabel();
			numEndRotationX = new LMSNumericUpDown();
			lmsLabel6 = new LMSLabel();
			numEndRotationY = new LMSNumericUpDown();
			lmsLabel4 = new LMSLabel();
			numEndRotationZ = new LMSNumericUpDown();
			lmsFrameLabel3 = new RALVONOFrameLabel();
			lblNumFrames = new LMSLabel();
			lmsLabel8 = new LMSLabel();
			cboMethod = new LMSComboBox();
			numFrames = new LMSNumericUpDown();
			chkMovie = new LMSCheckBox();
			lmsLabel7 = new LMSLabel();
			lblTransparency = new LMSLabel();
			lblHCCChannelIndex = new LMSLabel();
			lblThreshold = new LMSLabel();
			numSliceThickness = new LMSNumericUpDown();
			numTransparency = new LMSNumericUpDown();
			cboHCCChannelIndex = new LMSComboBox();
			numThreshold = new LMSNumericUpDown();
			// Layout of the three frames and of the panel is suspended while the children are
			// added, and resumed at the end of this method.
			lmsFrameLabel1.SuspendLayout();
			lmsFrameLabel2.SuspendLayout();
			lmsFrameLabel3.SuspendLayout();
			this.lmsButtonSetStart = new VelmeTro.GUI.LMSButton();
			this.lmsButtonSetEnd = new VelmeTro.GUI.LMSButton();
			this.SuspendLayout();
			// 
			// lmsFrameLabel1
			// 
			this.lmsFrameLabel1.Controls.Add(this.lmsLabel3);
			this.lmsFrameLabel1.Controls.Add(this.numViewingAngleY);
			this.lmsFrameLabel1.Controls.Add(this.lmsLabel2);
			this.lmsFrameLabel1.Controls.Add(this.numViewingAngleZ);
			this.lmsFrameLabel1.Controls.Add(this.lmsLabel1);
			this.lmsFrameLabel1.Controls.Add(this.numViewingAngleX);
			this.lmsFrameLabel1.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsFrameLabel1.LMSContextMenu = null;
			this.lmsFrameLabel1.Location = new System.Drawing.Point(16, 25);
			this.lmsFrameLabel1.Name = "lmsFrameLabel1";
			this.lmsFrameLabel1.Size = new System.Drawing.Size(150, 170);
			this.lmsFrameLabel1.TabIndex = 0;
			this.lmsFrameLabel1.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DProjection_ViewingAngle");
			// 
			// lmsLabel3
			// 
			this.lmsLabel3.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsLabel3.LMSContextMenu = null;
			this.lmsLabel3.Location = new System.Drawing.Point(100, 76);
			this.lmsLabel3.Name = "lmsLabel3";
			this.lmsLabel3.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel3.TabIndex = 5;
			this.lmsLabel3.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DProjection_lmsLabel3");
			// 
			// numViewingAngleY
			// 
			this.numViewingAngleY.DecimalPlaces = 1;
			this.numViewingAngleY.Hexadecimal = false;
			// Decimal bits are {low, mid, high, flags}; here the value is 1, so the arrows step
			// one degree while one decimal place is shown.
			this.numViewingAngleY.Increment = new System.Decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   0});
			this.numViewingAngleY.InterceptArrowKeys = false;
			this.numViewingAngleY.LMSContextMenu = null;
			this.numViewingAngleY.Location = new System.Drawing.Point(24, 76);
			this.numViewingAngleY.Maximum = new System.Decimal(new int[] {
																			 360,
																			 0,
																			 0,
																			 0});
			// The flags word -2147483648 sets only the sign bit, so the minimum is −360; each
			// angle box spans −360 to 360.
			this.numViewingAngleY.Minimum = new System.Decimal(new int[] {
																			 360,
																			 0,
																			 0,
																			 -2147483648});
			this.numViewingAngleY.Name = "numViewingAngleY";
			this.numViewingAngleY.ReadOnly = false;
			this.numViewingAngleY.Size = new System.Drawing.Size(60, 23);
			this.numViewingAngleY.TabIndex = 4;
			this.numViewingAngleY.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numViewingAngleY.ThousandsSeparator = false;
			this.numViewingAngleY.Value = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			// An edit runs the matching axis handler, which writes into the parameter set and the
			// external rotation. Keys are filtered by numEndRotation_KeyPress, which the angle,
			// slice, transparency and threshold boxes share.
			this.numViewingAngleY.ValueChanged += new System.EventHandler(this.numViewingAngleY_ValueChanged);
			this.numViewingAngleY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numEndRotation_KeyPress);
			// 
			// lmsLabel2
			// 
			this.lmsLabel2.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsLabel2.LMSContextMenu = null;
			this.lmsLabel2.Location = new System.Drawing.Point(100, 120);
			this.lmsLabel2.Name = "lmsLabel2";
			this.lmsLabel2.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel2.TabIndex = 3;
			this.lmsLabel2.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DProjection_lmsLabel2");
			// 
			// numViewingAngleZ
			// 
			this.numViewingAngleZ.DecimalPlaces = 1;
			this.numViewingAngleZ.Hexadecimal = false;
			this.numViewingAngleZ.Increment = new System.Decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   0});
			this.numViewingAngleZ.InterceptArrowKeys = false;
			this.numViewingAngleZ.LMSContextMenu = null;
			this.numViewingAngleZ.Location = new System.Drawing.Point(24, 120);
			this.numViewingAngleZ.Maximum = new System.Decimal(new int[] {
																			 360,
																			 0,
																			 0,
																			 0});
			this.numViewingAngleZ.Minimum = new System.Decimal(new int[] {
																			 360,
																			 0,
																			 0,
																			 -2147483648});
			this.numViewingAngleZ.Name = "numViewingAngleZ";
			this.numViewingAngleZ.ReadOnly = false;
			this.numViewingAngleZ.Size = new System.Drawing.Size(60, 23);
			this.numViewingAngleZ.TabIndex = 2;
			this.numViewingAngleZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numViewingAngleZ.ThousandsSeparator = false;
			this.numViewingAngleZ.Value = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.numViewingAngleZ.ValueChanged += new System.EventHandler(this.numViewingAngleZ_ValueChanged);
			this.numViewingAngleZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numEndRotation_KeyPress);
			// 
			// lmsLabel1
			// 
			this.lmsLabel1.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point(100, 32);
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel1.TabIndex = 1;
			this.lmsLabel1.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DProjection_lmsLabel4");
			// 
			// numViewingAngleX
			// 
			this.numViewingAngleX.DecimalPlaces = 1;
			this.numViewingAngleX.Hexadecimal = false;
			this.numViewingAngleX.Increment = new System.Decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   0});
			this.numViewingAngleX.InterceptArrowKeys = false;
			this.numViewingAngleX.LMSContextMenu = null;
			this.numViewingAngleX.Location = new System.Drawing.Point(24, 32);
			this.numViewingAngleX.Maximum = new System.Decimal(new int[] {
																			 360,
																			 0,
																			 0,
																			 0});
			this.numViewingAngleX.Minimum = new System.Decimal(new int[] {
																			 360,
																			 0,
																			 0,
																			 -2147483648});
			this.numViewingAngleX.Name = "numViewingAngleX";
			this.numViewingAngleX.ReadOnly = false;
			this.numViewingAngleX.Size = new System.Drawing.Size(60, 23);
			this.numViewingAngleX.TabIndex = 0;
			this.numViewingAngleX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numViewingAngleX.ThousandsSeparator = false;
			this.numViewingAngleX.Value = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.numViewingAngleX.ValueChanged += new System.EventHandler(this.numViewingAngleX_ValueChanged);
			this.numViewingAngleX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numEndRotation_KeyPress);
			// 
			// lmsFrameLabel2
			// 
			this.lmsFrameLabel2.Controls.Add(this.lmsLabel5);
			this.lmsFrameLabel2.Controls.Add(this.numEndRotationY);
			this.lmsFrameLabel2.Controls.Add(this.lmsLabel6);
			this.lmsFrameLabel2.Controls.Add(this.numEndRotationZ);
			this.lmsFrameLabel2.Controls.Add(this.lmsLabel4);
			this.lmsFrameLabel2.Controls.Add(this.numEndRotationX);
			this.lmsFrameLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsFrameLabel2.LMSContextMenu = null;
			this.lmsFrameLabel2.Location = new System.Drawing.Point(180, 25);
			this.lmsFrameLabel2.Name = "lmsFrameLabel2";
			this.lmsFrameLabel2.Size = new System.Drawing.Size(150, 170);
			this.lmsFrameLabel2.TabIndex = 1;
			this.lmsFrameLabel2.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_EndRotation");
			// 
			// lmsLabel5
			// 
			this.lmsLabel5.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsLabel5.LMSContextMenu = null;
			this.lmsLabel5.Location = new System.Drawing.Point(100, 120);
			this.lmsLabel5.Name = "lmsLabel5";
			this.lmsLabel5.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel5.TabIndex = 11;
			this.lmsLabel5.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_lmsLabel5");
			// 
			// numEndRotationY
			// 
			this.numEndRotationY.DecimalPlaces = 1;
			this.numEndRotationY.Hexadecimal = false;
			this.numEndRotationY.Increment = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.numEndRotationY.InterceptArrowKeys = false;
			this.numEndRotationY.LMSContextMenu = null;
			this.numEndRotationY.Location = new System.Drawing.Point(24, 76);
			this.numEndRotationY.Maximum = new System.Decimal(new int[] {
																			360,
																			0,
																			0,
																			0});
			this.numEndRotationY.Minimum = new System.Decimal(new int[] {
																			360,
																			0,
																			0,
																			-2147483648});
			this.numEndRotationY.Name = "numEndRotationY";
			this.numEndRotationY.ReadOnly = false;
			this.numEndRotationY.Size = new System.Drawing.Size(60, 23);
			this.numEndRotationY.TabIndex = 10;
			this.numEndRotationY.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numEndRotationY.ThousandsSeparator = false;
			this.numEndRotationY.Value = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			this.numEndRotationY.ValueChanged += new System.EventHandler(this.numEndRotationY_ValueChanged);
			this.numEndRotationY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numEndRotation_KeyPress);
			// 
			// lmsLabel6
			// 
			this.lmsLabel6.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsLabel6.LMSContextMenu = null;
			this.lmsLabel6.Location = new System.Drawing.Point(100, 76);
			this.lmsLabel6.Name = "lmsLabel6";
			this.lmsLabel6.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel6.TabIndex = 9;
			this.lmsLabel6.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_lmsLabel6");
			// 
			// numEndRotationZ
			// 
			this.numEndRotationZ.DecimalPlaces = 1;
			this.numEndRotationZ.Hexadecimal = false;
			this.numEndRotationZ.Increment = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.numEndRotationZ.InterceptArrowKeys = false;
			this.numEndRotationZ.LMSContextMenu = null;
			this.numEndRotationZ.Location = new System.Drawing.Point(24, 120);
			this.numEndRotationZ.Maximum = new System.Decimal(new int[] {
																			360,
																			0,
																			0,
																			0});
			this.numEndRotationZ.Minimum = new System.Decimal(new int[] {
																			360,
																			0,
																			0,
																			-2147483648});
			this.numEndRotationZ.Name = "numEndRotationZ";
			this.numEndRotationZ.ReadOnly = false;
			this.numEndRotationZ.Size = new System.Drawing.Size(60, 23);
			this.numEndRotationZ.TabIndex = 8;
			this.numEndRotationZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numEndRotationZ.ThousandsSeparator = false;
			this.numEndRotationZ.Value = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			this.numEndRotationZ.ValueChanged += new System.EventHandler(this.numEndRotationZ_ValueChanged);
			this.numEndRotationZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numEndRotation_KeyPress);
			// 
			// lmsLabel4
			// 
			this.lmsLabel4.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsLabel4.LMSContextMenu = null;
			this.lmsLabel4.Location = new System.Drawing.Point(100, 32);
			this.lmsLabel4.Name = "lmsLabel4";
			this.lmsLabel4.Size = new System.Drawing.Size(16, 16);
			this.lmsLabel4.TabIndex = 3;
			this.lmsLabel4.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_lmsLabel4");
			// 
			// numEndRotationX
			// 
			this.numEndRotationX.DecimalPlaces = 1;
			this.numEndRotationX.Hexadecimal = false;
			this.numEndRotationX.Increment = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.numEndRotationX.InterceptArrowKeys = false;
			this.numEndRotationX.LMSContextMenu = null;
			this.numEndRotationX.Location = new System.Drawing.Point(24, 32);
			this.numEndRotationX.Maximum = new System.Decimal(new int[] {
																			360,
																			0,
																			0,
																			0});
			this.numEndRotationX.Minimum = new System.Decimal(new int[] {
																			360,
																			0,
																			0,
																			-2147483648});
			this.numEndRotationX.Name = "numEndRotationX";
			this.numEndRotationX.ReadOnly = false;
			this.numEndRotationX.Size = new System.Drawing.Size(60, 23);
			this.numEndRotationX.TabIndex = 2;
			this.numEndRotationX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numEndRotationX.ThousandsSeparator = false;
			this.numEndRotationX.Value = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			this.numEndRotationX.ValueChanged += new System.EventHandler(this.numEndRotationX_ValueChanged);
			this.numEndRotationX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numEndRotation_KeyPress);
			// 
			// lmsFrameLabel3
			// 
			this.lmsFrameLabel3.Controls.Add(this.lblNumFrames);
			this.lmsFrameLabel3.Controls.Add(this.lmsLabel8);
			this.lmsFrameLabel3.Controls.Add(this.cboMethod);
			this.lmsFrameLabel3.Controls.Add(this.numFrames);
			this.lmsFrameLabel3.Controls.Add(this.chkMovie);
			this.lmsFrameLabel3.Controls.Add(this.lmsLabel7);
			this.lmsFrameLabel3.Controls.Add(this.lblTransparency);
			this.lmsFrameLabel3.Controls.Add(this.lblHCCChannelIndex);
			this.lmsFrameLabel3.Controls.Add(this.lblThreshold);
			this.lmsFrameLabel3.Controls.Add(this.numSliceThickness);
			this.lmsFrameLabel3.Controls.Add(this.numTransparency);
			this.lmsFrameLabel3.Controls.Add(this.cboHCCChannelIndex);
			this.lmsFrameLabel3.Controls.Add(this.numThreshold);
			this.lmsFrameLabel3.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsFrameLabel3.LMSContextMenu = null;
			// This is the options frame's movie-layout position; ArrangeControls moves the frame
			// to x 180 when the end rotation frame is hidden.
			this.lmsFrameLabel3.Location = new System.Drawing.Point(344, 25);
			this.lmsFrameLabel3.Name = "lmsFrameLabel3";
			this.lmsFrameLabel3.Size = new System.Drawing.Size(370, 170);
			this.lmsFrameLabel3.TabIndex = 2;
			this.lmsFrameLabel3.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DProjection_Options");
			// 
			// lblNumFrames
			// 
			this.lblNumFrames.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lblNumFrames.LMSContextMenu = null;
			this.lblNumFrames.Location = new System.Drawing.Point(80, 124);
			this.lblNumFrames.Name = "lblNumFrames";
			this.lblNumFrames.Size = new System.Drawing.Size(100, 24);
			this.lblNumFrames.TabIndex = 6;
			this.lblNumFrames.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_lblNumFrames");
			this.lblNumFrames.Visible = true;
			// 
			// lmsLabel8
			// 
			this.lmsLabel8.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel8.LMSContextMenu = null;
			this.lmsLabel8.Location = new System.Drawing.Point(16, 36);
			this.lmsLabel8.Name = "lmsLabel8";
			this.lmsLabel8.Size = new System.Drawing.Size(240, 16);
			this.lmsLabel8.TabIndex = 5;
			this.lmsLabel8.Text = "To rotate press left, to zoom right mouse button";
			// 
			// cboMethod
			// 
			this.cboMethod.BackColor = System.Drawing.SystemColors.Control;
			this.cboMethod.DataSource = null;
			this.cboMethod.Font = new System.Drawing.Font("UniversCond", 8F);
			this.cboMethod.ForeColor = System.Drawing.Color.White;
			this.cboMethod.ItemHeight = 13;
			// The method handler casts the selected index straight to EProjectionMethod, so each
			// item's position must equal its enum value.
			this.cboMethod.Items.AddRange(new object[] {
														   ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_Maximum"),
														   ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_Average"),
														   ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_Transparent"),
														   ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_HeightColorCoded")});
			this.cboMethod.LMSContextMenu = null;
			this.cboMethod.Location = new System.Drawing.Point(16, 32);
			this.cboMethod.MaxDropDownItem = 10;
			this.cboMethod.Name = "cboMethod";
			this.cboMethod.ReadOnly = false;
			this.cboMethod.SelectedIndex = -1;
			this.cboMethod.SelectedItem = null;
			this.cboMethod.Size = new System.Drawing.Size(116, 23);
			this.cboMethod.TabIndex = 4;
			this.cboMethod.ReadOnly = true;
			this.cboMethod.SelectedIndexChanged += new System.EventHandler(this.cboMethod_SelectedIndexChanged);
			// Hidden like chkMovie; code still sets and reads its selected index.
			this.cboMethod.Visible = false;
			// 
			// numFrames
			// 
			this.numFrames.DecimalPlaces = 0;
			this.numFrames.Hexadecimal = false;
			this.numFrames.Increment = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.numFrames.InterceptArrowKeys = false;
			this.numFrames.LMSContextMenu = null;
			this.numFrames.Location = new System.Drawing.Point(16, 120);
			this.numFrames.Maximum = new System.Decimal(new int[] {
																	  999,
																	  0,
																	  0,
																	  0});
			// A movie has at least two frames and at most 999, with 20 as the default.
			this.numFrames.Minimum = new System.Decimal(new int[] {
																	  2,
																	  0,
																	  0,
																	  0});
			this.numFrames.Name = "numFrames";
			this.numFrames.ReadOnly = false;
			this.numFrames.Size = new System.Drawing.Size(60, 23);
			this.numFrames.TabIndex = 3;
			this.numFrames.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numFrames.ThousandsSeparator = false;
			this.numFrames.Value = new System.Decimal(new int[] {
																	20,
																	0,
																	0,
																	0});
			this.numFrames.Visible = true;
			this.numFrames.ValueChanged += new System.EventHandler(this.numFrames_ValueChanged);
			this.numFrames.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numFrames_KeyPress);
			// 
			// chkMovie
			// 
			this.chkMovie.BackColor = System.Drawing.SystemColors.Control;
			this.chkMovie.Font = new System.Drawing.Font("UniversCond", 8F);
			this.chkMovie.ForeColor = System.Drawing.Color.Black;
			this.chkMovie.LMSContextMenu = null;
			this.chkMovie.Location = new System.Drawing.Point(220, 32);
			this.chkMovie.Name = "chkMovie";
			this.chkMovie.Size = new System.Drawing.Size(128, 21);
			this.chkMovie.TabIndex = 2;
			this.chkMovie.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_chkMovie");
			this.chkMovie.CheckedChanged += new System.EventHandler(this.chkMovie_CheckedChanged);
			this.chkMovie.Visible = false;
			// 
			// lmsLabel7
			// 
			this.lmsLabel7.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel7.LMSContextMenu = null;
			this.lmsLabel7.Location = new System.Drawing.Point(80, 80);
			this.lmsLabel7.Name = "lmsLabel7";
			this.lmsLabel7.Size = new System.Drawing.Size(80, 24);
			this.lmsLabel7.TabIndex = 1;
			this.lmsLabel7.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DProjection_lmsLabel7");
			// 
			// numSliceThickness
			// 
			this.numSliceThickness.DecimalPlaces = 2;
			this.numSliceThickness.Hexadecimal = false;
			// Flags 65536 put 1 in the scale byte, which divides by 10. The step and the minimum
			// are therefore 0.1, the start value 10 becomes 1.0, and the maximum is 99.
			this.numSliceThickness.Increment = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				65536});
			this.numSliceThickness.InterceptArrowKeys = false;
			this.numSliceThickness.LMSContextMenu = null;
			this.numSliceThickness.Location = new System.Drawing.Point(16, 76);
			this.numSliceThickness.Maximum = new System.Decimal(new int[] {
																			  99,
																			  0,
																			  0,
																			  0});
			this.numSliceThickness.Minimum = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  65536});
			this.numSliceThickness.Name = "numSliceThickness";
			this.numSliceThickness.ReadOnly = false;
			this.numSliceThickness.Size = new System.Drawing.Size(60, 23);
			this.numSliceThickness.TabIndex = 0;
			this.numSliceThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numSliceThickness.ThousandsSeparator = false;
			this.numSliceThickness.Value = new System.Decimal(new int[] {
																			10,
																			0,
																			0,
																			65536});
			this.numSliceThickness.ValueChanged += new System.EventHandler(this.numSliceThickness_ValueChanged);
			this.numSliceThickness.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numEndRotation_KeyPress);
			// 
			// lblTransparency
			// 
			this.lblTransparency.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lblTransparency.LMSContextMenu = null;
			// This label and lblHCCChannelIndex share a position, as numTransparency and
			// cboHCCChannelIndex do; the projection method decides which control of each pair is
			// shown.
			this.lblTransparency.Location = new System.Drawing.Point(284, 80);
			this.lblTransparency.Name = "lblTransparency";
			this.lblTransparency.Size = new System.Drawing.Size(80, 24);
			this.lblTransparency.TabIndex = 1;
			this.lblTransparency.Text = "% " + ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_lblTransparency");
			// 
			// numTransparency
			// 
			this.numTransparency.DecimalPlaces = 0;
			this.numTransparency.Hexadecimal = false;
			// 10 with scale 1 is 1.0, so the percentage steps by one, from a minimum of 1.0 up to
			// 100, and starts at 1.0.
			this.numTransparency.Increment = new System.Decimal(new int[] {
																			  10,
																			  0,
																			  0,
																			  65536});
			this.numTransparency.InterceptArrowKeys = false;
			this.numTransparency.LMSContextMenu = null;
			this.numTransparency.Location = new System.Drawing.Point(220, 76);
			this.numTransparency.Maximum = new System.Decimal(new int[] {
																			100,
																			0,
																			0,
																			0});
			this.numTransparency.Minimum = new System.Decimal(new int[] {
																			10,
																			0,
																			0,
																			65536});
			this.numTransparency.Name = "numTransparency";
			this.numTransparency.ReadOnly = false;
			this.numTransparency.Size = new System.Drawing.Size(60, 23);
			this.numTransparency.TabIndex = 11;
			this.numTransparency.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numTransparency.ThousandsSeparator = false;
			this.numTransparency.Value = new System.Decimal(new int[] {
																		  10,
																		  0,
																		  0,
																		  65536});
			this.numTransparency.ValueChanged += new System.EventHandler(this.numTransparency_ValueChanged);
			this.numTransparency.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numEndRotation_KeyPress);
			// 
			// lblHCCChannelIndex
			// 
			this.lblHCCChannelIndex.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lblHCCChannelIndex.LMSContextMenu = null;
			this.lblHCCChannelIndex.Location = new System.Drawing.Point(284, 80);
			this.lblHCCChannelIndex.Name = "lblHCCChannelIndex";
			this.lblHCCChannelIndex.Size = new System.Drawing.Size(80, 24);
			this.lblHCCChannelIndex.TabIndex = 1;
			this.lblHCCChannelIndex.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_lblHCCChannelIndex");
			// 
			// cboHCCChannelIndex
			// 
			this.cboHCCChannelIndex.BackColor = System.Drawing.SystemColors.Control;
			this.cboHCCChannelIndex.DataSource = null;
			this.cboHCCChannelIndex.Font = new System.Drawing.Font("UniversCond", 8F);
			this.cboHCCChannelIndex.ForeColor = System.Drawing.Color.White;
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
			this.cboHCCChannelIndex.SelectedIndexChanged += new System.EventHandler(this.cboHCCChannelIndex_SelectedIndexChanged);
			// 
			// lblThreshold
			// 
			this.lblThreshold.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lblThreshold.LMSContextMenu = null;
			this.lblThreshold.Location = new System.Drawing.Point(284, 124);
			this.lblThreshold.Name = "lblThreshold";
			this.lblThreshold.Size = new System.Drawing.Size(80, 24);
			this.lblThreshold.TabIndex = 1;
			this.lblThreshold.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_lblThreshold");
			// 
			// numThreshold
			// 
			uint resolution =  8;

			// Starts from 8 bits when the image has no channel, which gives a maximum of 255;
			// otherwise it uses the first channel's resolution.
			if ( m_CurrentImageDesc.NumberOfChannels > 0)
				resolution = m_CurrentImageDesc.GetChannelDescription( 0).Resolution;

			this.numThreshold.DecimalPlaces = 0;
			this.numThreshold.Hexadecimal = false;
			this.numThreshold.Increment = new System.Decimal(new int[] {
																		   10,
																		   0,
																		   0,
																		   65536});
			this.numThreshold.InterceptArrowKeys = false;
			this.numThreshold.LMSContextMenu = null;
			this.numThreshold.Location = new System.Drawing.Point(220, 120);
			// 2^resolution − 1: 8 bits gives 255 and 16 bits gives 65535.
			this.numThreshold.Maximum = new System.Decimal(new int[] {
																		 (int)( (1 << (int) resolution) - 1),
																		 0,
																		 0,
																		 0});
			// 0 with scale 1 is zero; the step and the start value below, 10 and 100 with scale 1,
			// are 1.0 and 10.0.
			this.numThreshold.Minimum = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 65536});
			this.numThreshold.Name = "numThreshold";
			this.numThreshold.ReadOnly = false;
			this.numThreshold.Size = new System.Drawing.Size(60, 23);
			this.numThreshold.TabIndex = 12;
			this.numThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numThreshold.ThousandsSeparator = false;
			this.numThreshold.Value = new System.Decimal(new int[] {
																	   100,
																	   0,
																	   0,
																	   65536});
			this.numThreshold.ValueChanged += new System.EventHandler(this.numThreshold_ValueChanged);
			this.numThreshold.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numEndRotation_KeyPress);
			// 
			// lmsButtonSetStart
			// 
			this.lmsButtonSetStart.BackColor = System.Drawing.SystemColors.Control;
			this.lmsButtonSetStart.FixAlignment = true;
			this.lmsButtonSetStart.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
			this.lmsButtonSetStart.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonSetStart.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonSetStart.LMSContextMenu = null;
			// Set start and set end sit under the first two frames and are shown only in the movie
			// layout; they copy the external rotation into the start or end rotation.
			this.lmsButtonSetStart.Location = new System.Drawing.Point(40, 201);
			this.lmsButtonSetStart.Name = "lmsButtonSetStart";
			this.lmsButtonSetStart.SecondTextLine = "";
			this.lmsButtonSetStart.Size = new System.Drawing.Size(100, 25);
			this.lmsButtonSetStart.TabIndex = 1;
			this.lmsButtonSetStart.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Crop_SetStart");
			this.lmsButtonSetStart.Valid = false;
			this.lmsButtonSetStart.Click += new System.EventHandler(this.lmsButtonSetStart_Click);
			// 
			// lmsButtonSetEnd
			// 
			this.lmsButtonSetEnd.BackColor = System.Drawing.SystemColors.Control;
			this.lmsButtonSetEnd.FixAlignment = true;
			this.lmsButtonSetEnd.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
			this.lmsButtonSetEnd.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonSetEnd.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonSetEnd.LMSContextMenu = null;
			this.lmsButtonSetEnd.Location = new System.Drawing.Point(205, 201);
			this.lmsButtonSetEnd.Name = "lmsButtonSetEnd";
			this.lmsButtonSetEnd.SecondTextLine = "";
			this.lmsButtonSetEnd.Size = new System.Drawing.Size(100, 25);
			this.lmsButtonSetEnd.TabIndex = 2;
			this.lmsButtonSetEnd.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Crop_SetEnd");
			this.lmsButtonSetEnd.Valid = false;
			this.lmsButtonSetEnd.Click += new System.EventHandler(this.lmsButtonSetEnd_Click);
			// 
			// Module3DTopo
			// 
			this.Controls.Add(this.lmsFrameLabel3);
			this.Controls.Add(this.lmsFrameLabel2);
			this.Controls.Add(this.lmsFrameLabel1);
			this.Controls.Add(this.lmsButtonSetStart);
			this.Controls.Add(this.lmsButtonSetEnd);
			// The panel width follows the options frame's right edge plus 16, so 344 + 370 + 16 =
			// 730; InitialiseControls records this width as the movie width.
			this.Size = new System.Drawing.Size(this.lmsFrameLabel3.Left + this.lmsFrameLabel3.Width + 16, 208);
			this.lmsFrameLabel1.ResumeLayout(false);
			this.lmsFrameLabel2.ResumeLayout(false);
			this.lmsFrameLabel3.ResumeLayout(false);
			this.ResumeLayout(false);

            // The controls are filled after layout resumes; this step also runs the movie handler
            // and ArrangeControls, which may narrow the panel.
            this.InitialiseControls();

		}

        /// <summary>
        /// Lists channels by one-based number, so the combo index equals the zero-based channel
        /// index: three channels give items 1, 2, 3, and choosing 2 means index 1. Clearing drops
        /// any selection, so InitialiseControls and the method handler set SelectedIndex again
        /// afterwards.
        /// </summary>
        private void InitializeChannelCombobox()
        {
            int nNumChannels = m_CurrentImageDesc.NumberOfChannels;

            this.cboHCCChannelIndex.Items.Clear();
            for (int ch = 0; ch < nNumChannels; ++ch)
            {
                this.cboHCCChannelIndex.Items.Add(ch + 1);
            }
        }

        /// <summary>
        /// Copies the parameter set into every control once the controls exist, shows only the
        /// options that fit the projection method, then lays out the panel and runs the movie
        /// handler.
        /// </summary>
        private void InitialiseControls()
        {
            ParameterSet NewParams = m_EntryProjectionFilterParams.Get() as ParameterSet;

            // The position and width captured here belong to the full movie layout built in
            // InitComponent. This must happen before ArrangeControls first runs, which setting
            // chkMovie below already does through its handler, because ArrangeControls may move
            // the options frame and shrink the panel.
            m_MovieOptionsPosition = lmsFrameLabel3.Left;
            m_MovieSize = this.Width;

            // If this assignment changes Checked, it can run chkMovie_CheckedChanged, which resets
            // the angle boxes and writes the set back before the fields below are copied.
            chkMovie.Checked = NewParams.CreateMovie;

            int nSelectedIndex = (int)NewParams.ProjectionMethod;
            cboMethod.SelectedIndex = nSelectedIndex;

            numSliceThickness.Value = (decimal)NewParams.SliceThickness;
            numTransparency.Value = (decimal)(NewParams.Transparency * 100);

            // The list is built before the stored channel index is selected, because that index
            // refers to its items.
            this.InitializeChannelCombobox();

            cboHCCChannelIndex.SelectedIndex = NewParams.HCCChannelIndex;
            numThreshold.Value = (decimal)NewParams.Threshold;
			 
            numViewingAngleX.ValueWithoutEvent = (decimal) NewParams.ViewingAngle.X;
            numViewingAngleY.ValueWithoutEvent = (decimal) NewParams.ViewingAngle.Y;
            numViewingAngleZ.ValueWithoutEvent = (decimal) NewParams.ViewingAngle.Z;

            numEndRotationX.ValueWithoutEvent = (decimal) NewParams.EndRotation.X;
            numEndRotationY.ValueWithoutEvent = (decimal) NewParams.EndRotation.Y;
            numEndRotationZ.ValueWithoutEvent = (decimal) NewParams.EndRotation.Z;

            // Transparent shows the transparency and threshold pair, height colour coded shows the
            // channel choice, and every other method hides all of them;
            // cboMethod_SelectedIndexChanged applies the same rule.
            if (NewParams.ProjectionMethod == EProjectionMethod.Transparent ) 
            {
                numTransparency.Show();
                numThreshold.Show();
                lblTransparency.Show();
                lblThreshold.Show();
                cboHCCChannelIndex.Hide();
                lblHCCChannelIndex.Hide();
            }
            else if (NewParams.ProjectionMethod == EProjectionMethod.HColorCoded)
            {
                cboHCCChannelIndex.Show();
                lblHCCChannelIndex.Show();

                numTransparency.Hide();
                numThreshold.Hide();
                lblTransparency.Hide();
                lblThreshold.Hide();

            }
            else
            {
                numTransparency.Hide();
                numThreshold.Hide();
                lblTransparency.Hide();
                lblThreshold.Hide();

                cboHCCChannelIndex.Hide();
                lblHCCChannelIndex.Hide();

            }

            this.ArrangeControls();
            // The movie handler is also called directly, with a null argument, so its resets and
            // frame count apply even when Checked did not change above.
            chkMovie_CheckedChanged(this, null);
        }

        /// <summary>
        /// Stores the chosen method and switches the option controls to match it; for height colour
        /// coded it also rebuilds the channel list and reselects the stored channel.
        /// </summary>
        private void cboMethod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
            int nSelectedIndex = cboMethod.SelectedIndex;

            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;
            // The selected index becomes the enum value directly, which relies on the item order
            // set in InitComponent.
            f.ProjectionMethod = (EProjectionMethod)nSelectedIndex;

            if (f.ProjectionMethod == EProjectionMethod.Transparent )
            {
                numTransparency.Show();
                numThreshold.Show();
                lblTransparency.Show();
                lblThreshold.Show();
                cboHCCChannelIndex.Hide();
                lblHCCChannelIndex.Hide();
            }
            else if ( f.ProjectionMethod == EProjectionMethod.HColorCoded )
            {
                cboHCCChannelIndex.Show();
                lblHCCChannelIndex.Show();

                // The set is fetched again for the stored channel index before the list is
                // rebuilt, because rebuilding clears the selection.
                ParameterSet h = m_EntryProjectionFilterParams.Get() as ParameterSet;
                this.InitializeChannelCombobox();
                cboHCCChannelIndex.SelectedIndex = h.HCCChannelIndex;

                numTransparency.Hide();
                numThreshold.Hide();
                lblTransparency.Hide();
                lblThreshold.Hide();

            } else 
            {
                numTransparency.Hide();
                numThreshold.Hide();
                lblTransparency.Hide();
                lblThreshold.Hide();

                cboHCCChannelIndex.Hide();
                lblHCCChannelIndex.Hide();

            }
            
            // The set, now holding the new method, is written back only after the visibility
            // changes.
            m_EntryProjectionFilterParams.Set(f);
            SubjectManager.Update(m_Observer);

        }

        /// <summary>
        /// All six angle handlers follow one pattern. Each reads the set, stores one axis truncated
        /// to int (12.7 becomes 12), pushes the whole start or end rotation to the external entry,
        /// writes the set back and notifies.
        /// </summary>
        private void numEndRotationX_ValueChanged(object sender, System.EventArgs e)
        {
            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;
            f.EndRotation.X = (int)(numEndRotationX.Value);
            // The external entry is set to the end rotation, so the outside view follows whichever
            // of the two rotations was edited last.
            m_EntryExternalRotation.Set(f.EndRotation);
            m_EntryProjectionFilterParams.Set(f);
            SubjectManager.Update(m_Observer);
        }

        private void numEndRotationY_ValueChanged(object sender, System.EventArgs e)
        {
            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;
            f.EndRotation.Y = (int)(numEndRotationY.Value);
            m_EntryExternalRotation.Set(f.EndRotation);
            m_EntryProjectionFilterParams.Set(f);
            SubjectManager.Update(m_Observer);
        }

        private void numEndRotationZ_ValueChanged(object sender, System.EventArgs e)
        {
            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;
            f.EndRotation.Z = (int)(numEndRotationZ.Value);
            m_EntryExternalRotation.Set(f.EndRotation);
            m_EntryProjectionFilterParams.Set(f);
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Same steps as the end rotation handlers, applied to the viewing angle, which the movie
        /// layout labels as the start rotation.
        /// </summary>
        private void numViewingAngleX_ValueChanged(object sender, System.EventArgs e)
        {
            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;
            f.ViewingAngle.X = (int)(numViewingAngleX.Value);
            m_EntryExternalRotation.Set(f.ViewingAngle);
            m_EntryProjectionFilterParams.Set(f);
            SubjectManager.Update(m_Observer);
        }

        private void numViewingAngleY_ValueChanged(object sender, System.EventArgs e)
        {
            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;
            f.ViewingAngle.Y = (int)(numViewingAngleY.Value);
            m_EntryExternalRotation.Set(f.ViewingAngle);
            m_EntryProjectionFilterParams.Set(f);
            SubjectManager.Update(m_Observer);
        }

        private void numViewingAngleZ_ValueChanged(object sender, System.EventArgs e)
        {
            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;
            f.ViewingAngle.Z = (int)(numViewingAngleZ.Value);
            m_EntryExternalRotation.Set(f.ViewingAngle);
            m_EntryProjectionFilterParams.Set(f);
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Chooses between two layouts from the image dimensions and the movie flag. The movie
        /// layout is the recorded width and 238 high, with both rotation frames and the set
        /// buttons. Otherwise the panel is 208 high and the options frame moves left into the end
        /// rotation frame's place.
        /// </summary>
        public void ArrangeControls()
        {
            // Does nothing while minimized, which keeps the 25-pixel height that the Minimized
            // setter set.
            if (m_bMinimized)
                return;

            // True for an image with exactly two dimensions that are X and Y, or exactly two that
            // are T and Z; any other shape disables the rotation frames and the movie option.
            bool bIsXYTOrXYZTimeSerie = m_CurrentImageDesc.HasDimension(EDimIdentifier.X) &&
                m_CurrentImageDesc.HasDimension(EDimIdentifier.Y) && m_CurrentImageDesc.NumberOfDimensions == 2;
            bIsXYTOrXYZTimeSerie |= m_CurrentImageDesc.HasDimension(EDimIdentifier.T) &&
                m_CurrentImageDesc.HasDimension(EDimIdentifier.Z) && m_CurrentImageDesc.NumberOfDimensions == 2;

            ParameterSet NewParams = m_EntryProjectionFilterParams.Get() as ParameterSet;

            // Assigning Checked can run chkMovie_CheckedChanged, which calls this method again; on
            // that second pass Checked already has this value.
            chkMovie.Checked = bIsXYTOrXYZTimeSerie &&  ( NewParams.CreateMovie ||  m_CurrentImageDesc.NumberOfDimensions > 3);
            chkMovie.Enabled = bIsXYTOrXYZTimeSerie && m_CurrentImageDesc.NumberOfDimensions < 4;

            // The frame count is visible only in movie mode, and editable only while the movie
            // option is enabled.
            lblNumFrames.Visible = chkMovie.Checked;
            numFrames.Visible = chkMovie.Checked;
            numFrames.Enabled = chkMovie.Enabled;

            lmsFrameLabel1.Enabled = bIsXYTOrXYZTimeSerie;
            lmsFrameLabel2.Enabled = bIsXYTOrXYZTimeSerie;
            // The end rotation frame appears only in movie mode, and only for images with fewer
            // than four dimensions.
            lmsFrameLabel2.Visible = chkMovie.Checked  && m_CurrentImageDesc.NumberOfDimensions < 4;

            // Movie layout: the options frame goes back to its recorded left edge, the first frame
            // is relabelled as the start rotation, and the panel returns to the recorded width and
            // 238 high to fit the set buttons.
            if ( chkMovie.Checked && m_CurrentImageDesc.NumberOfDimensions < 4 )
            {
                lmsFrameLabel3.Left = m_MovieOptionsPosition;
                lmsFrameLabel1.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DTopo_StartRotation");
                this.Width = m_MovieSize;
                this.Height = 238;
                lmsButtonSetStart.Visible = true;
                lmsButtonSetEnd.Visible = true;

            }
            else
            {
                this.Height = 208;
                // Compact layout: the options frame takes the hidden end rotation frame's place at
                // x 180, which gives a width of 180 + 370 + 16 = 566.
                lmsFrameLabel3.Left = lmsFrameLabel2.Left;
                lmsFrameLabel1.Text = ResLibrary.ResObj.Instance.GetString("ID_Module3DProjection_ViewingAngle");
                this.Width = lmsFrameLabel3.Left + lmsFrameLabel3.Width + 16;
                lmsButtonSetStart.Visible = false;
                lmsButtonSetEnd.Visible = false;

            }
        }

        /// <summary>
        /// Stores the selected combo index as the channel index, so index 0 means the item shown as
        /// channel 1.
        /// </summary>
        private void cboHCCChannelIndex_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;

            f.HCCChannelIndex = cboHCCChannelIndex.SelectedIndex;
            m_EntryProjectionFilterParams.Set(f);
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Records the movie flag and resets the rotations. With the movie on, the start rotation
        /// turns to −45 and the end to +45 about Y, with X and Z at zero, and the frame count comes
        /// from numFrames. With it off, the viewing angle goes to zero and the frame count becomes
        /// 1.
        /// </summary>
        private void chkMovie_CheckedChanged(object sender, System.EventArgs e)
        {
            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;

            f.CreateMovie = chkMovie.Checked;

            if (chkMovie.Checked)
            {
                f.FrameCount = (int)numFrames.Value;

                // These are Value assignments, so each box that changes can run its own handler
                // and write the set and the external rotation before the fields below are copied
                // into f.
                numViewingAngleY.Value = (decimal)-45;
                numEndRotationY.Value = (decimal)45;
                numViewingAngleX.Value = 0;
                numEndRotationX.Value = 0;
                numViewingAngleZ.Value = 0;
                numEndRotationZ.Value = 0;
                // The rotation fields are copied from the boxes after the resets, so f ends up
                // with the same numbers the boxes show.
                f.EndRotation.X = (double)numEndRotationX.Value;
                f.EndRotation.Y = (double)numEndRotationY.Value;
                f.EndRotation.Z = (double)numEndRotationZ.Value;

                f.ViewingAngle.X = (double)numViewingAngleX.Value;
                f.ViewingAngle.Y = (double)numViewingAngleY.Value;
                f.ViewingAngle.Z = (double)numViewingAngleZ.Value;

            }
            else
            {
                // Only the viewing angle is reset here; the end rotation keeps its last value
                // while its frame is hidden.
                numViewingAngleY.Value = 0;
                numViewingAngleX.Value = 0;
                numViewingAngleZ.Value = 0;
                f.ViewingAngle.X = (double)numViewingAngleX.Value;
                f.ViewingAngle.Y = (double)numViewingAngleY.Value;
                f.ViewingAngle.Z = (double)numViewingAngleZ.Value;
                f.FrameCount = 1;	
            }

            // The set is stored before ArrangeControls runs, because ArrangeControls reads
            // CreateMovie back from the entry to choose the layout.
            m_EntryProjectionFilterParams.Set(f);
            ArrangeControls();
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// The frame count goes straight into the set; numFrames limits it to 2 through 999.
        /// </summary>
        private void numFrames_ValueChanged(object sender, System.EventArgs e)
        {
            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;

            f.FrameCount = (int)numFrames.Value;

            m_EntryProjectionFilterParams.Set(f);
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Slice thickness is stored as a double; the box limits it to 0.1 through 99.
        /// </summary>
        private void numSliceThickness_ValueChanged(object sender, System.EventArgs e)
        {
            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;
            f.SliceThickness = (double)numSliceThickness.Value;

            m_EntryProjectionFilterParams.Set(f);
            SubjectManager.Update(m_Observer);
        }

        private void numTransparency_ValueChanged(object sender, System.EventArgs e)
        {
            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;
            // Percent to fraction: 35 becomes 0.35.
            f.Transparency = (double)numTransparency.Value / 100;

            m_EntryProjectionFilterParams.Set(f);
            SubjectManager.Update(m_Observer);
        }

        private void numThreshold_ValueChanged(object sender, System.EventArgs e)
        {
            ParameterSet f = m_EntryProjectionFilterParams.Get() as ParameterSet;
            // The threshold is stored as an int, so any fraction is dropped; the box shows no
            // decimal places.
            f.Threshold = (int)numThreshold.Value;

            m_EntryProjectionFilterParams.Set(f);
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Swallows every key except digits, backspace (8) and the first character of the culture's
        /// group separator, by marking the event handled.
        /// </summary>
        private void numFrames_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            NumberFormatInfo nfo = CultureInfo.CurrentCulture.NumberFormat;
            char separator = nfo.NumberGroupSeparator[0];
            if (!(Char.IsNumber(e.KeyChar)) && e.KeyChar != 8 && e.KeyChar != separator)
            {
                e.Handled = true;
            }

        }
        /// <summary>
        /// Same filter as numFrames_KeyPress, but it also lets through the first character of the
        /// culture's decimal separator; the angle, slice, transparency and threshold boxes use it.
        /// </summary>
        private void numEndRotation_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            NumberFormatInfo nfo = CultureInfo.CurrentCulture.NumberFormat;
            char separator = nfo.NumberGroupSeparator[0];
            char separator_my = nfo.NumberDecimalSeparator[0];
            if (!(Char.IsNumber(e.KeyChar)) && e.KeyChar != 8 && e.KeyChar != separator_my && (e.KeyChar != separator))
            {
                e.Handled = true;
            }

        }
        /// <summary>
        /// Takes the current external rotation as the movie's start rotation. The set is written
        /// first, then the viewing angle boxes receive the values, and their handlers read that
        /// stored set back.
        /// </summary>
        private void lmsButtonSetStart_Click(object sender, System.EventArgs e)
        {
            ParameterSet newProjectionParams = m_EntryProjectionFilterParams.Get() as ParameterSet;
            newProjectionParams.ViewingAngle = m_EntryExternalRotation.Get() as Rotation3D;
            // Written before the boxes change, because each box's handler fetches the set from the
            // entry and stores its axis again.
            m_EntryProjectionFilterParams.Set(newProjectionParams);
            numViewingAngleX.Value = (decimal)newProjectionParams.ViewingAngle.X;
            numViewingAngleY.Value = (decimal)newProjectionParams.ViewingAngle.Y;
            numViewingAngleZ.Value = (decimal)newProjectionParams.ViewingAngle.Z;
        }

        /// <summary>
        /// Takes the current external rotation as the end rotation by copying its three components
        /// into the set's existing EndRotation. It then updates the end rotation boxes, whose
        /// handlers store each axis and push the end rotation to the external entry.
        /// </summary>
        private void lmsButtonSetEnd_Click(object sender, System.EventArgs e)
        {
            ParameterSet newProjectionParams = m_EntryProjectionFilterParams.Get() as ParameterSet;
            Rotation3D lastParam = newProjectionParams.ViewingAngle;
            Rotation3D newAngle = m_EntryExternalRotation.Get() as Rotation3D;
            // Components are copied one by one into the existing end rotation, whereas the start
            // button replaces the viewing angle object outright.
            newProjectionParams.EndRotation.X = newAngle.X;
            newProjectionParams.EndRotation.Y = newAngle.Y;
            newProjectionParams.EndRotation.Z = newAngle.Z;
            m_EntryProjectionFilterParams.Set(newProjectionParams);
            // The boxes are given the new values after the set is stored, so each handler reads
            // the updated end rotation before truncating its own axis.
            numEndRotationX.Value = (decimal)newAngle.X;
            numEndRotationY.Value = (decimal)newAngle.Y;
            numEndRotationZ.Value = (decimal)newAngle.Z;
        }
		
	}
}
