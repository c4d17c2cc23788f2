/*
 * Routes the persistent-data-manager exit request to LASLife.PersistentDataManager.Exit.
 */
using GUISubject.Interfaces;

namespace LASAF.Common	 
{
	internal class LASAFPersistentDataManagerExiter : IPersistentDataManagerExiter
	{
		public void ExitPersistentDataManager()
		{
			LASLife.PersistentDataManager.Exit();
		}
	}
}
