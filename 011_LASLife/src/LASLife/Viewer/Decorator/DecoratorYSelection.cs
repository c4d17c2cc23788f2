/*
 * Draws a draggable horizontal line over an image viewer to mark a Y position, and keeps that
 * position in sync through subject entries. The local m_Position is the working value. Mouse drags
 * write it to a viewer-only entry, and releasing the left button commits it to the shared position
 * entry. An observer on the image, position, permission, ROI-set and visibility entries reacts to
 * outside changes and repaints the control. A scale transform maps image coordinates, with the Y
 * origin at the bottom, to screen pixels shifted by the viewer's scroll position.
 */
using VelmeTro.GUI;
using CommonDataStructures;
using TaldeVel;
using Forms = System.Windows.Forms;
using Draw = System.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using System.Windows.Forms;
using Microsoft.Win32;


using LASLife.Forms;
using SoftwarePatterns;
using GUISubject;

namespace LASLife.Viewer.Decorator
{
	public class DecoratorYSelection : BDecorator
	{
		private IObserver m_Observer;
		protected ITSubjectEntryReadOnly<int> m_CurrentImageID;
		protected ITSubjectEntry<double> m_PositionEntry;
		protected ITSubjectEntryReadOnly<bool> m_CanDoYSelection;
		protected ScaleTransform m_ImageToScreenTransformation = new ScaleTransform();
		protected ITSubjectEntryReadOnly<ulong> m_CurrentRoiSetID;
		protected ITSubjectEntry<double> m_viewerOnlyPositionEntry;
		protected ITSubjectEntry<bool> m_bShowYSelection;

		/// <summary>
		/// Normalised Y position: (m_Position + 0.5) times the world height gives the image row.
		/// </summary>
		private double m_Position;
		/// <summary>
		/// Only the first channel's decorator pushes its position into the shared entry when Y
		/// selection becomes allowed.
		/// </summary>
		private bool mFirstChannel;

		public DecoratorYSelection(Control associatedControl, ITSubjectEntryReadOnly<int> currentImageID,
			ITSubjectEntry<double> positionEntry, ITSubjectEntry<double> viewerOnlyPositionEntry,
			ITSubjectEntry<bool> viewerPositionVisible, ITSubjectEntryReadOnly<bool> canDo, ITSubjectEntryReadOnly<ulong> currentRoiSet, bool bFirstChannel)
			: base(associatedControl)
		{
			this.m_CurrentImageID = currentImageID;
			this.m_PositionEntry = positionEntry;
			this.m_CanDoYSelection = canDo;
			m_CurrentRoiSetID = currentRoiSet;
			m_viewerOnlyPositionEntry = viewerOnlyPositionEntry;
			m_bShowYSelection = viewerPositionVisible;
			
			mFirstChannel = bFirstChannel;
			// Seeds the working position from the viewer-only entry. The first channel also copies
			// it into the shared entry if Y selection is already allowed.
			m_Position = viewerOnlyPositionEntry.Get();
			if (m_CanDoYSelection.Get())
			{
				if (bFirstChannel)
				{
					m_PositionEntry.Set(m_Position);
					SubjectManager.Update(m_Observer);
				}
			}
			// Every registered entry change runs OnUpdateObserver, which decides separately for
			// each entry what to refresh.
			m_Observer = SubjectManager.CreateObserver("DecoratorYSelection");
			m_Observer.UpdateEvent
				+= new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_CurrentImageID);
			m_Observer.Register(m_PositionEntry);
			m_Observer.Register(m_CanDoYSelection);
			m_Observer.Register(m_CurrentRoiSetID);
			
			m_Observer.Register(m_CurrentRoiSetID);
			m_Observer.Register(m_viewerOnlyPositionEntry);
			m_Observer.Register(m_bShowYSelection);

			InitializeTransformationWorldCoords();

			if (m_AssociatedControl is ViewerDisplayImage)
			{
				Draw.Rectangle virtualRect = ((ViewerDisplayImage)m_AssociatedControl).VirtualRectangle;
				// The drawing area has the virtual size, placed at the negated scroll offset. For
				// example, visible location (30, 40) gives origin (-30, -40), so image points land
				// where they appear after scrolling.
				virtualRect.Location = ((ViewerDisplayImage)m_AssociatedControl).VisibleRectangle.Location;
				virtualRect.X = -virtualRect.X;
				virtualRect.Y = -virtualRect.Y;
				m_ImageToScreenTransformation.DrawingArea = virtualRect;
			}
		}

		public override void Dispose()
		{
			// Because the field is nulled, observer cleanup is skipped on any later call.
			base.Dispose();
			if (m_Observer != null)
			{
				m_Observer.UpdateEvent
					-= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
		}

		protected virtual void InitializeTransformationWorldCoords()
		{
			// The retrieved image is disposed at the end of this block. World coordinates span 0
			// to width-1 and 0 to height-1, so a 512x512 frame gives a 511 by 511 rectangle.
			DMImage aImage = DataManager.RetrieveImage(m_CurrentImageID.Get());
			if (aImage != null)
			{
				m_ImageToScreenTransformation.YStart = EnumYOrigin.Bottom;

				Draw.Rectangle aNewWorldCoordinates = new Draw.Rectangle(0, 0,
					aImage.FrameRectangle.Width - 1,
					aImage.FrameRectangle.Height - 1);

				if (m_ImageToScreenTransformation.WorldCoordinates != aNewWorldCoordinates)
				{
					m_ImageToScreenTransformation.WorldCoordinates = aNewWorldCoordinates;
				}
				//At least 2 dimensions have to be available
				if (!(!aImage.GetImageDescription().HasDimension(EDimIdentifier.EDI_Y) ||
						!aImage.GetImageDescription().HasDimension(EDimIdentifier.EDI_X)))
				{
					
				}
				else
				{
					// An image without both the X and Y dimensions cannot show a Y line, so the
					// line is hidden.
					m_bShowYSelection.Set(false);
				}

				aImage.Dispose();
			}
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Each changed entry sets this flag, and the control is repainted once at the end
			// however many entries changed.
			bool bUpdateOccured = false;
			if (m_Observer.HasEntryChanged(m_CurrentImageID))
			{
				InitializeTransformationWorldCoords();
				bUpdateOccured = true;
			}

			if (m_Observer.HasEntryChanged(m_CanDoYSelection))
			{
				// When selection becomes allowed, the first channel re-publishes its local
				// position if the line was already visible, then shows the line. When it becomes
				// disallowed, the line is hidden in every channel.
				if (m_CanDoYSelection.Get())
				{
					if (mFirstChannel)
					{
						if (m_bShowYSelection.Get())
							m_PositionEntry.Set(m_Position);
						m_bShowYSelection.Set(true);

					}
				}
				else
				{
					m_bShowYSelection.Set(false);
				}
				bUpdateOccured = true;
			}

			if (m_Observer.HasEntryChanged(m_PositionEntry))
			{
				// A shared position change is adopted locally and mirrored to the viewer-only
				// entry only while selection is allowed.
				if (m_CanDoYSelection.Get())
				{
					m_Position = m_PositionEntry.Get();
					m_viewerOnlyPositionEntry.Set(m_Position);
				}
				bUpdateOccured = true;
			}

			if (m_Observer.HasEntryChanged(m_CurrentRoiSetID))
			{
				bUpdateOccured = true;
			}

			if (m_Observer.HasEntryChanged(m_bShowYSelection))
			{
				bUpdateOccured = true;
			}

			if (m_Observer.HasEntryChanged(m_viewerOnlyPositionEntry))
			{
				// A viewer-only change always moves the local position, whatever the permission.
				m_Position = m_viewerOnlyPositionEntry.Get();
				bUpdateOccured = true;
			}
			if (bUpdateOccured)
			{
				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();
			}
		}

		public override void OnDecoratorPaint(object sender, Draw.Graphics g)
		{
			if (m_bShowYSelection.Get())
			{
				// Converts the normalised position to an image row, e.g. m_Position 0 with world
				// height 511 gives row 255, then maps that row to the screen.
				Draw.Point performromeScreenPos =
					new Draw.Point(0, (int)(
						(m_Position + 0.5) * m_ImageToScreenTransformation.WorldCoordinates.Height));
				Draw.Point screenPos = m_ImageToScreenTransformation.TransWorldToScreen(performromeScreenPos);

				// Clamping into the control keeps the line visible even when its row is scrolled
				// out of view.
				screenPos.X = Math.Min(screenPos.X, m_AssociatedControl.Width - 1);
				screenPos.Y = Math.Min(screenPos.Y, m_AssociatedControl.Height - 1);
				screenPos.X = Math.Max(screenPos.X, 0);
				screenPos.Y = Math.Max(screenPos.Y, 0);


				Pen pen = new Pen(Color.White, 3);
				pen.DashStyle = DashStyle.DashDot;
				pen.DashCap = DashCap.Flat;
				// The line spans the control's full width at the clamped screen Y.
				g.DrawLine(pen, new Draw.Point(0, screenPos.Y), new Draw.Point(m_AssociatedControl.Width, screenPos.Y));
			}
		}

		/// <summary>
		/// Rebuilds the drawing area from the new virtual size and the current scroll position. The
		/// cast requires the control to be a ViewerDisplayImage.
		/// </summary>
		public override void OnVirtualRectChanged(object sender, Draw.Rectangle virtualRect)
		{
			Draw.Rectangle rect = virtualRect;
			rect.Location = ((ViewerDisplayImage)m_AssociatedControl).VisibleRectangle.Location;
			rect.X = -rect.X;
			rect.Y = -rect.Y;
			m_ImageToScreenTransformation.DrawingArea = rect;
		}

		public override void OnVisibleRectChanged(object sender, Draw.Rectangle visibleRect)
		{
			// Keeps the current virtual size and takes the new scroll position as the negated
			// origin.
			Draw.Rectangle rect = ((ViewerDisplayImage)m_AssociatedControl).VirtualRectangle;
			rect.Location = visibleRect.Location;
			rect.X = -rect.X;
			rect.Y = -rect.Y;
			m_ImageToScreenTransformation.DrawingArea = rect;
		}

		public override void OnMouseMove(Object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				{
					// Clamps the pointer into the drawing area, so a drag beyond the image puts
					// the line at the image edge.
					Draw.Point screenPos = new Draw.Point(
						Math.Max((int)m_ImageToScreenTransformation.DrawingArea.Left, Math.Min((int)m_ImageToScreenTransformation.DrawingArea.Right, e.X)),
						Math.Max((int)m_ImageToScreenTransformation.DrawingArea.Top, Math.Min((int)m_ImageToScreenTransformation.DrawingArea.Bottom, e.Y)));
					UpdateImagePos(screenPos);
				}
			}
		}

		public override void OnMouseDown(Object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				{
					Draw.Point screenPos = new Draw.Point(
						Math.Max((int)m_ImageToScreenTransformation.DrawingArea.Left, Math.Min((int)m_ImageToScreenTransformation.DrawingArea.Right, e.X)),
						Math.Max((int)m_ImageToScreenTransformation.DrawingArea.Top, Math.Min((int)m_ImageToScreenTransformation.DrawingArea.Bottom, e.Y)));
					UpdateImagePos(screenPos);
				}
			}
		}

		public override void OnMouseUp(Object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				int x = Math.Max((int)m_ImageToScreenTransformation.DrawingArea.Left,
					Math.Min((int)m_ImageToScreenTransformation.DrawingArea.Right, e.X));
				int y = Math.Max((int)m_ImageToScreenTransformation.DrawingArea.Top,
					Math.Min((int)m_ImageToScreenTransformation.DrawingArea.Bottom, e.Y));
				Draw.Point screenPos = new Draw.Point(x, y);
				UpdateImagePos(screenPos);
				// Only the release publishes to the shared entry, so listeners on it see one
				// change per drag rather than one per mouse move.
				if (m_CanDoYSelection.Get() && m_bShowYSelection.Value)
				{
					m_PositionEntry.Set(m_Position);
					SubjectManager.Update(m_Observer);
				}
			}
		}

		private void UpdateImagePos(Draw.Point screenPos)
		{
			if (m_bShowYSelection.Get())
			{
				// Converts screen to world and divides Y by the world height, offset by 0.5. The
				// result goes to the viewer-only entry, and the observer is notified before the
				// repaint.
				Draw.Point imagePos = m_ImageToScreenTransformation.TransScreenToWorld(screenPos);

				m_Position = (imagePos.Y / m_ImageToScreenTransformation.WorldCoordinates.Height - 0.5);
				m_viewerOnlyPositionEntry.Set(m_Position);
				SubjectManager.Update(m_Observer);

				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();
			}
		}

		public override void FillContextMenu(RALVONOContextMenu contextMenu)
		{
			DMImage image = DataManager.RetrieveImage(m_CurrentImageID.Get());
            XMLAnalysator_HardwareSettings hw = null;
		    hw = new XMLAnalysator_HardwareSettings(image);
            CommonDataStructures.EGUISystemType systemType = hw.GetSystemType();
            // The menu item is offered only for images with both X and Y dimensions and a system
            // type other than GS_TCSMP.
            if (image != null && (image.GetImageDescription().HasDimension(EDimIdentifier.EDI_Y) &&
					image.GetImageDescription().HasDimension(EDimIdentifier.EDI_X) && systemType != CommonDataStructures.EGUISystemType.GS_TCSMP))
			{
				VelmeTro.SubControls.MenuCommand mc2 = new VelmeTro.SubControls.MenuCommand();
				mc2.Text = "YSelection";
				mc2.Click += new EventHandler(mcHideYSelection_Click);
				contextMenu.MenuCommands.Add(mc2);
			}
		}

		private void mcHideYSelection_Click(object sender, EventArgs e)
		{
			DMImage image = DataManager.RetrieveImage(m_CurrentImageID.Get());

			// Toggles visibility, then forces it off if the image lacks X or Y.
			if (m_bShowYSelection.Get())
				m_bShowYSelection.Set(false);
			else
				m_bShowYSelection.Set(true);

			if (!(image == null))
			{
				//At least 2 dimensions have to be available
				if (!(!image.GetImageDescription().HasDimension(EDimIdentifier.EDI_Y) ||
						!image.GetImageDescription().HasDimension(EDimIdentifier.EDI_X)))
				{
					
				}
				else
				{
					m_bShowYSelection.Set(false);
				}
			}
			m_AssociatedControl.Invalidate();
			m_AssociatedControl.Update();

			// The update lets other decorators observing the visibility entry react to the toggle.
			SubjectManager.Update(m_Observer); //Inform other deco
		}
	}
}
