/*
 * Draws a vertical marker at a world x position, with its label written vertically a third of the
 * way down the chart area. The x value is mapped to screen pixels through the transform inherited
 * from ChartItem, and all drawing is clipped to the chart area. The marker is skipped when a
 * coordinate is NaN or x lies more than 100 px outside the area. Exceptions are sent to
 * DebugTracer rather than passed on.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SoftwarePatterns;

namespace ChartControl
{

public class EventMarker : ChartItem
{
	string	m_Text;
	Font	m_Font;
	double	m_XPos;
	Color	m_TextColor = Color.Black;

	public EventMarker ()
	{
	}

	/// <summary>
	/// The font is always Arial 8. The parameterless constructor leaves text and font null.
	/// </summary>
	public EventMarker (double x, string text, Color color)
	{
		m_Text = text;
		m_Font = new Font ("Arial", 8);
		m_XPos = x;
		m_TextColor = color;
	}

	public override void Draw(Graphics grfx)
	{
		try
		{
			base.Draw (grfx);

			if (m_TheTransform != null)
			{
				RectangleF	Rec = m_TheTransform.ChartArea;

				grfx.SetClip (Rec, CombineMode.Replace);

				StringFormat sf = new StringFormat ();
				sf.Alignment = StringAlignment.Near;
				sf.LineAlignment = StringAlignment.Near;
				sf.FormatFlags = StringFormatFlags.DirectionVertical;

				// The label is measured in a 120-wide layout box with vertical direction, then
				// widened by 10 so the label has room around it.
				SizeF	strSize = grfx.MeasureString (m_Text, Font, 120, sf);
				strSize.Width += 10;

				int x = (int)m_TheTransform.TransWorldToScreen_X (m_XPos);

				// The label is centred horizontally on x and starts a third of the way down. For a
				// chart area with Top 50 and Height 300, the label top is 150. The upper line then
				// runs from 50 to 145 (50 + 100 - 5), and the lower line from 5 px under the label
				// to the bottom.
				RectangleF	strRec = new RectangleF (new PointF (x - ((float)strSize.Width) / 2, Rec.Top + Rec.Height / 3), strSize);

				bool	bConditionNaN = float.IsNaN ((float)x);
				bConditionNaN |= float.IsNaN (Rec.Top);
				bConditionNaN |= float.IsNaN (strRec.Bottom + 5);
				bConditionNaN |= float.IsNaN (Rec.Height / 3 - 5);

				float	fMax = float.MaxValue;
				float	fMin = float.MinValue;

				bool	bConditionRange = false;

				if (x < fMin || x > fMax)
				{
				    bConditionRange = true;
				}
				if (Rec.Top < fMin || Rec.Top > fMax)
				{
				    bConditionRange = true;
				}
				if (strRec.Bottom + 5 < fMin || strRec.Bottom + 5 > fMax)
				{
				    bConditionRange = true;
				}

				if (Rec.Height / 3 - 5 < fMin || Rec.Height / 3 - 5 > fMax)
				{
				    bConditionRange = true;
				}

				// Allows the marker up to 100 px beyond either side of the chart area before it is
				// skipped.
				if (x < Rec.Left - 100)
				{
				    bConditionRange = true;
				}
				if (x > Rec.Right + 100)
				{
				    bConditionRange = true;
				}

				if (!bConditionRange && !bConditionNaN)
				{
				    grfx.DrawLine (new Pen (m_TextColor), new PointF (x, Rec.Top), new PointF (x, Rec.Top + Rec.Height / 3 - 5));
				    grfx.DrawLine (new Pen (m_TextColor), new PointF (x, strRec.Bottom + 5), new PointF (x, Rec.Bottom));

				    grfx.DrawString (m_Text, Font, new SolidBrush (m_TextColor), strRec, sf);
				}

				grfx.ResetClip ();
			}
		}
		catch (Exception e1)
		{
			DebugTracer	dt = new DebugTracer ();
			dt.Write (e1);

			dt.Trace();
		}

	}


	public System.Drawing.Font Font
	{
		get {return m_Font;}
		set {m_Font = value;}
	}

	public Color TextColor
	{
	get {
		return m_TextColor;
		}
		set {
		m_TextColor = value;
		}
	}
}
}
