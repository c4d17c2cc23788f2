namespace GUISubject.Interfaces
{
	/// <summary>
	/// Switches the cursor of the main window, for code that cannot reference the main window.
	/// </summary>
	public interface ICursorChanger
	{
		void ShowWaitCursor();
		void ShowDefaultCursor();
	}
}
