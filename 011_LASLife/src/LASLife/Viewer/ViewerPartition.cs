using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using VelmeTro.Drawing;

namespace LASLife.Viewer
{
	/// <summary>
	/// Base for all stackable components.
	/// </summary>
	public class ViewerPartition : LMSBufferedUserControl,
								   IViewerPositionable, IViewerDecoratable, IViewerSnapshootable
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="childControl"></param>
		public ViewerPartition( Control childControl ) : this( childControl, 0 )
		{
			// The one-argument constructor sets a black, selectable background; the two-argument
			// one does not.
			this.BackColor = Color.Black;
			this.SetStyle( ControlStyles.Selectable, true );
			this.UpdateStyles();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="childControl"></param>
		/// <param name="channelMask"></param>
		public ViewerPartition( Control childControl, uint channelMask )
		{
			// The partition takes ownership of the child: it is added to Controls here and
			// disposed in Dispose.
			m_ChildControl = childControl;
			m_ChannelMask = channelMask;

			IViewerPositionable viewerPositionable = childControl as IViewerPositionable;
			if ( viewerPositionable != null )
			{
				// Only positionable children report natural size changes; others leave NaturalSize
				// at 0x0.
				viewerPositionable.NaturalSizeChanged += new NaturalSizeChangedHandler( OnChildNaturalSizeChanged );
			}

			Controls.Add( m_ChildControl );
		}

		/// <summary>
		/// Override which additionally disposes the children.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Cleanup the child control as well
			if ( m_ChildControl != null )
			{
				// The handler is unhooked before disposal so the child no longer calls back into
				// this partition.
				if ( m_ChildControl is IViewerPositionable )
				{
					( m_ChildControl as IViewerPositionable ).NaturalSizeChanged -= new NaturalSizeChangedHandler( OnChildNaturalSizeChanged );
				}
				this.Controls.Remove( m_ChildControl );
				m_ChildControl.Dispose();
				m_ChildControl = null;
			}

			// Cleanup the proxy
			if ( m_EventProxy != null )
			{
				// The proxy takes care of event handlers
				m_EventProxy.Dispose();
				// The proxy is created lazily and may never have existed, hence the null check.
				m_EventProxy = null;
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Default margin for the child control.
		/// Value set to 0 by constructor.
		/// </summary>
		public int Margin
		{
			get
			{
				return m_Margin;
			}
			set
			{
				m_Margin = value;
			}
		}

		/// <summary>
		/// Returns the channel mask.
		/// </summary>
		public uint ChannelMask
		{
			get
			{
				// m_ChannelMask can be uint.Max, so we do not convert it from
				// the unsigned 32 to the signed 64 int
				return m_ChannelMask;
			}
		}

		/// <summary>
		/// Gives access to the child control.
		/// </summary>
		public Control ChildControl
		{
			get
			{
				return m_ChildControl;
			}
		}

		/// <summary>
		/// Default implementation applies simple sizing to the
		/// child control without keeping aspect ratio.
		/// </summary>
		public virtual void RepositionChildControl()
		{
			// The flag blocks re-entry when setting Bounds or Show raises a resize or size event
			// that calls back here.
			if ( !m_bRepositioningChildControl )
			{
				m_bRepositioningChildControl = true;
				try
				{
					// apply settings
					m_ChildControl.Bounds = Rectangle.Inflate( ClientRectangle, -m_Margin, -m_Margin );
					m_ChildControl.Show();
				}
				catch( Exception )
				{
					// ignore exceptions, e.g. zero target rectangle
				}
				finally
				{
					// Reset in finally so one failed attempt does not block all later
					// repositioning.
					m_bRepositioningChildControl = false;
				}
			}
		}

		/// <summary>
		/// <see cref="Control.OnEnter"/>
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEnter( EventArgs e )
		{
			// Focus can arrive during teardown; the child may already be gone then.
			if ( IsDisposed )
			{
				return;
			}
			base.OnEnter( e );

			// Under Mono selecting the child enters this partition again; that entry is not
			// passed on.
			if ( m_ChildControl != null && !m_bSelectingChildControl )
			{
				// Focus is passed straight on to the child, which handles the input.
				m_bSelectingChildControl = true;
				m_ChildControl.Select();
				m_bSelectingChildControl = false;
			}
		}

		/// <summary>
		/// Repositions the child control on resize.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize( EventArgs e )
		{
			if ( IsDisposed )
			{
				return;
			}
			base.OnResize( e );
			// Every resize re-lays out the child; subclasses override the layout.
			RepositionChildControl();
		}

		/// <summary>
		/// <see cref="LMSBufferedUserControl.OnPaint"/>
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint( PaintEventArgs e )
		{
			// The Clear( m_CanvasColor ); is in LMSBufferedUserControl.
			if ( IsDisposed )
			{
				return;
			}
			base.OnPaint( e );

			// GetBufferGraphicsDevice returns the Graphics object of the double buffer.
			if ( DecoratorPaint != null )
			{
				Graphics gDest = m_DoubleBuffer.GetBufferGraphicsDevice( this.BackColor, base.ClientSize );
				DecoratorPaint( this, gDest );
				m_DoubleBuffer.PaintBufferUnscaled( e.Graphics, 0, 0 );
			}
		}

		// NaturalSizeChanged

		/// <summary>
		/// <see cref="IViewerPositionable.NaturalSizeChanged"/>
		/// </summary>
		public event NaturalSizeChangedHandler NaturalSizeChanged;

		/// <summary>
		/// <see cref="IViewerPositionable.NaturalSize"/>
		/// </summary>
		public Size NaturalSize
		{
			get
			{
				return m_NaturalSize;
			}
		}

		private void OnChildNaturalSizeChanged( Size newSize )
		{
			// Repeated reports of the same size are ignored, so no needless layout or event.
			if ( newSize != m_NaturalSize )
			{
				m_NaturalSize = newSize;

				// note that we need to reposition ourself, whatever we use for this
				RepositionChildControl();

				if ( NaturalSizeChanged != null )
				{
					NaturalSizeChanged( newSize );
				}
			}
		}


		// decorator

		/// <summary>
		/// <see cref="IViewerDecoratable.DecoratorPaint"/>
		/// </summary>
		public event DecoratorPaintHandler DecoratorPaint;

		/// <summary>
		/// Proxy instance to relay events emitted from this control.
		/// Is instantiated when first used.
		/// </summary>
		public ViewerEventProxy EventProxy
		{
			get
			{
				if ( m_EventProxy == null )
				{
					m_EventProxy = new ViewerEventProxy( this );
				}
				return m_EventProxy;
			}
		}

		#region IViewerSnapshootable Members

		/// <summary>
		/// Gets a image out of the ViewerPartition.
		/// </summary>
		/// <returns></returns>
		public Bitmap Snapshot()
		{
			Bitmap image = null;
			// Returns null when the child cannot provide a snapshot.
			if ( m_ChildControl is IViewerSnapshootable )
			{
				image = ( m_ChildControl as IViewerSnapshootable ).Snapshot();
			}
			return image;
		}

		#endregion
		#region Members

		/// <summary>
		/// The channel mask used for this particular layer.
		/// </summary>
		private uint m_ChannelMask;
		/// <summary>
		/// Defines how much of a margin should be artificially put around
		/// the child control when re-positioned.
		/// </summary>
		protected int m_Margin = 0;
		/// <summary>
		/// The link to the child
		/// </summary>
		protected Control m_ChildControl = null;
		/// <summary>
		/// Due to re-entrancy problems
		/// </summary>
		protected bool m_bRepositioningChildControl = false;
		/// <summary>
		/// Set while the child is being selected
		/// </summary>
		private bool m_bSelectingChildControl = false;
		/// <summary>
		/// The current natural size
		/// </summary>
		protected Size m_NaturalSize = new Size( 0, 0 );
		/// <summary>
		/// Proxy in front of this control
		/// </summary>
		protected ViewerEventProxy m_EventProxy;

		#endregion
	}
}
