/*
 * Implements a three-cursor track bar in which the middle cursor reads a value on an inner scale,
 * and that scale is stretched linearly between the pixel positions of the two outer cursors. Each
 * outer cursor has its own outer scale. The overridden hooks convert between pixel positions and
 * values: each outer cursor is measured from the left or bottom edge of m_RectRange with its own
 * step size, while the inner step is recomputed from cursors 1 and 3 on every conversion. The
 * outer bound setters refresh their step sizes before repainting, and the step for scale 1 depends
 * on the current pixel position of cursor 3. A small double-buffered panel is also declared.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
    /// <summary>
    /// This control enables to internally map a range of X to another range of Y without losing
    /// fidelity. The control provides a cursor to select a Y-value out of the internal range 
    /// (defined by InnerMin, InnerMax), while the outer ranges (OuterMin1/OuterMax1, OuterMin2/OuterMax2)
    /// define the values of the two outer cursors.
    /// </summary>
    [ToolboxItem(true),
    ToolboxBitmap(typeof(RALVONOMultipleTrackBar), "RALVONOMultipleTrackBar.bmp")]
    public class MultipleScaledTrackBar : RALVONOMultipleTrackBar
    {
        /// <summary>
        /// Converts a pixel position into an inner-scale value. It first rebuilds the pixels of
        /// cursors 1 and 3 from Value1 and Value3, so the inner scale always spans the current
        /// outer cursors, then divides the offset from cursor 1 by pixels per inner unit. Example:
        /// horizontal, cursors at 10 and 110, InnerMin 0 and InnerMax 50 give step 2, so position
        /// 60 yields 0 + 50 / 2 = 25.
        /// </summary>
        protected override double GetInnerRangeValue(int position)
        {
            double val = 0;
            double step = 0;

            if (base.Orientation == Orientation.Horizontal)
            {
                m_PixelPos1 = m_RectRange.Left + (this.Value1 - OuterMin1) * m_Value1Step;
                m_PixelPos3 = m_RectRange.Left + (this.Value3 - OuterMin2) * m_Value3Step;
            }
            else
            {
                m_PixelPos1 = m_RectRange.Bottom - (this.Value1 - OuterMin1) * m_Value1Step;
                m_PixelPos3 = m_RectRange.Bottom - (this.Value3 - OuterMin2) * m_Value3Step;
            }
            // A zero inner span leaves step at 0 instead of dividing by zero.
            if ((InnerMax - InnerMin) != 0)
                step = (m_PixelPos3 - m_PixelPos1) / (InnerMax - InnerMin);
            // With an empty or inverted inner range, the middle cursor is placed from the stored
            // value and a fixed 1.0 is returned instead of a mapped value.
            if (InnerMin >= InnerMax)
            {
                m_PixelPos2 = m_PixelPos1 + (double)(m_dValue2 - InnerMin) * step;
                return 1.0;
            }
            // Both layouts convert the position; in vertical layout the step is negative, matching
            // the reversed pixel mapping.
            if (step != 0)
                val = InnerMin + (position - m_PixelPos1) / step;
            val = Math.Max((double)InnerMin, val);
            val = Math.Min((double)InnerMax, val);
            // The unrounded value is stored and used for the cursor pixel, so the cursor moves
            // smoothly even when integer mode rounds the returned value.
            m_dValue2 = val;
            if(m_bUseInteger)
            val = Math.Round(val, 0);
            m_PixelPos2 = m_PixelPos1 + (m_dValue2 - InnerMin) * step;
            return val;
        }

        /// <summary>
        /// Inverts the pixel mapping for cursor 1. In horizontal layout it counts pixels from the
        /// left edge; in vertical layout it counts pixels up from the bottom edge, since screen y
        /// grows downward. The count is divided by m_Value1Step and clamped to
        /// OuterMin1..OuterMax1. An empty or inverted outer range returns OuterMax1.
        /// </summary>
        protected override double GetOuterRangeValue_1(int position)
        {
            double val = 0;
            if (OuterMin1 >= OuterMax1)
                return OuterMax1;
            if (base.Orientation == Orientation.Horizontal)
            {
                val = OuterMin1 + (position - m_RectRange.Left) / (m_Value1Step);
            }
            else
            {
                val = OuterMin1 + (m_RectRange.Bottom - position) / (m_Value1Step);
            }
            val = Math.Max((double)OuterMin1, val);
            val = Math.Min((double)OuterMax1, val);
            return val;
        }

        /// <summary>
        /// Performs the same conversion as for cursor 1, but on scale 2 with m_Value3Step.
        /// </summary>
        protected override double GetOuterRangeValue_3(int position)
        {
            double val = 0;
            if (OuterMin2 >= OuterMax2)
                return OuterMax2;
            if (base.Orientation == Orientation.Horizontal)
            {
                val = OuterMin2 + (position - m_RectRange.Left) / (m_Value3Step);
            }
            else
            {
                val = OuterMin2 + (m_RectRange.Bottom - position) / (m_Value3Step);
            }
            val = Math.Max((double)OuterMin2, val);
            val = Math.Min((double)OuterMax2, val);
            return val;
        }

        /// <summary>
        /// Moves cursor 1 to the pixel for val_1 only if it does not pass cursor 3. In horizontal
        /// layout it must lie left of or on cursor 3; in vertical layout it must lie below or on
        /// it. A false return leaves m_PixelPos1 unchanged.
        /// </summary>
        protected override bool SetValue1PixelPos(double val_1)
        {
            double pos = 0;
            if (base.Orientation == Orientation.Horizontal)
            {
                pos = m_RectRange.Left + (val_1 - OuterMin1) * m_Value1Step;
            }
            else
            {
                pos = m_RectRange.Bottom - (val_1 - OuterMin1) * m_Value1Step;
            }
            if (base.Orientation == Orientation.Horizontal ? pos <= m_PixelPos3 : pos >= m_PixelPos3)
            {
                m_PixelPos1 = pos;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirrors SetValue1PixelPos: cursor 3 is accepted only on or beyond cursor 1 in the scale
        /// direction.
        /// </summary>
        protected override bool SetValue3PixelPos(double val_3)
        {
            double pos = 0;
            if (base.Orientation == Orientation.Horizontal)
            {
                pos = m_RectRange.Left + (val_3 - OuterMin2) * m_Value3Step;
            }
            else
            {
                pos = m_RectRange.Bottom - (val_3 - OuterMin2) * m_Value3Step;
            }
            if (base.Orientation == Orientation.Horizontal ? pos >= m_PixelPos1 : pos <= m_PixelPos1)
            {
                m_PixelPos3 = pos;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the requested inner value, refreshes the outer cursor pixels, clamps the value to
        /// InnerMin..InnerMax and places the middle cursor proportionally between the outer
        /// cursors. With an empty or inverted inner range, it positions the cursor from the
        /// unclamped value and returns false without repainting.
        /// </summary>
        protected override bool SetValue2PixelPos(double val_2)
        {
            m_dValue2 = val_2;
            double step = 0;

            if (base.Orientation == Orientation.Horizontal)
            {
                m_PixelPos1 = m_RectRange.Left + (this.Value1 - OuterMin1) * m_Value1Step;
                m_PixelPos3 = m_RectRange.Left + (this.Value3 - OuterMin2) * m_Value3Step;
            }
            else
            {
                m_PixelPos1 = m_RectRange.Bottom - (this.Value1 - OuterMin1) * m_Value1Step;
                m_PixelPos3 = m_RectRange.Bottom - (this.Value3 - OuterMin2) * m_Value3Step;
            }
            if ((InnerMax - InnerMin) != 0)
                step = (m_PixelPos3 - m_PixelPos1) / (InnerMax - InnerMin);
            if (InnerMin >= InnerMax)
            {
                m_PixelPos2 = m_PixelPos1 + (double)(m_dValue2 - InnerMin) * step;
                return false;
            }

            m_dValue2 = Math.Max((double)InnerMin, m_dValue2);
            m_dValue2 = Math.Min((double)InnerMax, m_dValue2);
            m_PixelPos2 = m_PixelPos1 + (m_dValue2 - InnerMin) * step;
            Invalidate();
            return true;
        }

        /// <summary>
        /// Scale 1 spans only from the start of m_RectRange to cursor 3's current pixel, so this
        /// must run after m_PixelPos3 is current. Example: Left 0, cursor 3 at 200 and range 0..100
        /// give 2 pixels per unit. An empty or inverted range keeps the previous step.
        /// </summary>
        protected override void CalcStepSizeForValue_1()
        {
            if (OuterMax1 > OuterMin1)
            {
                if (base.Orientation == Orientation.Horizontal)
                {
                    m_Value1Step = (m_PixelPos3 - m_RectRange.Left) / (OuterMax1 - OuterMin1);
                }
                else
                {
                    m_Value1Step = (m_RectRange.Bottom - m_PixelPos3) / (OuterMax1 - OuterMin1);
                }
            }
        }

        /// <summary>
        /// Scale 2 spans the whole width or height of m_RectRange, and the cast forces
        /// floating-point division. An empty or inverted range keeps the previous step.
        /// </summary>
        protected override void CalcStepSizeForValue_3()
        {
            if (OuterMax2 > OuterMin2)
            {
                if (base.Orientation == Orientation.Horizontal)
                {
                    m_Value3Step = m_RectRange.Width / (double)(OuterMax2 - OuterMin2);
                }
                else
                {
                    m_Value3Step = m_RectRange.Height / (double)(OuterMax2 - OuterMin2);
                }
            }
        }

        /// <summary>
        /// Keyboard input changes only the inner value. KeyData includes modifier keys, so
        /// combinations such as Shift+Left match no branch.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            bool bp = false;
            int lVal = Value2;
            if (e.KeyData == Keys.Left || e.KeyData == Keys.Down)
            {
                lVal -= SmallChange;
                bp = true;
            }
            if (e.KeyData == Keys.Right || e.KeyData == Keys.Up)
            {
                lVal += SmallChange;
                bp = true;
            }
            // PageUp lowers the value and PageDown raises it, which is opposite to the Up and Down
            // arrows.
            if (e.KeyData == Keys.PageUp)
            {
                lVal -= LargeChange;
                bp = true;
            }
            if (e.KeyData == Keys.PageDown)
            {
                lVal += LargeChange;
                bp = true;
            }
            if (e.KeyData == Keys.Home)
            {
                lVal = InnerMin;
                bp = true;
            }
            if (e.KeyData == Keys.End)
            {
                lVal = InnerMax;
                bp = true;
            }

            // process new Value
            if (bp)
            {
                // The result is clamped to the inner range before it is assigned. For example,
                // InnerMax 100, Value2 98 and PageDown with LargeChange 5 give 100.
                lVal = Math.Max(InnerMin, lVal);
                lVal = Math.Min(InnerMax, lVal);
                Value2 = lVal;
            }

            // The repaint and scroll event are issued after every key, even one that matched no
            // branch.
            Invalidate();
            SendScrollEvent();
        }

        /// <summary>
        /// Each wheel event moves the inner value by a fixed 10, whatever the size of Delta.
        /// Scrolling down (negative Delta) increases the value, and the result is clamped to the
        /// inner range.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int val = Value2;
            if (e.Delta < 0)
                val += 10;
            else
                val -= 10;
            val = Math.Max(val, InnerMin);
            val = Math.Min(val, InnerMax);
            Value2 = val;
            Invalidate();
            SendScrollEvent();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }

        /// <summary>
        /// Minimum value of the inner scale. 
        /// </summary>
        [Browsable(true), Category("Behavior")]
        public int InnerMin
        {
            get { return m_InnerMin1; }
            // Inner bounds only trigger a repaint, because the inner step is recomputed from the
            // cursor positions at each conversion.
            set
            {
                m_InnerMin1 = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Maximum value of the inner scale. 
        /// </summary>
        [Browsable(true), Category("Behavior")]
        public int InnerMax
        {
            get { return m_InnerMax1; }
            set
            {
                m_InnerMax1 = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Minimum value of the first outer scale. 
        /// </summary>
        [Browsable(true), Category("Behavior")]
        public int OuterMin1
        {
            get { return m_OuterMin1; }
            // Changing an outer bound recomputes the matching step size before repainting, so
            // later conversions use the new scale.
            set
            {
                m_OuterMin1 = value;
                CalcStepSizeForValue_1();
                Invalidate();
            }
        }

        /// <summary>
        /// Maximum value of the first outer scale. 
        /// </summary>
        [Browsable(true), Category("Behavior")]
        public int OuterMax1
        {
            get { return m_OuterMax1; }
            set
            {
                m_OuterMax1 = value;
                CalcStepSizeForValue_1();
                Invalidate();
            }
        }

        /// <summary>
        /// Minimum value of the second outer scale. 
        /// </summary>
        [Browsable(true), Category("Behavior")]
        public int OuterMin2
        {
            get { return m_OuterMin2; }
            set
            {
                m_OuterMin2 = value;
                CalcStepSizeForValue_3();
                Invalidate();
            }
        }

        [Browsable(true), Category("Behavior")]
        public int OuterMax2
        {
            get { return m_OuterMax2; }
            set
            {
                m_OuterMax2 = value;
                CalcStepSizeForValue_3();
                Invalidate();
            }
        }
    }

    [ToolboxItem(false)]
    public class ClientPanel : Panel
    {
        /// <summary>
        /// Turns on user painting with all drawing in WM_PAINT and double buffering, so the panel
        /// draws in one pass without background-erase flicker.
        /// </summary>
        public ClientPanel()
            : base()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
