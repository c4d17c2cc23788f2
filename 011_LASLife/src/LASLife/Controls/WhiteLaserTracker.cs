/*
 * A small triangular marker for a laser line is painted by its owner onto a parent Control rather
 * than being a control itself. Draw places it under the transform's drawing area at the screen X
 * of Wavelength. It records that X in Position and keeps the marker outline as a Region. Setting
 * Wavelength forces an immediate repaint of the parent. The other state flags are only read during
 * the next Draw.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.GUI;
using CommonDataStructures;
using VelmeTro.General;
using VelmeTro.Drawing;

namespace LASLife.Controls
    {
    public class WhiteLaserTracker
        {
        #region Fields

        private Rectangle m_RectTracker = new Rectangle(0, 0, 0, 0);
        private Region m_Region;

        private int m_Index;
        private int m_Position;
        private int m_Wavelength;

        /// <summary>
        /// The marker is drawn inside a 10 by 10 box.
        /// </summary>
        private int m_HeightTracker = 10;
        private int m_WidthTracker = 10;

        private ScaleTransform m_Transform;

        private bool m_Selected;
        private bool m_bMouseOver;

        private Control m_Parent;
        private bool m_bEnabled = true;
        #endregion
        public WhiteLaserTracker()
            {
            m_Index = -1;
            }

        /// <summary>
        /// Invalidate followed by Update repaints the parent synchronously; nothing happens when no
        /// parent is set.
        /// </summary>
        private void Update()
            {
            if (null != m_Parent)
                {
                m_Parent.Invalidate();
                m_Parent.Update();
                }
            }
        #region Property

        public Control Parent
            {
            get
                {
                return m_Parent;
                }
            set
                {
                m_Parent = value;
                }
            }

        public ScaleTransform Transform
            {
            set
                {
                m_Transform = value;
                }
            }

        public int Wavelength
            {
            get
                {
                return m_Wavelength;
                }
            set
                {
                m_Wavelength = value;
                Update();
                }
            }

        /// <summary>
        /// Index, Position, Selected, MouseOver and Enabled only store values; unlike Wavelength,
        /// setting them does not trigger a repaint.
        /// </summary>
        public int Index
            {
            get
                {
                return m_Index;
                }
            set
                {
                m_Index = value;
                }
            }

        public int Position
            {
            get
                {
                return m_Position;
                }
            set
                {
                m_Position = value;
                }
            }

        public bool Selected
            {
            get
                {
                return m_Selected;
                }
            set
                {
                m_Selected = value;
                }
            }

        public bool MouseOver
            {
            get
                {
                return m_bMouseOver;
                }
            set
                {
                m_bMouseOver = value;
                }
            }

        public bool Enabled
            {
            get
                {
                return m_bEnabled;
                }
            set
                {
                m_bEnabled = value;
                }
            }
        #endregion

        /// <summary>
        /// Outline of the marker from the most recent DrawHTracker call, or null before the first
        /// draw.
        /// </summary>
        public Region RegionTracker
            {
            get
                {
                return m_Region;
                }
            }

        /// <summary>
        /// Does nothing without a transform, leaving Position and RegionTracker at their previous
        /// values.
        /// </summary>
        public virtual void Draw(Graphics g)
            {
            if (null != m_Transform)
                {
                int ypos = (int)m_Transform.DrawingArea.Bottom + 6;
                int pos = (int)m_Transform.TransWorldToScreen_X(Wavelength);
                m_Position = pos;
                DrawHTracker(g, pos, ypos);
                }
            }

        protected virtual void DrawHTracker(Graphics g, int pos, int ypos)
            {
            LMSColor Color = new LMSColor(Enabled);
            Pen PenBodyOutline = new Pen(Color.GetWhite());
            Pen PenThumbInside = new Pen(Color.GetAgateGray());
            SolidBrush BrushBody = new SolidBrush(Color.GetBlackBlue());
            SolidBrush BrushPushed = new SolidBrush(LMSColor.RedBrown);
            SolidBrush BrushPointedTo = new SolidBrush(LMSColor.CoralRed);


            // Centres the box on pos. For example, pos 300 and ypos 406 give a box at (295, 406,
            // 10, 10), with the apex at (300, 406) and the bottom corners at (295, 416) and (305,
            // 416).
            int x = pos - m_WidthTracker / 2;
            m_RectTracker = new Rectangle(x, ypos, m_WidthTracker, m_HeightTracker);

            Point p1 = new Point(m_RectTracker.Left, m_RectTracker.Bottom);
            Point p2 = new Point(m_RectTracker.Left, m_RectTracker.Bottom - m_RectTracker.Height / 2);
            Point p3 = new Point(x + m_RectTracker.Width / 2, m_RectTracker.Top);
            Point p4 = new Point(m_RectTracker.Right, m_RectTracker.Bottom - m_RectTracker.Height / 2);
            Point p5 = new Point(m_RectTracker.Right, m_RectTracker.Bottom);

            // The points form a five-sided outline (bottom-left, left middle, apex, right middle,
            // bottom-right), closed back at p1.
            Point[] MyPoints = {p1, p2, p3, p4, p5, p1};
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(MyPoints);
            m_Region = new Region(gp);

            // The shadow is rendered before the body so the body covers it.
            Shadow shadow = new Shadow(gp, Shadow.ShadowStyle.FadeRect);
            shadow.Enabled = Enabled;
            shadow.Render(g);

            // Point is a struct, so MyPoints keeps the original corners; these one-pixel nudges
            // affect only the inner thumb lines drawn below.
            p2.X += 1;
            p3.Y += 1;
            p4.X -= 1;

            g.SmoothingMode = SmoothingMode.None;
            PenBodyOutline.Width = 1;
            g.FillPolygon(BrushBody, MyPoints);
            g.DrawPolygon(PenBodyOutline, MyPoints);

            // Hover colour is painted over the body, beneath the inner thumb lines.
            if (MouseOver == true)
                {
                g.FillPolygon(BrushPushed, MyPoints);
                g.DrawPolygon(PenBodyOutline, MyPoints);
                }

            //inner thumb button
            g.DrawLine(PenThumbInside, p2, p3);
            g.DrawLine(PenThumbInside, p4, p3);


            // Painted last, so selection covers any hover colour and the inner lines. Those lines
            // are then redrawn with the outline pen, along with a bottom edge raised by one pixel.
            if (Selected == true)
                {
                g.FillPolygon(BrushPointedTo, MyPoints);
                g.DrawPolygon(PenBodyOutline, MyPoints);
                p1.Y -= 1;
                p5.Y -= 1;
                g.DrawLine(PenBodyOutline, p1, p5);
                g.DrawLine(PenBodyOutline, p2, p3);
                g.DrawLine(PenBodyOutline, p4, p3);
                }
            }
        }
    }
