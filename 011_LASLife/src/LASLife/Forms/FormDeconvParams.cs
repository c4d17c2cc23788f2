/*
 * Edits the expert deconvolution settings. PushDeconParams copies a
 * Deconvolution3DFilter.ParameterSet into the controls, and PopDeconParams writes the edited
 * values back through a ref parameter. While the form is open, key-press filters limit what can be
 * typed into the noise, spherical aberration and memory boxes. The aberration box is kept to
 * -15..15 and the memory box to 1..100 both on each key and in Validating when focus leaves. The
 * combo items added in the constructor are mapped to stored values purely by position, so their
 * order matters to both Push and Pop.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using System.Globalization;

using ImageProcessing;
using System.Runtime.InteropServices;





namespace LASLife.Forms
{
	/// <summary>
	/// Controls such as lmsTextBox, lmsCheckBox1 and the combos come from the
	/// FormDeconvParamsDesigner base and are created by InitializeComponent.
	/// </summary>
	public class FormDeconvParams : LASLife.Forms.FormDeconvParamsDesigner
	{
		#region Initialization

		public FormDeconvParams()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Handlers must be attached after InitializeComponent because the controls they hang
			// on are only created there.
			lmsComboSubvolumeCalc.Click += new EventHandler(this.SubvolumeCalc_Click);
			lmsTextAberrationFactor.KeyPress += new KeyPressEventHandler(OnRefIndKeyPressSphericalAberration);
			lmsTextAberrationFactor.Validating += new CancelEventHandler(lmsTextAberrationFactor_Validating);
			lmsCheckBox1.CheckedChanged += new EventHandler(lmsCheckBox1_changed);
			lmsTextNoise.KeyPress += new KeyPressEventHandler(OnRefIndKeyPress);
			lmsComboImgGuessMeths.Click += new EventHandler(ImgGuessMeths_Click);
			lmsLabelImgGuessMeths.Click += new EventHandler(this.lmsLabelImgGuessMeths_Click);
			lmsTextBoxMaxMemUsage.KeyPress +=new KeyPressEventHandler(OnRefIndKeyPressMaxMemUsage);
			lmsTextBoxMaxMemUsage.Validating +=new CancelEventHandler(lmsTextBoxMaxMemUsage_Validating);

			// Item positions are the stored values: index 0 "Static" and 1 "Dynamic" are cast to
			// EDeconvolutionSubvolumeCalc, and the three image guess entries become ImgGuessMeths
			// 0..2, so inserting or reordering items changes what gets saved.
			lmsComboSubvolumeCalc.Items.Add("Static");
			lmsComboSubvolumeCalc.Items.Add("Dynamic");
			lmsComboImgGuessMeths.Items.Add("Original Data");
			lmsComboImgGuessMeths.Items.Add("Filtered Original");
			lmsComboImgGuessMeths.Items.Add("Flat Sheet");
			//Help link
			LinkHelp("DLG_process_expert_deconvolution_settings.html");
		}

		#endregion

		#region dispose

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
		#endregion

		#region members

		private void lmsCheckBox1_changed(object sender, System.EventArgs e)
		{
			// Only the unchecking direction warns; re-checking is silent.
			if(lmsCheckBox1.Checked == false)
			{
				VelmeTro.GUI.RALVONOMessageBox.Show("Warning: Deactivation of XY subvolumes can cause deconvolution errors when applied to big image stacks!");
			}
		}

		private void SubvolumeCalc_Click(object sender, System.EventArgs e)
		{
		}

		private void ImgGuessMeths_Click(object sender, System.EventArgs e)
		{
		}
		
		private void lmsLabelImgGuessMeths_Click(object sender, System.EventArgs e)
		{
		
		}
		
		/// <summary>
		/// Runs when focus leaves the aberration box: empty text becomes "0", and a parsed value
		/// outside -15..15 is replaced by the nearer bound with a message quoting the original
		/// text, e.g. "20" becomes "15". e.Cancel is never set, so focus always moves on;
		/// unparsable text only produces the generic message and stays as typed.
		/// </summary>
		private void lmsTextAberrationFactor_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				string valll = lmsTextAberrationFactor.Text;

				if(valll.Length <= 0)	//empty?
				{
					lmsTextAberrationFactor.Text = "0";
					return;
				}

				decimal check = decimal.Parse(valll);

				if(check < -15)
				{
					lmsTextAberrationFactor.Text = "-15";
					VelmeTro.GUI.RALVONOMessageBox.Show("Invalid Spherical Aberration parameter \"" + valll + "\" corrected to \"-15\".");
				}
				if(check > 15)
				{
					lmsTextAberrationFactor.Text = "15";
					VelmeTro.GUI.RALVONOMessageBox.Show("Invalid Spherical Aberration parameter \"" + valll + "\" corrected to \"15\".");
				}
			}
			catch(Exception)
			{
				VelmeTro.GUI.RALVONOMessageBox.Show("Invalid parameters!");
			}
		}

		/// <summary>
		/// Key filter for the noise box: digits, backspace and a single culture decimal separator
		/// are accepted. Unlike the other filters there is no minus sign and no range check, and a
		/// separator typed into a control that is not an RALVONOTextBox is rejected.
		/// </summary>
		private void OnRefIndKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool allow = true ;

				NumberFormatInfo numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat ; 
				char chDecimalSeparator = numberFormatInfo.NumberDecimalSeparator [ 0 ] ; 

				if ( ! char.IsNumber ( e.KeyChar ) )
				{
					//. vagy , kell allow elott
					if (e.KeyChar != (char)ConsoleKey.Backspace && e.KeyChar != chDecimalSeparator)
					{
						//only one _ . and _ , allowed
						allow = false ;
					}
				}


				// The search covers the whole current text, including any selected part that the
				// keystroke would replace, so with "1,5" fully selected a typed "," is still
				// rejected.
				if (allow && e.KeyChar == chDecimalSeparator)
				{
					//only one _ . and _ , allowed
					if(sender is VelmeTro.GUI.RALVONOTextBox)
					{
						VelmeTro.GUI.RALVONOTextBox lmsTextOrig1 = (VelmeTro.GUI.RALVONOTextBox) sender;
						string myString = lmsTextOrig1.Text;
						if(myString.Length > 0)
						{
							//chack if _ . and _ , exists already in the textbox
							int pos = myString.IndexOf(chDecimalSeparator);
							if(pos >= 0)
							{
								allow = false;
							}				
						}
					}
					else
					{
						allow = false;
					}				

				}

				if(!allow) e.Handled = true;
		}

		/// <summary>
		/// Key filter for the aberration box that predicts the text each key would produce and
		/// keeps it within -15..15. Backspace, digits, one decimal separator and a sign toggle are
		/// handled in separate passes guarded by allow, so the first pass that decides the key
		/// stops the later ones. Any exception, such as a parse of text that is not a number, lands
		/// in the catch and shows "Invalid parameters!" without setting Handled.
		/// </summary>
		private void OnRefIndKeyPressSphericalAberration(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				bool allow = true;

				NumberFormatInfo numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat; 

				char chDecimalSeparator = numberFormatInfo.NumberDecimalSeparator [ 0 ];
				char chNegativeDelta = numberFormatInfo.NegativeSign [ 0 ];

				//backspace tartomany ellenorzese
				if(allow)
				{
					// Backspace is carried out by hand: the selection, or the one character before
					// the caret, is removed from a copy, the copy is clamped, written back, and
					// the caret is moved left by one when there was no selection.
					if ( e.KeyChar == 8 ) //8 = backspace
					{
						VelmeTro.GUI.RALVONOTextBox lmsTextOrig1 = (VelmeTro.GUI.RALVONOTextBox) sender;
						string lmsTxt = lmsTextOrig1.Text;

						if(lmsTextOrig1.SelectionLength > 0)
						{
							lmsTxt = lmsTxt.Remove(lmsTextOrig1.SelectionStart, lmsTextOrig1.SelectionLength);
						}
						else if(lmsTextOrig1.SelectionStart > 0)
						{
							lmsTxt = lmsTxt.Remove(lmsTextOrig1.SelectionStart - 1, 1);
						}

						decimal checkBack = decimal.Parse(lmsTxt);
						if(checkBack < -15)
						{
							lmsTxt = "-15";
						}
						if(checkBack > 15)
						{
							lmsTxt = "15";
						}
						int selectionStart1 = lmsTextOrig1.SelectionStart;
						if (lmsTextOrig1.SelectionLength == 0 && selectionStart1 > 0)
						{
							selectionStart1--;
						}

						lmsTextOrig1.Text = lmsTxt;
						lmsTextOrig1.SelectionStart = selectionStart1;

						// Marking the key handled stops the text box from applying its own
						// backspace, which would otherwise delete a second character.
						allow = false;
					}
				}

				//only nr and , .
				if ( allow && !char.IsNumber ( e.KeyChar ) )
				{
					//. vagy , kell allow elott
					if (e.KeyChar.GetTypeCode() != ConsoleKey.Backspace.GetTypeCode() && e.KeyChar != chDecimalSeparator && e.KeyChar != chNegativeDelta)
					{
						//only one _ . and _ , allowed
						allow = false ;
					}
				}

				//decimal separator max 1x
				if (allow && e.KeyChar == chDecimalSeparator)
				{
					//only one _ . and _ , allowed
					if(sender is VelmeTro.GUI.RALVONOTextBox)
					{
						VelmeTro.GUI.RALVONOTextBox lmsTextOrig1 = (VelmeTro.GUI.RALVONOTextBox) sender;
						string myString = lmsTextOrig1.Text;
						if(myString.Length > 0)
						{
							//chack if _ . and _ , exists already in the textbox
							int pos = myString.IndexOf(chDecimalSeparator);
							if(pos >= 0)
							{
								allow = false;
							}				
						}
					}
					else
					{
						allow = false;
					}				

				}

				//negative sign -: check limits (max min) max 1x
				if(allow)
				{
					// The negative sign acts as a toggle on the whole number rather than being
					// inserted at the caret: "3.5" with the caret at 3 becomes "-3.5" with the
					// caret at 4, and pressing it again strips the sign. It writes to
					// lmsTextAberrationFactor directly rather than through sender. On an empty box
					// the length test fails, so the key goes on to the value check below.
					if(e.KeyChar == chNegativeDelta)
					{
						if(sender is VelmeTro.GUI.RALVONOTextBox)
						{
							VelmeTro.GUI.RALVONOTextBox lmsRangeCheck = (VelmeTro.GUI.RALVONOTextBox) sender;
							string myString = lmsRangeCheck.Text.Trim();

							//doesn't exists yet -> only add
							if(myString.Length > 0)
							{
								int neg = myString.IndexOf(chNegativeDelta);
								int curPos = lmsTextAberrationFactor.SelectionStart;
								switch (neg)
								{
									//no negative sign yet -> add to begin
									case -1:
										lmsTextAberrationFactor.Text =  ( chNegativeDelta + myString );
										lmsTextAberrationFactor.SelectionStart = curPos + 1;
										allow = false;
										break;
									default:
										//delete - and resume
										lmsTextAberrationFactor.Text = myString.TrimStart(chNegativeDelta);
										lmsTextAberrationFactor.SelectionStart = curPos - 1;
										allow = false;
										break;
								}
							}
						}						
						else
						{
							allow = false;
						}
					}
				}

				//valid values
				if(allow)
				{
					// Builds the text as it would look after the key: the selection is removed,
					// then the character is inserted at the caret. For example, "1" with the caret
					// at the end plus "6" gives "16", which is above 15, so the box is set to "15"
					// and the key itself is dropped.
					VelmeTro.GUI.RALVONOTextBox lmsTextOrig1 = (VelmeTro.GUI.RALVONOTextBox) sender;
					System.String myString = lmsTextOrig1.Text;

					//Insert the characters in the text box
					if(lmsTextOrig1.SelectionLength > 0)
					{
						myString = myString.Remove(lmsTextOrig1.SelectionStart, lmsTextOrig1.SelectionLength);
					}
					myString = myString.Insert(lmsTextOrig1.SelectionStart, e.KeyChar.ToString());

					decimal val = decimal.Parse(myString);

					if(val < -15)
					{
						lmsTextAberrationFactor.Text = "-15";
						allow = false;
					}
					if(val > 15)
					{
						lmsTextAberrationFactor.Text = "15";
						allow = false;
					}
				}

				if(!allow) e.Handled = true;
			}
			catch(Exception)
			{
				VelmeTro.GUI.RALVONOMessageBox.Show("Invalid parameters!");
			}
		}
		
		/// <summary>
		/// Same pattern as the aberration validator with the range 1..100; empty text becomes
		/// "100", and "0.5" is replaced by "1" with a message.
		/// </summary>
		private void lmsTextBoxMaxMemUsage_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				string valll = lmsTextBoxMaxMemUsage.Text;

				if(valll.Length <= 0)	//empty?
				{
					lmsTextBoxMaxMemUsage.Text = "100";
					return;
				}

				decimal check = decimal.Parse(valll);

				if(check < 1)
				{
					lmsTextBoxMaxMemUsage.Text = "1";
					VelmeTro.GUI.RALVONOMessageBox.Show("Max Memory Usage parameter \"" + valll + "\" corrected to \"1.0\".");
				}
				if(check > 100)
				{
					lmsTextBoxMaxMemUsage.Text = "100";
					VelmeTro.GUI.RALVONOMessageBox.Show("Max Memory Usage parameter \"" + valll + "\" corrected to \"100.0\".");
				}
			}
			catch(Exception)
			{
				VelmeTro.GUI.RALVONOMessageBox.Show("Invalid parameters!");
			}
		}	
		
			
		/// <summary>
		/// Key filter for the memory box, built the same way as the aberration filter but with the
		/// bounds 1..100. Backspace, digits, one separator and a sign toggle are decided in that
		/// order, and exceptions go to the catch, which leaves Handled unset.
		/// </summary>
		private void OnRefIndKeyPressMaxMemUsage(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				bool allow = true;

				NumberFormatInfo numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat; 

				char chDecimalSeparator = numberFormatInfo.NumberDecimalSeparator [ 0 ];
				char chNegativeDelta = numberFormatInfo.NegativeSign [ 0 ];

				//backspace tartomany ellenorzese
				if(allow)
				{
					// Deleting a digit is clamped as well: with "10" and the caret after the "1",
					// backspace leaves "0", which is below 1, so the box becomes "1" and the caret
					// moves to 0.
					if ( e.KeyChar == 8 ) //8 = backspace
					{
						VelmeTro.GUI.RALVONOTextBox lmsTextOrig1 = (VelmeTro.GUI.RALVONOTextBox) sender;
						string lmsTxt = lmsTextOrig1.Text;

						if(lmsTextOrig1.SelectionLength > 0)
						{
							lmsTxt = lmsTxt.Remove(lmsTextOrig1.SelectionStart, lmsTextOrig1.SelectionLength);
						}
						else if(lmsTextOrig1.SelectionStart > 0)
						{
							lmsTxt = lmsTxt.Remove(lmsTextOrig1.SelectionStart - 1, 1);
						}

						decimal checkBack = decimal.Parse(lmsTxt);
						if(checkBack < 1)
						{
							lmsTxt = "1";
						}
						if(checkBack > 100)
						{
							lmsTxt = "100";
						}
						int selectionStart1 = lmsTextOrig1.SelectionStart;
						if (lmsTextOrig1.SelectionLength == 0 && selectionStart1 > 0)
						{
							selectionStart1--;
						}

						lmsTextOrig1.Text = lmsTxt;
						lmsTextOrig1.SelectionStart = selectionStart1;

						allow = false;
					}
				}

				//only nr and , .
				if ( allow && !char.IsNumber ( e.KeyChar ) )
				{
					//. vagy , kell allow elott
					if (e.KeyChar.GetTypeCode() != ConsoleKey.Backspace.GetTypeCode() && e.KeyChar != chDecimalSeparator && e.KeyChar != chNegativeDelta)
					{
						//only one _ . and _ , allowed
						allow = false ;
					}
				}

				//decimal separator max 1x
				if (allow && e.KeyChar == chDecimalSeparator)
				{
					//only one _ . and _ , allowed
					if(sender is VelmeTro.GUI.RALVONOTextBox)
					{
						VelmeTro.GUI.RALVONOTextBox lmsTextOrig1 = (VelmeTro.GUI.RALVONOTextBox) sender;
						string myString = lmsTextOrig1.Text;
						if(myString.Length > 0)
						{
							//chack if _ . and _ , exists already in the textbox
							int pos = myString.IndexOf(chDecimalSeparator);
							if(pos >= 0)
							{
								allow = false;
							}				
						}
					}
					else
					{
						allow = false;
					}				

				}

				//negative sign -: check limits (max min) max 1x
				if(allow)
				{
					// The sign toggle returns before the value check below, so a prepended minus
					// is not range-checked here; only lmsTextBoxMaxMemUsage_Validating brings such
					// a value back to 1 when focus leaves.
					if(e.KeyChar == chNegativeDelta)
					{
						if(sender is VelmeTro.GUI.RALVONOTextBox)
						{
							VelmeTro.GUI.RALVONOTextBox lmsRangeCheck = (VelmeTro.GUI.RALVONOTextBox) sender;
							string myString = lmsRangeCheck.Text.Trim();

							//doesn't exists yet -> only add
							if(myString.Length > 0)
							{
								int neg = myString.IndexOf(chNegativeDelta);
								int curPos = lmsTextBoxMaxMemUsage.SelectionStart;
								switch (neg)
								{
									//no negative sign yet -> add to begin
									case -1:
										lmsTextBoxMaxMemUsage.Text =  ( chNegativeDelta + myString );
										lmsTextBoxMaxMemUsage.SelectionStart = curPos + 1;
										allow = false;
										break;
									default:
										//delete - and resume
										lmsTextBoxMaxMemUsage.Text = myString.TrimStart(chNegativeDelta);
										lmsTextBoxMaxMemUsage.SelectionStart = curPos - 1;
										allow = false;
										break;
								}
							}
						}						
						else
						{
							allow = false;
						}
					}
				}

				//valid values
				if(allow)
				{
					// The prospective text is checked against 1..100 as a decimal, so "100"
					// followed by another "0" gives 1000 and the box is reset to "100".
					VelmeTro.GUI.RALVONOTextBox lmsTextOrig1 = (VelmeTro.GUI.RALVONOTextBox) sender;
					System.String myString = lmsTextOrig1.Text;

					//Insert the characters in the text box
					if(lmsTextOrig1.SelectionLength > 0)
					{
						myString = myString.Remove(lmsTextOrig1.SelectionStart, lmsTextOrig1.SelectionLength);
					}
					myString = myString.Insert(lmsTextOrig1.SelectionStart, e.KeyChar.ToString());

					decimal val = decimal.Parse(myString);

					if(val < 1)
					{
						lmsTextBoxMaxMemUsage.Text = "1";
						allow = false;
					}
					if(val > 100)
					{
						lmsTextBoxMaxMemUsage.Text = "100";
						allow = false;
					}
				}

				if(!allow) e.Handled = true;
			}
			catch(Exception)
			{
				VelmeTro.GUI.RALVONOMessageBox.Show("Invalid parameters!");
			}
		}
		
		#endregion

		#region Push Pop

		/// <summary>
		/// Fills every control from pms before the user edits. The combo indices are set directly
		/// from the enum and the int, so those values must lie within the item lists filled in the
		/// constructor.
		/// </summary>
		public void PushDeconParams(ImageProcessing.Deconvolution3DFilter.ParameterSet pms)
		{
			lmsTextBox.Text = Convert.ToString(pms.GuardbandXY);
			lmsTextBox1.Text = Convert.ToString(pms.GuardbandZ);
			lmsTextBox2.Text = Convert.ToString(pms.SubvolumeOverlap);
			lmsTextBoxMaxMemUsage.Text = Convert.ToString(pms.MaxMemoryUsage);
			lmsCheckBox1.Checked = pms.SubvolumeXY;
			lmsCheckBox2.Checked = pms.SubvolumeZ;
			lmsCheckBoxEnableClassicConfocalAlgorithm.Checked = pms.EnableClassicConfocalAlgorithm;

			lmsComboSubvolumeCalc.SelectedIndex = (int) pms.SubvolumeCalc;
			lmsTextAberrationFactor.Text = pms.SphericalAberration.ToString();

			// The aberration box and its label are enabled only when the theoretical PSF estimate
			// is selected and either blind deconvolution is on or the method is anything other
			// than CMLE; in every other combination both are disabled.
			if(pms.PsfGuessMethIsPGM_THEORETICAL_EST == true)
			{
				if(pms.BlindDeconv == true)
				{
					lmsTextAberrationFactor.Enabled = true;
					lmsLabelAberrationFactor.Enabled = true;
				}
				else
				{
					switch (pms.DeconvMethod)
					{
						case EDeconvolutionMethod.CMLE:
							lmsTextAberrationFactor.Enabled = false;
							lmsLabelAberrationFactor.Enabled = false;
							break;
						default:
							lmsTextAberrationFactor.Enabled = true;
							lmsLabelAberrationFactor.Enabled = true;
							break;
					}
				}

			}
			else
			{
				lmsTextAberrationFactor.Enabled = false;
				lmsLabelAberrationFactor.Enabled = false;
			}
			lmsTextNoise.Text = pms.SuppressNoiseFactor.ToString();
			// Setting SelectedIndex outside -1..2 throws ArgumentOutOfRangeException, and -1
			// clears the selection.
			lmsComboImgGuessMeths.SelectedIndex = pms.ImgGuessMeths;
		}

		/// <summary>
		/// Reads the controls back into pms field by field. If one parse throws, the fields already
		/// assigned keep their new values, the rest keep their old ones, and only the message is
		/// shown, so the caller cannot tell that the copy was partial.
		/// </summary>
		public void PopDeconParams(ref ImageProcessing.Deconvolution3DFilter.ParameterSet pms)
		{
			try
			{
				// GuardbandXY uses int.Parse and throws on bad text, while GuardbandZ and
				// SubvolumeOverlap use TryParse, which stores 0 on failure instead of throwing.
				pms.GuardbandXY = int.Parse(lmsTextBox.Text);
				int.TryParse(lmsTextBox1.Text, out pms.GuardbandZ);
				int.TryParse(lmsTextBox2.Text, out pms.SubvolumeOverlap);
				pms.SubvolumeXY = lmsCheckBox1.Checked;
				pms.SubvolumeZ = lmsCheckBox2.Checked;
				// If nothing is selected, SelectedIndex is -1, and that value is cast into the
				// enum or stored as is.
				pms.SubvolumeCalc = (EDeconvolutionSubvolumeCalc) lmsComboSubvolumeCalc.SelectedIndex;
				// float.Parse uses the current culture, which is the same culture whose decimal
				// separator the key filters accept.
				pms.SphericalAberration = float.Parse(lmsTextAberrationFactor.Text);
				pms.SuppressNoiseFactor = float.Parse(lmsTextNoise.Text);
				pms.ImgGuessMeths = lmsComboImgGuessMeths.SelectedIndex;
				pms.MaxMemoryUsage = float.Parse(lmsTextBoxMaxMemUsage.Text);
				pms.EnableClassicConfocalAlgorithm = lmsCheckBoxEnableClassicConfocalAlgorithm.Checked;
			}
			catch(Exception)
			{
				VelmeTro.GUI.RALVONOMessageBox.Show("Invalid parameters!");
			}
		}

		#endregion
	}
}
