using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Numeric up-down in the scheme's style. A value set from outside is kept in the range
	/// Minimum..Maximum instead of being refused, and each change raises ValueChanged unless it is
	/// set through ValueWithoutEvent. TotalDigits pads the shown number with leading zeros.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSNumericUpDown : NumericUpDown
	{
		#region Attributes
		private bool				m_bSuppressEvent = false;
		private int					m_nTotalDigits = 0;
		private RALVONOContextMenu	m_ContextMenu = null;
		private bool				m_bIsDoubleDigit = true;
		private NumberEdit			m_TextBox;
		#endregion

		#region Nested types
		/// <summary>
		/// The settings of the number's edit field.
		/// </summary>
		public class NumberEdit
		{
			private LMSNumericUpDown m_Owner;

			public NumberEdit(LMSNumericUpDown owner)
			{
				m_Owner = owner;
			}

			/// <summary>
			/// Gets or sets whether the decimal separator may be typed; without it only whole
			/// numbers can be typed.
			/// </summary>
			public bool IsDoubleDigit
			{
				get { return m_Owner.m_bIsDoubleDigit; }
				set { m_Owner.m_bIsDoubleDigit = value; }
			}
		}
		#endregion

		#region Construction
		public LMSNumericUpDown()
		{
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
			m_TextBox = new NumberEdit(this);
			// Mono docks the edit field before the spin buttons, so it fills the whole width under
			// them; in front it is docked last and fills only what the buttons leave.
			foreach (Control control in this.Controls)
			{
				if (control is TextBox)
				{
					control.BringToFront();
					break;
				}
			}
		}

		/// <summary>
		/// The edit field the number is typed in.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumberEdit TextBox
		{
			get { return m_TextBox; }
		}

		protected override void OnTextBoxKeyPress(object source, KeyPressEventArgs e)
		{
			string strSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			if (!m_bIsDoubleDigit && strSeparator.IndexOf(e.KeyChar) >= 0)
			{
				e.Handled = true;
				return;
			}
			base.OnTextBoxKeyPress(source, e);
		}
		#endregion

		#region Value
		/// <summary>
		/// Gets or sets the value; a value outside Minimum..Maximum is set to the nearer limit.
		/// </summary>
		[Bindable(true)]
		public new decimal Value
		{
			get { return base.Value; }
			set { base.Value = Clamp(value); }
		}

		/// <summary>
		/// Sets the value, kept in range like Value, without raising ValueChanged.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public decimal ValueWithoutEvent
		{
			get { return base.Value; }
			set
			{
				m_bSuppressEvent = true;
				try
				{
					base.Value = Clamp(value);
				}
				finally
				{
					m_bSuppressEvent = false;
				}
			}
		}

		private decimal Clamp(decimal value)
		{
			if (value < this.Minimum)
				return this.Minimum;
			if (value > this.Maximum)
				return this.Maximum;
			return value;
		}

		protected override void OnValueChanged(EventArgs e)
		{
			if (!m_bSuppressEvent)
				base.OnValueChanged(e);
		}
		#endregion

		#region Text
		/// <summary>
		/// Raised when the typed text is submitted with Enter.
		/// </summary>
		public event EventHandler TextSubmitted;

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Enter)
			{
				// The typed text becomes the value first, so listeners read the submitted number.
				this.ValidateEditText();
				if (TextSubmitted != null)
					TextSubmitted(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the number of digits the shown integer part is padded to with leading
		/// zeros; 0 shows the number as it is.
		/// </summary>
		[Category("Appearance"), DefaultValue(0)]
		[Description("Number of digits the integer part is padded to with leading zeros.")]
		public int TotalDigits
		{
			get { return m_nTotalDigits; }
			set
			{
				m_nTotalDigits = Math.Max(0, value);
				UpdateEditText();
			}
		}

		protected override void UpdateEditText()
		{
			if (m_nTotalDigits <= 0 || this.Hexadecimal)
			{
				base.UpdateEditText();
				return;
			}
			string strFormat = new string('0', m_nTotalDigits);
			if (this.DecimalPlaces > 0)
				strFormat += "." + new string('0', this.DecimalPlaces);
			this.Text = base.Value.ToString(strFormat, CultureInfo.CurrentCulture);
		}
		#endregion

		#region Context menu
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
		}

		[Browsable(false), Category("Behavior"), DefaultValue(null)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}
		#endregion
	}
}
