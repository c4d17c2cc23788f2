/*
 * Draws a crosshair, with optional rings, over an image control at a point given in image pixel
 * coordinates. The constructor registers an observer on the current image ID. When the ID changes,
 * the image frame sets the transform's world coordinates and the control is repainted. The virtual
 * and visible rectangle handlers keep the transform's drawing area in step with the control's size
 * and scroll position, and paint maps the center point through that transform. Nothing is drawn
 * until ActivateTargetFinder(true) or the menu toggle sets the show flag, because it starts false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonDataStructures;
using TaldeVel;

using VelmeTro.GUI;
using VelmeTro.SubControls;

using LASLife.Viewer;

using SoftwarePatterns;
using GUISubject;

namespace LASLife.Viewer.Decorator
{
    public class DecoratorTargetFinder : BDecorator
    {
        #region -- private, protected fields --
        /// <summary>
        /// Owned by this decorator and released in Dispose; its update event drives
        /// OnUpdateObserver.
        /// </summary>
        private IObserver m_Observer;
        protected ITSubjectEntry<int> m_CurrentImageID;
        /// <summary>
        /// World coordinates come from the image frame; the drawing area comes from the control's
        /// virtual rectangle, placed at the negated scroll position.
        /// </summary>
        protected ScaleTransform m_ImageToScreenTransformation = new ScaleTransform();
        protected bool m_bShowTargetFinder;
        protected bool m_bShowCircle = true;
        #endregion
        /// <summary>
        /// Held in image (world) coordinates, not screen coordinates. It is reset to the frame
        /// middle only when the world rectangle changes, and SetCenterPosition overwrites it.
        /// </summary>
        Point CenterPosition = new Point(0, 0);
        #region -- constructors and dispose --
        public DecoratorTargetFinder(Control associatedControl, ITSubjectEntry<int> currentImageID)
            : base(associatedControl)
        {
            m_CurrentImageID = currentImageID;
            m_Observer = SubjectManager.CreateObserver("DecoratorTargetFinder");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // Registration must come after the handler is attached so that image ID changes reach
            // OnUpdateObserver.
            m_Observer.Register(m_CurrentImageID);
            InitializeTransformationWorldCoords();
            // For any other control type the drawing area keeps its default until a
            // rectangle-changed handler sets it.
            if (m_AssociatedControl is ViewerDisplayImage)
            {
                Rectangle virtualRect = ((ViewerDisplayImage)m_AssociatedControl).VirtualRectangle;
                virtualRect.Location = ((ViewerDisplayImage)m_AssociatedControl).VisibleRectangle.Location;
                // The visible location is negated, so a scroll position of (200,150) puts the
                // drawing area origin at (-200,-150).
                virtualRect.X = -virtualRect.X;
                virtualRect.Y = -virtualRect.Y;
                m_ImageToScreenTransformation.DrawingArea = virtualRect;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // The null check lets Dispose run a second time without touching a released observer.
            if (m_Observer != null)
            {
                m_Observer.UpdateEvent -= OnUpdateObserver;
                m_Observer.Dispose();
                m_Observer = null;
            }
        }
        #endregion
        #region -- protected and private methods --
        protected virtual void InitializeTransformationWorldCoords()
        {
            DMImage currentImage = DataManager.RetrieveImage(m_CurrentImageID.Get());
            // If no image is found, the transform and center keep their previous values.
            if (currentImage != null)
            {
                m_ImageToScreenTransformation.YStart = EnumYOrigin.Top;
                // The extent is inclusive, so a 512x512 frame gives (0,0,511,511), and the center
                // becomes (255,255) through integer division.
                Rectangle imageRect = new Rectangle(0, 0, currentImage.FrameRectangle.Width - 1, currentImage.FrameRectangle.Height - 1);
                // A new image of the same size keeps a center set earlier by SetCenterPosition;
                // only a size change recenters.
                if (m_ImageToScreenTransformation.WorldCoordinates != imageRect)
                {
                    m_ImageToScreenTransformation.WorldCoordinates = imageRect;
                    CenterPosition.X = imageRect.Width / 2;
                    CenterPosition.Y = imageRect.Height / 2;
                }
                currentImage.Dispose();
            }
        }
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            bool invalidate = false;
            // Other subject entries may raise the event, so the crosshair reacts only to a change
            // of the image ID.
            if (m_Observer.HasEntryChanged(m_CurrentImageID))
            {
                InitializeTransformationWorldCoords();
                invalidate = true;
            }
            if (invalidate)
            {
                // Invalidate followed by Update forces an immediate repaint instead of waiting for
                // the message queue.
                m_AssociatedControl.Invalidate();
                m_AssociatedControl.Update();
            }
        }
        #endregion
        #region -- IDecorator interface --
        public override void OnDecoratorPaint(object sender, Graphics g)
        {
            if (m_bShowTargetFinder)
            {
                int radiusX;
                int radiusY;
                int iBorder = 1;
                Point imageDimensions = CenterPosition;
                Point screenLocation = m_ImageToScreenTransformation.TransWorldToScreen(imageDimensions);
                // Clamps the mapped point into the control so the lines stay visible. For a
                // 400-pixel-wide control, X=450 becomes 399 and X=-5 becomes 0.
                screenLocation.X = Math.Min(screenLocation.X, m_AssociatedControl.Width - 1);
                screenLocation.Y = Math.Min(screenLocation.Y, m_AssociatedControl.Height - 1);
                screenLocation.X = Math.Max(screenLocation.X, 0);
                screenLocation.Y = Math.Max(screenLocation.Y, 0);

                Pen pen = new Pen(Color.White, 1.0f);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                pen.DashCap = System.Drawing.Drawing2D.DashCap.Flat;
                pen.Width = 1.0f;
                // Black lines one pixel to each side of the white center lines outline them, so
                // the crosshair shows on both light and dark images.
                pen = new Pen(Color.Black, 1.0f);
                g.DrawLine(pen,
                    new Point(screenLocation.X - iBorder, 0),
                    new Point(screenLocation.X - iBorder, m_AssociatedControl.Height)
                    );
                g.DrawLine(pen,
                    new Point(0, screenLocation.Y - iBorder),
                    new Point(m_AssociatedControl.Width, screenLocation.Y - iBorder)
                    );
                g.DrawLine(pen,
                    new Point(screenLocation.X + iBorder, 0),
                    new Point(screenLocation.X + iBorder, m_AssociatedControl.Height)
                    );
                g.DrawLine(pen,
                    new Point(0, screenLocation.Y + iBorder),
                    new Point(m_AssociatedControl.Width, screenLocation.Y + iBorder)
                    );
                pen.Width = 2.0f;
                // The white lines are drawn last, on the exact center row and column between the
                // two black lines.
                pen = new Pen(Color.White, 1.0f);
                g.DrawLine(pen,
                    new Point(screenLocation.X, 0),
                    new Point(screenLocation.X, m_AssociatedControl.Height)
                    );
                g.DrawLine(pen,
                    new Point(0, screenLocation.Y),
                    new Point(m_AssociatedControl.Width, screenLocation.Y)
                    );
                if (m_bShowCircle)
                {
                    pen = new Pen(Color.White, 1.0f);
                    // The radii scale with the center's distance from the control's top-left
                    // corner, not with the control size. For a center at (200,100) the rings have
                    // radii 25x12, 100x50 and 175x87, and a center at 0 collapses them.
                    radiusX = (int)(screenLocation.X * 0.125);
                    radiusY = (int)(screenLocation.Y * 0.125);
                    g.DrawEllipse(pen, screenLocation.X - radiusX, screenLocation.Y - radiusY, radiusX * 2, radiusY * 2);
                    pen = new Pen(Color.Black, 1.0f);
                    // The pair of black ellipses sits one pixel outside and one pixel inside the
                    // white ring to outline it.
                    g.DrawEllipse(pen, screenLocation.X - radiusX - iBorder, screenLocation.Y - radiusY - iBorder, radiusX * 2 + iBorder * 2, radiusY * 2 + iBorder * 2);
                    g.DrawEllipse(pen, screenLocation.X - radiusX + iBorder, screenLocation.Y - radiusY + iBorder, radiusX * 2 - iBorder * 2, radiusY * 2 - iBorder * 2);
                    pen = new Pen(Color.White, 1.0f);
                    radiusX = (int)(screenLocation.X * 0.5);
                    radiusY = (int)(screenLocation.Y * 0.5);
                    g.DrawEllipse(pen, screenLocation.X - radiusX, screenLocation.Y - radiusY, radiusX * 2, radiusY * 2);
                    pen = new Pen(Color.Black, 1.0f);
                    g.DrawEllipse(pen, screenLocation.X - radiusX - iBorder, screenLocation.Y - radiusY - iBorder, radiusX * 2 + iBorder * 2, radiusY * 2 + iBorder * 2);
                    g.DrawEllipse(pen, screenLocation.X - radiusX + iBorder, screenLocation.Y - radiusY + iBorder, radiusX * 2 - iBorder * 2, radiusY * 2 - iBorder * 2);
                    pen = new Pen(Color.White, 1.0f);
                    radiusX = (int)(screenLocation.X * 0.875);
                    radiusY = (int)(screenLocation.Y * 0.875);
                    g.DrawEllipse(pen, screenLocation.X - radiusX, screenLocation.Y - radiusY, radiusX * 2, radiusY * 2);
                    pen = new Pen(Color.Black, 1.0f);
                    g.DrawEllipse(pen, screenLocation.X - radiusX - iBorder, screenLocation.Y - radiusY - iBorder, radiusX * 2 + iBorder * 2, radiusY * 2 + iBorder * 2);
                    g.DrawEllipse(pen, screenLocation.X - radiusX + iBorder, screenLocation.Y - radiusY + iBorder, radiusX * 2 - iBorder * 2, radiusY * 2 - iBorder * 2);
                }
            }
        }
        /// <summary>
        /// Rebuilds the drawing area the same way as the constructor: the new virtual size is
        /// placed at the negated current scroll location.
        /// </summary>
        public override void OnVirtualRectChanged(object sender, Rectangle virtualRect)
        {
            Rectangle newVirtualRect = virtualRect;
            newVirtualRect.Location = ((ViewerDisplayImage)m_AssociatedControl).VisibleRectangle.Location;
            newVirtualRect.X = -newVirtualRect.X;
            newVirtualRect.Y = -newVirtualRect.Y;
            m_ImageToScreenTransformation.DrawingArea = newVirtualRect;
        }
        /// <summary>
        /// On scroll, the current virtual size is placed at the new visible location, negated.
        /// </summary>
        public override void OnVisibleRectChanged(object sender, Rectangle visibleRect)
        {
            Rectangle newVirtualRect = ((ViewerDisplayImage)m_AssociatedControl).VirtualRectangle;
            newVirtualRect.Location = visibleRect.Location;
            newVirtualRect.X = -newVirtualRect.X;
            newVirtualRect.Y = -newVirtualRect.Y;
            m_ImageToScreenTransformation.DrawingArea = newVirtualRect;
        }
        /// <summary>
        /// Adds one menu entry. Its text always reads Hide, but clicking it toggles visibility.
        /// </summary>
        public override void FillContextMenu(RALVONOContextMenu contextMenu)
        {
            MenuCommand menuCommand = new MenuCommand();
            menuCommand.Text = "Hide TargetFinder";
            menuCommand.Click += new EventHandler(mcHideTargetFinder_Click);
            contextMenu.MenuCommands.Add(menuCommand);
        }

        private void mcHideTargetFinder_Click(object sender, EventArgs e)
        {
            // Toggles the flag, so a second click shows the target finder again.
            m_bShowTargetFinder = !m_bShowTargetFinder;
            m_AssociatedControl.Invalidate();
            m_AssociatedControl.Update();
        }
        #endregion
        /// <summary>
        /// Sets the boolean m_bShowTargetFinder and calls an update of the associated control.
        /// </summary>
        public void ActivateTargetFinder(bool flag)
        {
            m_bShowTargetFinder = flag;
            m_AssociatedControl.Invalidate();
            m_AssociatedControl.Update();
        }

        /// <summary>
        /// Rings are drawn only while the target finder itself is shown; this flag alone draws
        /// nothing.
        /// </summary>
        public void ActivateCircle(bool flag)
        {
            m_bShowCircle = flag;
            m_AssociatedControl.Invalidate();
            m_AssociatedControl.Update();
        }
        /// <summary>
        /// Sets the center point of the target finder to the given position and calls update of the associated control
        /// </summary>
        /// <param name="PositionX">Position on the x-axis</param>
        /// <param name="PositionY">Position on the y-axis</param>
        public void SetCenterPosition(int PositionX, int PositionY)
        {
            // The values are image pixel coordinates, mapped to the screen at paint time. A later
            // image change with a different frame size resets them to the frame middle.
            CenterPosition = new Point(PositionX, PositionY);
            m_AssociatedControl.Invalidate();
            m_AssociatedControl.Update();
        }
    }
}
