/*
 * A panel hosting one tab control that fills it up to adjustable right and bottom margins, with
 * Experiments, Acquire and Setup pages and a way to insert workflow pages in front of them. A
 * lazily created shared instance is available through Instance. Resizing the panel, or changing
 * the tab control's location or margins, recomputes the tab control's size from one formula.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LASLife.Process;
using LASLife.GUI;

using VelmeTro;
using VelmeTro.GUI;
using SoftwarePatterns;

namespace LASLife.TabPages
{
	public class TabControlGIST: RALVONOPanel
	{
		static TabControlGIST m_Instance = null;
		public static TabControlGIST Instance
		{
			get
			{
				// Created on first access and reused on every later access.
				if(m_Instance == null)
				{
					m_Instance = new TabControlGIST(false);
				}
				return m_Instance;
			}
		}

		/// <summary>
		/// Right and bottom margins kept between the tab control and the panel's edges. With Width
		/// 352, location X 11 and offset 4, the tab control is 337 wide; with Height 575, Y 12 and
		/// offset 8, it is 555 high, matching the designer sizes.
		/// </summary>
		int m_XOffset = 4;
		int m_YOffset = 8;

		public TabControlGIST(bool bRegister)
		{
		}

		#region "Class Events"
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				GUIManager.Instance().UnRegisterGUIElement(this);

			}
			base.Dispose( disposing );
		}
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ResizeTabControl();
		}


		private void ResizeTabControl()
		{
			m_LMSTabControl.Size = new Size( Width - (m_LMSTabControl.Location.X+m_XOffset),Height - (m_LMSTabControl.Location.Y+m_YOffset));
		}
		#endregion "Class Events"


		#region "Class Builder"

		private RALVONOTabControl m_LMSTabControl;
		private TabPage TabPageExperiments;
		private TabPage TabPageAquire;
		private TabPage TabPageSetup;
    
		private void InitializeComponent()
		{
			this.m_LMSTabControl = new RALVONOTabControl();
			this.TabPageExperiments = new TabPage();
			this.TabPageAquire = new TabPage();
			this.TabPageSetup = new TabPage();
			this.TabPageExperiments.SuspendLayout();
      this.SuspendLayout();
			// 
			// m_LMSTabControl
			// 
			this.m_LMSTabControl.AdditionalButton = false;
			this.m_LMSTabControl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.m_LMSTabControl.EnableAdditionalButton = true;
			this.m_LMSTabControl.Font = new Font("UniversCond", 8f, FontStyle.Bold);
			this.m_LMSTabControl.ItemSize = new Size(334, 31);
			this.m_LMSTabControl.LMSContextMenu = null;
			this.m_LMSTabControl.Location = new Point(11, 12);
			this.m_LMSTabControl.Name = "m_LMSTabControl";
			this.m_LMSTabControl.SelectedIndex = 2;
			this.m_LMSTabControl.Size = new Size(337, 555);
			this.m_LMSTabControl.SizeMode = TabSizeMode.Fixed;
			this.m_LMSTabControl.TabIndex = 0;
			// 
			// TabPageExperiments
			// 
			this.TabPageExperiments.BackColor = Color.FromArgb(165, 166, 161);
			this.TabPageExperiments.Location = new Point(4, 35);
			this.TabPageExperiments.Size = new Size(329, 517);
			this.TabPageExperiments.Name = "TabPageExperiments";
			this.TabPageExperiments.TabIndex = 0;
			this.TabPageExperiments.Text = "Experiments";
			// 
			// TabPageAquire
			// 
			this.TabPageAquire.BackColor = Color.FromArgb(165, 166, 161);
			this.TabPageAquire.Location = new Point(4, 35);
			this.TabPageAquire.Size = new Size(329, 517);
			this.TabPageAquire.Name = "TabPageAquire";
			this.TabPageAquire.TabIndex = 1;
			this.TabPageAquire.Text = "Acquire";
			// 
			// TabPageSetup
			// 
			this.TabPageSetup.BackColor = Color.FromArgb(165, 166, 161);
			this.TabPageSetup.Location = new Point(4, 35);
			this.TabPageSetup.Size = new Size(329, 517);
			this.TabPageSetup.Name = "TabPageSetup";
			this.TabPageSetup.TabIndex = 2;
			this.TabPageSetup.Text = "Setup";
			// 
			// TabControlFLIM
			// 
			this.BackColor = SystemColors.Control;
			this.Controls.Add(this.m_LMSTabControl);
			this.Name = "TabControlFLIM";
			this.Size = new Size(352, 575);
			this.TabPageExperiments.ResumeLayout(false);
      this.ResumeLayout(false);
		}
		#endregion "Class Builder"

		#region "OnUpdate"
		private void OnUpdateObserver(object sender, EventArgs e)
		{
		}
		#endregion "OnUpdate"

		public void InsertWorkflowTabPage(string sPageText, Control control, bool bSelect)
		{
			// The existing pages are copied out, the collection is cleared, and the new page is
			// added ahead of them, so it lands at index 0 and the old pages keep their order.
			TabPage[] tbPages = new TabPage[m_LMSTabControl.TabPages.Count];
			for(int i = 0; i < m_LMSTabControl.TabPages.Count; i++)
				tbPages[i] = m_LMSTabControl.TabPages[i];
			m_LMSTabControl.TabPages.Clear();

			TabPage page = new TabPage();
			page.Text = sPageText;
			m_LMSTabControl.TabPages.Add(page);
			m_LMSTabControl.TabPages.AddRange(tbPages);

			// The hosted control fills the new page.
			control.Dock = DockStyle.Fill;
			page.Controls.Add(control);
		}

		#region "Properties"
		public Point TabLocation
		{
			get
			{
				return m_LMSTabControl.Location;
			}
			set
			{
				m_LMSTabControl.Location = value;
				m_LMSTabControl.Size = new Size( Width - (m_LMSTabControl.Location.X+m_XOffset),Height - (m_LMSTabControl.Location.Y+m_YOffset));
			}
		}
	
		public int XOffset
		{
			get
			{
				return m_XOffset;
			}
			set
			{
				m_XOffset = value;
				m_LMSTabControl.Size = new Size( Width - (m_LMSTabControl.Location.X+m_XOffset),Height - (m_LMSTabControl.Location.Y+m_YOffset));
			}
		}

		public int YOffset
		{
			get
			{
				return m_YOffset;
			}
			set
			{
				m_YOffset = value;
				m_LMSTabControl.Size = new Size( Width - (m_LMSTabControl.Location.X+m_XOffset),Height - (m_LMSTabControl.Location.Y+m_YOffset));
			}
		}

		public bool ShowExperimentPage
		{
			set
			{
				if (value)
				{
					// The Contains check keeps repeated true assignments from adding the page
					// twice. SetChildIndex 0 restores it as the first tab.
					if (!m_LMSTabControl.TabPages.Contains(this.TabPageExperiments))
					{
						this.m_LMSTabControl.Controls.Add(this.TabPageExperiments);
						this.m_LMSTabControl.Controls.SetChildIndex(this.TabPageExperiments, 0);
					}
				}
				else
				{
					if (m_LMSTabControl.TabPages.Contains(this.TabPageExperiments))
					{
						this.m_LMSTabControl.Controls.Remove(this.TabPageExperiments);
					}
				}
			}
		}

		public int SelectedIndex
		{
			get 
			{
				return m_LMSTabControl.SelectedIndex;
			}
			set
			{
				m_LMSTabControl.SelectedIndex = value;
			}
		}
		#endregion "Properties"
	}
}
