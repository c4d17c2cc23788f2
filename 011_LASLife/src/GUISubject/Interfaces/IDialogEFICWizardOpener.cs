namespace GUISubject.Interfaces
{
	/// <summary>
	/// Opens the EFIC wizard, for code that cannot reference it.
	/// </summary>
	public interface IDialogEFICWizardOpener
	{
	}
}
