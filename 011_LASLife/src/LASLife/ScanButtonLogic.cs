namespace LASLife
{
	/// <summary>
	/// Holds the master controller of the scan buttons: the controller (e.g. of a wizard) the
	/// scan buttons have been handed to; a later one replaces the earlier one. The clicks and
	/// states of the buttons, the wizards' special buttons too, are those of
	/// GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode; the controller is only held here.
	/// </summary>
	public class ScanButtonLogic
	{
		#region Fields

		private object m_MasterControler = null;

		#endregion Fields

		#region Properties

		/// <summary>
		/// The controller set last, null while none was set.
		/// </summary>
		public object MasterControler
		{
			get { return m_MasterControler; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Hands the scan buttons to the controller.
		/// </summary>
		public void SetMasterControler(object MasterControler)
		{
			m_MasterControler = MasterControler;
		}

		#endregion Methods
	}
}
