using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// The window a control panel floats in after it is torn out of its container. The form
	/// takes the panel as its only control, filling it, and follows the panel's caption when the
	/// panel is dragged by it.
	/// </summary>
	public class FloatingPanelForm : ShadowedWindow
	{
		#region Attributes
		private LMSControlPanel m_ControlPanel = null;
		#endregion

		#region Construction
		public FloatingPanelForm()
		{
			this.StartPosition = FormStartPosition.Manual;
			this.ShowInTaskbar = false;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the floating panel. Setting a panel moves it into this form, filling it.
		/// </summary>
		public LMSControlPanel ControlPanel
		{
			get { return m_ControlPanel; }
			set
			{
				if (m_ControlPanel != null)
					this.Controls.Remove(m_ControlPanel);
				m_ControlPanel = value;
				if (m_ControlPanel != null)
				{
					this.ClientSize = m_ControlPanel.Size;
					if (m_ControlPanel.Parent != null)
						m_ControlPanel.Parent.Controls.Remove(m_ControlPanel);
					m_ControlPanel.Location = new Point(0, 0);
					m_ControlPanel.Dock = DockStyle.Fill;
					this.Controls.Add(m_ControlPanel);
					this.Text = m_ControlPanel.Text;
				}
			}
		}
		#endregion
	}
}
