/*
 * Converts left-button drags on a control into incremental pixel offsets published through a
 * subject node, switching between open-hand and closed-hand cursors. A press zeroes the offset and
 * sets the down flag. Each move publishes the distance since the previous event and then makes the
 * current point the new reference. A release zeroes the offset and clears the flag, and
 * SubjectManager.Update is called after each change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using SoftwarePatterns;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Summary description for DecoratorPixelShift.
	/// </summary>
	/// 
	[DesignTimeVisible(false)]
	public class DecoratorPixelShift : BDecorator
	{
		/// <summary>
		/// What the decorator tells its owner: whether the left button is down and how far the
		/// mouse moved since the last event, in screen pixels.
		/// </summary>
		public class SubjectNode : SoftwarePatterns.SubjectNode
		{
			public ITSubjectEntry<Point> MousePixelOffset;
			public ITSubjectEntry<bool> MouseDown;

			public SubjectNode()
				: base("DecoratorPixelShift.SubjectNode")
			{
				MousePixelOffset = m_Subject.CreateEntry<Point>("MousePixelOffset", new Point(0, 0));
				MouseDown = m_Subject.CreateEntry<bool>("MouseDown", false);
			}
		}

		private SubjectNode				m_ImageAlignmentSubject;

		private Point					m_nStartPoint;
		private Cursor					m_CursorOpen;
		private Cursor					m_CursorClosed;

		public DecoratorPixelShift(Control associatedControl,
								   SubjectNode imageAlignSubject)
			: base(associatedControl)
		{
			m_ImageAlignmentSubject = imageAlignSubject;

			try
			{
				// The cursors come from embedded resources in the assembly that defines
				// ResLibrary.ResObj.
				string strCursorOpen = @"ResLibrary.HandOpen.cur";
				Assembly assembly = Assembly.GetAssembly(ResLibrary.ResObj.Instance.GetType());
				using (Stream stream = assembly.GetManifestResourceStream(strCursorOpen))
				{
					m_CursorOpen	= new Cursor(stream);
				}

				string strCursorClosed = @"ResLibrary.HandClosed.cur";
				using (Stream stream = assembly.GetManifestResourceStream(strCursorClosed))
				{
					m_CursorClosed = new Cursor(stream);
				}
			}
			catch (Exception ex)
			{
				// Only a cursor not yet loaded falls back: the open hand to the default arrow, the
				// closed hand to the stock hand cursor.
				DebugSystem.Trace(ex.ToString());
				if (m_CursorOpen == null)
				{
					m_CursorOpen = Cursors.Default;
				}
				if (m_CursorClosed == null)
				{
					m_CursorClosed = Cursors.Hand;
				}
			}
		}

		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);

			m_AssociatedControl.Cursor = m_CursorClosed;
			m_ImageAlignmentSubject.MousePixelOffset.Set(new Point(0,0));
			m_ImageAlignmentSubject.MouseDown.Set(true);

			SubjectManager.Update();

			// The reference point is set here, so the first move measures from the press position.
			m_nStartPoint = new Point(e.X, e.Y);
		}

		public override void OnMouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp(sender, e);

			m_AssociatedControl.Cursor = m_CursorOpen;
			// Zeroing the offset on release means observers see no leftover shift once MouseDown
			// turns false.
			m_ImageAlignmentSubject.MousePixelOffset.Set(new Point(0,0));
			m_ImageAlignmentSubject.MouseDown.Set(false);

			SubjectManager.Update();
		}

		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
			base.OnMouseMove(sender, e);

			if (e.Button == MouseButtons.Left)
			{
				//Get point
				Point nPoint		= new Point(e.X, e.Y);
				// Because the reference point moves with each event, the offset is per step.
				// Pressing at (10,10), then moving to (13,8) and (15,8), publishes (3,-2) and then
				// (2,0).
				Point nPointDiff	= new Point(nPoint.X - m_nStartPoint.X,
												nPoint.Y - m_nStartPoint.Y);

				m_ImageAlignmentSubject.MousePixelOffset.Set(nPointDiff);

				SubjectManager.Update();
				m_nStartPoint = nPoint;
			}
		}
	}
}
