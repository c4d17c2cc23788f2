/*
 * Shows a small dialog listing "None", the display dye names from the GUI subject node and a
 * trailing "More ... " entry, and keeps the picked entry in SelectedName for the caller. The list
 * is filled once, at construction. An observer is registered on the dye change counter and the
 * name list, and it is disposed with the form. OK and Cancel only hide the dialog, so the same
 * instance and its SelectedName can be read afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GUISubject;
using GUISubject.SubjectNodes;
using SoftwarePatterns;

namespace LASLife.Forms
{
	public class FormDyePicker : VelmeTro.GUI.LMSForm
	{
		private const string MORE = "More ... ";
		private const string NONE = "None";
		private VelmeTro.GUI.LMSButton btnOK;
		private System.ComponentModel.Container components = null;
		private DyeSpectrumSubjectNode m_dyeSubject;
		
		private IObserver m_Observer;
		private string m_SelectedName="None";
		private VelmeTro.GUI.LMSButton btnCancel;
		private VelmeTro.GUI.LMSListBox dyeList;

		public FormDyePicker()
		{
			InitializeComponent();
			m_dyeSubject = DyeSpectrumSubjectNode.Instance;
			m_Observer = SubjectManager.CreateObserver("FormDyePicker");
			m_Observer.Register(m_dyeSubject.ChangeCounter);
			m_Observer.Register(GUISubjectNode.Instance.NiceDyeNameDisplayList);
			FillWithDyes();
		}
		public string SelectedName{
			get{return m_SelectedName;}
			set{m_SelectedName = value;}
		}
		//the code here will try to highlight a list entry when "someName" matches a DyeName:
		public void attemptToFind(string someName)
		{
			//set default answer:
			SelectedName = someName;

			if(dyeList.Items.Count>0)
			{
				// Only the argument is trimmed and both sides are uppercased, so " none " selects
				// "None" at index 0. If nothing matches, SelectedName still holds the argument.
				for(int i=0;i<dyeList.Items.Count;i++)
					if(someName.ToUpper().Trim() == dyeList.Items[i].ToString().ToUpper())
					{
						dyeList.SelectedIndex = i;
						return;
					}
			}
		}

		private void FillWithDyes()
		{
			try
			{
				//either big list or none!
				dyeList.Items.Clear();
				dyeList.Items.Add(NONE);
				// This keeps NONE at index 0 and MORE last. If reading the name list throws, the
				// exception is only traced, which can leave just NONE in the list.
				dyeList.Items.AddRange(GUISubjectNode.Instance.NiceDyeNameDisplayList.Value.ToArray());
				dyeList.Items.Add(MORE);
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
			}
		}
		protected override void Dispose( bool disposing )
		{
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new VelmeTro.GUI.LMSButton();
			this.btnCancel = new VelmeTro.GUI.LMSButton();
			this.dyeList = new VelmeTro.GUI.LMSListBox();
			this.SuspendLayout();

            MinimizeBtnBox.Location = new Point(145,5);
            MinimizeBtnBox.Name = "MinimizeBtnBox";
            MaximizeBtnBox.Location = new Point(145+17,5);
            MaximizeBtnBox.Name = "MaximizeBtnBox";
            CloseBtnBox.Location = new Point(145+34,5);
            CloseBtnBox.Name = "CloseBtnBox";

			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FixAlignment = true;
			this.btnOK.FixButtonSize = VelmeTro.GUI.ButtonSize.Medlarge;
			this.btnOK.Font = new System.Drawing.Font("UniversCond", 8F);
			this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.btnOK.RALVONOContextMenu = null;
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
			this.btnCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Medlarge;
			this.btnCancel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.btnCancel.RALVONOContextMenu = null;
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
			this.dyeList.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.dyeList.ColumnWidth = 0;
			this.dyeList.Font = new System.Drawing.Font("UniversCond", 8F);
			this.dyeList.ImageIndex = -1;
			this.dyeList.ImageList = null;
			this.dyeList.ItemHeight = 16;
			this.dyeList.RALVONOContextMenu = null;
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
			this.dyeList.Text = "ralvonoListBox1";
			this.dyeList.TopIndex = 0;
			this.dyeList.ValueMember = "";
			this.dyeList.VisibleItems = 14;
			this.dyeList.Click += new System.EventHandler(this.dyeList_SelectionChange);
			this.dyeList.SelectedIndexChanged += new System.EventHandler(this.dyeList_SelectionChange);
			// 
			// FormDyePicker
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
			this.MaximizeBox = false;
			this.MaximizeButton = false;
			this.MinimizeBox = false;
			this.MinimizeButton = false;
			this.Name = "FormDyePicker";
			this.Resizeable = false;
			this.Text = "DyePicker";
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.dyeList, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ResumeLayout(false);

		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}
		private void dyeList_Click(object sender, System.EventArgs e)
		{
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		private void dyeList_SelectionChange(object sender, System.EventArgs e)
		{
			try
			{
                // This runs on both Click and SelectedIndexChanged, so one pick can run it twice.
                // With no selection the index is -1, and the resulting exception is caught and
                // traced below.
                string sel = (string)dyeList.Items[dyeList.SelectedIndex];
				if(sel == MORE)
				{
					// Choosing MORE changes ConfigID instead of SelectedName and then hides the
					// dialog as Cancel does, so the previous selection is kept.
					GUISubjectNode.Instance.ConfigID.Set("Dyes-Floating");
					m_Observer.Update();
					btnCancel_Click(this,null);
				}
				else
				{
					this.SelectedName = sel;
				}
			}catch(Exception fe){DebugSystem.Trace(fe.ToString());}
		}
	}
}
