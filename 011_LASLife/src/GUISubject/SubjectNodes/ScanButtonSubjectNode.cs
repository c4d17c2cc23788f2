using System;
using SoftwarePatterns;
using GUISubject.Interfaces;

namespace GUISubject.SubjectNodes
{
	/// <summary>
	/// State of one scan button. CurrentScanButtonsSubjectNode sets the entries from the scan
	/// state and gives the button what a click does.
	/// </summary>
	internal sealed class ScanButtonSubjectNode : SubjectNode, IScanButtonSubjectNode
	{
		#region Entries

		private ITSubjectEntry<bool> m_Checked;
		private ITSubjectEntry<bool> m_Enabled;
		private ITSubjectEntry<bool> m_Visible;
		private ITSubjectEntry<string> m_Text;

		#endregion Entries

		/// <summary>
		/// What a click does; null does nothing.
		/// </summary>
		private EventHandler m_Click;

		/// <summary>
		/// A button that starts unchecked, enabled and visible with the given text.
		/// </summary>
		public ScanButtonSubjectNode(string Name, string Text, EventHandler Click)
			: base(Name)
		{
			m_Checked = m_Subject.CreateEntry<bool>("Checked", false);
			m_Enabled = m_Subject.CreateEntry<bool>("Enabled", true);
			m_Visible = m_Subject.CreateEntry<bool>("Visible", true);
			m_Text = m_Subject.CreateEntry<string>("Text", Text);
			m_Click = Click;
		}

		#region IScanButtonSubjectNode

		public ITSubjectEntryReadOnly<bool> Checked { get { return m_Checked; } }
		public ITSubjectEntryReadOnly<bool> Enabled { get { return m_Enabled; } }
		public ITSubjectEntryReadOnly<bool> Visible { get { return m_Visible; } }
		public ITSubjectEntryReadOnly<string> Text { get { return m_Text; } }

		public void OnClick()
		{
			if (m_Click != null)
			{
				m_Click(this, EventArgs.Empty);
			}
		}

		#endregion IScanButtonSubjectNode

		/// <summary>
		/// Sets all four entries at once.
		/// </summary>
		public void SetState(bool Checked, bool Enabled, bool Visible, string Text)
		{
			m_Checked.Set(Checked);
			m_Enabled.Set(Enabled);
			m_Visible.Set(Visible);
			m_Text.Set(Text);
		}
	}
}
