using SoftwarePatterns;

namespace GUISubject.Interfaces
{
	/// <summary>
	/// One scan button as the button panels see it: its state entries, which a panel copies onto
	/// its control, and the click, which a panel forwards.
	/// </summary>
	public interface IScanButtonSubjectNode
	{
		ITSubjectEntryReadOnly<bool> Checked { get; }
		ITSubjectEntryReadOnly<bool> Enabled { get; }
		ITSubjectEntryReadOnly<bool> Visible { get; }
		ITSubjectEntryReadOnly<string> Text { get; }

		/// <summary>
		/// Does what the button stands for in the current scan state.
		/// </summary>
		void OnClick();
	}
}
