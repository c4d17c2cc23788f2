/*
 * Draws a dotted white focus rectangle inside the associated control while a shared selected-ID
 * entry holds this decorator's own ID. Clicking or entering the control writes that ID into the
 * entry. The constructor registers an observer on the shared entry, so when any decorator sets a
 * new ID and SubjectManager.Update runs, each registered decorator invalidates and repaints its
 * control; Dispose detaches that observer.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using VelmeTro.GUI;
using SoftwarePatterns;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// adds additional graphics and user interactions to the image browser
	/// </summary>
	public class DecoratorFocus:BDecorator 
	{
		private int m_ID;
        private int m_Margin;
		private ITSubjectEntry<int> m_SelectedIDEntry;
		private IObserver m_Observer;

		public DecoratorFocus(Control associatedControl, int ID, ITSubjectEntry<int> selectedID) : base(associatedControl)
		{
			m_ID = ID;
			m_SelectedIDEntry = selectedID;
			m_Observer = SubjectManager.CreateObserver("DecoratorFocus");
			m_Observer.UpdateEvent += OnUpdateObserver;
			m_Observer.Register(m_SelectedIDEntry);
		}
	
		public override void Dispose()
		{
			base.Dispose();
			if(m_Observer != null)
			{
				m_Observer.UpdateEvent -= OnUpdateObserver;
				m_Observer.Dispose();
				m_Observer = null;
			}
		}
        public int Margin
        {
          set { m_Margin = value; }
        }

        /// <summary>
        /// A click is handled exactly like entering the control, so either one moves the focus
        /// here.
        /// </summary>
        public override void OnClick(object sender, System.EventArgs e)
        {
          OnEnter(sender, e);
        }
		public override void OnEnter(object sender, System.EventArgs e)
		{
			m_SelectedIDEntry.Set(m_ID);
			SubjectManager.Update();
		}
		public override void OnDecoratorPaint(object sender, Graphics g)
		{
			if(m_SelectedIDEntry.Get() == m_ID)
			{
				Pen currentPen = new Pen(System.Drawing.Color.White);
				currentPen.DashStyle = DashStyle.Dot;
				Rectangle r = m_AssociatedControl.ClientRectangle;
                // The margin only takes effect once the Margin setter is called. Example: margin 5
                // gives Inflate(-3, -3), which shrinks a 100x80 client rectangle to 94x74 at
                // offset (3, 3).
                if (r.Height > m_Margin && r.Width > m_Margin)
                {
                  r.Inflate(-m_Margin+2, -m_Margin+2);
                  g.DrawRectangle(currentPen, r);
                }
			}
		}
        
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			m_AssociatedControl.Invalidate(false);
			m_AssociatedControl.Update();
		}
	}
}
