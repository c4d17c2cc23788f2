/*
 * Restricts a text box to numbers of a chosen kind (signed or unsigned, integer or decimal), or
 * leaves it as free text, in three stages. OnKeyPress drops keystrokes that cannot belong to such
 * a number. OnTextChanged parses the whole text after each change and puts back the last text that
 * parsed. OnTextSubmitted replaces empty or unparsable text with "0". The decimal separator and
 * minus sign come from the current culture, which matches how Convert parses, and
 * DecimalPlacesAllowed caps the digits after the separator when it is above zero.
 */
namespace LASLife.Modules
{
	using System;
    using System.Globalization;
	using System.Windows.Forms;
	using VelmeTro.GUI;


	public class NumericTextBox : RALVONOTextBox
	{
		/// <summary>
		/// These control characters bypass the key filter in every mode, so deleting, copying and
		/// pasting still work; pasted text is then checked by OnTextChanged.
		/// </summary>
		private const int BACKSPACE = 8;
		private const int COPY_CHAR = 3;
		private const int PASTE_CHAR = 22; 
		private InputOptions m_InputType;
		private int m_decPlaces;
		/// <summary>
		/// Last text that passed OnTextChanged; it starts as "0" to match the initial Text.
		/// </summary>
		private string m_PreviousValue = "0";
 
		private char m_DecimalSeparator = '.';
        private char m_MinusSign = '-';

		public NumericTextBox() : base() 
		{
			this.Text = "0";
			this.KeyPress += new KeyPressEventHandler(OnKeyPress);
			this.TextChanged += new EventHandler(OnTextChanged);
			this.TextSubmitted += new EventHandler(OnTextSubmitted);
            NumberFormatInfo lInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            // Only the first character of each culture string is kept, because key presses arrive
            // one character at a time.
            m_DecimalSeparator = lInfo.NumberDecimalSeparator[0];
            m_MinusSign = lInfo.NegativeSign[0];
		}

		public InputOptions InputType
		{
			get
			{
				return m_InputType;
			}
			set
			{
				m_InputType = value;
				// Switching to free text clears the box. OnTextChanged skips empty text, so the
				// stored previous value stays as it was.
				if (m_InputType == InputOptions.Freetext)
				{
					this.Text = "";
				}
			}
		}
		
		public int DecimalPlacesAllowed
		{
			get
			{
				return m_decPlaces;
			}
			set
			{
				 m_decPlaces = value;
			}
		}
		
		private void OnKeyPress(object sender, KeyPressEventArgs e) 
		{
			// Setting Handled drops the keystroke. Several checks may each set it and none clears
			// it, so any one failing check rejects the key.
			if (e.KeyChar != BACKSPACE && e.KeyChar != COPY_CHAR && e.KeyChar != PASTE_CHAR)
			{
				if (m_InputType == InputOptions.Numeric)
				{
					if (!Char.IsNumber(e.KeyChar) && e.KeyChar != m_DecimalSeparator && e.KeyChar != m_MinusSign)
					{
						e.Handled = true;
					}
					// Rejects a second decimal separator.
					if (CheckDecimal(e) == false)
					{
						e.Handled = true;
					}
					// With 2 places and text "3.14", the separator is at 1 and the fragment ".14"
					// has length 3 > 2, so a digit typed after the separator is refused; typing
					// before the separator is still allowed.
					if (m_decPlaces > 0 && WithinDecimalLimit(e) == false)
					{
						e.Handled = true;
					}
					// A minus never lands where the caret is. In non-empty text it is refused if
					// one exists; otherwise code puts it in front and the key itself is dropped.
					// In empty text it is typed normally.
					if(e.KeyChar == m_MinusSign)
					{
						string lS = Text;
						if (lS.Length > 0)
						{
							int lIndex = lS.IndexOf(m_MinusSign);
							if (lIndex>=0)
							{
								e.Handled = true;
							}
							else
							{
								// if there is no minus sign at the beginning then we have to
								// insert it at the first index starting position.
								Text = m_MinusSign + lS;
								SelectionStart += Text.Length;
								e.Handled = true;
							}
						}
					}
				}
				else if (m_InputType == InputOptions.Integer)
				{
					if (!Char.IsNumber(e.KeyChar) && e.KeyChar != m_MinusSign)
					{
						e.Handled = true;
					}
					if(e.KeyChar == m_MinusSign)
					{
						string lS = Text;
						if (lS.Length > 0)
						{
							int lIndex = lS.IndexOf(m_MinusSign);
							if (lIndex>=0)
							{
								e.Handled = true;
							}
							else
							{
								// if there is no minus sign at the beginning then we have to
								// insert it at the first index starting position.
								Text = m_MinusSign + lS;
								SelectionStart = Text.Length;
								e.Handled = true;
							}
						}
					}
				}
				else if(m_InputType == InputOptions.UnsignedInteger)
				{
					if (!Char.IsNumber(e.KeyChar))
					{
						e.Handled = true;
					}
				}
				else if(m_InputType == InputOptions.UnsignedNumeric)
				{
					if (!Char.IsNumber(e.KeyChar) && e.KeyChar != m_DecimalSeparator)
					{
						e.Handled = true;
					}
					if (CheckDecimal(e) == false)
					{
						e.Handled = true;
					}
					if (m_decPlaces > 0 && WithinDecimalLimit(e) == false)
					{
						e.Handled = true;
					}
				}
			}
		}

		
		private void OnTextChanged(object sender, EventArgs e) 
		{
			
			bool lError	=	false;
			// Empty text, a lone separator, a lone minus, or minus followed by separator are
			// partial entries that would fail to parse, so they are left alone rather than
			// reverted.
			if (this.Text.Length > 0 && this.Text != m_DecimalSeparator.ToString() &&
				this.Text != m_MinusSign.ToString() &&
                this.Text != m_MinusSign.ToString() + m_DecimalSeparator.ToString())
			{
				switch (m_InputType)
				{
					case InputOptions.Numeric:		// Numbers ? or Decimals
					case InputOptions.UnsignedNumeric:
						try
						{
                            // Only parse success matters and the result is discarded; parsing uses
                            // the same current culture that supplied the separator.
                            Convert.ToDouble(this.Text);
							// validate possible errors
						}
						catch (Exception ex)
						{
                            string lSt = ex.Message;
							lError	= true;
						}
						if (lError == false)
						{
							if (this.Text[0] == m_MinusSign && m_InputType == InputOptions.UnsignedNumeric)
							{
								lError	= true;
							}
							// Catches text that arrives whole, such as a paste: "3.141" with 2
							// places gives fragment ".141" of length 4 > 3 and is reverted.
							if (m_decPlaces > 0 && WithinDecimalLimit() == false)
							{
								// validate error if typed more than max decimal points.
								lError	= true;
							}
						}
						break;
					case InputOptions.Integer:
						// Numbers only no error if changes.
						try
						{
							Convert.ToInt64(this.Text);
						}
						catch (Exception ex)
						{
                            string lSt = ex.Message;
							lError = true;
						}
						break;
					case InputOptions.UnsignedInteger:
						// Whole Numbers only no error if changes.
						try
						{
							// Out-of-range values also fail: text beyond UInt64's maximum throws
							// an overflow and is reverted.
							Convert.ToUInt64(this.Text);
						}
						catch (Exception ex)
						{
                            string lSt = ex.Message;
							lError = true;
						}
						break;
				}
				if (lError == true)
				{
					// Assigning Text raises TextChanged again, so the restored text passes back
					// through this handler.
					this.Text = m_PreviousValue;
				}
				else
				{
					// Freetext has no case above, so in that mode every non-partial text is stored
					// here.
					m_PreviousValue = this.Text;
				}
			}
		}
		
		private void OnTextSubmitted(object sender, EventArgs e)
		{
			// Partial entries that editing allowed are settled here. A lone minus, for example,
			// fails to parse and becomes "0".
			if(this.Text.Length == 0 && m_InputType != InputOptions.Freetext)
			{
				this.Text = "0";
			}
			else
			{
				bool lError	=	false;
				// This check is looser than the one in OnTextChanged: it neither enforces the
				// decimal limit nor rejects a leading minus for UnsignedNumeric.
				switch (m_InputType)
				{
					case InputOptions.Integer:
						// Numbers only no error if changes.
						try
						{
							Convert.ToInt64(this.Text);
						}
						catch (Exception ex)
						{
                            string lSt = ex.Message;
							lError = true;
						}
						break;
					case InputOptions.Numeric:		// Numbers ? or Decimals
						try
						{
                            Convert.ToDouble(this.Text);
							// validate possible errors
						}
						catch (Exception ex)
						{
                            string lSt = ex.Message;
							lError	= true;
						}
						break;
					case InputOptions.UnsignedInteger:
						// Whole Numbers only no error if changes.
						try
						{
							Convert.ToUInt64(this.Text);
						}
						catch (Exception ex)
						{
                            string lSt = ex.Message;
							lError = true;
						}
						break;
					case InputOptions.UnsignedNumeric:
						// Numbers ? or Decimals
						try
						{
                            Convert.ToDouble(this.Text);
							// validate possible errors
						}
						catch (Exception ex)
						{
                            string lSt = ex.Message;
							lError	= true;
						}
						break;
				}
				if (lError == true)
				{
					this.Text = "0";
				}
			}
		}
		
		/// <summary>
		/// Fragment includes the separator, so its length is the number of digits after it plus
		/// one. A key is refused once those digits already reach the limit and the caret is past
		/// the separator.
		/// </summary>
		private bool WithinDecimalLimit(KeyPressEventArgs e) 
		{
			bool Ok				=	true;
			int dotCharIndex	=	Text.IndexOf(m_DecimalSeparator);
			string	Fragment	=	null;
			if (dotCharIndex >= 0) 
			{
				Fragment = Text.Substring(dotCharIndex);
			}
			if (dotCharIndex >= 0 && Fragment.Length > m_decPlaces && this.SelectionStart > dotCharIndex) 
			{
				Ok = false;
			}
			return Ok;
		}
		/// <summary>
		/// Checks the whole text, so it fails only when there are more than m_decPlaces digits
		/// after the separator, hence the + 1.
		/// </summary>
		private bool WithinDecimalLimit() 
		{
			bool Ok				=	true;
			int dotCharIndex	=	Text.IndexOf(m_DecimalSeparator);
			string	Fragment	=	null;
			if (dotCharIndex >= 0) 
			{
				Fragment = Text.Substring(dotCharIndex);
			}
			if (dotCharIndex >= 0 && Fragment.Length > m_decPlaces + 1) 
			{
				Ok = false;
			}
			return Ok;
		}
		
		/// <summary>
		/// Returns false only for a separator key when the text already holds one; every other key
		/// passes.
		/// </summary>
		private bool CheckDecimal(KeyPressEventArgs e)
		{
			bool check = true;
			if (e.KeyChar == m_DecimalSeparator)
			{
				string	valid		=	this.Text;
				if (valid.Length > 0)
				{
					int dotCharIndex	=	valid.IndexOf(m_DecimalSeparator);
					if (dotCharIndex >= 0)
					{
						check = false;
					}
				}
			}
			return check;
		}
	} 
}
