using System;

namespace FSGUILibrary.Button
{
	/// <summary>
	/// A button with a caption and a second line below it, <see cref="TextDown"/>, that tells what
	/// a click does (e.g. "Learn" or "Move To").
	/// </summary>
	public class Button : System.Windows.Forms.Button
	{
		#region Members
		private string m_TextUp = string.Empty;
		private string m_TextDown = string.Empty;
		#endregion

		/// <summary>The caption (first line).</summary>
		public string TextUp
		{
			get { return m_TextUp; }
			set
			{
				m_TextUp = value ?? string.Empty;
				UpdateText();
			}
		}

		/// <summary>The second line.</summary>
		public string TextDown
		{
			get { return m_TextDown; }
			set
			{
				m_TextDown = value ?? string.Empty;
				UpdateText();
			}
		}

		private void UpdateText()
		{
			Text = m_TextUp.Length == 0 ? m_TextDown : m_TextDown.Length == 0 ? m_TextUp : m_TextUp + Environment.NewLine + m_TextDown;
		}
	}
}
