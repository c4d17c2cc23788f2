/*
 * Turns left-button drags on a 3D preview control into rotation angles written to a shared
 * rotation entry, and lets a click cancel a running preview. A drag is tracked as committed angles
 * plus a delta measured from the press point. OnMouseMove recomputes the delta and publishes it;
 * OnMouseUp folds the delta into the committed angles and requests a new preview. The observer
 * keeps the committed angles in step when the rotation entry changes elsewhere. On progress
 * changes it pulls a pending left click from either control, re-sends it and triggers the cancel
 * delegate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.Win32;
using ImageProcessing;
using SoftwarePatterns;
using LASLife.Process;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Handles mouse events onto the openGL 3D view in order to rotate the volume
	/// in 3 dimensions.
	/// </summary>
	public class DecoratorOpenGL : BDecorator
	{
		private IObserver							m_Observer;
		
		private ITSubjectEntry<Rotation3D>			m_EntryRotation;
		private ITSubjectEntry<double>				m_EntryProgress;
		/// <summary>
		/// The display passed in; only its window handle is used, to peek for a pending click.
		/// </summary>
		private Control								m_SecondMouseEventHandler;
		private Command								m_CommandShowOpenGLPreview;
		private ProcessingActionDelegate			m_InvokePreview;
		private ProcessingActionDelegate			m_InvokeCancel;


		/// <summary>
		/// Press point of the current drag.
		/// </summary>
		private Point								m_Start			= new Point(0,0);

		/// <summary>
		/// Committed angles, taken from the end of the last drag or from the rotation entry.
		/// </summary>
		private float							m_CurrentXRot	= 0;
		private float							m_CurrentYRot	= 0;

		/// <summary>
		/// Angle offset of the drag in progress, reset on press and on release.
		/// </summary>
		private float							m_DeltaXRot		= 0;
		private float							m_DeltaYRot		= 0;

		//-------------------------------------------------------------------------------------
		public DecoratorOpenGL(Control					openGL3DPreview,
								ViewerDisplayImage		display,
								ITSubjectEntry<Rotation3D>	rotation,
								Command					showOpenGLPreviewCommand,
								ProcessingActionDelegate invokePreview,
								ProcessingActionDelegate invokeCancel,
								ITSubjectEntry<double>	progress)
			: base(openGL3DPreview)
		{
			m_SecondMouseEventHandler	= display;
			m_EntryRotation				= rotation;
			m_EntryProgress				= progress;

			m_CommandShowOpenGLPreview	= showOpenGLPreviewCommand;
			m_InvokePreview				= invokePreview;
			m_InvokeCancel				= invokeCancel;

			m_Observer = SubjectManager.CreateObserver("DecoratorOpenGL");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			//register it
			m_Observer.Register(m_EntryProgress);
			m_Observer.Register(m_EntryRotation);
		}
		//-------------------------------------------------------------------------------------
		private void UpdateRotation()
		{
			Rotation3D rot	= m_EntryRotation.Get();

			// X is stored negated, and OnUpdateObserver negates it back, so the committed angles
			// survive a round trip through the entry.
			rot.X = - (m_CurrentXRot + m_DeltaXRot);
			rot.Y = m_CurrentYRot + m_DeltaYRot;

			m_EntryRotation.Set(rot);
			SubjectManager.Update(m_Observer);
		}
		//-------------------------------------------------------------------------------------
		public override void Dispose()
		{
			base.Dispose();
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
		}

		//-------------------------------------------------------------------------------------
		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;

			// A press first runs the show-preview command when one was given.
			if (m_CommandShowOpenGLPreview != null)
			{
				m_CommandShowOpenGLPreview.Do();
			}

			m_Start.X		= e.X;
			m_Start.Y		= e.Y;

			m_DeltaXRot		= 0;
			m_DeltaYRot		= 0;
		}
		//-------------------------------------------------------------------------------------
		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;

			int		diffX	= m_Start.X - e.X;
			int		diffY	= m_Start.Y - e.Y;

			// Vertical motion drives the X angle and horizontal motion the Y angle, at one unit
			// per 3 pixels, with integer division truncating toward zero. Example: pressing at
			// (100,50) and moving to (70,80) gives diffX 30 and diffY -30, so the deltas are -10
			// and 10. With committed angles of 0, the entry gets X = 10 and Y = 10.
			m_DeltaXRot	= diffY / 3;
			m_DeltaYRot	= diffX / 3;

			UpdateRotation();	
		}
		//-------------------------------------------------------------------------------------
		public override  void OnMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;

			// The drag is folded into the committed angles before the delta is zeroed, so the
			// final publish carries the same angles as the last move.
			m_CurrentXRot += m_DeltaXRot;
			m_CurrentYRot += m_DeltaYRot;

			m_DeltaXRot = 0;
			m_DeltaYRot = 0;	

			// Do a full update
			UpdateRotation();

			// The preview is requested only on release, not during the drag.
			if (m_InvokePreview != null)
			{
				m_InvokePreview();
			}
		}
		//-------------------------------------------------------------------------------------
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(m_EntryRotation))
			{
				Rotation3D rot	= m_EntryRotation.Get();
				// Undoes the negation applied in UpdateRotation.
				m_CurrentXRot	= (float)(- rot.X);
				m_CurrentYRot	= (float)rot.Y;
			}

			if (m_Observer.HasEntryChanged(m_EntryProgress))
			{
				MSG				msg = new MSG();
				// if we found orhter messages while we're due to render other wise the display won't be rendering while we're busy
				if (WindowsAPI.PeekMessage(ref msg, m_AssociatedControl.Handle.ToInt32(),
											0, 0, WindowsAPI.PM_REMOVE) ||
					WindowsAPI.PeekMessage(ref msg, m_SecondMouseEventHandler.Handle.ToInt32(),
											0, 0, WindowsAPI.PM_REMOVE))
				{
					// PM_REMOVE takes the message off the queue, so a left-button press is sent
					// back to its window before the cancel delegate runs. The display is checked
					// only when the preview control has no pending message, because the first
					// PeekMessage short-circuits the second.
					if (msg.message == WindowsAPI.WM_LBUTTONDOWN)
					{
						WindowsAPI.SendMessage(msg.hwnd, msg.message, (int)msg.wParam, (int)msg.lParam);
						if (m_InvokeCancel != null)
						{
							m_InvokeCancel();
						}
					}
				}
			}
		}
	}
}
