/*
 * Presents a small modal form where the user picks a spectral range as a minimum and maximum
 * wavelength in nanometres, each typed into its own text box. The constructor derives a
 * power-of-ten exponent from the span it is given and builds the controls. It then pushes the
 * starting values through the Min and Max properties, which clamp to AbsoluteMin..AbsoluteMax,
 * store the value divided by that power of ten and rewrite the matching box. Submitting or leaving
 * a box reparses its text back into its property, and Ok reparses both boxes and closes with OK
 * only when Max exceeds Min by at least 5.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

using VelmeTro.General;
using GUISubject;
using SoftwarePatterns;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleSpectrophotometerDialog.
	/// </summary>
	public class ModuleSpectrophotometerDialog : LMSForm
	{
		private IObserver	m_Observer;
		private VelmeTro.GUI.LMSButton BtnOk;
		private VelmeTro.GUI.LMSButton BtnCancel;
		private VelmeTro.GUI.RALVONOTextBox TBMin;
		private VelmeTro.GUI.RALVONOTextBox TBMax;
		private VelmeTro.GUI.LMSLabel lmsLabel1;
		private VelmeTro.GUI.LMSLabel lmsLabel2;
		private VelmeTro.GUI.LMSLabel lmsLabelMin;
		private VelmeTro.GUI.LMSLabel lmsLabelMax;
		/// <summary>
		/// Clamp bounds read by both setters at the moment of assignment, so changing them affects
		/// only later assignments, not values already stored. The constructor's own min and max are
		/// clamped against these defaults, because it assigns them before any caller can change the
		/// fields.
		/// </summary>
		public double		AbsoluteMin = 300;
		public double		AbsoluteMax = 800;
		/// <summary>
		/// m_Max and m_Min hold wavelengths divided by 10^m_Magnification; read them only through
		/// Max and Min, which multiply back.
		/// </summary>
		private double		m_Max;
		private double		m_Min;
		protected			CommonDataStructures.SISystem.LMSQuantity m_Quantity;
		/// <summary>
		/// Fixed once in the constructor from the initial span and not recomputed when Min or Max
		/// change later.
		/// </summary>
		protected			int m_Magnification;
		/// <summary>
		/// Left at its default of 0 in this class, so SetTextFormat produces the whole-number
		/// format "{0:0}".
		/// </summary>
		private	 int		m_DecimalPlaces;
		private	 string		m_TextFormat = "{0:0.##}";
		public ModuleSpectrophotometerDialog( double min,double max)
		{
			m_Observer = SubjectManager.CreateObserver( "ModuleSpectrophotometerDialog");
			// Setup the magnification
			m_Quantity = new CommonDataStructures.SISystem.LMSQuantity();
			// The exponent is taken from max-min exactly as passed in, before any clamping.
			m_Magnification = m_Quantity.GetNiceExponent( max-min);

			// Controls must exist before Min and Max are assigned, because their setters write
			// TBMin and TBMax. SetTextFormat must also run first so the initial text uses the
			// final format.
			Initialize();
			InitModule();
			SetTextFormat();
			// With m_Min still 0 the getter returns 0, so a min of 0 skips the setter body and
			// leaves the box's initial "0" untouched; a min of 100 is clamped and shown as 300.
			Min = min;
			Max = max;
			CenterToScreen();
		}
		private void InitModule()
		{
			Name = "ModuleSpectrophotometerDialog";
			HelpIcon = false;
			HelpClicked+=new EventHandler(OnHelpClicked);

		}

		private void OnHelpClicked(object sender, System.EventArgs e)
		{
			// Sets the help id to this form's Name before calling Update on the observer created
			// in the constructor, so the id is already in place when the update runs.
			GUISubjectNode.Instance.HelpID.Set(this.Name);
			m_Observer.Update();
		}

		/// <summary>
		/// Creates and positions both number boxes, their unit and caption labels and the two
		/// buttons in a fixed 288 by 128 client area, and wires each box's submit and lost-focus
		/// events to the parse helpers.
		/// </summary>
		private void Initialize()
		{
			this.BtnOk = new VelmeTro.GUI.LMSButton();
			this.BtnCancel = new VelmeTro.GUI.LMSButton();
			this.TBMin = new VelmeTro.GUI.RALVONOTextBox();
			this.TBMax = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabel2 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelMin = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelMax = new VelmeTro.GUI.LMSLabel();
			this.MinimizeBtnBox.Location = new System.Drawing.Point(233, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			this.MaximizeBtnBox.Location = new System.Drawing.Point(250, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			this.CloseBtnBox.Location = new System.Drawing.Point(267, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// BtnOk
			// 
			this.BtnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;

			this.BtnOk.BackColor = Color.FromArgb( ((Byte)(212)), ((Byte)(211)), ((Byte)(204)) );

			this.BtnOk.FixAlignment = true;
			this.BtnOk.FixButtonSize = VelmeTro.GUI.ButtonSize.DialogButtonSize;
			this.BtnOk.Font = new System.Drawing.Font("UniversCond", 8F);

			this.BtnOk.ForeColor = Color.FromArgb( ((Byte)(255)), ((Byte)(255)), ((Byte)(255)) );

			this.BtnOk.LMSContextMenu = null;
			this.BtnOk.Location = new System.Drawing.Point(32, 88);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.SecondTextLine = "";
			this.BtnOk.Size = new System.Drawing.Size(104, 25);
			this.BtnOk.TabIndex = 7;
			this.BtnOk.Text = "Ok";
			this.BtnOk.Valid = false;
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			this.BtnOk.TabIndex = 3;
			// 
			// BtnCancel
			// 
			this.BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;

			this.BtnCancel.BackColor = Color.FromArgb( ((Byte)(212)), ((Byte)(211)), ((Byte)(204)) );

			// BtnCancel_Click sets the same result explicitly before closing.
			this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

			this.BtnCancel.FixAlignment = true;
			this.BtnCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.DialogButtonSize;
			this.BtnCancel.Font = new System.Drawing.Font("UniversCond", 8F);

			this.BtnCancel.ForeColor = Color.FromArgb( ((Byte)(255)), ((Byte)(255)), ((Byte)(255)) );

			this.BtnCancel.LMSContextMenu = null;
			this.BtnCancel.Location = new System.Drawing.Point(160, 88);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.SecondTextLine = "";
			this.BtnCancel.Size = new System.Drawing.Size(104, 25);
			this.BtnCancel.TabIndex = 8;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.Valid = false;
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			this.BtnCancel.TabIndex = 3;
			// 
			// TBMin
			// 
			this.TBMin.Font = new System.Drawing.Font("Arial", 8F);
			this.TBMin.Location = new System.Drawing.Point(48, 48);
			this.TBMin.Name = "TBMin";
			this.TBMin.Size = new System.Drawing.Size(56, 20);
			this.TBMin.Text = "0";
			// Submitting and losing focus both reparse the box, so an entry is checked even when
			// the user tabs away without submitting.
			this.TBMin.TextSubmitted += new System.EventHandler(TBMin_TextSubmitted);
			this.TBMin.LostFocus += new System.EventHandler(TBMin_LostFocus);
			this.TBMin.TabIndex = 0;
			// 
			// TBMax
			// 
			this.TBMax.Font = new System.Drawing.Font("Arial", 8F);
			this.TBMax.Location = new System.Drawing.Point(200, 48);
			this.TBMax.Name = "TBMax";
			this.TBMax.Size = new System.Drawing.Size(56, 20);
			this.TBMax.Text = "0";
			this.TBMax.TextSubmitted += new System.EventHandler(TBMax_TextSubmitted);
			this.TBMax.LostFocus += new System.EventHandler(TBMax_LostFocus);
			this.TBMax.TabIndex = 1;
			// 
			// lmsLabel1
			// 
			this.lmsLabel1.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point(104, 48);
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size(24, 16);
			this.lmsLabel1.TabIndex = 11;
			this.lmsLabel1.Text = "nm";
			this.lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsLabel2
			// 
			this.lmsLabel2.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsLabel2.LMSContextMenu = null;
			this.lmsLabel2.Location = new System.Drawing.Point(256, 48);
			this.lmsLabel2.Name = "lmsLabel2";
			this.lmsLabel2.Size = new System.Drawing.Size(24, 16);
			this.lmsLabel2.TabIndex = 12;
			this.lmsLabel2.Text = "nm";
			this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsLabelMin
			// 
			this.lmsLabelMin.LMSContextMenu = null;
			this.lmsLabelMin.Location = new System.Drawing.Point(16, 48);
			this.lmsLabelMin.Name = "lmsLabelMin";
			this.lmsLabelMin.Size = new System.Drawing.Size(32, 20);
			this.lmsLabelMin.TabIndex = 13;
			this.lmsLabelMin.Text = "Min:";
			this.lmsLabelMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsLabelMax
			// 
			this.lmsLabelMax.LMSContextMenu = null;
			this.lmsLabelMax.Location = new System.Drawing.Point(160, 48);
			this.lmsLabelMax.Name = "lmsLabelMax";
			this.lmsLabelMax.Size = new System.Drawing.Size(32, 20);
			this.lmsLabelMax.TabIndex = 14;
			this.lmsLabelMax.Text = "Max:";
			this.lmsLabelMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ModuleSpectrophotometerDialog
			// 
			this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ClientSize = new System.Drawing.Size(288, 128);
			this.Controls.Add(this.lmsLabelMax);
			this.Controls.Add(this.lmsLabelMin);
			this.Controls.Add(this.lmsLabel2);
			this.Controls.Add(this.lmsLabel1);
			this.Controls.Add(this.TBMax);
			this.Controls.Add(this.TBMin);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnOk);
			this.MaximizeButton = false;
			this.MinimizeButton = false;
			this.Name = "ModuleSpectrophotometerDialog";
			this.Resizeable = false;
			this.Text = "Spectral Range";

			// Pressing Enter runs BtnOk_Click, so it goes through the same reparse and range
			// checks as clicking Ok.
			this.AcceptButton = this.BtnOk;
		}
		#region Code to Implement Decimal Places
		/// <summary>
		/// Builds a format with one optional '#' digit per decimal place. For example, 2 places
		/// gives "{0:0.##}", which shows 350.5 as "350.5" and 350 as "350". Zero places gives
		/// "{0:0}", which rounds to a whole number.
		/// </summary>
		private void SetTextFormat()
		{
			string s = "";
			for(int i=0;i<m_DecimalPlaces;i++)
			{
				s+="#";
			}
			if(m_DecimalPlaces>0)
				m_TextFormat="{0:0."+s+"}";
			else
				m_TextFormat="{0:0}";
		}
		#endregion

		#region Button Events
		private void BtnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.Cancel;
			this.Close();
		}
		/// <summary>
		/// Validation uses the stored properties, not the raw text. Each box is reparsed first, and
		/// a box that fails to parse keeps its previous value, so the checks below run against that
		/// value.
		/// </summary>
		private void BtnOk_Click(object sender, System.EventArgs e)
		{
			// Check if wave length values are legal !
			SetMinText();
			SetMaxText();
			// Because both values are clamped to 300..800, entering 900 and 850 yields 800 and
			// 800, which fails here as equal rather than as out of range.
			if(this.Min ==  this.Max)
			{
				RALVONOMessageBox.Show(this,"Min and Max cannot be equal ! ");
				return;
			}
			if(this.Min >  this.Max)
			{
				RALVONOMessageBox.Show(this,"Min cannot be greater than Max ! ");
				return;
			}
			// Min 300 and Max 303 pass the first two checks but fail here with a difference of 3;
			// 300 and 305 are accepted.
			if((this.Max-this.Min)<5)
			{
				RALVONOMessageBox.Show(this,"The resolution between Min and Max is too small !\n Difference has to be at least 5nm !");
				return;
			}
			// Reached only when all three checks pass; any failure returns early and leaves the
			// dialog open.
			this.DialogResult=DialogResult.OK;
			this.Close();
		}
		#endregion

		#region Wavelength Handling
		public double Min
		{
			// Multiplies back by 10^m_Magnification; with m_Magnification 2, a stored 4.5 reads as
			// 450.
			get { return m_Min*Math.Pow(10,m_Magnification); }
			set
			{
				// This compares the incoming value with the current minimum in nanometres. When
				// they match, the text box is not rewritten.
				if(value!=Min)
				{
					// The setter stores the value divided by 10^m_Magnification and the getter
					// multiplies it back, so clamping to AbsoluteMin..AbsoluteMax applies to the
					// value in nanometres before scaling. With m_Magnification 0, entering 900
					// stores and shows 800; entering 250 stores and shows 300.
					value = Math.Min(AbsoluteMax,value);
					value = Math.Max(AbsoluteMin,value);
					m_Min = value/Math.Pow(10,(double)m_Magnification);
					this.TBMin.Text=String.Format((IFormatProvider)System.Globalization.CultureInfo.CurrentUICulture,m_TextFormat,value);
				this.TBMin.Update();
				}
			}
		}
	
		public double Max
		{
			get { return m_Max*Math.Pow(10,m_Magnification); }
			set
			{
				// Same flow as Min: a value equal to the current Max skips the rewrite; otherwise
				// it is clamped, scaled down and written to TBMax.
				if(value!=Max)
				{
					value = Math.Min(AbsoluteMax,value);
					value = Math.Max(AbsoluteMin,value);
					m_Max = value/Math.Pow(10,(double)m_Magnification);

					this.TBMax.Text=String.Format((IFormatProvider)System.Globalization.CultureInfo.CurrentUICulture,m_TextFormat,value);
					this.TBMax.Update();
				}
			}
		}
		
		/// <summary>
		/// The TextSubmitted and LostFocus handlers for both boxes only forward to the matching
		/// parse helper.
		/// </summary>
		private void TBMin_TextSubmitted(object sender, System.EventArgs e)
		{
			this.SetMinText();
		}

		private void TBMax_TextSubmitted(object sender, System.EventArgs e)
		{
			this.SetMaxText();
		}

		private void TBMin_LostFocus(object sender, System.EventArgs e)
		{
			SetMinText();
		}
		
		private void TBMax_LostFocus(object sender, System.EventArgs e)
		{
			this.SetMaxText();
		}

		private void SetMinText()
		{
			try
			{
				// Convert.ToInt32 accepts only whole numbers, so text such as "350.5" or an empty
				// box throws and lands in the catch. An integer beyond Int32 range throws an
				// overflow exception and is handled the same way.
				int Value = Convert.ToInt32(this.TBMin.Text,(IFormatProvider)System.Globalization.CultureInfo.CurrentUICulture);
				// Out-of-range input is clamped by the setter, so 1000 is stored and shown as 800
				// without a message. When the parsed value equals the current Min, the setter
				// returns early and the box keeps the text as typed; for example, "0400" stays
				// when Min is already 400.
				Min = Value;
			}
			catch(Exception ex)
			{
				Console.WriteLine("Exception :"+ex.Message);
				DebugSystem.Trace( ex.ToString());
			
				// Both parse helpers show this same message for any parse or overflow failure.
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
				// Restoring from Min keeps the box in step with the stored value after a
				// rejected entry.
				this.TBMin.Text=String.Format((IFormatProvider)System.Globalization.CultureInfo.CurrentUICulture,m_TextFormat,Min);
			}
		}
		private void SetMaxText()
		{
			try
			{				
				// Mirrors SetMinText for the upper bound, including the clamping and the early
				// return on an unchanged value.
				int Value = Convert.ToInt32(this.TBMax.Text,(IFormatProvider)System.Globalization.CultureInfo.CurrentUICulture);
				Max = Value;
			}
			catch(Exception ex)
			{
				Console.WriteLine("Exception :"+ex.Message);
				DebugSystem.Trace( ex.ToString());

				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
				// Restoring from Max keeps the box in step with the stored value after a
				// rejected entry.
				this.TBMax.Text=String.Format((IFormatProvider)System.Globalization.CultureInfo.CurrentUICulture,m_TextFormat,Max);
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleSpectrophotometerDialog));
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			this.SuspendLayout();
			//
			// ModuleSpectrophotometerDialog
			//
			this.MinimizeBtnBox.Location = new System.Drawing.Point(233, 5);
			this.MaximizeBtnBox.Location = new System.Drawing.Point(250, 5);
			this.CloseBtnBox.Location = new System.Drawing.Point(267, 5);
			this.ClientSize = new System.Drawing.Size(288, 296);

			this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ModuleSpectrophotometerDialog";
			this.Resizeable = false;

			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Moves the form to the front of the z-order after the base creation work has run.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
			BringToFront();
		}
	}
}
