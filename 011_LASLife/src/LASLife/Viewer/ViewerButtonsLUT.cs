using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using ResLibrary;
using SoftwarePatterns;
using VelmeTro.General;
using VelmeTro.Drawing;
using VelmeTro.GUI;

namespace LASLife.Viewer
{
	/// <summary>
	/// Vertical toolbar of the viewer's LUT tools: the quick LUT toggle shows every display in the
	/// glow LUT with over- and underexposure marked, the histogram toggle shows the histogram
	/// below the viewer and raises HistogramEnabled.
	/// </summary>
	public class ViewerButtonsLUT : LMSBufferedPanel
	{
		/// <summary>
		/// The quick LUT: glow with the overexposed pixels blue and the underexposed green.
		/// </summary>
		public const string QuickLUTName = "Glow (O&U)";

		private enum ELUTButton { eQuickLUT, eHistogram };

		#region Members
		protected LMSToolBar m_ToolBar = null;
		protected VelmeTro.SubControls.ToolBarBtn BtnQuickLUT = null;
		protected VelmeTro.SubControls.ToolBarBtn BtnHistogram = null;
		protected IObserver m_Observer = null;
		protected ToolTip m_ToolTip = null;
		protected ViewerControlMultiple.SubjectNode m_ViewerSubject = null;
		private HistogramEnabledHandler m_HistogramEnabled;
		#endregion

		#region Construction/Destruction
		public ViewerButtonsLUT(ViewerControlMultiple.SubjectNode viewerSubject)
		{
			m_ViewerSubject = viewerSubject;

			m_ToolBar = new LMSToolBar();
			m_ToolBar.ButtonClick += new EventHandler(OnToolBarClicked);
			Controls.Add(m_ToolBar);

			m_ToolTip = new ToolTip();
			m_ToolTip.AutoPopDelay = 5000;
			m_ToolTip.InitialDelay = 300;
			m_ToolTip.ReshowDelay = 500;
			m_ToolTip.ShowAlways = true;

			CreateToolBarButtons();

			m_Observer = SubjectManager.CreateObserver("ViewerButtonsLUT");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_ViewerSubject.CurrentQLUT);
			m_Observer.Register(m_ViewerSubject.HistogramEnabled);
			m_Observer.Register(m_ViewerSubject.GalleryEnabled);
			UpdateButtons();

			Width = 40;
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Public Interface
		/// <summary>
		/// Raised when the histogram button is toggled, with the new state.
		/// </summary>
		public event HistogramEnabledHandler HistogramEnabled
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_HistogramEnabled += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_HistogramEnabled -= value; }
		}
		#endregion

		#region Private methods
		private void CreateToolBarButtons()
		{
			BtnQuickLUT = CreateButton("BtnQuickLUT", "ID_ICON_QLUT_24x24", ELUTButton.eQuickLUT);
			m_ToolTip.SetToolTip(BtnQuickLUT, "Quick LUT");

			BtnHistogram = CreateButton("BtnHistogram", "ID_ICON_Histogram_15x15", ELUTButton.eHistogram);
			m_ToolTip.SetToolTip(BtnHistogram, "Show histogram");

			SetToolBarSize();
		}

		private VelmeTro.SubControls.ToolBarBtn CreateButton(string name, string imageID, ELUTButton eButton)
		{
			VelmeTro.SubControls.ToolBarBtn button = new VelmeTro.SubControls.ToolBarBtn();
			button.CheckState = false;
			button.Font = FontHelper.DefaultFont;
			button.ForeColor = Color.FromArgb(255, 255, 255);
			button.Image = ResObj.Instance.GetBitmap(imageID);
			button.Name = name;
			button.Tag = eButton;
			button.Style = VelmeTro.SubControls.ToolBarBtnStyle.CheckBox;
			m_ToolBar.Buttons.Add(button);
			return button;
		}

		/// <summary>
		/// Button states follow the subject: the quick LUT is on while it is the current QLUT, and
		/// the histogram cannot be shown together with the gallery.
		/// </summary>
		private void UpdateButtons()
		{
			BtnQuickLUT.CheckState = m_ViewerSubject.CurrentQLUT.Value == QuickLUTName;
			BtnHistogram.CheckState = m_ViewerSubject.HistogramEnabled.Value;
			BtnHistogram.Enabled = !m_ViewerSubject.GalleryEnabled.Value;
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		private void OnToolBarClicked(object sender, EventArgs e)
		{
			LMSToolBar.ToolBarBtnClickEventArgs buttonArgs = (LMSToolBar.ToolBarBtnClickEventArgs)e;
			VelmeTro.SubControls.ToolBarBtn button = buttonArgs.Button;
			switch ((ELUTButton)button.Tag)
			{
				case ELUTButton.eQuickLUT:
					m_ViewerSubject.CurrentQLUT.Set(button.CheckState ? QuickLUTName : "");
					SubjectManager.Update();
					break;
				case ELUTButton.eHistogram:
					m_ViewerSubject.HistogramEnabled.Set(button.CheckState);
					SubjectManager.Update();
					if (m_HistogramEnabled != null)
					{
						m_HistogramEnabled(this, button.CheckState);
					}
					break;
			}
		}

		protected void SetToolBarSize()
		{
			m_ToolBar.Rows = m_ToolBar.Buttons.Count;
			m_ToolBar.Columns = 1;
			m_ToolBar.Size = new Size(32 + 5, m_ToolBar.Buttons.Count * (32 + 5));
		}
		#endregion
	}
}
