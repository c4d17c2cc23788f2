using System;
using System.Drawing;
using System.Windows.Forms;

namespace LASLife.Viewer
{
	/// <summary>
	/// This is a specialised component which re-positions a child control
	/// that implements IViewerPositionable to the client rectangle
	/// of the container control while respecting the original
	/// aspect ratio of the child control.
	/// </summary>
	public class ViewerPartitionAspectRatio : ViewerPartition
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="childControl">The child control</param>
		public ViewerPartitionAspectRatio( Control childControl ) : base( childControl, 0 )
		{
		}

		/// <summary>
		/// Like the one-argument constructor, this skips the black background and selectable style
		/// of the base single-argument constructor.
		/// </summary>
		public ViewerPartitionAspectRatio( Control childControl, uint channelMask ) : base( childControl, channelMask )
		{
		}

		/// <summary>
		/// Alignment of the child control within the available area.
		/// </summary>
		public EChildControlAlignment ChildControlAlignment
		{
			get
			{
				return m_ChildControlAlignment;
			}
			set
			{
				m_ChildControlAlignment = value;
			}
		}

		/// <summary>
		/// Computes position and size using proper aspect ratio preserving
		/// zooming.
		/// </summary>
		public override void RepositionChildControl()
		{
			if ( !m_bRepositioningChildControl )
			{
				m_bRepositioningChildControl = true;
				try
				{
					Rectangle availableSpace = ClientRectangle;
					// Margin is taken from both sides; a negative result skips the layout below.
					int availableWidth = availableSpace.Width - 2 * m_Margin;
					int availableHeight = ClientRectangle.Height - 2 * m_Margin;

					Size childControlNaturalSize = new Size( 0, 0 );
					if ( m_ChildControl is IViewerPositionable )
					{
						// Non-positionable children keep 0x0 and so are never repositioned here.
						childControlNaturalSize = ( m_ChildControl as IViewerPositionable ).NaturalSize;
					}

					// protection against division by 0:
					// check for width > 1 instead of width > 0. Images
					// coming in with 1 pixel cause an error
					// in the later division.
					if ( childControlNaturalSize.Height > 1 && childControlNaturalSize.Width > 1 &&
						availableHeight > 0 && availableWidth > 0)
					{
						// Width over height, e.g. a 400x200 image gives 2.0.
						double childControlAspectRatio = ( double )childControlNaturalSize.Width / ( double )childControlNaturalSize.Height;
						double parentAspectRatio = ( double )availableWidth / ( double )availableHeight;

						// hide the control to prevent flicker
						m_ChildControl.Hide();

						// apply settings
						Point itsLocation = new Point( m_Margin, m_Margin );
						Size itsSize;
						// A wider child than the area fills the full width; e.g. 2.0 in 300x300
						// gives 300x150, centered at Y offset 75.
						if ( childControlAspectRatio > parentAspectRatio )
						{
							itsSize = new Size( availableWidth, ( int )( availableWidth / childControlAspectRatio ) );
							// Alignment is a flag set; bottom wins over top, and neither means
							// vertical centering.
							if ( ( m_ChildControlAlignment & EChildControlAlignment.eBottom ) != 0 )
							{
								// Align child control at bottom
								itsLocation.Y += availableHeight - itsSize.Height;
							}
							// Else align child control at top or center
							else if ( ( m_ChildControlAlignment & EChildControlAlignment.eTop ) == 0 )
							{
								itsLocation.Y += ( availableHeight - itsSize.Height ) / 2;
							}
						}
						else
						{
							// Otherwise the full height is used; e.g. 0.5 in 300x300 gives
							// 150x300, centered at X offset 75.
							itsSize = new Size( ( int )( availableHeight * childControlAspectRatio ), availableHeight );
							// Right wins over left, and neither means horizontal centering.
							if ( ( m_ChildControlAlignment & EChildControlAlignment.eRight ) != 0 )
							{
								// Align child control at right
								itsLocation.X += availableWidth - itsSize.Width;
							}
							// Else align child control at left or center
							else if ( ( m_ChildControlAlignment & EChildControlAlignment.eLeft ) == 0 )
							{
								itsLocation.X += ( availableWidth - itsSize.Width ) / 2;
							}
						}
						// The control was hidden before these assignments, so it is not shown in
						// between the move and the resize.
						m_ChildControl.Location = itsLocation;
						m_ChildControl.Size = itsSize;

						m_ChildControl.Show();
					}
				}
				catch( Exception )
				{
					// ignore exceptions, e.g. zero parentWidth
				}
				finally
				{
					m_bRepositioningChildControl = false;
				}
			}
		}

		#region Members

		/// <summary>
		/// Defines how the child control is aligned within the available space.
		/// </summary>
		protected EChildControlAlignment m_ChildControlAlignment;

		#endregion
	}
}
