/*
 * Provides a small modal dialog for entering one value, shown in a text box next to a unit label,
 * with OK and Cancel buttons. In the standard layout, a toolbar of toggle buttons offers preset
 * integers. Clicking one writes its value into the text box, and typing in the text box checks
 * whichever preset has exactly the same text. UseSmallLayout is the shared switch: ReSizeControls
 * reads it to place every control, and the toggle sync only runs when it is false. Callers set the
 * value, unit and presets and then call ShowDialog.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.SubControls;

namespace LASLife.Forms
{
	/// <summary>
	/// Summary description for FormValueInput.
	/// </summary>
	public class FormValueInput : VelmeTro.GUI.LMSForm
	{
		private VelmeTro.GUI.RALVONOTextBox TextBoxValue;
		private VelmeTro.GUI.LMSLabel LabelUnit;
		private VelmeTro.GUI.LMSButton ButtonCancel;
		private VelmeTro.GUI.LMSButton ButtonOK;
		private VelmeTro.GUI.LMSToolBar ToolBarSelection;
		/// <summary>
		/// True hides the preset toolbar and uses fixed coordinates. ReSizeControls,
		/// ActivateButtonsAccordingTextBox and UseStandardLayout all read it.
		/// </summary>
		private bool UseSmallLayout;
		private VelmeTro.GUI.LMSLabel LabelSelection;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The dialog starts in the small layout with the toolbar hidden. Setting UseStandardLayout
		/// writes the inverse into UseSmallLayout, so true shows the toolbar.
		/// </summary>
		public FormValueInput()
		{
			UseSmallLayout = true;
			InitializeComponent();
			ReSizeControls();
			ToolBarSelection.ButtonClick += new EventHandler(ToolBarSelection_ButtonClick);
			TextBoxValue.TextChanged += new EventHandler(TextBoxValue_TextChanged);
		}

		/// <summary>
		/// This hides rather than overrides Form.ShowDialog, so the preset sync before showing runs
		/// only when the call is made through a FormValueInput reference.
		/// </summary>
		public DialogResult ShowDialog()
		{
			ActivateButtonsAccordingTextBox();
			return base.ShowDialog();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormValueInput));
			this.TextBoxValue = new VelmeTro.GUI.RALVONOTextBox();
			this.LabelUnit = new VelmeTro.GUI.LMSLabel();
			this.ButtonCancel = new VelmeTro.GUI.LMSButton();
			this.ButtonOK = new VelmeTro.GUI.LMSButton();
			this.ToolBarSelection = new VelmeTro.GUI.LMSToolBar();
			this.LabelSelection = new VelmeTro.GUI.LMSLabel();
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(145, 5);
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(162, 5);
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(179, 5);
			// 
			// TextBoxValue
			// 
			this.TextBoxValue.AutoSubmit = false;
			this.TextBoxValue.BackColor = System.Drawing.Color.White;
			this.TextBoxValue.Border = true;
			this.TextBoxValue.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.TextBoxValue.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.TextBoxValue.ColorSignalIfSubmitted = true;
			this.TextBoxValue.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxValue.ForeColor = System.Drawing.Color.Black;
			this.TextBoxValue.IsDoubleDigit = true;
			this.TextBoxValue.IsIntDigit = false;
			this.TextBoxValue.LMSContextMenu = null;
			this.TextBoxValue.Location = new System.Drawing.Point(64, 36);
			this.TextBoxValue.Name = "TextBoxValue";
			this.TextBoxValue.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.TextBoxValue.SignalInterval = 100;
			this.TextBoxValue.Size = new System.Drawing.Size(76, 20);
			this.TextBoxValue.SubmitInterval = 2000;
			this.TextBoxValue.SubmitTextOnLostFocus = true;
			this.TextBoxValue.TabIndex = 7;
			this.TextBoxValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelUnit
			// 
			this.LabelUnit.BackColor = System.Drawing.Color.Transparent;
			this.LabelUnit.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.LabelUnit.BorderVisible = false;
			this.LabelUnit.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelUnit.LMSContextMenu = null;
			this.LabelUnit.Location = new System.Drawing.Point(144, 36);
			this.LabelUnit.Name = "LabelUnit";
			this.LabelUnit.Size = new System.Drawing.Size(32, 20);
			this.LabelUnit.TabIndex = 8;
			this.LabelUnit.Text = "%";
			this.LabelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.BackColor = System.Drawing.Color.Transparent;
			this.ButtonCancel.CornerType = VelmeTro.GUI.RoundedCorner.Top;
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.FixAlignment = true;
			this.ButtonCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.ButtonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.ButtonCancel.LMSContextMenu = null;
			this.ButtonCancel.Location = new System.Drawing.Point(104, 145);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.SecondTextLine = "";
			this.ButtonCancel.Size = new System.Drawing.Size(80, 25);
			this.ButtonCancel.TabIndex = 9;
			this.ButtonCancel.Text = "Cancel";
			this.ButtonCancel.UseVisualStyleBackColor = false;
			this.ButtonCancel.Valid = false;
			// 
			// ButtonOK
			// 
			this.ButtonOK.BackColor = System.Drawing.Color.Transparent;
			this.ButtonOK.CornerType = VelmeTro.GUI.RoundedCorner.Top;
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.FixAlignment = true;
			this.ButtonOK.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.ButtonOK.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonOK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.ButtonOK.LMSContextMenu = null;
			this.ButtonOK.Location = new System.Drawing.Point(16, 145);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.SecondTextLine = "";
			this.ButtonOK.Size = new System.Drawing.Size(80, 25);
			this.ButtonOK.TabIndex = 10;
			this.ButtonOK.Text = "OK";
			this.ButtonOK.UseVisualStyleBackColor = false;
			this.ButtonOK.Valid = false;
			// 
			// ToolBarSelection
			// 
			this.ToolBarSelection.BackColor = System.Drawing.Color.Transparent;
			this.ToolBarSelection.ButtonSize = VelmeTro.SubControls.ToolBarBtnSize.Small;
			this.ToolBarSelection.Columns = 6;
			this.ToolBarSelection.DarkShadow = false;
			this.ToolBarSelection.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ToolBarSelection.LMSContextMenu = null;
			this.ToolBarSelection.Location = new System.Drawing.Point(16, 84);
			this.ToolBarSelection.MaxColumnCount = 6;
			this.ToolBarSelection.Name = "ToolBarSelection";
			this.ToolBarSelection.Rows = 2;
			this.ToolBarSelection.Size = new System.Drawing.Size(161, 55);
			this.ToolBarSelection.Text = "lmsToolBar1";
			// 
			// LabelSelection
			// 
			this.LabelSelection.AutoSize = true;
			this.LabelSelection.BackColor = System.Drawing.Color.Transparent;
			this.LabelSelection.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.LabelSelection.BorderVisible = false;
			this.LabelSelection.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelSelection.LMSContextMenu = null;
			this.LabelSelection.Location = new System.Drawing.Point(22, 68);
			this.LabelSelection.Name = "LabelSelection";
			this.LabelSelection.Size = new System.Drawing.Size(42, 13);
			this.LabelSelection.TabIndex = 11;
			this.LabelSelection.Text = "Caption";
			// 
			// FormValueInput
			// 
			this.AcceptButton = this.ButtonOK;
			this.ClientSize = new System.Drawing.Size(200, 184);
			this.Controls.Add(this.LabelSelection);
			this.Controls.Add(this.ToolBarSelection);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.LabelUnit);
			this.Controls.Add(this.TextBoxValue);
			this.FontCaption = new System.Drawing.Font("UniversCond", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormValueInput";
			this.Resizeable = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "";
			this.Controls.SetChildIndex(this.TextBoxValue, 0);
			this.Controls.SetChildIndex(this.LabelUnit, 0);
			this.Controls.SetChildIndex(this.ButtonCancel, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.Controls.SetChildIndex(this.ButtonOK, 0);
			this.Controls.SetChildIndex(this.ToolBarSelection, 0);
			this.Controls.SetChildIndex(this.LabelSelection, 0);
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public string Caption
		{
			set
			{
				Text = value;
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
				// Selects the whole text, so the first keystroke replaces the value instead of
				// appending to it.
				TextBoxValue.Select(0, value.Length);
				ActivateButtonsAccordingTextBox();
			}
		}

		public string Unit
		{
			get
			{
				return LabelUnit.Text;
			}
			set
			{
				LabelUnit.Text = value;
			}
		}

		public string CancelButtonText
		{
			set
			{
				ButtonCancel.Text = value;
			}
		}

		public string OKButtonText
		{
			set
			{
				ButtonOK.Text = value;
			}
		}
		
		public string SelectionLabelText
		{
			get
			{
				return LabelSelection.Text;
			}
			set
			{
				LabelSelection.Text = value;
				// The label text is relayouted at once because the small layout moves the text box
				// depending on whether the label is empty.
				ReSizeControls();
			}
		}
		
		public bool UseStandardLayout
		{
			get
			{
				return !UseSmallLayout;
			}
			set
			{
				UseSmallLayout = !value;
				ReSizeControls();
			}
		}
		
		public void ReSizeControls()
		{
			if (UseSmallLayout)
			{
				int offset = 40;
				
				// With no selection caption, the text box and unit sit 8 px lower, at y = 48
				// instead of 40.
				if (LabelSelection.Text == "")
				{
					offset = 48;
				}
				
				ToolBarSelection.Visible = false;
				MinimizeBtnBox.Location = new Point(145, 5);
				MaximizeBtnBox.Location = new Point(162, 5);
				CloseBtnBox.Location = new Point(179, 5);
				TextBoxValue.Location = new Point(64, offset);
				LabelUnit.Location = new Point(144, offset);
				LabelSelection.Location = new Point(20, 68);
				ButtonCancel.Location = new Point(104, 96);
				ButtonOK.Location = new Point(16, 96);
				this.ClientSize = new System.Drawing.Size(200, 136);
				this.ResumeLayout(false);
			}
			else
			{
				ToolBarSelection.Visible = true;
				LabelSelection.Visible = true;
				MinimizeBtnBox.Location = new Point(145, 5);
				MaximizeBtnBox.Location = new Point(162, 5);
				CloseBtnBox.Location = new Point(179, 5);
				TextBoxValue.Location = new Point(64, 36);
				LabelUnit.Location = new Point(144, 36);
				// Centred over the toolbar. With the toolbar 161 px wide, x is (Width − 161) / 2,
				// and y is the text box bottom (36 + 20) plus 7, which gives 63.
				LabelSelection.Location = new Point((Width - ToolBarSelection.Width) / 2, TextBoxValue.Bottom +7);
				ToolBarSelection.Location = new Point((Width - ToolBarSelection.Width) / 2, LabelSelection.Bottom + 3);
				ButtonCancel.Location = new Point(104, ToolBarSelection.Bottom + 15);
				ButtonOK.Location = new Point(16, ToolBarSelection.Bottom + 15);
				// The client height grows with the toolbar: the OK button's bottom plus a 15 px
				// margin.
				this.ClientSize = new System.Drawing.Size(200, ButtonOK.Bottom + 15);
				this.ResumeLayout(false);
			}
		}
		
		public void AddToolBarButtons (System.Collections.ArrayList buttonList)
		{
			int vIndex = 0;
			ToolBarSelection.Buttons.Clear();
			// Every element is unboxed to int, so the list must contain only boxed ints; any other
			// element type throws InvalidCastException. For example, {10, 50, 100} produces
			// toggles labelled "10", "50" and "100".
			foreach (int vButtonText in buttonList)
			{
				ToolBarBtn tempBtn = new ToolBarBtn();
				tempBtn.Style = ToolBarBtnStyle.Toggle;
				tempBtn.Text = vButtonText.ToString();
				tempBtn.Index = vIndex;
				// The Tag keeps the int itself, which is what ToolBarSelection_ButtonClick later
				// reads back.
				tempBtn.Tag = vButtonText;
				tempBtn.CheckState = false;
				ToolBarSelection.Buttons.Insert(vIndex, tempBtn);
				vIndex++;
			}
			ReSizeControls();
		}
		
		private void ActivateButtonsAccordingTextBox()
		{
			if (!UseSmallLayout)
			{
				foreach (ToolBarBtn btn in ToolBarSelection.Buttons)
				{
					btn.CheckState = false;
					// The match is on exact text, so "50" checks the "50" preset, while "50.0" or
					// " 50" checks none.
					if (btn.Text == TextBoxValue.Text)
					{
						btn.CheckState = true;
					}
				}
			}
		}
		
		private void ToolBarSelection_ButtonClick(object sender, EventArgs e)
		{
			LMSToolBar.ToolBarBtnClickEventArgs vArgs = (LMSToolBar.ToolBarBtnClickEventArgs)e;
			// Only a click that leaves the button checked changes the value; a click that unchecks
			// it leaves the text box as it is.
			if (vArgs.Button.CheckState)
			{
				int vButtonTag =(int) vArgs.Button.Tag;
				TextBoxValue.Text = vButtonTag.ToString();
				foreach (ToolBarBtn btn in ToolBarSelection.Buttons)
				{
					btn.CheckState = false;
					// Compares the Tag objects by reference, so the clicked button matches itself
					// and every other toggle is cleared.
					if (btn.Tag == vArgs.Button.Tag)
					{
						btn.CheckState = true;
					}
				}
			}
		}
		
		private void TextBoxValue_TextChanged(object sender, EventArgs e)
		{
			ActivateButtonsAccordingTextBox();
		}
	}
}
