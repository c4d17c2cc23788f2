using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Borderless form with a drop shadow: a dark, half transparent window of the form's outline
	/// that lies behind the form, moved down and right by ShadowOffset. Derived forms give their
	/// outline through PreparePath or SetPath; the shadow follows the form while it is visible
	/// and can be hidden during moves.
	/// </summary>
	public class ShadowedWindow : Form
	{
		#region Attributes
		/// <summary>Distance of the shadow from the form, in pixels, to the right and down.</summary>
		protected const int ShadowOffset = 4;

		private bool			m_bShadow = true;
		private GraphicsPath	m_Path = null;
		private Form			m_ShadowForm = null;
		private Color			m_ShadowColor = Color.Black;
		#endregion

		#region Construction
		public ShadowedWindow()
		{
			this.FormBorderStyle = FormBorderStyle.None;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_ShadowForm != null)
				{
					m_ShadowForm.Dispose();
					m_ShadowForm = null;
				}
				if (m_Path != null)
				{
					m_Path.Dispose();
					m_Path = null;
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Outline
		/// <summary>
		/// The outline of the form, used for the shadow; the plain client rectangle unless a
		/// derived form gives another shape.
		/// </summary>
		protected virtual GraphicsPath PreparePath()
		{
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(ClientRectangle);
			return path;
		}

		/// <summary>
		/// Sets the outline of the form.
		/// </summary>
		protected void SetPath(GraphicsPath path)
		{
			if (m_Path != null && m_Path != path)
				m_Path.Dispose();
			m_Path = path;
			UpdateShadow();
		}

		/// <summary>
		/// The outline of the form; made by PreparePath when none was set.
		/// </summary>
		protected GraphicsPath GetPath()
		{
			if (m_Path == null)
				m_Path = PreparePath();
			return m_Path;
		}
		#endregion

		#region Shadow
		/// <summary>
		/// Gets or sets whether the form casts a shadow.
		/// </summary>
		[Category("Appearance"), DefaultValue(true)]
		[Description("Determines whether the form casts a shadow.")]
		public bool Shadow
		{
			get { return m_bShadow; }
			set
			{
				m_bShadow = value;
				if (m_bShadow)
					ShowShadow();
				else
					HideShadow();
			}
		}

		/// <summary>
		/// Gets or sets the colour of the shadow; a transparent colour casts none.
		/// </summary>
		[Category("Appearance")]
		[Description("The colour of the shadow.")]
		public Color ShadowColor
		{
			get { return m_ShadowColor; }
			set
			{
				m_ShadowColor = value;
				if (m_ShadowColor.A == 0)
					HideShadow();
				else
					UpdateShadow();
			}
		}

		/// <summary>
		/// Shows the shadow behind the form, if the form casts one and is visible.
		/// </summary>
		public void ShowShadow()
		{
			if (!m_bShadow || m_ShadowColor.A == 0 || !this.Visible || !this.TopLevel || this.IsDisposed)
				return;
			if (m_ShadowForm == null || m_ShadowForm.IsDisposed)
				m_ShadowForm = new ShadowForm();
			UpdateShadow();
			if (!m_ShadowForm.Visible)
			{
				m_ShadowForm.Show();
				// The shadow lies under the form, never over it.
				this.BringToFront();
			}
		}

		/// <summary>
		/// Hides the shadow, for example while the form is moved.
		/// </summary>
		public void HideShadow()
		{
			if (m_ShadowForm != null && !m_ShadowForm.IsDisposed)
				m_ShadowForm.Hide();
		}

		/// <summary>
		/// Places the shadow at the form's bounds moved by ShadowOffset, in the form's shape.
		/// </summary>
		private void UpdateShadow()
		{
			if (m_ShadowForm == null || m_ShadowForm.IsDisposed)
				return;
			Rectangle bounds = this.Bounds;
			bounds.Offset(ShadowOffset, ShadowOffset);
			m_ShadowForm.Bounds = bounds;
			if (m_ShadowColor.A != 0)
				m_ShadowForm.BackColor = Color.FromArgb(m_ShadowColor.R, m_ShadowColor.G, m_ShadowColor.B);
			m_ShadowForm.Region = new Region(GetPath());
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this.Visible)
				ShowShadow();
			else
				HideShadow();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Raised again once its window is on screen: while it becomes visible the window
			// cannot be raised yet under Mono, and the shadow would cover it.
			this.BringToFront();
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			UpdateShadow();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			UpdateShadow();
		}

		protected override void OnClosed(EventArgs e)
		{
			HideShadow();
			base.OnClosed(e);
		}
		#endregion

		#region ShadowForm
		/// <summary>
		/// The dark window that forms the shadow; it never takes the focus or shows in the
		/// taskbar.
		/// </summary>
		private class ShadowForm : Form
		{
			public ShadowForm()
			{
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.BackColor = Color.Black;
				this.Opacity = 0.3;
				this.Enabled = false;
			}

			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}
		}
		#endregion
	}
}
