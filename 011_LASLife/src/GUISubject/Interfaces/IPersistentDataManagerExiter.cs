namespace GUISubject.Interfaces
{
	/// <summary>
	/// Shuts down the persistent data manager, for code that cannot reference it.
	/// </summary>
	public interface IPersistentDataManagerExiter
	{
		/// <summary> Stores the persistent data and shuts the manager down. </summary>
		void ExitPersistentDataManager();
	}
}
