/*
 * Lets the user pick a file, shows its contents in an editable text box, and hands the shown text
 * back through a list the caller supplies. The caller passes the list through TextArrayList; its
 * first item, if any, is shown and the list is then emptied. The Accept button appends the text
 * box content to that same list. Picking a file sets the combo text, and the combo's TextChanged
 * handler loads the file, rewriting CSV lines on the way in.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using VelmeTro.GUI;
using SoftwarePatterns;

namespace LASLife.Forms
{
	/// <summary>
	/// Dialog that loads text from a file and lets the user accept it.
	/// </summary>
	public class FormTextLoader : LMSForm
	{
		private IObserver m_Observer = null;
		private GUISubject.GUISubjectNode m_GUISubject = null;
		private string m_folder="";
		private VelmeTro.GUI.RALVONOTextBox textArea;
		private VelmeTro.GUI.LMSButton cancelButton;
		private VelmeTro.GUI.LMSButton acceptButton;
		private VelmeTro.GUI.LMSComboBox browseCombo;
		private VelmeTro.GUI.LMSButton browseButton;
		private System.Collections.ArrayList m_textArraylist;
		private VelmeTro.GUI.LMSNumericUpDown FieldSkipSetting;
		private VelmeTro.GUI.LMSLabel labelSkip;

		private System.ComponentModel.Container components = null;

		public FormTextLoader()
		{
			m_GUISubject	 = GUISubject.GUISubjectNode.Instance;
			m_Observer		 = SubjectManager.CreateObserver("FormTextLoader");
			// Required for Windows Form Designer support
			//
			// The InitializeComponent method runs the Windows Forms Designer code.
			//
			InitializeComponent();
			InitModule();
		}

		private void InitModule()
		{
			Name		 = "FormTextLoader";
			HelpIcon	 = true;

			// Eventhandler to help for this Form
			HelpClicked  += new System.EventHandler(OnHelpClicked);
		}

		private void OnHelpClicked(object sender, System.EventArgs e)
		{
			m_GUISubject.HelpID.Set(Name);
			m_Observer.Update();
		}

		protected override void Dispose( bool disposing )
			{
			if( disposing )
				{
				if (components != null)
				{
					components.Dispose();
				}
				if (m_Observer != null)
				{
					m_Observer.Dispose();
				}
			}

			base.Dispose( disposing );
			}

		#region Windows Form Designer generated code
		/// <summary>
		/// Must be set before Accept is clicked, since acceptButton_Click adds to this list.
		/// </summary>
		public ArrayList TextArrayList
		{
			set
			{
				m_textArraylist = value;
				if(value.Count > 0)
				{
					textArea.Text=value[0].ToString();
					value.Clear();
				}
			}
		}
		public Int32 SkipSetting
		{
			// The control allows only whole numbers from 0 to 6, so the floor just converts the
			// decimal to an int.
			get{return (int)Math.Floor((double)FieldSkipSetting.Value);}
		}

		private void InitializeComponent()
		{
			this.textArea = new VelmeTro.GUI.RALVONOTextBox();
			this.cancelButton = new VelmeTro.GUI.LMSButton();
			this.acceptButton = new VelmeTro.GUI.LMSButton();
			this.browseCombo = new VelmeTro.GUI.LMSComboBox();
			this.browseButton = new VelmeTro.GUI.LMSButton();
			this.FieldSkipSetting = new VelmeTro.GUI.LMSNumericUpDown();
			this.labelSkip = new VelmeTro.GUI.LMSLabel();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(361, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(378, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(395, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// textArea
			// 
			this.textArea.AcceptsReturn = true;
			this.textArea.AcceptsTab = true;
			this.textArea.AutoSubmit = false;
			this.textArea.BackColor = System.Drawing.Color.White;
			this.textArea.Border = true;
			this.textArea.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
			this.textArea.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
			this.textArea.Font = new System.Drawing.Font("Arial", 8f);
			this.textArea.ForeColor = System.Drawing.Color.Black;
			this.textArea.LMSContextMenu = null;
			this.textArea.Location = new System.Drawing.Point(16, 24);
			this.textArea.Multiline = true;
			this.textArea.Name = "textArea";
			this.textArea.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textArea.Size = new System.Drawing.Size(392, 248);
			this.textArea.SubmitInterval = 2000;
			this.textArea.TabIndex = 7;
			this.textArea.Text = "";
			this.textArea.WordWrap = false;
			this.textArea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textArea_TextChanged);
			// 
			// cancelButton
			// 
			this.cancelButton.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
			this.cancelButton.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FixAlignment = true;
			this.cancelButton.FixButtonSize = VelmeTro.GUI.ButtonSize.SuperNormal;
			this.cancelButton.Font = new System.Drawing.Font("UniversCond", 8f);
			this.cancelButton.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.cancelButton.LMSContextMenu = null;
			this.cancelButton.Location = new System.Drawing.Point(288, 336);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.SecondTextLine = "";
			this.cancelButton.Size = new System.Drawing.Size(112, 25);
			this.cancelButton.TabIndex = 9;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Valid = false;
			// 
			// acceptButton
			// 
			this.acceptButton.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
			this.acceptButton.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.acceptButton.FixAlignment = true;
			this.acceptButton.FixButtonSize = VelmeTro.GUI.ButtonSize.SuperNormal;
			this.acceptButton.Font = new System.Drawing.Font("UniversCond", 8f);
			this.acceptButton.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.acceptButton.LMSContextMenu = null;
			this.acceptButton.Location = new System.Drawing.Point(168, 336);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.SecondTextLine = "";
			this.acceptButton.Size = new System.Drawing.Size(112, 25);
			this.acceptButton.TabIndex = 10;
			this.acceptButton.Text = "Use text shown";
			this.acceptButton.Valid = false;
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// browseCombo
			// 
			this.browseCombo.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
			this.browseCombo.DataSource = null;
			this.browseCombo.Font = new System.Drawing.Font("UniversCond", 8f);
			this.browseCombo.ForeColor = System.Drawing.Color.White;
			this.browseCombo.ItemHeight = 13;
			this.browseCombo.LMSContextMenu = null;
			this.browseCombo.Location = new System.Drawing.Point(16, 280);
			this.browseCombo.MaxDropDownItem = 10;
			this.browseCombo.Name = "browseCombo";
			this.browseCombo.ReadOnly = true;
			this.browseCombo.SelectedIndex = -1;
			this.browseCombo.SelectedIndexWithoutEvent = -1;
			this.browseCombo.SelectedItem = null;
			this.browseCombo.Size = new System.Drawing.Size(304, 23);
			this.browseCombo.TabIndex = 11;
			this.browseCombo.TextChanged += new System.EventHandler(this.browseCombo_TextChanged);
			// 
			// browseButton
			// 
			this.browseButton.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
			this.browseButton.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.browseButton.FixAlignment = true;
			this.browseButton.FixButtonSize = VelmeTro.GUI.ButtonSize.SuperNormal;
			this.browseButton.Font = new System.Drawing.Font("UniversCond", 8f);
			this.browseButton.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.browseButton.LMSContextMenu = null;
			this.browseButton.Location = new System.Drawing.Point(328, 280);
			this.browseButton.Name = "browseButton";
			this.browseButton.SecondTextLine = "";
			this.browseButton.Size = new System.Drawing.Size(80, 25);
			this.browseButton.TabIndex = 12;
			this.browseButton.Text = "Browse...";
			this.browseButton.Valid = false;
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// FieldSkipSetting
			// 
			this.FieldSkipSetting.DecimalPlaces = 0;
			this.FieldSkipSetting.Hexadecimal = false;
			this.FieldSkipSetting.Increment = new decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.FieldSkipSetting.InterceptArrowKeys = false;
			this.FieldSkipSetting.LMSContextMenu = null;
			this.FieldSkipSetting.Location = new System.Drawing.Point(96, 336);
			this.FieldSkipSetting.Maximum = new decimal(new int[] {
																	  6,
																	  0,
																	  0,
																	  0});
			this.FieldSkipSetting.Minimum = new decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			this.FieldSkipSetting.Name = "FieldSkipSetting";
			this.FieldSkipSetting.ReadOnly = false;
			this.FieldSkipSetting.Size = new System.Drawing.Size(40, 23);
			this.FieldSkipSetting.TabIndex = 13;
			this.FieldSkipSetting.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.FieldSkipSetting.ThousandsSeparator = false;
			this.FieldSkipSetting.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	0});
			this.FieldSkipSetting.ValueWithoutEvent = new decimal(new int[] {
																				0,
																				0,
																				0,
																				0});
			// 
			// labelSkip
			// 
			this.labelSkip.Font = new System.Drawing.Font("UniversCond", 8f);
			this.labelSkip.LMSContextMenu = null;
			this.labelSkip.Location = new System.Drawing.Point(24, 336);
			this.labelSkip.Name = "labelSkip";
			this.labelSkip.Size = new System.Drawing.Size(72, 23);
			this.labelSkip.TabIndex = 14;
			this.labelSkip.Text = "Field skip";
			this.labelSkip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FormTextLoader
			// 
			this.AcceptButton = this.acceptButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(416, 368);
			this.CloseButton = false;
			this.ControlBox = false;
			this.Controls.Add(this.labelSkip);
			this.Controls.Add(this.FieldSkipSetting);
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.browseCombo);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.textArea);
			this.MaximizeBox = false;
			this.MaximizeButton = false;
			this.MinimizeBox = false;
			this.MinimizeButton = false;
			this.Name = "FormTextLoader";
			this.Shadow = false;
			this.Text = "Text Loader";
			this.Controls.SetChildIndex(this.textArea, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.acceptButton, 0);
			this.Controls.SetChildIndex(this.browseCombo, 0);
			this.Controls.SetChildIndex(this.browseButton, 0);
			this.Controls.SetChildIndex(this.FieldSkipSetting, 0);
			this.Controls.SetChildIndex(this.labelSkip, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void acceptButton_Click(object sender, System.EventArgs e)
		{
			m_textArraylist.Add(textArea.Text);
		}

		/// <summary>
		/// If the dialog is cancelled, m_folder keeps the previous choice, which is empty at first.
		/// Setting the combo text then triggers browseCombo_TextChanged, which loads the file if it
		/// exists.
		/// </summary>
		private void browseButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.InitialDirectory = "c:\\" ;
			openFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
			openFileDialog1.FilterIndex = 2 ;
			openFileDialog1.RestoreDirectory = true ;
			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				m_folder = openFileDialog1.FileName;
			}
			browseCombo.Text = m_folder;
			browseCombo.Items.Add(m_folder.ToString());
		}

		private void browseCombo_TextChanged(object sender, System.EventArgs e)
		{
			string filename = browseCombo.Text;
			if(File.Exists(filename))
			{
				textArea.Clear();
				textArea.Text += "Loading data from " + filename + "\r\n";
				Refresh();
				SuspendLayout();
				string line;
				StringBuilder str = new StringBuilder(64000);
				StreamReader readFile = new StreamReader(filename);
				double maxN = 0.0;
				double minN = 1e9;
				CultureInfo us = new CultureInfo( "en-US",false);
				CultureInfo ci = new CultureInfo( CultureInfo.CurrentCulture.Name ,true);
				string parser;
				// Picks the CSV field separator so it cannot clash with the decimal separator: a
				// semicolon when the current culture uses a comma, otherwise a comma.
				if (ci.NumberFormat.NumberDecimalSeparator == ",") parser = ";"; 
				else parser=",";
				// First pass: finds the smallest and largest value in the second column. Lines
				// that do not parse are skipped by the empty catch.
				while ((line = readFile.ReadLine()) != null)
				{
					if(filename.EndsWith("csv"))
					{
						string[] tempSplit = new string[2];
						tempSplit = line.Split(parser.ToCharArray());
						try
						{
							double newWaveL = Double.Parse(tempSplit[1].ToString());
							if(newWaveL>maxN)
							{
								maxN = newWaveL;
							}
							if(newWaveL<minN)
							{
								minN = newWaveL;
							}
						}
						catch{}
					}
				}
				readFile.Close();
				readFile = new StreamReader(filename);
				// Second pass: the first column is multiplied by 1e9, and the second is scaled to
				// a percentage of the min-to-max range and written with en-US formatting. Example:
				// with min 2 and max 10, a value of 6 gives (6-2)/(10-2)*100 = 50, and a first
				// column of 5.5e-7 becomes 550. Lines that fail to parse are kept unchanged.
				while ((line = readFile.ReadLine()) != null)
				{
					if(filename.EndsWith("csv"))
					{ 
						string[] tempSplit = new string[2];
						tempSplit = line.Split(parser.ToCharArray());
						try
						{
							double wavelength = Double.Parse(tempSplit[0].ToString())*Math.Pow(10,9);
							double newWaveL = Double.Parse(tempSplit[1].ToString());
							if(newWaveL>maxN)
							{
								maxN = newWaveL;
							}	
							newWaveL=newWaveL-minN;
							newWaveL=newWaveL/(maxN-minN);
							newWaveL=newWaveL*100;
							line=Convert.ToString(wavelength,us)+" "+ Convert.ToString(newWaveL,us);						
						}
						catch{}
					}
					// Lines of non-CSV files are copied unchanged, each one ending in CRLF.
					str.Append(line+ "\r\n");
				}
				textArea.Text=str.ToString();
				readFile.Close();
				ResumeLayout();
				Refresh();
			}
		}
		public void textArea_TextChanged(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Wired to the text box's MouseDown event. Clearing the combo fires
			// browseCombo_TextChanged with an empty name; File.Exists is false for that name, so
			// nothing is reloaded.
			browseCombo.SelectedIndexWithoutEvent = -1;
			browseCombo.Text = "";
		}
	}
}
