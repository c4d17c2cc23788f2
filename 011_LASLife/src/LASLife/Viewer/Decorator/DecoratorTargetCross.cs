using System.Drawing;
using SoftwarePatterns;

namespace LASLife.Viewer.Decorator
{


	/// <summary>
	/// Overlay that draws a white crosshair and three centred circles over the associated control
	/// while the crosshair flag is set.
	/// </summary>
	internal class DecoratorTargetCross : BDecorator
	{
		#region Components
			IObserver m_Observer;
		#endregion


		public DecoratorTargetCross(System.Windows.Forms.Control associatedControl) : base ( associatedControl )
		{

			// creates an observer
			m_Observer = SubjectManager.CreateObserver("DecoratorTargetCross");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// observe the crosshair flag
			m_Observer.Register(ViewerControlMultiple.SubjectNode.Instance.IsCrosshairActive);

		}

		//----------------------------------
		// OnDecoratorPaint
		//----------------------------------
		/// <summary>
		/// paints decorator
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="g"></param>
		public override void OnDecoratorPaint(object sender, System.Drawing.Graphics g)
		{
			if (ViewerControlMultiple.SubjectNode.Instance.IsCrosshairActive.Get())
			{

				// let's draw 
				Pen p = new Pen(Color.White, 1.0f);
				
				p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				p.DashCap = System.Drawing.Drawing2D.DashCap.Flat;

				// Coordinates use integer division, so on odd sizes the lines sit half a pixel
				// left of or above the true centre.
				g.DrawLine(p, 
					new Point(m_AssociatedControl.Width / 2, 0), 
					new Point(m_AssociatedControl.Width / 2, m_AssociatedControl.Height ));

				g.DrawLine(p, 
					new Point(0, m_AssociatedControl.Height/ 2), 
					new Point(m_AssociatedControl.Width, m_AssociatedControl.Height / 2));

  
				// draw cricles
				// calc center
				Point center = new Point(m_AssociatedControl.Width / 2, m_AssociatedControl.Height / 2);

				// Circle diameters are fractions of the height only, e.g. height 600 gives 60, 200
				// and 300 pixels, so they stay round on wide controls.
				int width1 = m_AssociatedControl.Height / 10;
				int width2 = m_AssociatedControl.Height / 3;
				int width3 = m_AssociatedControl.Height / 2;

				g.DrawEllipse(p, center.X - width1 / 2, center.Y - width1 / 2, width1, width1);
				g.DrawEllipse(p, center.X - width2 / 2, center.Y - width2 / 2, width2, width2);
				g.DrawEllipse(p, center.X - width3 / 2, center.Y - width3 / 2, width3, width3);

			}
		}
	
		//----------------------------------
		// OnUpdateObserver
		//----------------------------------
		/// <summary>
		/// update decorator if subjet node changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
            // Without an associated control there is nothing to redraw.
            if(m_AssociatedControl != null)
            {
                if (m_Observer.HasEntryChanged(ViewerControlMultiple.SubjectNode.Instance.IsCrosshairActive))
                {
                    // invalidate will cause a redraw but not immediatly, so we have to call Update to
                    // force an immediate redraw
                    m_AssociatedControl.Invalidate();
                    m_AssociatedControl.Update();
                }
            }
		}
	}
}
