/*
 * A top-most, centred window without a control box that shows one bold, centred text message
 * filling the whole form.
 */
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASLife
{
	public class FormWait : System.Windows.Forms.Form
	{
		private LMSLabel _Label = new LMSLabel();

		public FormWait()
		{
			this.ControlBox = false;

			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.TopMost = true;
			this.Height = 150;
			this.StartPosition = FormStartPosition.CenterScreen;

			((Label) _Label ).TextAlign = ContentAlignment.MiddleCenter;
			((Label) _Label ).Font = VelmeTro.General.FontHelper.GetUniversB67Font(10.0f, FontStyle.Bold);
			((Label) _Label ).Dock = DockStyle.Fill;
			this.Controls.Add(_Label );
		}

		/// <summary>
		/// Overload of Show that sets the label text before calling the base Show, so the form
		/// appears already carrying the message.
		/// </summary>
		public void Show(string Text)
		{
			this._Label.Text = Text;
			base.Show();
		}

	}
}
