/*
 * Builds a configuration page that shows the vibrational modes database as a three-column table of
 * compound, vibrational mode and wavenumber. When the controls are created it loads the rows from
 * an XML file under the user data path, and falls back to a built-in default list whenever loading
 * returns false. Dispose writes the table back to the same file. The Edit, Delete and New buttons
 * switch manual cell editing on and off, remove one confirmed selected row, and append a
 * placeholder row. FillTable builds every row this page adds and hooks each item's change event.
 * RelocateTabControls sizes the panel, table, columns and buttons from the tab page width.
 */
using System;
using System.Drawing;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using CommonDataStructures;
using VelmeTro.Collections;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using ResLibrary;
using SoftwarePatterns;

namespace LASLife.Configuration
{
	/// <summary>
	/// module for the configuration of the vibrational modes database
	/// </summary>
	public class ConfigModuleCARSdataBase : ConfigBaseModule
	{

		/// <summary>
		/// Holds the item last reported by a row's ChangedEvent and the index last reported by the
		/// table's SelectedIndexChanged.
		/// </summary>
		internal class ItemInfo
		{

			public GLItem CurrentItem = null;
			public int CurrentSelectedIndex;
		}

		/// <summary>
		/// Hosts the table and the three buttons; CreateControls adds it to the blank tab page, and
		/// Dispose disposes it explicitly.
		/// </summary>
		private LMSControlPanel m_PanelDataBase   = new LMSControlPanel();
        /// <summary>
        /// Each row has three sub-items in column order: compound, vibrational mode, wavenumber.
        /// SaveCarsDatabase maps them to attribute names by that position.
        /// </summary>
        private LMSListView m_editTable;
        private GLColumn m_glColumn1;
        private GLColumn m_glColumn2;
        private GLColumn m_glColumn3;
		private ItemInfo m_ItemInfo = new ItemInfo();

		protected System.Drawing.Bitmap m_Bitmap_help;

		protected LMSButton m_DelCompound = new LMSButton();
		protected LMSButton m_NewCompound = new LMSButton();

		/// <summary>
		/// Its Checked state is the edit-mode toggle, read by m_EditCompound_Click and
		/// i_ChangedEvent.
		/// </summary>
		protected RALVONOPushButton m_EditCompound= new RALVONOPushButton();


		/// <summary>
		/// constructor with init of controls
		/// </summary>
		public ConfigModuleCARSdataBase()
		
		{	
			//size the tab control to hold our max extent (of Detector group) 					
			m_TabControl.Size = new System.Drawing.Size(m_TabControl.Size.Width, 500);
			//size us to tabcontrol and descrip plus border, offset (Tabcontrol start after descrip ctls.)
			this.Height= m_TabControl.Bottom + 40;

			this.Text = ResObj.Instance.GetString("ID_ConfigModuleCARSdataBase_HWIdentifier"); 
			this.LinkHelp("DLG_configuration_vibrational_modes_database.html");
		}
		/// <summary>
		/// dispose for undoing creation of dynamic controls
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The save runs after base disposal, so the rows still in m_editTable at this point
			// are what gets written; failures are caught and shown inside SaveCarsDatabase.
			base.Dispose( disposing );
			SaveCarsDatabase();
			//don't rely on disposing flag ;-) the parent "tab controls" do recycling things which we do not need to do here. But this should be safe....
			m_PanelDataBase.Dispose();
		}

		/// <summary>
		/// creates the Hardware specific controls and inits them
		/// </summary>
		protected override void CreateControls()
		{
			InitDescriptionControls();

			m_PanelDataBase                       = new LMSControlPanel();
			m_PanelDataBase.PanelStyle            = ControlPanelStyle.Transparent;
			m_PanelDataBase.Floating              = false;
			m_PanelDataBase.Text                  = "";
			m_PanelDataBase.CaptionLine           = true;
			m_PanelDataBase.Location              = new Point(20, 20);
			m_PanelDataBase.Size                  = new Size(320,500);
			
            this.m_glColumn1 = new GLColumn();
            this.m_glColumn2 = new GLColumn();
            this.m_glColumn3 = new GLColumn();
			// All three columns start with NoActivation, so cells stay read-only until Edit is
			// checked.
			m_glColumn1.ActivatedEmbeddedType = GLActivatedEmbeddedTypes.NoActivation;
			m_glColumn1.CheckBoxes            = false;
			m_glColumn1.ImageIndex            = -1;
            m_glColumn1.Name                = "Compound";
			m_glColumn1.NumericSort           = false;
            m_glColumn1.Text                = "Compound";
			m_glColumn1.TextAlignment         = ContentAlignment.MiddleCenter;
			m_glColumn1.Width                 = 150;
			m_glColumn2.ActivatedEmbeddedType = GLActivatedEmbeddedTypes.NoActivation;
			m_glColumn2.CheckBoxes            = false;
			m_glColumn2.ImageIndex            = -1;
			m_glColumn2.Name                  = "Vibrational Mode";
			m_glColumn2.NumericSort           = false;
			m_glColumn2.Text                  = "Vibrational Mode";
			m_glColumn2.TextAlignment         = ContentAlignment.MiddleCenter;
			m_glColumn2.Width                 = 150;
			m_glColumn3.ActivatedEmbeddedType = GLActivatedEmbeddedTypes.NoActivation;
			m_glColumn3.CheckBoxes            = false;
			m_glColumn3.ImageIndex            = -1;
			m_glColumn3.Name                  = "Wavenumber";
			// Only the wavenumber column sorts numerically, although its values are stored as
			// text.
			m_glColumn3.NumericSort           = true;
			m_glColumn3.Text                  = "Wavenumber";
			m_glColumn3.TextAlignment         = ContentAlignment.MiddleCenter;
			m_glColumn3.Width                 = 150;
			m_editTable                    = new LMSListView();
			m_editTable.Columns.AddRange(new GLColumn[]{m_glColumn1, m_glColumn2, m_glColumn3});
			m_editTable.Font                  = FontHelper.DefaultFont;
			m_editTable.FullRowSelect         = true;
			m_editTable.GridColor             = Color.LightGray;
			m_editTable.GridLines             = GLGridLines.None;
			m_editTable.GridLineStyle         = GLGridLineStyles.ShortDashLines;
			m_editTable.GridTypes             = VelmeTro.GUI.GLGridTypes.Horizontal;
			m_editTable.HeaderHeight          = 16;
			m_editTable.HeaderVisible         = true;
			m_editTable.HeaderWordWrap        = false;
			m_editTable.HotColumnTracking     = false;
			m_editTable.HotItemTracking       = false;
			m_editTable.HotTrackingColor      = System.Drawing.Color.LightGray;
			m_editTable.HoverEvents           = false;
			m_editTable.HoverTime             = 1;
			m_editTable.ImageList             = null;
			m_editTable.ItemHeight            = 18;
			m_editTable.ItemWordWrap          = false;
			m_editTable.LMSContextMenu        = null;
			m_editTable.Location              = new System.Drawing.Point(8, 72);
			m_editTable.Name                  = "editTable";
			m_editTable.Selectable            = true;
			m_editTable.SelectedTextColor     = Color.White;
			m_editTable.SelectionColor        = Color.DarkBlue;
			m_editTable.ShowBorder            = true;
			m_editTable.ShowFocusRect         = false;
			m_editTable.Size                  = new System.Drawing.Size(250, 300);
			m_editTable.SortType              = VelmeTro.GUI.SortTypes.SortOnIndex1;
			m_editTable.TabIndex              = 1;
			m_editTable.Text                  = "lmsListView1";
			m_editTable.Enabled               = true;
			m_editTable.Click               += new EventHandler(m_editTable_Click);
			m_editTable.SelectedIndexChanged+= new LMSListView.ClickedEventHandler(m_editTable_SelectedIndexChanged);

			m_EditCompound.Click          +=new System.EventHandler(m_EditCompound_Click);
			m_EditCompound.Text            = "Edit";


			m_DelCompound.TabIndex        = 2;
			m_DelCompound.Click          +=new System.EventHandler(m_DelCompound_Click);
			m_DelCompound.Text            = "Delete";
			m_DelCompound.TabIndex        = 3;


			m_NewCompound.Click          +=new System.EventHandler(m_NewCompound_Click);
			m_NewCompound.Text            = "New";
			m_NewCompound.TabIndex        = 4;
			

			m_PanelDataBase.Controls.Add(m_editTable);
			m_PanelDataBase.Controls.Add(m_EditCompound);
			m_PanelDataBase.Controls.Add(m_DelCompound);
			m_PanelDataBase.Controls.Add(m_NewCompound);
		
			m_TabPageBlank.Controls.Add(m_PanelDataBase);
            // A true result leaves the loaded rows in place. A false result (no folder, no file,
            // no root element, or a caught exception) adds the default list.
            if (!LoadCarsDatabase())
            {
                
                InitTable();
            }
		}

		private void m_EditCompound_Click(object sender, EventArgs e)
		{
			// The Checked state switches all three columns together between ManualEdit and
			// NoActivation, and turns FullRowSelect on while editing and off otherwise.
			if(m_EditCompound.Checked)
			{
				m_editTable.Columns[0].ActivatedEmbeddedType = GLActivatedEmbeddedTypes.ManualEdit;	
				m_editTable.Columns[1].ActivatedEmbeddedType = GLActivatedEmbeddedTypes.ManualEdit;	
				m_editTable.Columns[2].ActivatedEmbeddedType = GLActivatedEmbeddedTypes.ManualEdit;
				m_editTable.FullRowSelect = true;
				m_editTable.Update();
			}
			else
			{
				m_editTable.Columns[0].ActivatedEmbeddedType = GLActivatedEmbeddedTypes.NoActivation;
				m_editTable.Columns[1].ActivatedEmbeddedType = GLActivatedEmbeddedTypes.NoActivation;
				m_editTable.Columns[2].ActivatedEmbeddedType = GLActivatedEmbeddedTypes.NoActivation;
				m_editTable.FullRowSelect = false;
				m_editTable.Update();
			}
		}

		private void m_NewCompound_Click(object sender, System.EventArgs e)
		{

			try
			{
                // FillTable selects each row it adds, so clearing first leaves only the new
                // placeholder row selected, ready to be overwritten in edit mode.
                m_editTable.Items.ClearSelection();
				FillTable("xxx...","xxx...","xxx...");

			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}

		private void m_DelCompound_Click(object sender, System.EventArgs e)
		{
			try
			{
				bool anySelected = false;
				int j=0;
				// Rows are scanned in order. A confirmed deletion breaks the loop, so at most one
				// row is removed per click. Cancelling moves on and prompts again for the next
				// selected row; for example, with rows 2 and 5 selected, cancelling on row 2 leads
				// to a prompt for row 5.
				while (j<m_editTable.Count)
				{
					if (m_editTable.Items[j].Selected)
					{
						anySelected = true;
						DialogResult result = RALVONOMessageBox.Show("Are you sure you want to delete the current selected item?","Delete compound",MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
						if (result == DialogResult.OK)
						{
							// The row at j itself is deselected, since CurrentItem is set only by
							// an item's ChangedEvent and may refer to another row or be null.
							m_editTable.Items[j].Selected = false;
							m_editTable.Items.RemoveAt(j);
							m_editTable.Invalidate();
							break;
						}
					}
					j++;
				}
				// Shown only when no row was selected at all; cancelling every prompt shows
				// nothing.
				if (!anySelected)
				{
					RALVONOMessageBox.Show("There is no item selected!");
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}

		}
		
		private void m_editTable_SelectedIndexChanged(object source, ClickEventArgs e)
		{
			m_ItemInfo.CurrentSelectedIndex = e.ItemIndex;
		}
		private void m_editTable_Click(object sender, EventArgs e)
		{
		}

		

		protected void InitDescriptionControls()
		{
			BottomLine             = false;
			m_LabelHWIdentifier.Text    = ResObj.Instance.GetString("ID_ConfigModuleCARSdataBase_HWIdentifier"); 
			m_LabelHWDescription.Text   = " ";
			m_LabelFWDescription.Text   = "";
		}
		private void InitTable()
		{
			// Rows are added in this listed order, with wavenumbers as strings. Because FillTable
			// selects each row and nothing clears the selection here, every default row stays
			// selected afterwards.
			FillTable("dialkyl disulfides","SS stretch","495");
			FillTable("monosubstituted","SS stretch","495");
			FillTable("benzenes","ring deformation","623");
			FillTable("primary chloroalkanes","CCI stretch","655");
			FillTable("dialkyl disulfides","CCI stretch","668");
			FillTable("alkyl sulfides","CCI stretch","663");
			FillTable("secondary alcohols","C3O skeletal stretch","823");
			FillTable("para-disubstituted","C3O skeletal stretch","823");
			FillTable("benzenes","ring vibration","775");
			FillTable("isopropyl group","skeletal stretch","792");
			FillTable("OO stretch","skeletal stretch","877");
			FillTable("secondary amines","symmetric CNC stretch","875");
			FillTable("n-alkanes","CC skeletal stretch","871");
			FillTable("aliphatic ethers","symmetric COC stretch","880");
			FillTable("mono-substituted","symmetric COC stretch","880");
			FillTable("benzenes","trigonal ring breathing","1000");
			FillTable("meta-substituted","trigonal ring breathing","1000");
			FillTable("benzenes","in-plane CH deformation","1023");
			FillTable("ortho-disubstituted","in-plane CH deformation","1023");
			FillTable("benzenes","ring vibration","1040");
			FillTable("n-alkanes","CC stretches","1050");
			FillTable("alkyl sulfates","symmetric SO2 stretch","1192");
			FillTable("alkyl benzenes","C6H5-C vibration","1205");
			FillTable("para-disubstituted","C6H5-C vibration","1205");
			FillTable("benzenes","ring vibration","1215");
			FillTable("cis-dialkyl ethylenes","in-plane CH deformation","1261");
			FillTable("n-alkanes","CH2 in-phase twist","1300");
			FillTable("n-alkanes","CH2 twist and rock","1243");
			FillTable("trans-dialkyl ethylenes","in-plane CH deformation","1302");
			FillTable("isopropyl group","CH deformation","1340");
			FillTable("isopropyl group","CH3 symmetric","1340");
			FillTable("n-alkanes","deformation","1377");
			FillTable("naphthalenes","ring stretch","1380");
			FillTable("anthracenes","ring stretch","1400");
			FillTable("n-alkanes","CH3 deformation","1466");
			FillTable("n-alkanes","CH3, CH2 deformations","1460");
			FillTable("benzenes derivatives","ring stretches (doublet)","1590");
			FillTable("primary amines","NH2 scissors","1620");
			FillTable("primary amines","NH2 scissors","1620");
			FillTable("carboxylic acids (cyclic)","symmetric C=O stretch","1652");
			FillTable("aliphatic ketones","C=O stretch","1713");
			FillTable("aliphatic aldehydes","C=O stretch","1730");
			FillTable("alkyl acetylenes","C=O stretch","2130");
			FillTable("aliphatic nitriles","C=N stretch","2242");
			FillTable("dialkyl acetylenes","C=C stretch","2266");
			FillTable("thiols","SH stretch","2575");
			FillTable("n-alkanes","symmetric CH2 stretch","2855");
			FillTable("n-alkanes","symmetric CH3 stretch","2884");
			FillTable("n-alkanes","anti-symmetric CH2","2884");
			FillTable("n-alkanes","stretch","2921");
			FillTable("n-alkanes","anti-symmetric CH3","2921");
			FillTable("n-alkanes","stretch","2967");
			FillTable("benzene derivatives","aromatic CH stretch","3050");
			FillTable("benzene derivatives","bonded antisymmetric","3050");
			FillTable("primary amines","NH2 stretch","3380");
		}
		/// <summary>
		/// Creates one item with three sub-items in column order, appends it, marks it selected and
		/// subscribes to its ChangedEvent. This is how rows enter the table for the defaults, for
		/// loaded data and for the New button.
		/// </summary>
		private void FillTable(string sCompound, string sVibrationalMode, string sWavenumber)
		{
			GLItem item       = new GLItem(m_editTable);
			GLSubItem compoundSubItem = new GLSubItem();
			compoundSubItem.Text      = sCompound;
			item.SubItems.Add(compoundSubItem);
			GLSubItem vibrationalModeSubItem= new GLSubItem();
			vibrationalModeSubItem.Text      = sVibrationalMode;
			item.SubItems.Add(vibrationalModeSubItem);
			GLSubItem wavenumberSubItem= new GLSubItem();
			wavenumberSubItem.Text      = sWavenumber;
			item.SubItems.Add(wavenumberSubItem);
			m_editTable.Items.Add(item);
			item.Selected = true;
			item.ChangedEvent += new ChangedEventHandler(i_ChangedEvent);
			m_editTable.Invalidate();
			m_editTable.Update();
		}
		private void i_ChangedEvent(object source, ChangedEventArgs e)
		{
			// Remembers the last changed item. Outside edit mode, full-row selection is turned
			// back on, which m_EditCompound_Click turns off when editing ends.
			m_ItemInfo.CurrentItem=e.Item;
			if(!m_EditCompound.Checked)
			{
				m_editTable.FullRowSelect = true;
			}
			m_editTable.Update();
			
		}
	
		/// <summary>
		/// inits the module
		/// </summary>
		protected override void InitModule()
		{
			// Replaces the header text set in the constructor with the module text resource and
			// gives the module a fixed name.
			this.Text = ResObj.Instance.GetString("ID_ConfigModuleCARSdataBase_ModuleText"); 
			this.Name = "ConfigModuleCARSdataBase";				

		}
		
		

		/// <summary>
		/// OnResize => reinits controls (size)
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);			
		}

	

		/// <summary>
		/// adapts the size and locations of the controls in this module
		/// </summary>
		protected override void RelocateTabControls()
		{
			
            // The panel width follows the tab page minus 40, while its height stays at the 500 set
            // in CreateControls. Example: tab page width 600 gives a panel width of 560, tempw
            // 560-20=540 and temph 500-20=480.
            m_PanelDataBase.Size = new Size(m_TabPageBlank.Width-40,m_PanelDataBase.Height);
			int tempw = m_PanelDataBase.Size.Width - m_PanelDataBase.Location.X;
			int temph = m_PanelDataBase.Size.Height - m_PanelDataBase.Location.Y;
			// The panel starts at Y 20 with height 500, so its bottom is 520 and the tab control
			// is resized to 570; it is only resized when the height differs.
			if(m_TabControl.Height != m_PanelDataBase.Bottom + 50)
			{
				m_TabControl.Size = new Size(m_TabControl.Size.Width, m_PanelDataBase.Bottom+50);			
			}
			
			m_editTable.Location = new Point(10, 30);
			// Continuing the example, the table is 540 by 420, which leaves 60 pixels below it for
			// the button row.
			m_editTable.Size     = new Size(tempw, temph-60);
			// Integer division minus one keeps the three columns just inside the table width:
			// 540/3-1 = 179, and 3 × 179 = 537.
			m_glColumn1.Width    = m_glColumn2.Width = m_glColumn3.Width = tempw/3 -1;
            
			// The three 120x25 buttons sit in one row 10 pixels below the table, each 10 pixels to
			// the right of the previous one.
			m_EditCompound.Location = new Point(30, m_editTable.Bottom + 10);
			m_EditCompound.Size     = new Size(120,25);

			m_DelCompound.Location = new Point(m_EditCompound.Right+10, m_editTable.Bottom + 10);
			m_DelCompound.Size     = new Size(120,25);

			m_NewCompound.Location = new Point(m_DelCompound.Right+10, m_editTable.Bottom + 10);
			m_NewCompound.Size     = new Size(120,25);


			// Same rule as the constructor: the module is 40 pixels taller than the tab control's
			// bottom.
			if(this.Height != m_TabControl.Bottom+40)
			{
				this.Height = m_TabControl.Bottom+40;
			}
		}

		protected void SaveCarsDatabase() 
		{

			try
			{
				// The database folder under the user data path is created on first save, so
				// LoadCarsDatabase finds it afterwards.
				string strCaminoDB = CommonDataStructures.AppEnvironment.GetUserDataPath()+"\\CARS Database";
				if (!Directory.Exists(strCaminoDB))
				{
					Directory.CreateDirectory(strCaminoDB);
				}

				string strCaminoFile = strCaminoDB+"\\CARSdata.xml";

				XmlDocument xml = new XmlDocument();
				XmlDeclaration dec = xml.CreateXmlDeclaration("1.0", "UTF-8", "yes");
				xml.AppendChild(dec);
				XmlElement xeCARS_Database = xml.CreateElement("CARS_Database");
				xml.AppendChild(xeCARS_Database);
				// The column count comes from the first row, or 3 when the table is empty. Any
				// other count returns before saving, leaving an existing file unchanged. An empty
				// table writes a root element with no children.
				int amountSubItems = m_editTable.Count > 0 ? m_editTable.Items[0].SubItems.Count : 3;
				string []lsElements = new string[amountSubItems];
				if(amountSubItems!=3)
					return;
				lsElements[0] = "Name";
				lsElements[1] = "VibrationalMode";
				lsElements[2] = "Wavenumber";
				GLSubItem glSubItem = new GLSubItem();
				for(int i=0; i<m_editTable.Count; i++)
				{
						
					// Elements are named Compound1, Compound2 and so on, using a 1-based index.
					// The loader ignores these names and reads every child of the root in document
					// order.
					string lsCompound = ((int)(i+1)).ToString();
					string lsName = "Compound"+lsCompound;
					XmlElement xeCanal = xml.CreateElement(lsName);
					int itemCount = m_editTable.Items[i].SubItems.Count;
					for(int j=0;j<itemCount;j++)
					{
						glSubItem = m_editTable.Items[i].SubItems[j];
						// Sub-item position selects the attribute: 0 is Name, 1 is
						// VibrationalMode, 2 is Wavenumber.
						xeCanal.SetAttribute(lsElements[j],glSubItem.Text);
					}

					xeCARS_Database.AppendChild(xeCanal);

				}

				// Overwrites any existing file with the full current table.
				xml.Save(strCaminoFile);
				
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message) ;
				RALVONOMessageBox.Show(ex.Message);
			}

		}

		protected bool LoadCarsDatabase()
		{
			try
			{
				
				string strCaminoDB = CommonDataStructures.AppEnvironment.GetUserDataPath()+"\\CARS Database";
				if (!Directory.Exists(strCaminoDB))
				{
					return false;
				}
				string strCaminoFile = strCaminoDB+"\\CARSdata.xml";
				if(!File.Exists(strCaminoFile))
				{
					return false;
				}
				XmlDocument xml= new XmlDocument();
				// With no resolver, Load does not fetch any external resources the file refers to.
				xml.XmlResolver = null;
				xml.Load(strCaminoFile);
				XmlElement Root= xml.DocumentElement;
				if(Root==null)
				{
					return false;
				}
				
				// Existing rows are removed first, so the file's rows replace the table content
				// instead of adding to it.
				m_editTable.Items.Clear();
				// The foreach casts each child node to XmlElement, so a non-element child such as
				// a comment throws; the catch below then returns false, with the rows read so far
				// still in the table.
				foreach(XmlElement xeCanal in Root.ChildNodes)
				{
						
					// GetAttribute returns an empty string for a missing attribute, so incomplete
					// elements produce empty cells instead of errors.
					string lsCompund		= xeCanal.GetAttribute("Name");
					string lsVibrationalMode= xeCanal.GetAttribute("VibrationalMode");
					string lsWavenumber     = xeCanal.GetAttribute("Wavenumber");
					FillTable(lsCompund,lsVibrationalMode,lsWavenumber);
				
				}

                // Every loaded row was selected by FillTable; clearing here leaves the table with
                // no selection after a load.
                m_editTable.Items.ClearSelection();
				m_editTable.Update();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message) ;
				RALVONOMessageBox.Show(ex.Message);
				return false;
			}
			return true;
		}
	}
}
