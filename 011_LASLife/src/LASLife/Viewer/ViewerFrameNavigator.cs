using System;

using SoftwarePatterns;
using VelmeTro.GUI;

namespace LASLife.Viewer
{
	/// <summary>
	/// Frame player of the viewer: player buttons and a slider bound to a subject node. The slider
	/// runs from 0 to Count - 1 and follows Index both ways; the text field shows the label of the
	/// sliders' dimensions with the position, e.g. "z 3/10"; FramesPerSecond sets the play speed.
	/// </summary>
	public class ViewerFrameNavigator : RALVONOPlayerWithTrackbar
	{
		/// <summary>
		/// Frame position, frame count, dimension label and play rate of one slider.
		/// </summary>
		public class SubjectNode : SoftwarePatterns.SubjectNode
		{
			public ITSubjectEntry<int> Index;
			public ITSubjectEntry<int> Count;
			public ITSubjectEntry<string> Label;
			public ITSubjectEntry<int> FramesPerSecond;

			public SubjectNode()
				: base("ViewerFrameNavigator.SubjectNode")
			{
				Index = m_Subject.CreateEntry<int>("Index", 0);
				Count = m_Subject.CreateEntry<int>("Count", 0);
				Label = m_Subject.CreateEntry<string>("Label", "");
				FramesPerSecond = m_Subject.CreateEntry<int>("FramesPerSecond", 5);
			}
		}

		#region Members
		private SubjectNode m_FrameSubject;
		private IObserver m_Observer;
		#endregion

		#region Construction and destruction
		public ViewerFrameNavigator(EnumAppearance appearance, SubjectNode frameSubject)
			: base(appearance)
		{
			m_FrameSubject = frameSubject;
			Name = "ViewerFrameNavigator";

			m_Observer = SubjectManager.CreateObserver("ViewerFrameNavigator");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_FrameSubject.Index);
			m_Observer.Register(m_FrameSubject.Count);
			m_Observer.Register(m_FrameSubject.Label);
			m_Observer.Register(m_FrameSubject.FramesPerSecond);

			TrackbarValueChangedEvent += new EventHandler(OnTrackbarValueChanged);
			UpdateFromSubject();
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
			TrackbarValueChangedEvent -= new EventHandler(OnTrackbarValueChanged);
			base.Dispose(disposing);
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Brings slider range, position, text and play speed in line with the subject node. The
		/// position is set without event, so this does not write back to the subject.
		/// </summary>
		private void UpdateFromSubject()
		{
			int count = m_FrameSubject.Count.Value;
			int index = m_FrameSubject.Index.Value;
			int maximum = Math.Max(0, count - 1);

			RALVONOViewerTrackbar slider = TrackbarWithTextbox.ImageSlider;
			slider.Maximum = maximum;
			slider.ValueWithoutEvent = Math.Max(slider.Minimum, Math.Min(maximum, index));
			// A single frame or none leaves nothing to navigate.
			Enabled = count > 1;
			if (count <= 1)
			{
				StopPlaying();
			}

			string label = m_FrameSubject.Label.Value;
			string position = (count > 0) ? (index + 1).ToString() + "/" + count.ToString() : "";
			Text = (label.Length > 0 && position.Length > 0) ? label + " " + position : label + position;

			int framesPerSecond = Math.Max(1, m_FrameSubject.FramesPerSecond.Value);
			ralvonoPlayerButtons.Interval = Math.Max(1, 1000 / framesPerSecond);
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			UpdateFromSubject();
		}

		/// <summary>
		/// A slider move by the user or the player buttons sets the frame index.
		/// </summary>
		private void OnTrackbarValueChanged(object sender, EventArgs e)
		{
			int value = TrackbarWithTextbox.ImageSlider.Value;
			if (value != m_FrameSubject.Index.Value)
			{
				m_FrameSubject.Index.Set(value);
				SubjectManager.Update();
			}
		}
		#endregion
	}
}
