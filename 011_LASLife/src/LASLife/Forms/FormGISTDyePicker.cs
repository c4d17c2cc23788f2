/*
 * Dialog that lists dye names read from an XML settings file under the hardware server's
 * calibration data path, with "None" as the first entry, and records the user's choice in
 * SelectedDye. The constructor builds the controls, takes the dye spectrum subject singleton,
 * registers an observer with two subjects, then fills the list. Clicking an item or changing the
 * selection copies the item's text into SelectedDye. OK and Cancel only hide the form, so the
 * caller reads SelectedDye afterwards. If the file is missing, an error label naming the path is
 * shown and FullFileName becomes empty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;

using HWServerConnection;

using SoftwarePatterns;

using GUISubject;
using GUISubject.SubjectNodes;
using System.IO;
using System.Xml;

namespace LASLife.Forms
{
	public class FormGISTDyePicker : LMSForm
	{
		#region User Constants

        private const string MORE = "More ... ";
        private const string NONE = "None";
        private const string DYE_DB_NOTFOUND = "Error !\nCould not find Dye-Settings database !";

		#endregion

		#region Controls
		private LMSButton btnOK;
		private System.ComponentModel.Container components;
		#endregion

		#region internal Vars

		private DyeSpectrumSubjectNode m_dyeSubject;
		private IObserver m_Observer;
        private LMSButton btnCancel;
        private LMSListBox dyeList;
        private LMSLabel lblError;
        /// <summary>
        /// Starts as "None" so a dialog the user never touches still reports the no-dye entry.
        /// </summary>
        private string m_SelectedName = NONE;
        /// <summary>
        /// Path of the dye settings file after FillWithDyes, or empty when that file does not
        /// exist.
        /// </summary>
        private string m_sFullFileName = "";

		#endregion

		#region Life cycle
		public FormGISTDyePicker()
		{
			InitializeComponent();

			m_dyeSubject = DyeSpectrumSubjectNode.Instance;

			m_Observer = SubjectManager.CreateObserver("FormGISTDyePicker");
			m_Observer.Register( m_dyeSubject.ChangeCounter );
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.NiceDyeNameDisplayList);
            // Must follow InitializeComponent, which creates the dyeList and lblError controls
            // that FillWithDyes uses.
            FillWithDyes();
		}
		#endregion

        public string FullFileName
        {
            get
            {
                return m_sFullFileName;
            }
        }

        public string SelectedDye
        {
            get
            {
                return m_SelectedName;
            }
            set
            {
                m_SelectedName = value;
            }
        }

        /// <summary>
        /// Stores someName as the selection even when no list item matches it, so the caller's
        /// value survives an unknown name.
        /// </summary>
        public void attemptToFind(string someName)
        {
            SelectedDye = someName;
            if (dyeList.Items.Count > 0)
            {                
                for (int i = 0; i < dyeList.Items.Count; i++)
                {
                    // someName is trimmed and upper-cased, but each item is only upper-cased. When
                    // the index changes, SelectedIndexChanged replaces SelectedDye with the item's
                    // own text, so " cobalt " ends as "Cobalt". With a null someName and a
                    // non-empty list, ToUpper throws.
                    if (someName.ToUpper().Trim() == dyeList.Items[i].ToString().ToUpper())
                    {
                        dyeList.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

		private void FillWithDyes()
		{
            try
            {
                if (dyeList != null)
                {
                    string sPath;
                    XmlDocument dd = new XmlDocument();

                    XmlElement settingsElem = null;  // document
                    XmlElement element = null;       //for cycling

                    string sFullFileName;

                    dyeList.Items.Clear();

                    //add "None"
                    dyeList.Items.Add(NONE);

                    // The settings file is looked up in the GIST subfolder of the calibration data
                    // path that the hardware server returns.
                    sPath = HWServerConnection.ServerInterface.Instance().GetCalibrationDataPath();

                    sFullFileName = sPath + "\\GIST\\GISTDyeSettings.xml";
                    m_sFullFileName = sFullFileName;

                    lblError.Visible = false;
                    FileInfo f = new FileInfo(sFullFileName);
                    if (f.Exists)
                    {
                        lblError.Visible = false;
                        XmlTextReader dataStream = new XmlTextReader(sFullFileName);

                        if (dataStream != null)
                        {
                            // A null resolver stops external resources from being fetched.
                            // Whitespace nodes are dropped, and the reader is moved to the root
                            // element before the document is loaded.
                            dataStream.XmlResolver = null;
                            dataStream.WhitespaceHandling = WhitespaceHandling.None;
                            dataStream.MoveToContent();

                            dd.Load(dataStream);
                            dataStream.Close();

                            settingsElem = dd.DocumentElement;

                            if (settingsElem == null)
                            {
                                //file is empty
                                return;
                            }

                            //Add names to list
                            foreach (XmlNode arbres in settingsElem.ChildNodes)
                            {
                                // Only element children add entries, and comments and other node
                                // kinds are skipped. An element without DyeName adds an empty
                                // string, because GetAttribute returns empty for a missing
                                // attribute.
                                element = arbres as XmlElement;
                                if (element == null)
                                    continue;

                                string s;

                                s = element.GetAttribute("DyeName");

                                dyeList.Items.Add(s);
                            }
                        }   
                    }
                    else
                    {
                        // The error label shows the searched path, and the cleared FullFileName
                        // tells callers that no database was found.
                        lblError.Text = DYE_DB_NOTFOUND + "\n\n" + sFullFileName;
                        lblError.Visible = true;
                        m_sFullFileName = "";
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure, such as a failed path lookup or unreadable XML, is only traced. The
                // list keeps the items added before the failure.
                DebugSystem.Trace(exp.ToString());
            }
		}


		#region cleanup
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only when disposing is true. The observer is set to
			// null so a second Dispose skips it.
			if( disposing )
			{
				if(components != null)
					components.Dispose();

				if(m_Observer != null)
				{
					m_Observer.Dispose();
					m_Observer = null;
				}
			}
			base.Dispose( disposing );
		}		
		#endregion
		private void InitializeComponent()
		{ 
			this.btnOK = new VelmeTro.GUI.LMSButton();
			this.btnCancel = new VelmeTro.GUI.LMSButton();
			this.dyeList = new VelmeTro.GUI.LMSListBox();
			this.lblError = new VelmeTro.GUI.LMSLabel();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(145, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(162, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(179, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FixAlignment = true;
			this.btnOK.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.btnOK.Font = new System.Drawing.Font("UniversCond", 8F);
			this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.btnOK.LMSContextMenu = null;
			this.btnOK.Location = new System.Drawing.Point(128, 256);
			this.btnOK.Name = "btnOK";
			this.btnOK.SecondTextLine = "";
			this.btnOK.Size = new System.Drawing.Size(64, 25);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			this.btnOK.Valid = false;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FixAlignment = true;
			this.btnCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.btnCancel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.btnCancel.LMSContextMenu = null;
			this.btnCancel.Location = new System.Drawing.Point(8, 256);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.SecondTextLine = "";
			this.btnCancel.Size = new System.Drawing.Size(64, 25);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Valid = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// dyeList
			// 
			this.dyeList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dyeList.ColumnWidth = 0;
			this.dyeList.Font = new System.Drawing.Font("UniversCond", 8F);
			this.dyeList.ImageIndex = -1;
			this.dyeList.ImageList = null;
			this.dyeList.ItemHeight = 16;
			this.dyeList.LMSContextMenu = null;
			this.dyeList.Location = new System.Drawing.Point(8, 24);
			this.dyeList.MultiColumn = false;
			this.dyeList.Name = "dyeList";
			this.dyeList.SelectedImageIndex = -1;
			this.dyeList.SelectedIndex = -1;
			this.dyeList.SelectedItem = null;
			this.dyeList.SelectedValue = null;
			this.dyeList.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.dyeList.Size = new System.Drawing.Size(184, 226);
			this.dyeList.Sorted = false;
			this.dyeList.TabIndex = 12;
			this.dyeList.Text = "lmsListBox1";
			this.dyeList.TopIndex = 0;
			this.dyeList.ValueMember = "";
			this.dyeList.VisibleItems = 14;
			this.dyeList.Click += new System.EventHandler(this.dyeList_SelectionChange);
			this.dyeList.SelectedIndexChanged += new System.EventHandler(this.dyeList_SelectionChange);
			// 
			// lblError
			// 
            this.lblError.Text = DYE_DB_NOTFOUND;
			this.lblError.Location = new System.Drawing.Point(10, 45);
			this.lblError.Size = new System.Drawing.Size(180, 225);
			this.lblError.Visible = true;
			// 
			// FormGISTDyePicker
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(200, 288);
			this.CloseButton = false;
			this.ControlBox = false;
			this.Controls.Add(this.dyeList);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblError);
			this.MaximizeBox = false;
			this.MaximizeButton = false;
			this.MinimizeBox = false;
			this.MinimizeButton = false;
			this.Name = "FormGISTDyePicker";
			this.Resizeable = false;
			this.Text = "GSD DyePicker";
			this.Controls.SetChildIndex(this.lblError, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.dyeList, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ResumeLayout(false);

		}
		#region Interactive methods

		private void btnOK_Click(object sender, System.EventArgs e)
		{
  
			// Hides instead of closing, so the instance and its SelectedDye stay available to the
			// caller.
			this.Hide();
		}

		#endregion

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Hiding does not restore the earlier choice, so SelectedDye keeps the last item
            // clicked even after Cancel.
            this.Hide();
        }

        private void dyeList_SelectionChange(object sender, System.EventArgs e)
        {
            try
            {
                // Handles both Click and SelectedIndexChanged. With no selection the index is -1,
                // the indexer throws, and the exception is only traced, which leaves SelectedDye
                // unchanged.
                string s = (string)dyeList.Items[dyeList.SelectedIndex];
                SelectedDye = s;

            }
            catch (Exception exp)
            {
                DebugSystem.Trace(exp.ToString());
            }
        }

    }
}
