using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;
using VelmeTro.General;
using LASAF.Forms;
using System.Resources;
using LASLife.GUI;
using VelmeTro.SubControls;
using GUISubject;
using static LASLife.GUI.GUIDefinitionStructure;

namespace LASLife.Configuration
{
    /// <summary>
    /// Summary for configurations.
    /// </summary>
    public class ConfigBaseModule : LMSControlPanel
    {
		protected IObserver m_Observer;
        protected ConfigSubjectNode m_ConfigSubject;

        // Controls
        protected PictureBox m_PictureBox;
        protected VelmeTro.GUI.LMSLabel m_LabelHWIdentifier;
        protected VelmeTro.GUI.LMSLabel m_LabelHWDescription;
        protected VelmeTro.GUI.LMSLabel m_LabelFWIdentifier;
        protected VelmeTro.GUI.LMSLabel m_LabelFWDescription;
		protected VelmeTro.GUI.RALVONOTabControl m_TabControl;
		protected VelmeTro.GUI.RALVONOTabPage m_TabPageBlank;
   		
		// Special Shutter Camera Switch
		protected LMSControlPanel m_PanelCameraSwitch;
		protected LMSComboBox m_ComboBoxCameraSwitch;
		protected LMSButton m_ButtonCameraSwitch;
		protected LMSButton m_ButtonCameraDefault;
        
        private bool m_bTopLine = true;
        private bool m_bBottomLine = true;
        protected bool DisableFramesIfFloating = true;

        #region Construction and Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigBaseModule()
        {
            // Init connection to subject
            m_ConfigSubject = ConfigSubjectNode.Instance;

            // Create the observer instance and assign an update event handler 
            m_Observer = SubjectManager.CreateObserver("ConfigBaseModule");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // Register with the subject values the control should listen to
            m_Observer.Register(GUISubjectNode.Instance.ConfigModuleDataList);
			m_Observer.Register(GUISubjectNode.Instance.DisableFormCreated);

            this.TransparentBackColorForce = true;

            // Init handlers for user interface events
            this.FloatingStateChanged += new EventHandler(ConfigBaseModule_FloatingStateChanged);
            
			// Order matters: CreateTabControl places the tabs below m_LabelFWDescription, and
			// CreateControls in subclasses may use the tab control. So the description labels come
			// first.
			InitModule();
            CreateDescriptionControls();
			CreateTabControl();
            CreateControls();
		}

        protected override void Dispose(bool disposing)
        {
            // The observer is disposed on every Dispose call, including finalizer-driven ones
            // where disposing is false.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region OnUpdate

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Show this module if the module data list has changed
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.ConfigModuleDataList))
            {
                ShowFloatingPanel();
            }
			// Set Owner...
			if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.DisableFormCreated))
			{
				// Acts only when the flag changed to true. Clearing it leaves the current owner in
				// place.
				if ((bool)GUISubjectNode.Instance.DisableFormCreated.Get())
				{
					SetOwnerOfFloatingPanel();
				}
			}
        }

		#endregion
		
		#region CreateControls
		protected virtual void InitModule()
		{
            this.Name = "ConfigBaseModule";

            // Add event handler
            this.Close += new EventHandler(ConfigBaseModule_Close);
		}
		protected virtual void CreateControls()
		{
		}
		
		protected void CreateDescriptionControls()
		{
	
			//
			// m_PictureBox
			//
			m_PictureBox = new PictureBox();
			m_PictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_PictureBox.Location = new Point(15, 40);
			m_PictureBox.Size = new Size(50, 50);
			// AutoSize makes a new image change the size, and the SizeChanged hook then re-lays
			// out the labels.
			m_PictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			m_PictureBox.SizeChanged += new EventHandler(OnControlsResize);
			m_PictureBox.BackColor = System.Drawing.Color.Transparent;
			
			//
			// m_LabelHWIdentifier
			//
			m_LabelHWIdentifier = new LMSLabel();
			m_LabelHWIdentifier.Name = "m_LabelHWIdentifier";
			m_LabelHWIdentifier.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelHWIdentifier.TextAlign = ContentAlignment.TopRight;
			m_LabelHWIdentifier.Font = FontHelper.GetUniversB67Font(12, FontStyle.Bold);
			m_LabelHWIdentifier.ForeColor = LMSColor.DustyGray;
			m_LabelHWIdentifier.Location = new Point(5, 35);
			m_LabelHWIdentifier.AutoSize = true;
			// AutoSize labels change width with their text, so every text change re-runs the
			// layout.
			m_LabelHWIdentifier.TextChanged += new EventHandler(OnControlsResize);
			
			//
			// m_LabelHWDescription
			//
			m_LabelHWDescription = new LMSLabel();
			m_LabelHWDescription.Name = "m_LabelHWDescription";
			m_LabelHWDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelHWDescription.TextAlign = ContentAlignment.TopLeft;
			m_LabelHWDescription.Font = FontHelper.GetUniversB67Font(16, FontStyle.Bold);
			m_LabelHWDescription.ForeColor = LMSColor.DustyGray;
			m_LabelHWDescription.Location = new Point(m_LabelHWIdentifier.Right + 20, 35);
			m_LabelHWDescription.AutoSize = true;
			m_LabelHWDescription.TextChanged += new EventHandler(OnControlsResize);
			
			//
			// m_LabelFWIdentifier
			//
			m_LabelFWIdentifier = new LMSLabel();
			m_LabelFWIdentifier.Name = "m_LabelFWIdentifier";
			m_LabelFWIdentifier.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelFWIdentifier.TextAlign = ContentAlignment.TopRight;
			m_LabelFWIdentifier.Font = FontHelper.GetUnivers57Font(10, FontStyle.Bold);
			m_LabelFWIdentifier.ForeColor = LMSColor.DustyGray;
			m_LabelFWIdentifier.Location = new Point(5, m_LabelHWIdentifier.Bottom + 10);
			m_LabelFWIdentifier.AutoSize = true;
			m_LabelFWIdentifier.TextChanged += new EventHandler(OnControlsResize);
			
			//
			// m_LabelFWDescription
			//
			m_LabelFWDescription = new LMSLabel();
			m_LabelFWDescription.Name = "m_LabelFWDescription";
			m_LabelFWDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelFWDescription.TextAlign = ContentAlignment.TopLeft;
			m_LabelFWDescription.Font = FontHelper.GetUnivers57Font(10, FontStyle.Regular);
			m_LabelFWDescription.ForeColor = LMSColor.DustyGray;
			m_LabelFWDescription.Location = new Point(m_LabelFWIdentifier.Right + 20, m_LabelHWIdentifier.Bottom + 10);
			m_LabelFWDescription.AutoSize = true;
			m_LabelFWDescription.TextChanged += new EventHandler(OnControlsResize);

			this.Controls.Add(m_PictureBox);
			this.Controls.Add(m_LabelHWIdentifier);
			this.Controls.Add(m_LabelHWDescription);
			this.Controls.Add(m_LabelFWIdentifier);
			this.Controls.Add(m_LabelFWDescription);

		}
		
		protected void CreateTabControl()
		{
			// Initialize the RALVONOTabControl
			m_TabControl = new RALVONOTabControl();
			m_TabPageBlank = new RALVONOTabPage();

            // Define how the panel is anchored
            m_TabControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // Add the controls to the controls collection of the panel.
            m_TabControl.Controls.Add(m_TabPageBlank);
            // Set the size and position.
            m_TabControl.Location = new Point(40, m_LabelFWDescription.Bottom + 35);
            // Keeps a 40 px margin on each side, matching the X of 40. OnResize keeps this margin
            // as the panel changes size.
            m_TabControl.Size = new Size(this.Width - 80, 250);
            m_TabControl.ItemSize = new Size(m_TabControl.ItemSize.Width, 15);
            // Name the control
            m_TabControl.Name = "TabControl";
			m_TabControl.SizeChanged += new EventHandler(OnTabSizeChanged);

			m_TabPageBlank.Name = "m_TabPageBlank";
			m_TabPageBlank.Text = "";
			m_TabPageBlank.SizeChanged += new EventHandler(OnTabSizeChanged);


			// Add the panel to the controls collection of the user control
            this.Controls.Add(m_TabControl);

		}

		#endregion

        #region OnTabSizeChanges
        private void OnTabSizeChanged(object sender, EventArgs e)
        {
			RelocateTabControls();
        }
		private void OnControlsResize(object sender, EventArgs e)
		{
			RelocateDescriptionControls();
		}

		#endregion

		#region Handle Floating
        /// <summary>
        /// Show floating by checking the module entry in the subject class
        /// </summary>
        protected void ShowFloatingPanel()
        {
            try
            {
                Hashtable tabList;
                tabList = (Hashtable)GUISubjectNode.Instance.ConfigModuleDataList.Get();
			
				foreach (DictionaryEntry entry in tabList) 
				{
					GUI_HardwareConfiguration data = entry.Value as GUI_HardwareConfiguration;
					// Entries that are not GUI_HardwareConfiguration are traced and skipped.
					// Tracing runs inside its own catch so a broken entry can't abort the loop.
					if(data == null)
					{
						try
						{
							// This should never happen. Lets see if it is reproducable...
							DebugTracer trc = new DebugTracer();
							trc.WriteLine("ConfigModuleDataList inconsistent!");
							trc.Write("Key: {0}", entry.Key);
							if(entry.Value == null)
							{
								trc.Write("Value: null");
							}
							else
							{
								trc.Write("Value: {0}, {1}", entry.Value, entry.Value.GetType());
							}
							trc.Trace();
						}
						catch{} // Don't cause any further exception!
					}
					else
					{
						// Get the current instance depending on the status
						if (data.ModuleID == this.Name && data.IsFloating)
						{
							// Always disable m_Docking.
							this.Dock = DockStyle.None;

							// Size the module
							SetMaxSize();

							// Call the base clas method
							FloatPanel(MainFrame.Instance, false);

							// Stops at the first match, so duplicate entries for this module float
							// it only once.
							break;
						}
					}
				} 
			}
			catch (Exception ex)
			{
				DebugTracer trc = new DebugTracer();
				trc.Write(ex);
				trc.Trace();
			}
        }
		protected void SetOwnerOfFloatingPanel()
		{
			if (this.FloatingState == true)
			{
				Control parent = this.Parent;
				// Only a panel hosted in a FloatingPanelForm is re-owned. A docked or otherwise
				// parented panel is left as it is.
				if (parent is FloatingPanelForm)
				{
					Form parentForm = (Form)parent;
					// Set the frame disabler to the owner of the floating panel
					Form owner = FormDisabler.Instance;
					// Falls back to the main frame when no disabler form exists, so the floating
					// window always gets an owner. Owned forms stay above their owner.
					if (owner == null)
					{
						owner = MainFrame.Instance;
					}
					parentForm.Owner = owner;
					// Under Mono a shown form whose owner changes is moved out of sight; its window
					// is made anew, as a change of its taskbar style makes it, to show it again.
					parentForm.ShowInTaskbar = !parentForm.ShowInTaskbar;
					parentForm.ShowInTaskbar = !parentForm.ShowInTaskbar;
					parentForm.BringToFront();
				}
			}
		}
		protected void SetEmbeddedConfigID()
		{
			string id;

			// m_ConfigID will be filled by ConfigurationHandler
			id = (string)GUISubjectNode.Instance.ConfigID.Get();
			// Only rewrites a non-empty ID. The part before the first "-" is kept and "-Embedded"
			// is added, e.g. "X12-Floating" becomes "X12-Embedded". An ID without "-" gives
			// IndexOf -1, and Substring then throws.
			if (id != "")
			{
				// Extract hardware-id
				int pos = id.IndexOf("-");
				string hardwareId = id.Substring(0, pos);
				hardwareId += "-Embedded";
		
				GUISubjectNode.Instance.ConfigID.Set(hardwareId);

				// Notify observers
				m_Observer.Update();
			}
		}
		#endregion
		
		private void ConfigBaseModule_FloatingStateChanged(object sender, System.EventArgs e)
		{
            // Disable frames when module is floating
            if (this.FloatingState == true)
            {
                // Subclasses can clear this so the other frames stay usable while the module
                // floats.
                if (DisableFramesIfFloating)
                {
                    GUIManager.Instance().DisableFrames(GUIDisableMode.eAll, true);
                }
            }
            // Enable frames when floating state changes to non-floating
            else
            {
                // Frames are always enabled again on docking, even when DisableFramesIfFloating
                // kept them enabled while floating.
                GUIManager.Instance().DisableFrames(GUIDisableMode.eAll, false);

                // Embedded mode must be set this way because after
                // leaving floating state m_ConfigID becomes valid again.
                SetEmbeddedConfigID();
            }
        }
		#region SetMaxSize
        /// <summary>
        /// Start recursive call for setting new size
        /// </summary>
        protected void SetMaxSize()
        {
			// Resets the panel to 400 x 400 before measuring, so Right and Bottom of the children
			// are read against that size. The two locals start at 400 too.
			int maxWidth  = this.Width  = 400;
			int maxHeight = this.Height = 400;

			int minWidth  = m_TabPageBlank.Width;
			int maxRight = 0;
			
			foreach(Control ctrl in m_TabPageBlank.Controls)
			{
				if(minWidth > ctrl.Left)
				{
					minWidth = ctrl.Left;
				}
				if(maxRight < ctrl.Right)
				{
					maxRight = ctrl.Right;
				}
			}


			  // Width is the horizontal extent of the blank tab page's children plus 120 of
			  // margin, e.g. children spanning Left 10 to Right 310 give 120 + 300 = 420. With no
			  // children, minWidth stays the page width and maxRight stays 0, so the span goes
			  // negative.
			  maxWidth = 120 + (maxRight-minWidth);

			
			foreach(Control ctrl in this.Controls)
			{
				// The tab control and blank page are anchored to the panel width, so letting them
				// grow the width would feed back into itself. Only fixed controls push the width,
				// keeping 50 pixels to their right.
				if(ctrl.Right >= maxWidth && ctrl.Name != "TabControl" && ctrl.Name != "m_TabPageBlank")
				{
					maxWidth = ctrl.Right + 50;
				}
				// Height grows to the lowest child plus 10. It never shrinks below the 400 set
				// above.
				if(ctrl.Bottom >= maxHeight)
				{
					maxHeight = ctrl.Bottom + 10;
				}

			}
			this.Size = new Size(maxWidth, maxHeight);
        }

		#endregion
		// Relocate the controls so that the proportion of width for LMSLabels is identical
		protected virtual void RelocateDescriptionControls()
		{
			int xoff = 0;
			// Puts the picture at Y 35, while CreateDescriptionControls uses 40. Identifiers go 5
			// px right of the picture, at Y 40 and 70.
			m_PictureBox.Location = new Point(15, 35);

			// I: IF HW-Identifier is the larger then FW needs xoff, and vice versa
			if(m_LabelHWIdentifier.Width >= m_LabelFWIdentifier.Width)
			{
				// Right-aligns the narrower identifier with the wider one. For example, widths 120
				// and 80 give xoff 40, so the FW label starts 40 px further right and both end at
				// the same X.
				xoff = (m_LabelHWIdentifier.Width - m_LabelFWIdentifier.Width);
				m_LabelHWIdentifier.Location = new Point(m_PictureBox.Right+5, 40);
				m_LabelFWIdentifier.Location = new Point(m_PictureBox.Right+5 + xoff, 70);
			}
			else
			{
				xoff = (m_LabelFWIdentifier.Width - m_LabelHWIdentifier.Width);
				m_LabelHWIdentifier.Location = new Point(m_PictureBox.Right+5 + xoff, 40);
				m_LabelFWIdentifier.Location = new Point(m_PictureBox.Right+5, 70);
			}

			// II: Always put the Descriptions beside the identifiers, vertically centered
			int yoff;
			// Centers the description vertically on its identifier. For example, heights 20 and 26
			// give (20-26)/2 = -3, so the description starts 3 px higher.
			yoff = m_LabelHWIdentifier.Location.Y + (m_LabelHWIdentifier.Height - m_LabelHWDescription.Height) / 2;
			m_LabelHWDescription.Location = new Point(m_LabelHWIdentifier.Right+15, yoff);

			yoff = m_LabelFWIdentifier.Location.Y + (m_LabelFWIdentifier.Height - m_LabelFWDescription.Height) / 2;
			m_LabelFWDescription.Location =  new Point(m_LabelFWIdentifier.Right+15, yoff);
		}
		// To Override...
		protected virtual void RelocateTabControls()
		{
		}
		
		private void ConfigBaseModule_Close(object sender, EventArgs e)
		{
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// Skips drawing until the description controls exist, since painting can happen during
			// base construction.
			if (this.m_LabelFWDescription != null)
			{
				Graphics gr  = e.Graphics;
				Pen      pen = new Pen(LMSColor.DustyGray, 2);
            
				if (this.m_bTopLine)
				{
					// The top divider sits 13 px under the FW description. The bottom divider sits
					// 22 px under the tab control, inset 20 px from each side.
					gr.DrawLine(pen, this.ClientRectangle.Left + 20, m_LabelFWDescription.Bottom+13, this.ClientRectangle.Right - 20, m_LabelFWDescription.Bottom+13);
				}
				if (this.m_bBottomLine)
				{
					gr.DrawLine(pen, this.ClientRectangle.Left + 20, m_TabControl.Bottom+22, this.ClientRectangle.Right - 20,  m_TabControl.Bottom+22);
				}	
				pen.Dispose();
			}
		}
		

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// The tab control is re-placed 35 px under the FW description and re-stretched to the
			// width minus 80. Its height is kept.
			m_TabControl.Location = new Point(40, m_LabelFWDescription.Bottom + 35);
			m_TabControl.Size = new Size(this.Width - 80, m_TabControl.Size.Height);
		}
		public bool TopLine
		{
			get
			{
				return this.m_bTopLine;
			}
			set
			{
				m_bTopLine = value;
				// Update forces the repaint immediately instead of waiting for the next paint
				// message.
				Invalidate();
				Update();
			}
		}
		public bool BottomLine
		{
			get
			{
				return this.m_bBottomLine;
			}
			set
			{
				m_bBottomLine = value;
				Invalidate();
				Update();
			}
		}
    }
}
