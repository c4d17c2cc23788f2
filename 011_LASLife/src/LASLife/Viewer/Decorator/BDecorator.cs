using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Base of all decorators: adds graphics and user interaction to one associated control. The
	/// <see cref="ViewerEventProxy"/> of that control forwards the control's events to the
	/// handlers below; a decorator overrides the ones it needs, the others do nothing.
	/// </summary>
	public class BDecorator : IDisposable
	{
		#region Members
		/// <summary>
		/// The control on which the decorator acts.
		/// </summary>
		protected Control m_AssociatedControl;
		private bool m_bIsBackgroundDecorator = false;
		private bool m_bDisposed = false;
		#endregion

		/// <summary>
		/// Raised once when the decorator is disposed, so event proxies drop it.
		/// </summary>
		public event EventHandler Disposed;

		#region Construction and destruction
		/// <summary>
		/// Creates a decorator acting on the given control.
		/// </summary>
		public BDecorator(Control associatedControl)
		{
			m_AssociatedControl = associatedControl;
		}

		/// <summary>
		/// Raises Disposed on the first call; later calls do nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!m_bDisposed)
			{
				m_bDisposed = true;
				if (Disposed != null)
				{
					Disposed(this, EventArgs.Empty);
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// True for a decorator that runs in the background of the active tool (e.g. the
		/// background crosshair), which leaves the mouse to the tool.
		/// </summary>
		public bool IsBackgroundDecorator
		{
			get { return m_bIsBackgroundDecorator; }
			set { m_bIsBackgroundDecorator = value; }
		}
		#endregion

		#region Event handlers forwarded by the event proxy
		public virtual void OnClick(object sender, EventArgs e)
		{
		}

		public virtual void OnDoubleClick(object sender, EventArgs e)
		{
		}

		public virtual void OnEnter(object sender, EventArgs e)
		{
		}

		public virtual void OnLeave(object sender, EventArgs e)
		{
		}

		public virtual void OnResize(object sender, EventArgs e)
		{
		}

		public virtual void OnDecoratorPaint(object sender, Graphics g)
		{
		}

		public virtual void OnMouseDown(object sender, MouseEventArgs e)
		{
		}

		public virtual void OnMouseMove(object sender, MouseEventArgs e)
		{
		}

		public virtual void OnMouseUp(object sender, MouseEventArgs e)
		{
		}

		public virtual void OnKeyDown(object sender, KeyEventArgs e)
		{
		}

		public virtual void OnKeyUp(object sender, KeyEventArgs e)
		{
		}

		public virtual void OnVisibleRectChanged(object sender, Rectangle visibleRect)
		{
		}

		public virtual void OnVirtualRectChanged(object sender, Rectangle virtualRect)
		{
		}

		/// <summary>
		/// Adds the decorator's commands to the context menu the proxy is about to show.
		/// </summary>
		public virtual void FillContextMenu(RALVONOContextMenu contextMenu)
		{
		}
		#endregion
	}
}
