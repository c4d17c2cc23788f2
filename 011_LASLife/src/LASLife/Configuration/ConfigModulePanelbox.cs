/*
 * Provides the configuration page for the panel box hardware: a control listing each panel with
 * its assigned type and sensitivity, an assignment frame with list boxes for choosing a panel's
 * type and sensitivity, a template module and, only when the panel box is USB, illumination knobs
 * for display intensity and contrast with a preview swatch. Every value is read from and written
 * back to the panel box nodes under ServerStateNode_Root.Instance.Confocal.PanelBox, and each
 * write is followed by m_Observer.Update and a refresh of the affected controls. Changes coming
 * from the server arrive through OnUpdateObserver, which repaints the panel control and list
 * boxes. The base class drives the order: InitModule sets caption and help bitmap, CreateControls
 * builds and then fills the children, and RelocateTabControls lays them out and sizes the tab
 * control and the page itself.
 */
#region Using directives

using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.Drawing;
using VelmeTro.General;
using SoftwarePatterns;
using HWServerConnection;

using LASLife.Controls;
using LASLife.Configuration;
using LASLife.Modules;

#endregion


namespace LASLife.Configuration
{
	/// <summary>
	/// Configuration module for a panelbox
	/// </summary>
	public class ConfigModulePanelBox : ConfigBaseModule
	{
		/// <summary>
		/// Created only when the panel box is USB, together with the knobs, their labels and the
		/// preview panel; in the other case all of these stay null.
		/// </summary>
		private RALVONOFrameLabel m_FrameIllumination;
		private RALVONOFrameLabel m_FrameAssignment;
		/// <summary>
		/// Its SelectedIndex is the position of the chosen panel in the PanelBox enumeration, and
		/// every handler below resolves the current panel from it.
		/// </summary>
		private PanelBoxControl m_PanelBoxControl;
		/// <summary>
		/// Lists panel type display names from PanelNameList; because the box is sorted, a list
		/// position does not match an array position, so entries are always matched by string.
		/// </summary>
		private LMSListBox m_ValueListBox;
		/// <summary>
		/// Holds the selected panel's sensitivity descriptions in array order, so its SelectedIndex
		/// maps directly onto the panel's CurrentListIndex.
		/// </summary>
		private LMSListBox m_SensitivityListBox;		
		private LMSKnobControl m_KnobControlIntensity;
		private LMSKnobControl m_KnobControlContrast;
		private LMSLabel m_LabelIntensity;
		private LMSLabel m_LabelContrast;
        private LMSBufferedPanel m_PaintPanel;
		private ModulePanelboxTemplate m_ModulePanelboxTemplate;
        protected Bitmap m_Bitmap_help;
        private LMSButton m_ButtonUserSensitivity;

        /// <summary>
        /// Blue level (0-255) used for the preview fill and the text grey level; 255 until
        /// SetDisplayColor first runs.
        /// </summary>
        int m_ColorValue = 255;
        /// <summary>
        /// Alpha of the preview text; at its start value of 0 the text is fully transparent until
        /// SetDisplayContrast runs.
        /// </summary>
        int m_Contrast = 0;

		/// <summary>
		/// Constructor
		/// </summary>
		public ConfigModulePanelBox() : base()
		{
			//Primary observer needs an update
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // LinkHelp : retrieves HtmlHelp-file from Readme directory and associates it with dialog
            LinkHelp("DLG_configuration_usb_control_panel.html");
			
			//Registration of the observers
            foreach (ServerStateNode_Panel aPanel in ServerStateNode_Root.Instance.Confocal.PanelBox)
            {
                // Each panel node is registered so that OnUpdateObserver can later ask which of
                // its entries changed.
                m_Observer.Register(aPanel);
            }
		}

		/// <summary>
		/// Dispose method
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// No resources of its own are released here; the controls are children of the tab page
			// and frames.
			base.Dispose(disposing);			   
		}

		/// <summary>
		/// OnUpdateObserver
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
           // Any change of a panel's type name, sensitivity index or user sensitivity value
           // triggers a full refresh of the list boxes and panel control; the three checks are
           // independent, so one panel with several changed entries refreshes several times.
           foreach (ServerStateNode_Panel aPanel in ServerStateNode_Root.Instance.Confocal.PanelBox)
            {
                if (m_Observer.HasEntryChanged(aPanel.TypeName))
                {
                    UpdateListBoxes();
                    InitPanelBoxControl();
                }
                if (m_Observer.HasEntryChanged(aPanel.CurrentListIndex))
                {
                    UpdateListBoxes();
                    InitPanelBoxControl();
                }
                if (m_Observer.HasEntryChanged(aPanel.UserSelectivityValue))
                {
                    UpdateListBoxes();
                    InitPanelBoxControl();
                }
                
            }
		}

		/// <summary>
		/// m_PanelBoxControl_SelectedIndexChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_PanelBoxControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only the list boxes follow the newly chosen panel; the panel control's own texts are
			// unchanged by a selection.
			UpdateListBoxes();
		}

		/// <summary>
		/// m_ValueListBox_SelectedIndexChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_ValueListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
            // PanelNameList and PanelTypeList are parallel arrays: the display name at index i
            // belongs to the key at the same index, and only the key is written to the node.
            Array arrayNumber   = (Array)ServerStateNode_Root.Instance.Confocal.PanelBox.PanelTypeList.Get();
            Array arrayName     = (Array)ServerStateNode_Root.Instance.Confocal.PanelBox.PanelNameList.Get();			

			ServerStateNode_Panel aPanelBox = null;
            int count = 0;
			// Walks the enumeration to the position held in SelectedIndex; if no panel sits at
			// that position, aPanelBox stays null and the handler does nothing.
			foreach (ServerStateNode_Panel aPanel in ServerStateNode_Root.Instance.Confocal.PanelBox)
			{
				if (count == m_PanelBoxControl.SelectedIndex) 
				{
					aPanelBox = aPanel;
					break;
				}
				count ++;
			} 

			if (aPanelBox != null)
			{
				string selected = (string) m_ValueListBox.Items[m_ValueListBox.SelectedIndex];
				// Skips the write when the list box only mirrors the panel's current type, as
				// happens when UpdateListBoxes sets the selection programmatically.
				if (selected != (string) aPanelBox.TypeName.Get()) 
				{						
					// For example, if the user picks the name at index 3 of PanelNameList, the
					// string at index 3 of PanelTypeList becomes the panel's KeyName; the first
					// matching name wins and the method returns.
					for (int i = 0; i < arrayName.Length; i ++) 
					{
						string displayName = (string)arrayName.GetValue(i);
                        if (displayName == selected)
						{
							aPanelBox.KeyName.Set((string)arrayNumber.GetValue(i));
							m_Observer.Update();
							InitPanelBoxControl();
							UpdateListBoxes();
                            // Setting the template module's SelectedIndex to -1 after a manual
                            // assignment change clears its selection.
                            m_ModulePanelboxTemplate.SelectedIndex = -1;
							return;
						}
					} 
				}
			}   
		}

		/// <summary>
		/// m_SensitivityListBox_SelectedIndexChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_SensitivityListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Resolves the selected panel in the same way as the value list handler.
			int count = 0;
			ServerStateNode_Panel aPanelBox = null;
			foreach (ServerStateNode_Panel aPanel in ServerStateNode_Root.Instance.Confocal.PanelBox)
			{
				if (count == m_PanelBoxControl.SelectedIndex) 
				{
					aPanelBox = aPanel;
					break;
				}
				count ++;
			} 

			if (aPanelBox != null)
			{
                // The template selection is cleared only when the chosen sensitivity differs from
                // the stored one, but the index is written back in either case.
                if ((int)aPanelBox.CurrentListIndex.Get() != m_SensitivityListBox.SelectedIndex)
                    m_ModulePanelboxTemplate.SelectedIndex = -1;
				aPanelBox.CurrentListIndex.Set(m_SensitivityListBox.SelectedIndex);
				m_Observer.Update();
				InitPanelBoxControl();
			}		
		}

		/// <summary>
		/// m_KnobControlIntensity_ValueChanged
		/// </summary>
		/// <param name="Sender"></param>
		private void m_KnobControlIntensity_ValueChanged(object Sender)
		{
			// The knob's inner text always shows its raw value followed by a percent sign,
			// whatever the Minimum and Maximum are.
			m_KnobControlIntensity.InnerText = m_KnobControlIntensity.Value.ToString() + " %";
			ServerStateNode_Root.Instance.Confocal.PanelBox.DisplayIntensity.Set(m_KnobControlIntensity.Value);
			m_Observer.Update();
            // Recomputes the preview colour from the new knob value and repaints the swatch at
            // once.
            SetDisplayColor();
		}

        /// <summary>
        /// m_KnobControlContrast_ValueChanged
        /// </summary>
        /// <param name="Sender"></param>
        private void m_KnobControlContrast_ValueChanged(object Sender)
        {
            m_KnobControlContrast.InnerText = m_KnobControlContrast.Value.ToString() + " %";
            ServerStateNode_Root.Instance.Confocal.PanelBox.DisplayContrast.Set(m_KnobControlContrast.Value);
            m_Observer.Update();
            // Recomputes the preview text alpha from the new knob value and repaints the swatch at
            // once.
            SetDisplayContrast();
        }

        /// <summary>
        /// m_PaintPanel_Paint
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_PaintPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // The fill is pure blue at the current intensity level, while the text is grey at the
            // same level with the contrast value as its alpha.
            Color color = Color.FromArgb(0, 0, m_ColorValue);
            Color contrast = Color.FromArgb(m_Contrast, m_ColorValue, m_ColorValue, m_ColorValue);
            Brush brush = new SolidBrush(color);

            Rectangle rectangle = m_PaintPanel.ClientRectangle;
            // Shrinks the area by 2 pixels on every side; for the 120x40 preview panel the fill
            // and rounded border cover a 116x36 rectangle starting at (2,2).
            rectangle.Inflate(-2, -2);
            graphics.FillRectangle(brush, rectangle);
            Draw.RoundedRectangle(graphics, LMSColor.BlackBlue, 2f, rectangle, new Size(5, 5));

            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Center;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graphics.TextContrast = 0;
            graphics.DrawString(
                "Display",
                FontHelper.GetUniversB67Font(14f, FontStyle.Regular),
                new SolidBrush(contrast),
                rectangle,
                stringFormat);
        }
		
        /// <summary>
        /// OnPaint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Adds nothing to the base painting; the preview is drawn by m_PaintPanel_Paint on its
            // own panel.
            base.OnPaint(e);            
       }

        /// <summary>
        /// OnResize
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Layout is not done here but in RelocateTabControls, which the base class calls.
            base.OnResize(e);
        }
		#region Init and create the child controls

		/// <summary>
		/// Init the module 
		/// </summary>
		protected override void InitModule()
		{
			// Caption and help bitmap come from the resource library by key.
			Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModulePanelBox_Caption");
            m_Bitmap_help = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
			Name     = "ConfigModulePanelBox";
		}

		/// <summary>
		/// Create the child controls
		/// </summary>
		protected override void CreateControls()
		{
			// Order matters: the controls must exist before the Init calls fill them, and
			// InitListBox comes last because its UpdateListBoxes call uses both list boxes and
			// m_PanelBoxControl.
			InitDescriptionControls();	
			CreatePanelBoxControl();
			CreateIlluminationControls();
			CreateAssignmentControls();
			CreatePanelboxTemplateModule();
			
			// Update values
			InitPanelBoxControl();
			InitIlluminationControls();		
			InitListBox();	
		}

        /// <summary>
        /// InitDescriptionControls
        /// </summary>
        protected void InitDescriptionControls()
        {
            // The hardware description text depends on whether the panel box is USB; the
            // identifier and firmware labels are cleared.
            BottomLine = false;
            m_PictureBox.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_ControlPanel_enable");
            m_LabelHWIdentifier.Text = "";
            if ((bool)ServerStateNode_Root.Instance.Confocal.PanelBox.IsPanelboxUSB.Get())
            {
                m_LabelHWDescription.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModulePanelBox_HWDescriptionUSB");
            }
            else
            {
                m_LabelHWDescription.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModulePanelBox_HWDescription");
            }
            m_LabelFWIdentifier.Text = "";
            m_LabelFWDescription.Text = "";
        }

		/// <summary>
		/// CreatePanelBoxControl
		/// </summary>
		protected void CreatePanelBoxControl()
		{									
            m_PanelBoxControl = new PanelBoxControl();
            m_PanelBoxControl.Name = "m_PanelBoxControl";
            m_PanelBoxControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            // Selecting a different panel in this control re-targets the assignment list boxes to
            // that panel.
            m_PanelBoxControl.SelectedIndexChanged += new System.EventHandler(this.m_PanelBoxControl_SelectedIndexChanged);

            m_TabPageBlank.Controls.Add(m_PanelBoxControl);
		}
        
        /// <summary>
        /// CreatePanelboxTemplateModule
        /// </summary>
		protected void CreatePanelboxTemplateModule() 
		{
			m_ModulePanelboxTemplate = new ModulePanelboxTemplate();
			m_ModulePanelboxTemplate.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            // This size is overwritten with 240x100 by ResizeValueControls.
            m_ModulePanelboxTemplate.Size = new Size(220,100);
            m_ModulePanelboxTemplate.ExtendedHeight = 700;
			m_TabPageBlank.Controls.Add(m_ModulePanelboxTemplate);
		}

        /// <summary>
        /// CreateIlluminationControls
        /// </summary>
        protected void CreateIlluminationControls()
        {
            // The whole illumination frame exists only for a USB panel box;
            // InitIlluminationControls and ResizeValueControls test the same condition before
            // touching these controls.
            if ((bool)ServerStateNode_Root.Instance.Confocal.PanelBox.IsPanelboxUSB.Get())
            {
                m_FrameIllumination = new RALVONOFrameLabel();
                m_FrameIllumination.Name = "m_FrameIllumination";
                m_FrameIllumination.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
                m_FrameIllumination.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModulePanelBox_FrameIllumination");

                m_PaintPanel = new LMSBufferedPanel();
                // The swatch is drawn by m_PaintPanel_Paint from m_ColorValue and m_Contrast.
                m_PaintPanel.Paint += new PaintEventHandler(m_PaintPanel_Paint);

                m_KnobControlIntensity = new LMSKnobControl();
                m_KnobControlIntensity.Name = "m_KnobControlIntensity";
                m_KnobControlIntensity.Design = VelmeTro.GUI.KnobDesign.Sharp;
                // Both knobs share the same step sizes and scale settings; their ranges are set
                // later from the server in InitIlluminationControls.
                m_KnobControlIntensity.LargeChange = 10;
                m_KnobControlIntensity.ShowLargeScale = true;
                m_KnobControlIntensity.ShowLinearScale = true;
                m_KnobControlIntensity.ShowProgressiveScale = true;
                m_KnobControlIntensity.ShowSmallScale = false;
                m_KnobControlIntensity.Size = new Size(100, 100);
                m_KnobControlIntensity.SmallChange = 1;
                m_KnobControlIntensity.TabIndex = 1;
                m_KnobControlIntensity.ValueChanged += new VelmeTro.GUI.ValueChangedEventHandler(m_KnobControlIntensity_ValueChanged);
                
                m_LabelIntensity = new LMSLabel();
                m_LabelIntensity.Name = "m_LabelIntensity";
                m_LabelIntensity.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
                m_LabelIntensity.TextAlign = ContentAlignment.MiddleCenter;
                m_LabelIntensity.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModulePanelBox_Intensity");

                m_KnobControlContrast = new LMSKnobControl();
                m_KnobControlContrast.Name = "m_KnobControlContrast";
                m_KnobControlContrast.Design = VelmeTro.GUI.KnobDesign.Sharp;
                m_KnobControlContrast.LargeChange = 10;
                m_KnobControlContrast.ShowLargeScale = true;
                m_KnobControlContrast.ShowLinearScale = true;
                m_KnobControlContrast.ShowProgressiveScale = true;
                m_KnobControlContrast.ShowSmallScale = false;
                m_KnobControlContrast.Size = new Size(100, 100);
                m_KnobControlContrast.SmallChange = 1;
                m_KnobControlContrast.TabIndex = 1;
                m_KnobControlContrast.ValueChanged += new VelmeTro.GUI.ValueChangedEventHandler(m_KnobControlContrast_ValueChanged);
                
                m_LabelContrast = new LMSLabel();
                m_LabelContrast.Name = "m_LabelContrast";
                m_LabelContrast.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)); 
                m_LabelContrast.TextAlign = ContentAlignment.MiddleCenter;
                m_LabelContrast.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModulePanelBox_Contrast");

                // The knobs, labels and preview panel are children of the frame, so their
                // locations in ResizeValueControls are relative to it.
                m_FrameIllumination.Controls.Add(m_KnobControlIntensity);
                m_FrameIllumination.Controls.Add(m_KnobControlContrast);
                m_FrameIllumination.Controls.Add(m_LabelIntensity);
                m_FrameIllumination.Controls.Add(m_LabelContrast);
                m_FrameIllumination.Controls.Add(m_PaintPanel);

                m_TabPageBlank.Controls.Add(m_FrameIllumination);
            }
        }
		
		/// <summary>
		/// CreateAssignmentControls
		/// </summary>
		protected void CreateAssignmentControls()
		{
			m_FrameAssignment = new RALVONOFrameLabel();
            m_FrameAssignment.Name = "m_FrameAssignment";
            m_FrameAssignment.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			m_FrameAssignment.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModulePanelBox_FrameAssignment");

			m_ValueListBox = new LMSListBox();
            m_ValueListBox.Name = "m_ValueListBox";
            m_ValueListBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			m_ValueListBox.ItemHeight = 18;
			m_ValueListBox.SelectionMode = System.Windows.Forms.SelectionMode.One;
			// Sorting reorders the type names alphabetically, which is why list positions are
			// never used as indices into the server arrays.
			m_ValueListBox.Sorted = true;
			m_ValueListBox.SelectedIndexChanged += new System.EventHandler(this.m_ValueListBox_SelectedIndexChanged);
			
			m_SensitivityListBox = new LMSListBox();
            m_SensitivityListBox.Name = "m_SensitivityListBox";
            m_SensitivityListBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)); 
			m_SensitivityListBox.ItemHeight = 18;
			m_SensitivityListBox.SelectionMode = System.Windows.Forms.SelectionMode.One;
			m_SensitivityListBox.SelectedIndexChanged += new System.EventHandler(this.m_SensitivityListBox_SelectedIndexChanged);

            m_ButtonUserSensitivity = new LMSButton();
            m_ButtonUserSensitivity.Text = "Change Sensitivity";
            m_ButtonUserSensitivity.Click += new System.EventHandler(this.ButtonUserSensitivity_Click);
            m_ButtonUserSensitivity.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
            m_ButtonUserSensitivity.Left = 305;
            // Uses the frame's height at creation time; the bottom anchor then keeps that distance
            // to the frame's bottom edge when ResizeValueControls sets the frame to 380 high.
            m_ButtonUserSensitivity.Top = m_FrameAssignment.Height - 50;
            m_ButtonUserSensitivity.Width = 115;

			m_FrameAssignment.Controls.Add(m_ValueListBox);
			m_FrameAssignment.Controls.Add(m_SensitivityListBox);
            m_FrameAssignment.Controls.Add(m_ButtonUserSensitivity);
            m_TabPageBlank.Controls.Add(m_FrameAssignment);
		}

        /// <summary>
        /// ButtonUserSensitivity_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonUserSensitivity_Click(object sender, EventArgs e)
        {
            // Unlike the other handlers, this one indexes the PanelBox node directly with the
            // selected position instead of enumerating.
            FormUserSensitivity formUserSensitivity = new FormUserSensitivity((ServerStateNode_Root.Instance.Confocal.PanelBox[m_PanelBoxControl.SelectedIndex] as ServerStateNode_Panel));

            // The user sensitivity is written back only when the dialog closes with OK; any other
            // result leaves the node untouched.
            if (formUserSensitivity.ShowDialog() == DialogResult.OK)
            {
                (ServerStateNode_Root.Instance.Confocal.PanelBox[m_PanelBoxControl.SelectedIndex] as ServerStateNode_Panel).UserSelectivityValue.Value = formUserSensitivity.UserSensitivity;
                // SubjectManager.Update is called after the write, rather than m_Observer.Update
                // as in the other handlers.
                SubjectManager.Update();
            }
        }

		#endregion

		#region Init controls contentwise

		/// <summary>
		/// Init the panel box control
		/// </summary>
		protected void InitPanelBoxControl()
		{
			try
			{
				// The panel count is set before any per-index text is written.
				m_PanelBoxControl.PanelCount = (int)ServerStateNode_Root.Instance.Confocal.PanelBox.Count;
				int count = 0;
				foreach (ServerStateNode_Panel aPanel in ServerStateNode_Root.Instance.Confocal.PanelBox)
				{
                    Array sensitivityValues = (Array)aPanel.SelectivityDescriptionList.Get();
                    // CurrentListIndex selects the description shown; for example with three
                    // descriptions an index of 1 shows the second one, while -1 or 3 shows " ---
                    // ".
                    int currentValue = (int)aPanel.CurrentListIndex.Get();

					// The type name text is written for every panel, whether or not its
					// sensitivity index is valid.
					m_PanelBoxControl.SetValueText(count, (string)aPanel.TypeName.Get());
                    if (currentValue >= 0 && currentValue < sensitivityValues.Length)
                    {
                        m_PanelBoxControl.SetSensitivityText(count, (string)sensitivityValues.GetValue(currentValue));
                    }
                    else
                    {
                        m_PanelBoxControl.SetSensitivityText(count, " --- ");
                    }
					count++;
				}
			}
			catch (Exception ex)
			{
                // Any failure is traced, written to the console and reported in a message box; the
                // panel control keeps whatever texts were written before the failure.
                DebugSystem.Trace(ex.ToString());
                System.Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_ConfigModulePanelBox_MessageBox"));
			}
		}
		
        /// <summary>
        /// InitIlluminationControls
        /// </summary>
		protected void InitIlluminationControls()
		{
			try
			{
				// All six values are read even when the knobs do not exist, so a read failure
				// still reaches the message box in the non-USB case.
				int    intensityValue		= (int) ServerStateNode_Root.Instance.Confocal.PanelBox.DisplayIntensity.Get();
                int    intensityMax         = (int) ServerStateNode_Root.Instance.Confocal.PanelBox.DisplayIntensityMax.Get();
				int    intensityMin         = (int) ServerStateNode_Root.Instance.Confocal.PanelBox.DisplayIntensityMin.Get();
                int    contrastValue        = (int) ServerStateNode_Root.Instance.Confocal.PanelBox.DisplayContrast.Get();
                int    contrastMax          = (int) ServerStateNode_Root.Instance.Confocal.PanelBox.DisplayContrastMax.Get();
                int    contrastMin          = (int) ServerStateNode_Root.Instance.Confocal.PanelBox.DisplayContrastMin.Get();

                // Both knobs are created together, so testing the intensity knob stands for both.
                if (m_KnobControlIntensity != null)
                {
                    m_KnobControlIntensity.Maximum   = intensityMax;
                    m_KnobControlIntensity.Minimum   = intensityMin;
                    m_KnobControlIntensity.Value     = intensityValue;
                    // Inner text is set directly here as well, since it follows the same format as
                    // the ValueChanged handlers.
                    m_KnobControlIntensity.InnerText = intensityValue.ToString() + " %";

                    m_KnobControlContrast.Maximum   = contrastMax;
                    m_KnobControlContrast.Minimum   = contrastMin;
                    m_KnobControlContrast.Value     = contrastValue;
                    m_KnobControlContrast.InnerText = contrastValue.ToString() + " %";
                    
                    // Brings the preview swatch in line with the server values.
                    SetDisplayColor();
                    SetDisplayContrast();
                }
			}
			catch (Exception ex)
			{
                DebugSystem.Trace(ex.ToString());
                System.Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_ConfigModulePanelBox_MessageBox"));
			}
		}
		
		/// <summary>
		/// InitListBox
		/// </summary>
		protected void InitListBox()
		{
			try
			{
				// Fills the value list once from the display names; items are added without
				// clearing, and CreateControls is the only caller.
				Array valueArray = (Array) ServerStateNode_Root.Instance.Confocal.PanelBox.PanelNameList.Get();
				
				// VisibleItems is fixed at 18 regardless of how many names the server supplies.
				m_ValueListBox.VisibleItems = 18;
				
				for (int i=0; i<valueArray.Length; i++)
				{
					string val = (string) valueArray.GetValue(i);
					m_ValueListBox.Items.Add(val);
				}
				// Selects the entries that match the current panel once the list is filled.
				UpdateListBoxes();
			}
			catch (Exception ex)
			{
                DebugSystem.Trace(ex.ToString());
                System.Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_ConfigModulePanelBox_MessageBox"));
			}
		}
		#endregion

        /// <summary>
        /// InitResolutionControls
        /// </summary>
        protected void InitResolutionControls()
        {
            
        }

		#region Initial checking and update of the controls

		/// <summary>
		/// InitCurrentValues
		/// </summary>
		protected void InitCurrentValues()
		{
            
		}
	
        /// <summary>
        /// UpdateResolutionControls
        /// </summary>
        protected void UpdateResolutionControls()
        {
            // There is nothing to update !!!
        }

		/// <summary>
		/// UpdateListBoxes
		/// </summary>
		protected void UpdateListBoxes() 
		{
			// Stays null if no panel sits at the control's SelectedIndex, in which case the
			// sensitivity list is left as it was.
			ServerStateNode_Panel selectedPanelBox = null;

			// Get the selected panelbox
            int count = 0;
			// The loop does not break on a match, but only the panel at the selected position
			// updates the value list selection.
			foreach (ServerStateNode_Panel aPanel in ServerStateNode_Root.Instance.Confocal.PanelBox)
			{
				if (count == m_PanelBoxControl.SelectedIndex) 
				{
					selectedPanelBox = aPanel;
					
                    // Select the entry in the listbox
					string typeName = (string)aPanel.TypeName.Get();
					// Type names are matched by string because the list is sorted; if the name is
					// not in the list, the previous selection remains.
					for (int i=0; i<m_ValueListBox.Items.Count; i++)
					{
						string entry = (string)m_ValueListBox.Items[i];
						if (entry == typeName) 
						{
							m_ValueListBox.SelectedIndex = i;
						}
					}
				}
				count++; 
			} 

			// Update the list of sensitivity
			if (selectedPanelBox != null)
			{
				// The list is rebuilt from scratch for the selected panel each time, so stale
				// entries from another panel never remain.
				m_SensitivityListBox.Items.Clear();
                Array sensitivityNumbers = (Array)selectedPanelBox.SelectivityDescriptionList.Get();
                int currentValue = (int)selectedPanelBox.CurrentListIndex.Get();
                
				// With zero or one description there is nothing to choose, so the list is hidden
				// instead of filled.
				if (sensitivityNumbers.Length > 1)
				{
                    // Every description fits without scrolling, as VisibleItems equals the
                    // description count.
                    m_SensitivityListBox.VisibleItems = sensitivityNumbers.Length;
                    
                    for (int i=0; i<sensitivityNumbers.Length; i++)
                    {
                        string item = (string)sensitivityNumbers.GetValue(i);
                        // A null description is shown as "---" so the row still keeps its position
                        // matching the array index.
                        if (item == null)
                            item = "---";
                        m_SensitivityListBox.Items.Add(item);
                        // If CurrentListIndex is outside the array, no row is selected.
                        if (i == currentValue)
                            m_SensitivityListBox.SelectedIndex = i;
                    }
                    m_SensitivityListBox.Visible = true;
				}
                else
                {
                    m_SensitivityListBox.Visible = false;
                }
			} 
		} 

		#endregion

		#region Resizing

		/// <summary>
		/// RelocateTabControls
		/// </summary>
		protected override void RelocateTabControls()
		{
			// The children are positioned first, since the tab control and page heights below are
			// derived from the assignment frame's bottom.
			base.RelocateTabControls();
			ResizeValueControls();

			// Example: if the assignment frame ends at 560, the tab control becomes 610 high and
			// the page is set to the tab control's bottom plus 40; both sizes are assigned only
			// when they differ.
			if (m_TabControl.Height != m_FrameAssignment.Bottom + 50)
			{
				m_TabControl.Size = new Size(m_TabControl.Size.Width, m_FrameAssignment.Bottom + 50);
			}
			if (Height != m_TabControl.Bottom + 40)
			{
				Height = m_TabControl.Bottom + 40;
			}
		}
		
		/// <summary>
		/// ResizeValueControls
		/// </summary>
		protected void ResizeValueControls()
		{
			// The panel control spans the tab width minus 30 and is 150 high; every frame below
			// starts relative to its bottom.
			m_PanelBoxControl.Location = new Point(10,10);
			m_PanelBoxControl.Size = new Size(m_TabControl.Size.Width - 30,150);
			
			// leftPos is where the assignment frame starts; it moves right of whichever frame
			// occupies the left column.
			int leftPos = 35;

			if ((bool)ServerStateNode_Root.Instance.Confocal.PanelBox.IsPanelboxUSB.Get())
			{
				// USB layout: the illumination frame starts 20 below the panel control at x 35,
				// and the template module sits 20 below it.
				m_FrameIllumination.Location = new Point(leftPos, m_PanelBoxControl.Bottom + 20);
				m_FrameIllumination.Size = new Size(240, 210);
                m_ModulePanelboxTemplate.Location = new Point(leftPos, m_FrameIllumination.Bottom + 20);
                m_ModulePanelboxTemplate.Size = new Size(240, 100);
				
				// Inner layout: preview at (60,25), intensity knob at (10,80) with its label 5
				// below, and the contrast knob 20 right of the intensity knob, which is 100 wide,
				// so at x 130.
				m_PaintPanel.Location = new Point(60, 25);
				m_PaintPanel.Size = new Size(120, 40);
                
                m_KnobControlIntensity.Location = new Point(10,80);
				m_LabelIntensity.Location = new Point(m_KnobControlIntensity.Left,m_KnobControlIntensity.Bottom + 5);
				m_LabelIntensity.Size = new Size(m_KnobControlIntensity.Width,20);
                m_KnobControlContrast.Location = new Point(m_KnobControlIntensity.Right + 20, 80);
                m_LabelContrast.Location = new Point(m_KnobControlContrast.Left, m_KnobControlContrast.Bottom + 5);
                m_LabelContrast.Size = new Size(m_KnobControlContrast.Width, 20);
				
				// With the 240-wide frame at x 35, the assignment frame starts at 285.
				leftPos = m_FrameIllumination.Right + 10;
			}
			else
			{
                // Without USB the template module takes the left column at x 15, so the assignment
                // frame starts at 15 + 240 + 10 = 265.
                m_ModulePanelboxTemplate.Location = new Point(15, m_PanelBoxControl.Bottom + 30);
                m_ModulePanelboxTemplate.Size = new Size(240, 100);

                leftPos = m_ModulePanelboxTemplate.Right + 10;
			}
			
			// The assignment frame's 380 height decides the tab control height in
			// RelocateTabControls.
			m_FrameAssignment.Location = new Point(leftPos, m_PanelBoxControl.Bottom + 20);
			m_FrameAssignment.Size     = new Size(490, 380);

            m_ValueListBox.Location = new Point(30, 30);
            m_ValueListBox.Size = new Size(200, 200);

            // The sensitivity list sits 30 right of the value list, so at x 260 inside the frame.
            m_SensitivityListBox.Location = new Point(m_ValueListBox.Right + 30, 30);
            m_SensitivityListBox.Size = new Size(200, 200);
		}
		#endregion

        /// <summary>
        /// SetDisplayColor
        /// </summary>
        private void SetDisplayColor()
        {
            // A knob range of zero or less leaves the colour and preview untouched, which also
            // keeps the division below from dividing by zero.
            if (m_KnobControlIntensity.Maximum - m_KnobControlIntensity.Minimum > 0)
            {
                // The factor uses integer division: with a range of 0 to 100 it is 200 / 100 = 2,
                // so a value of 50 gives 55 + 100 = 155; with a range above 200 the factor is 0
                // and the level stays 55.
                m_ColorValue = 55 + m_KnobControlIntensity.Value * (200 / (m_KnobControlIntensity.Maximum - m_KnobControlIntensity.Minimum));
                // Clamping keeps the result a valid colour component, since Color.FromArgb accepts
                // only 0 to 255.
                m_ColorValue = Math.Min(255, m_ColorValue);
                m_ColorValue = Math.Max(0, m_ColorValue);
                m_PaintPanel.Invalidate();
                // Update forces the repaint right away instead of waiting for the next paint
                // cycle.
                m_PaintPanel.Update();
            }
        }

        /// <summary>
        /// SetDisplayContrast 
        /// </summary>
        private void SetDisplayContrast()
        {
            // Same zero-range check as SetDisplayColor, here for the contrast knob.
            if (m_KnobControlContrast.Maximum - m_KnobControlContrast.Minimum > 0)
            {
                // Same integer formula as the intensity: for a 0 to 100 range, a contrast of 100
                // gives 55 + 200 = 255, an opaque text alpha.
                m_Contrast = 55 + m_KnobControlContrast.Value * (200 / (m_KnobControlContrast.Maximum - m_KnobControlContrast.Minimum));
                m_Contrast = Math.Min(255, m_Contrast);
                // The clamp keeps the alpha within 0 to 255 for Color.FromArgb in
                // m_PaintPanel_Paint.
                m_Contrast = Math.Max(0, m_Contrast);
                m_PaintPanel.Invalidate();
                m_PaintPanel.Update();
            }
        }
    }
}
