/*
 * Hosts a panel with a small 17×17 picture-box toggle near its top-right corner, whose image shows
 * whether an extension area is open and whether the panel is enabled. The four button images are
 * loaded by resource ID before the button is built. Each click, or each write to
 * ExtButtonOpenState, flips the stored state, swaps in the matching image and then raises
 * ExtButtonStateChangedEvent with the new state. When the panel's Enabled changes,
 * OnEnabledChanged picks the disabled or enabled variant for the current state, and OnResize keeps
 * the button pinned near the right edge.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime;

using VelmeTro;
using VelmeTro.GUI;

using ResLibrary;

namespace LASLife.Modules
{
    public class ContrastMethodControlPanel : LMSControlPanel
    {
		private System.Drawing.Image m_imgOpenButtonEnabled;
		private System.Drawing.Image m_imgOpenButtonDisabled;
		private System.Drawing.Image m_imgCloseButtonEnabled;
		private System.Drawing.Image m_imgCloseButtonDisabled;

		private LMSPictureBox m_pictboxExtensionButton;
		/// <summary>
		/// False means closed, and the "open" image is then offered. Together with Enabled, this
		/// flag selects which of the four images is shown.
		/// </summary>
		private bool m_bExtButtonOpenState = false;

		public ContrastMethodControlPanel()
			: base()
		{
            // Lets this panel take a transparent BackColor.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            m_imgOpenButtonEnabled = ResObj.Instance.GetBitmap("ID_ExtOpenButtonEnabled");
            m_imgOpenButtonDisabled = ResObj.Instance.GetBitmap("ID_ExtOpenButtonDisabled");
            m_imgCloseButtonEnabled = ResObj.Instance.GetBitmap("ID_ExtCloseButtonEnabled");
            m_imgCloseButtonDisabled = ResObj.Instance.GetBitmap("ID_ExtCloseButtonDisabled");

            // Runs after the images are loaded, because the button's first image is
            // m_imgOpenButtonEnabled.
            InitExtensionButton();
		}


		public void InitExtensionButton()
		{
            m_pictboxExtensionButton = new LMSPictureBox();
            m_pictboxExtensionButton.Image = m_imgOpenButtonEnabled;
            m_pictboxExtensionButton.Size = new System.Drawing.Size(17, 17);
            // This is only the starting position. OnResize later puts the button 24 px from the
            // right edge and 2 px from the top.
            m_pictboxExtensionButton.Location = new System.Drawing.Point(this.Right - 22, this.Top + 2);
            m_pictboxExtensionButton.Click += new EventHandler(m_pictboxExtButton_Click);
            m_pictboxExtensionButton.Visible = true;
            this.Controls.Add(m_pictboxExtensionButton);
		}


        #region control events

        private void m_pictboxExtButton_Click(object sender, EventArgs e)
		{
			ChangeExtButtonOpenState();
		}

        #endregion


		/// <summary>
		/// Always picks an "enabled" image, whatever the panel's Enabled state. The flag is updated
		/// before the event fires, so subscribers receive the new state.
		/// </summary>
		private void ChangeExtButtonOpenState()
		{
			if (m_bExtButtonOpenState == true)
			{
                m_pictboxExtensionButton.Image = m_imgOpenButtonEnabled;

                m_bExtButtonOpenState = false;
			}
			else
			{
                m_pictboxExtensionButton.Image = m_imgCloseButtonEnabled;

                m_bExtButtonOpenState = true;
			}

			if (ExtButtonStateChangedEvent != null)
				ExtButtonStateChangedEvent(this, m_bExtButtonOpenState);
		}

		#region event stuff

		protected void ContrastMethodControlPanel_EnabledChanged(EventArgs e)
		{
			if (m_bExtButtonOpenState)
			{
				if (this.Enabled)
					m_pictboxExtensionButton.Image = m_imgCloseButtonEnabled;
				else
					m_pictboxExtensionButton.Image = m_imgCloseButtonDisabled;
			}
			else
			{
				if (this.Enabled)
					m_pictboxExtensionButton.Image = m_imgOpenButtonEnabled;
				else
					m_pictboxExtensionButton.Image = m_imgOpenButtonDisabled;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

            // The null check covers resizes that happen before InitExtensionButton has created the
            // button.
            if (m_pictboxExtensionButton != null)
			{
                m_pictboxExtensionButton.Location = new System.Drawing.Point(this.Width - 24, 2);
			}
		}

		/// <summary>
		/// Repaints the button image.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);

            // Same guard as in OnResize, for Enabled changes that come before the button exists.
            if (m_pictboxExtensionButton != null)
			{
				if (m_bExtButtonOpenState)
				{
					if (this.Enabled)
                        m_pictboxExtensionButton.Image = m_imgCloseButtonEnabled;
					else
                        m_pictboxExtensionButton.Image = m_imgCloseButtonDisabled;
				}
				else
				{
					if (this.Enabled)
                        m_pictboxExtensionButton.Image = m_imgOpenButtonEnabled;
					else
                        m_pictboxExtensionButton.Image = m_imgOpenButtonDisabled;
				}
			}
		}

		#region public stuff

		public delegate void ChangedStateEventHandler(object source, bool bState);

		public event ChangedStateEventHandler ExtButtonStateChangedEvent;

		public bool ExtButtonOpenState
		{
			get
			{
				return m_bExtButtonOpenState;
			}
			set
			{
				// Stores the inverse and then toggles, so the flag ends equal to value. The image
				// is updated and ExtButtonStateChangedEvent is raised even when value matches the
				// current state.
				m_bExtButtonOpenState = !value;
				ChangeExtButtonOpenState();
			}
		}

		#endregion

		#endregion

	}
}
