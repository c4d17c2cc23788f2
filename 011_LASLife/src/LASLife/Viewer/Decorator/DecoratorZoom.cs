using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;

using LASLife.Viewer;
using LASLife.GUI;

namespace LASLife.Viewer.Decorator
{

	/// <summary>
	/// This decorator is the EventHandler for <see cref="ViewerButtonsZoom">Zoom</see>.
	/// HW-Zoom and Increasing Zoom-Factor
	/// </summary>
	public class DecoratorZoom : BDecorator
	{
		private ViewerButtonsZoom.SubjectNode	m_ZoomSubject	= null;

		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="associatedControl"></param>
		/// <param name="zoomSubject"></param>
		public DecoratorZoom(Control associatedControl, ViewerButtonsZoom.SubjectNode zoomSubject) : base(associatedControl) 
		{
			m_ZoomSubject  = zoomSubject;
		}

		/// <summary>
		/// Mouse Event handler for Zoom
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown (sender, e);
			double	relativeFactor = (double)m_ZoomSubject.RelativeFactor.Get();
			// The click position is stored as a fraction of the control size, from 0 to 1 on each
			// axis; a click at 50,25 on a 200 by 100 control gives 0.25,0.25.
			m_ZoomSubject.Coordinates.Set(new PointF((float)e.X / (float)m_AssociatedControl.Width, (float)e.Y / (float)m_AssociatedControl.Height));

			// A left click doubles the relative factor and a right click halves it; other buttons
			// change only the coordinates.
			if(e.Button == MouseButtons.Left)
				m_ZoomSubject.RelativeFactor.Set( relativeFactor * 2.0 );
			else if(e.Button == MouseButtons.Right)
				m_ZoomSubject.RelativeFactor.Set( relativeFactor / 2.0 ); 

			// One Update call after both Sets makes observers see the new center and factor
			// together.
			SubjectManager.Update();
		}
	}
}
