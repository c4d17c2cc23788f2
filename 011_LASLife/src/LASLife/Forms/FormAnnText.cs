/*
 * Dialog that collects an annotation's text, or in counter mode shows a fixed "1" label instead,
 * and lets the user pick its font and colour. Callers set the properties, show the dialog, then
 * read back Value, TextFont, TextColour, TextWidth and TextHeight. The size values follow
 * whichever control is currently showing the text. A font change resizes that control and moves
 * the button rows below it, and every resize pins the form height to the OK button.
 */
using System;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.General;
using CommonDataStructures.ROIs;

namespace LASLife.Forms
{
	/// <summary>
	/// Form for the user to input texts
	/// </summary>
	public class FormAnnText : LMSForm
	{
		private RALVONOTextBox TextBoxValue;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Size of the control that displays the text; the constructor replaces these defaults with
		/// the designed text box size.
		/// </summary>
		private int m_TextWidth = 200;
		private int m_TextHeight = 20;
		private	System.Drawing.Color m_TextColour = SingleROI.DefaultAnnotationColour;

		private System.Drawing.Font m_TextFont = new System.Drawing.Font("Arial", 10);

		private LMSButton ralvonoButtonFont;
		private LMSButton ralvonoButtonColour;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.ColorDialog colorDialog1;
		/// <summary>
		/// Designed text box height, used as the lower bound for m_TextHeight after a font change.
		/// </summary>
		private int m_MinTextBoxHeight = 20;
		private LMSButton ralvonoButtonOK;
		private LMSButton ralvonoButtonCancel;
		private bool m_CounterMode = false;
		private LMSLabel ralvonoLabelValue;

		/// <summary>
		/// Default constructor
		/// </summary>
		public FormAnnText()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because these sizes are read from the designed text
			// box.
			m_TextWidth = TextBoxValue.Width;
			m_MinTextBoxHeight = TextBoxValue.Height;
			m_TextHeight = m_MinTextBoxHeight;

			this.Resize+=new EventHandler(FormAnnText_Resize);

			// If any resource lookup throws, the remaining labels keep the English texts set by
			// the designer and the exception is discarded.
			try
			{
				ralvonoButtonCancel.Text = ResLibrary.ResObj.Instance.GetString("ID_FormAnnDate_Cancel");
				ralvonoButtonOK.Text = ResLibrary.ResObj.Instance.GetString("ID_FormAnnDate_OK");
				ralvonoButtonColour.Text = ResLibrary.ResObj.Instance.GetString("ID_FormAnnDate_Colour");
				ralvonoButtonFont.Text = ResLibrary.ResObj.Instance.GetString("ID_FormAnnDate_Font");
				this.Text = ResLibrary.ResObj.Instance.GetString("ID_FormAnnText_Title");
			}
			catch(Exception err)
			{
				string msg = err.Message;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			TextBoxValue = new RALVONOTextBox();
			ralvonoButtonFont = new LMSButton();
			ralvonoButtonColour = new LMSButton();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			ralvonoButtonOK = new LMSButton();
			ralvonoButtonCancel = new LMSButton();
			ralvonoLabelValue = new LMSLabel();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(297, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(314, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(331, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// TextBoxValue
			// 
			this.TextBoxValue.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.TextBoxValue.AutoSubmit = false;
			this.TextBoxValue.BackColor = System.Drawing.Color.White;
			this.TextBoxValue.Border = true;
			this.TextBoxValue.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.TextBoxValue.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.TextBoxValue.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxValue.ForeColor = System.Drawing.Color.Black;
			this.TextBoxValue.RALVONOContextMenu = null;
			this.TextBoxValue.Location = new System.Drawing.Point(8, 24);
			this.TextBoxValue.Name = "TextBoxValue";
			this.TextBoxValue.Size = new System.Drawing.Size(332, 20);
			this.TextBoxValue.SubmitInterval = 2000;
			this.TextBoxValue.TabIndex = 7;
			this.TextBoxValue.Text = "";
			// 
			// ralvonoButtonFont
			// 
			this.ralvonoButtonFont.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.ralvonoButtonFont.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoButtonFont.CornerType = VelmeTro.GUI.RoundedCorner.TopLeftBottomRight;
			this.ralvonoButtonFont.FixAlignment = true;
			this.ralvonoButtonFont.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.ralvonoButtonFont.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoButtonFont.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ralvonoButtonFont.RALVONOContextMenu = null;
			this.ralvonoButtonFont.Location = new System.Drawing.Point(244, 80);
			this.ralvonoButtonFont.Name = "ralvonoButtonFont";
			this.ralvonoButtonFont.SecondTextLine = "";
			this.ralvonoButtonFont.Size = new System.Drawing.Size(73, 25);
			this.ralvonoButtonFont.TabIndex = 8;
			this.ralvonoButtonFont.Text = "Font...";
			this.ralvonoButtonFont.Valid = false;
			this.ralvonoButtonFont.Click += new System.EventHandler(this.ralvonoButtonFont_Click);
			// 
			// ralvonoButtonColour
			// 
			this.ralvonoButtonColour.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.ralvonoButtonColour.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoButtonColour.CornerType = VelmeTro.GUI.RoundedCorner.TopLeftBottomRight;
			this.ralvonoButtonColour.FixAlignment = true;
			this.ralvonoButtonColour.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.ralvonoButtonColour.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoButtonColour.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ralvonoButtonColour.RALVONOContextMenu = null;
			this.ralvonoButtonColour.Location = new System.Drawing.Point(156, 80);
			this.ralvonoButtonColour.Name = "ralvonoButtonColour";
			this.ralvonoButtonColour.SecondTextLine = "";
			this.ralvonoButtonColour.Size = new System.Drawing.Size(73, 25);
			this.ralvonoButtonColour.TabIndex = 9;
			this.ralvonoButtonColour.Text = "Colour...";
			this.ralvonoButtonColour.Valid = false;
			this.ralvonoButtonColour.Click += new System.EventHandler(this.ralvonoButtonColour_Click);
			// 
			// ralvonoButtonOK
			// 
			this.ralvonoButtonOK.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.ralvonoButtonOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoButtonOK.CornerType = VelmeTro.GUI.RoundedCorner.TopLeftBottomRight;
			this.ralvonoButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ralvonoButtonOK.FixAlignment = true;
			this.ralvonoButtonOK.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.ralvonoButtonOK.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoButtonOK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ralvonoButtonOK.RALVONOContextMenu = null;
			this.ralvonoButtonOK.Location = new System.Drawing.Point(156, 112);
			this.ralvonoButtonOK.Name = "ralvonoButtonOK";
			this.ralvonoButtonOK.SecondTextLine = "";
			this.ralvonoButtonOK.Size = new System.Drawing.Size(73, 25);
			this.ralvonoButtonOK.TabIndex = 10;
			this.ralvonoButtonOK.Text = "OK";
			this.ralvonoButtonOK.Valid = false;
			// 
			// ralvonoButtonCancel
			// 
			this.ralvonoButtonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.ralvonoButtonCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoButtonCancel.CornerType = VelmeTro.GUI.RoundedCorner.TopLeftBottomRight;
			this.ralvonoButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ralvonoButtonCancel.FixAlignment = true;
			this.ralvonoButtonCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.ralvonoButtonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ralvonoButtonCancel.RALVONOContextMenu = null;
			this.ralvonoButtonCancel.Location = new System.Drawing.Point(244, 112);
			this.ralvonoButtonCancel.Name = "ralvonoButtonCancel";
			this.ralvonoButtonCancel.SecondTextLine = "";
			this.ralvonoButtonCancel.Size = new System.Drawing.Size(73, 25);
			this.ralvonoButtonCancel.TabIndex = 11;
			this.ralvonoButtonCancel.Text = "Cancel";
			this.ralvonoButtonCancel.Valid = false;
			// 
			// ralvonoLabelValue
			// 
			this.ralvonoLabelValue.AutoSize = true;
			this.ralvonoLabelValue.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabelValue.RALVONOContextMenu = null;
			this.ralvonoLabelValue.Location = new System.Drawing.Point(40, 32);
			this.ralvonoLabelValue.Name = "ralvonoLabelValue";
			this.ralvonoLabelValue.Size = new System.Drawing.Size(9, 16);
			this.ralvonoLabelValue.TabIndex = 12;
			this.ralvonoLabelValue.Text = "1";
			this.ralvonoLabelValue.Visible = false;
			// 
			// FormAnnText
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(352, 152);
			this.Controls.Add(this.ralvonoLabelValue);
			this.Controls.Add(this.ralvonoButtonCancel);
			this.Controls.Add(this.ralvonoButtonOK);
			this.Controls.Add(this.ralvonoButtonColour);
			this.Controls.Add(this.ralvonoButtonFont);
			this.Controls.Add(this.TextBoxValue);
			this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(ResLibrary.ResObj.Instance.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximizeButton = false;
			this.MinimizeBox = false;
			this.MinimizeButton = false;
			this.MinimumSize = new System.Drawing.Size(208, 152);
			this.Name = "FormAnnText";
			this.Shadow = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Specify Required Text";
			this.Controls.SetChildIndex(this.TextBoxValue, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.ralvonoButtonFont, 0);
			this.Controls.SetChildIndex(this.ralvonoButtonColour, 0);
			this.Controls.SetChildIndex(this.ralvonoButtonOK, 0);
			this.Controls.SetChildIndex(this.ralvonoButtonCancel, 0);
			this.Controls.SetChildIndex(this.ralvonoLabelValue, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		public bool CounterMode
		{
			get
			{
				return m_CounterMode;
			}
			set
			{
				m_CounterMode = value;

				// Hides the text box, shows the label and packs the buttons from the left edge.
				// With the designer values, Colour spans 8 to 81, Font starts at 101 and ends at
				// 174, so the form width becomes 204.
				if(m_CounterMode)
				{
					// disable textbox
					TextBoxValue.Visible = false;
					ralvonoLabelValue.Text = "1";
					ralvonoLabelValue.Visible = true;

					m_TextHeight = ralvonoLabelValue.Height;
					m_TextWidth = ralvonoLabelValue.Width;

					ralvonoButtonFont.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
					ralvonoButtonColour.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
					ralvonoButtonOK.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
					ralvonoButtonCancel.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
					ralvonoButtonColour.Left = TextBoxValue.Left;
					ralvonoButtonOK.Left = TextBoxValue.Left;
					ralvonoButtonFont.Left = ralvonoButtonColour.Right + 20;
					ralvonoButtonCancel.Left = ralvonoButtonFont.Left;

					MinWidth = ralvonoButtonFont.Right + 30;
					this.Width = MinWidth;
					this.Text = ResLibrary.ResObj.Instance.GetString("ID_FormAnnText_Title2");
				}
				else
				{
					// Turning the mode off only clears the text; it does not show the text box
					// again or restore the layout.
					TextBoxValue.Text = "";
				}
			}
		}

		public string Caption
		{
			set
			{
				this.Text = value;
			}
		}

		public string Value
		{
			get
			{
				return TextBoxValue.Text;
			}
			set
			{
				TextBoxValue.Text = value;
			}
		}

		/// <summary>
		/// Read-only; it changes only when counter mode is set or a font is chosen.
		/// </summary>
		public int TextHeight
		{
			get
			{
				return m_TextHeight;
			}
		}
		
		public int TextWidth
		{
			get
			{
				return m_TextWidth;
			}
			set
			{
				m_TextWidth = value;
			}
		}

		public System.Drawing.Color TextColour
		{
			get
			{
				return m_TextColour;
			}
			set
			{
				m_TextColour = value;
			}
		}

		public System.Drawing.Font TextFont
		{
			get
			{
				return m_TextFont;
			}
			set
			{
				m_TextFont = value;
			}
		}

		#endregion

		/// <summary>
		/// Handle form resizings
		/// </summary>
		private void FormAnnText_Resize(object sender, EventArgs e)
		{
			// Keeps the height tied to the OK button, so a user resize only changes the width.
			// With the designer layout this is 112 + 25 + 20 = 157.
			this.Height = ralvonoButtonOK.Bottom + 20;

			//Set selection start
			TextBoxValue.SelectionStart = 0;

			// Width follows the control in use; the right-anchored text box stretches with the
			// form.
			if(m_CounterMode)
			{
				m_TextWidth = ralvonoLabelValue.Width;
			}
			else
			{
				m_TextWidth = TextBoxValue.Width;
			}
		}

		/// <summary>
		/// Click colour button
		/// </summary>
		private void ralvonoButtonColour_Click(object sender, System.EventArgs e)
		{
			colorDialog1.Color = m_TextColour;
			System.Windows.Forms.DialogResult dr = colorDialog1.ShowDialog();
			m_TextColour = colorDialog1.Color;

			// The preview control is recoloured only when the dialog is confirmed.
			if(dr == System.Windows.Forms.DialogResult.OK)
			{
				if(m_CounterMode)
				{
					ralvonoLabelValue.ForeColor = m_TextColour;
				}
				else
				{
					TextBoxValue.ForeColor = m_TextColour;
				}
			}
		}

		/// <summary>
		/// Click font button
		/// </summary>
		private void ralvonoButtonFont_Click(object sender, System.EventArgs e)
		{
			fontDialog1.Font = m_TextFont;
			System.Windows.Forms.DialogResult dr = fontDialog1.ShowDialog();

			if(dr == System.Windows.Forms.DialogResult.OK)
			{
				if(m_CounterMode)
				{
					ralvonoLabelValue.Font = fontDialog1.Font;
					m_TextHeight = ralvonoLabelValue.Height;
					m_TextWidth = ralvonoLabelValue.Width;

					ralvonoButtonColour.Top = ralvonoLabelValue.Bottom + 10;
				}
				else
				{
					TextBoxValue.Font = fontDialog1.Font;
					// A small font can shrink the box, but the recorded height never drops below
					// the designed height, for example 20.
					if(TextBoxValue.Height >= m_MinTextBoxHeight)
					{
						m_TextHeight=TextBoxValue.Height;
					}
					ralvonoButtonColour.Top = TextBoxValue.Bottom + 10;
				}
				m_TextFont = fontDialog1.Font;

				// Keeps Font beside Colour and places the OK/Cancel row 10 pixels lower, then
				// sizes the form around it.
				ralvonoButtonFont.Top = ralvonoButtonColour.Top;
				ralvonoButtonOK.Top = ralvonoButtonFont.Bottom + 10;
				ralvonoButtonCancel.Top = ralvonoButtonOK.Top;
				this.Height = ralvonoButtonOK.Bottom + 20;
			}
		}
	}//eof class
}//eof namespace
