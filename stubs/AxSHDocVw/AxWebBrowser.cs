// Stand-in for the Windows web-browser ActiveX control (AxSHDocVw.AxWebBrowser, a renderer that
// does not run under Mono): a plain control that renders nothing and shows the address it was sent
// to as text; a reload shows it again and printing prints that text.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using SHDocVw;

namespace AxSHDocVw
{
	/// <summary>
	/// Web browser control that shows the address of the page it was sent to.
	/// </summary>
	public class AxWebBrowser : Label, ISupportInitialize
	{
		#region Fields

		private AxHost.State m_OcxState;
		private string m_strLocationURL = string.Empty;

		#endregion

		public AxWebBrowser()
		{
			BackColor = Color.White;
			UseMnemonic = false;
		}

		#region Properties

		/// <summary>
		/// The saved state of the ActiveX control; kept as it is given.
		/// </summary>
		public AxHost.State OcxState
		{
			get { return m_OcxState; }
			set { m_OcxState = value; }
		}

		#endregion

		#region ISupportInitialize

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Goes to the address URL: it is shown as text. Flags, target frame, post data and
		/// headers play no part without a renderer.
		/// </summary>
		public void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			m_strLocationURL = (URL == null) ? string.Empty : URL.ToString();
			Text = m_strLocationURL;
		}

		/// <summary>
		/// Reloads the page at the level asked for: the address is shown again.
		/// </summary>
		public void Refresh2(ref object Level)
		{
			Text = m_strLocationURL;
		}

		/// <summary>
		/// Carries out a command; OLECMDID_PRINT prints what the control shows, after asking the
		/// user with the print dialog when the option says so.
		/// </summary>
		public void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut)
		{
			if (cmdID != OLECMDID.OLECMDID_PRINT)
				return;

			using (PrintDocument document = new PrintDocument())
			{
				document.PrintPage += new PrintPageEventHandler(Document_PrintPage);
				if (cmdexecopt == OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER)
				{
					using (PrintDialog dialog = new PrintDialog())
					{
						dialog.Document = document;
						if (dialog.ShowDialog(this) != DialogResult.OK)
							return;
					}
				}
				document.Print();
			}
		}

		private void Document_PrintPage(object sender, PrintPageEventArgs e)
		{
			e.Graphics.DrawString(Text, Font, Brushes.Black, e.MarginBounds);
		}

		#endregion
	}
}
