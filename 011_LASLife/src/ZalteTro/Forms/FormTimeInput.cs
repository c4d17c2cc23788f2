/*
 * A dialog that edits a duration as whole hours, minutes and seconds. Setting Seconds splits the
 * total across the three text boxes. When the dialog closes with OK, OnClosing parses the boxes
 * back into a total. If a box does not hold an integer, the dialog stays open and that box gets
 * focus. Focusing or clicking a box selects its text, so typing replaces it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace ZalteTro.Forms
{	
	public class FormTimeInput : VelmeTro.GUI.LMSForm {
		/// <summary>
		/// The total in seconds, which is rebuilt from the boxes when the user accepts.
		/// </summary>
		private int _Seconds;
		public int Seconds {
			get { return _Seconds; }
			set {
				_Seconds = value;
				
				// For example, 3725 gives 1 hour, then (3725 - 3600) / 60 = 2 minutes, then 3725 -
				// 3600 - 120 = 5 seconds.
				int nHours = _Seconds / 3600;
				_txtHours.Text = nHours.ToString();
				int nMinutes = (_Seconds - 3600 * nHours) / 60;
				_txtMinutes.Text = nMinutes.ToString();
				_txtSeconds.Text = (_Seconds - 3600 * nHours - 60 * nMinutes).ToString();
			}
		}

		private RALVONOTextBox _txtHours = new RALVONOTextBox();
		private LMSLabel _lblHours = new LMSLabel();
		private RALVONOTextBox _txtMinutes = new RALVONOTextBox();
		private LMSLabel _lblMinutes = new LMSLabel();
		private RALVONOTextBox _txtSeconds = new RALVONOTextBox();
		private LMSLabel _lblSeconds = new LMSLabel();
		private LMSButton _btnOK = new LMSButton();
		private LMSButton _btnCancel = new LMSButton();

		public FormTimeInput() {
			MinimizeButton = false;
			MaximizeButton = false;
			Resizeable = false;
			ShowInTaskbar = false;
			AcceptButton = _btnOK;
			CancelButton = _btnCancel;

			_txtHours.TextAlign = HorizontalAlignment.Right;
			_txtHours.GotFocus += new EventHandler(txtHours_GotFocus);
			// Click is wired as well, so clicking a box that already has focus still selects its
			// text.
			_txtHours.Click += new EventHandler(txtHours_GotFocus);
			AddControl(_txtHours, 8, 30, 30, 20);
			_lblHours.Text = "h";
			AddControl(_lblHours, 38, 32, 10, 20);

			_txtMinutes.TextAlign = HorizontalAlignment.Right;
			_txtMinutes.GotFocus += new EventHandler(txtMinutes_GotFocus);
			_txtMinutes.Click += new EventHandler(txtMinutes_GotFocus);
			AddControl(_txtMinutes, 48, 30, 30, 20);
			_lblMinutes.Text = "m";
			AddControl(_lblMinutes, 78, 32, 10, 20);

			_txtSeconds.TextAlign = HorizontalAlignment.Right;
			_txtSeconds.GotFocus += new EventHandler(txtSeconds_GotFocus);
			_txtSeconds.Click += new EventHandler(txtSeconds_GotFocus);
			AddControl(_txtSeconds, 88, 30, 30, 20);
			_lblSeconds.Text = "s";
			AddControl(_lblSeconds, 118, 32, 10, 20);

			_btnOK.Text = "OK";
			_btnOK.DialogResult = DialogResult.OK;
			AddControl(_btnOK, 38, 60, 60, 20);
			_btnCancel.Text = "Cancel";
			_btnCancel.DialogResult = DialogResult.Cancel;
			AddControl(_btnCancel, 98, 60, 60, 20);
			// The size comes from the Cancel button's right edge (98 + 60) and the button row's
			// bottom (60 + 20), each plus an 8-pixel margin: 166 by 88.
			Size = new System.Drawing.Size(_btnCancel.Right + 8, _btnOK.Bottom + 8);
		}

		private void txtHours_GotFocus(object sender, EventArgs e) {
			_txtHours.SelectAll();
		}

		private void txtMinutes_GotFocus(object sender, EventArgs e) {
			_txtMinutes.SelectAll();
		}

		private void txtSeconds_GotFocus(object sender, EventArgs e) {
			_txtSeconds.SelectAll();
		}

		protected override void OnClosing(CancelEventArgs e) {
			base.OnClosing(e);

			// Only OK is parsed. Cancel closes without changing Seconds.
			if (DialogResult == DialogResult.OK) {
			    int nTemp;
			    if (Int32.TryParse(_txtHours.Text, out nTemp)) {
					// Assigning here, rather than adding, restarts the total, so minutes and
					// seconds add onto the hours. Values are not range-checked, so 90 minutes adds
					// 5400.
					this._Seconds = 3600 * nTemp;
				}
				else {
                    RALVONOMessageBox.Show("Invalid hours", Application.ProductName);
					_txtHours.Focus();
					// Setting Cancel keeps the form open so the user can correct the focused box.
					e.Cancel = true;
					return;
				}
			    if (Int32.TryParse(_txtMinutes.Text, out nTemp)) {
                    this._Seconds += 60 * nTemp;
				}
				else {
                    RALVONOMessageBox.Show("Invalid minutes", Application.ProductName);
					_txtMinutes.Focus();
					e.Cancel = true;
					return;
				}
			    if (Int32.TryParse(_txtSeconds.Text, out nTemp)) {
                    this._Seconds += nTemp;
                    // Returning here skips the error path below, which runs only when the seconds
                    // box fails to parse.
                    return;
				}
                RALVONOMessageBox.Show("Invalid seconds", Application.ProductName);
                _txtSeconds.Focus();
                e.Cancel = true;
			}
		}

		/// <summary>
		/// Places a control at fixed pixel coordinates and adds it to the form.
		/// </summary>
		private void AddControl(Control Control, int nLeft, int nTop, int nWidth, int nHeight) {
			Control.Left = nLeft;
			Control.Top = nTop;
			Control.Width = nWidth;
			Control.Height = nHeight;
			Controls.Add(Control);
		}
	}
}
