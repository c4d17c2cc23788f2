using System;

namespace GUISubject.SubjectNodes
{
	/// <summary>
	/// Lets a page (of a wizard, for example) hide scan buttons for as long as it lives: a button
	/// is hidden while any living instance hides it. Dispose gives the buttons back.
	/// </summary>
	public class CurrentScanButtonsDisableAndHide : IDisposable
	{
		#region Nested Types

		/// <summary>
		/// The wish of one instance for one button.
		/// </summary>
		public class ButtonDisableAndHide
		{
			private bool m_bHide = false;

			/// <summary>
			/// True hides the button.
			/// </summary>
			public bool Hide
			{
				get { return m_bHide; }
				set
				{
					m_bHide = value;
					CurrentScanButtonsSubjectNode.Instance.CheckButtons();
				}
			}
		}

		#endregion Nested Types

		#region Fields

		public readonly ButtonDisableAndHide StartSeries = new ButtonDisableAndHide();
		public readonly ButtonDisableAndHide Capture = new ButtonDisableAndHide();
		public readonly ButtonDisableAndHide SingleCapture = new ButtonDisableAndHide();
		public readonly ButtonDisableAndHide Pause = new ButtonDisableAndHide();
		public readonly ButtonDisableAndHide BestFocus = new ButtonDisableAndHide();

		#endregion Fields

		/// <summary>
		/// Hides nothing until a Hide is set.
		/// </summary>
		public CurrentScanButtonsDisableAndHide()
		{
			CurrentScanButtonsSubjectNode.Instance.AddDisableAndHide(this);
		}

		/// <summary>
		/// Gives back the buttons this instance hid.
		/// </summary>
		public void Dispose()
		{
			CurrentScanButtonsSubjectNode.Instance.RemoveDisableAndHide(this);
		}
	}
}
