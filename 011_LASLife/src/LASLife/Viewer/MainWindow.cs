using System.Windows.Forms;

namespace LASLife.Viewer
{
	/// <summary>
	/// Knows the application's main form, so that windows of the viewer side (e.g. the
	/// FormDisabler overlay) can tell it apart from other forms. The main frame sets it.
	/// </summary>
	public sealed class MainWindow
	{
		#region Members
		private static readonly MainWindow m_Instance = new MainWindow();
		private Form m_MainForm = null;
		#endregion

		#region Construction
		private MainWindow()
		{
		}
		#endregion

		#region Accessors
		/// <summary>
		/// The one main window of the application.
		/// </summary>
		public static MainWindow Instance
		{
			get { return m_Instance; }
		}

		/// <summary>
		/// The main form; null until the main frame is created.
		/// </summary>
		public Form MainForm
		{
			get { return m_MainForm; }
			set { m_MainForm = value; }
		}
		#endregion
	}
}
