/*
 * Paints a motion-vector field over a control from a motion image whose two channels hold
 * signed-byte displacements. The image is split into square blocks; within each block, the samples
 * with a significant displacement are averaged into a single vector. Each vector is drawn as a red
 * line with an arrow end, centred on the block and scaled to the control by the ratio of client
 * size to image size. Faster mean motion gives a brighter, thicker and longer arrow, and arrows
 * too small on screen are skipped. Exceptions raised while reading the memory are written to a
 * DebugTracer rather than thrown.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using TaldeVel;
using ImageProcessing;
using Quantification;
using MacroInterface;

namespace LASLife.Viewer.Decorator
{
	public class DecoratorMotion : BDecorator
	{
		private IImage				m_MotionImage = null;

		public DecoratorMotion(Control associatedControl) : base(associatedControl)
		{
		}

		/// <summary>
		/// Write-only; the image is read on the next paint, which draws nothing unless
		/// Filter.VerifyImage accepts it.
		/// </summary>
		public IImage MotionImage
		{
			set { m_MotionImage = value; }
		}

		public override unsafe void OnDecoratorPaint(object sender, Graphics g)
		{
			if(!Filter.VerifyImage(m_MotionImage, 2)) return;

			Pen penBackground = new Pen(System.Drawing.Color.LightGray);
			penBackground.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			penBackground.Width = 0.5f;

			Pen penMotion = new Pen(System.Drawing.Color.Red);
			penMotion.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			penMotion.Width = 3.0f;
			penMotion.EndCap = LineCap.ArrowAnchor;

			DMDimensionDescription inDescX = m_MotionImage.GetImageDescription().GetDimDescription(0);
			DMDimensionDescription inDescY = m_MotionImage.GetImageDescription().GetDimDescription(1);

			double widthFactor = ((double) m_AssociatedControl.ClientSize.Width) / ((double) inDescX.NumberOfElements);
			double heightFactor = ((double) m_AssociatedControl.ClientSize.Height) / ((double) inDescY.NumberOfElements);

			long numRegionsX = 2;
			// The block edge is one fortieth of the smaller image dimension, but at least 8
			// pixels: 512x400 gives 10, and 256x256 gives 6, which is raised to 8.
			numRegionsX = Math.Max(8, (long)Math.Min(inDescX.NumberOfElements, inDescY.NumberOfElements) / 40);
			// Block size on screen; a 10-pixel block of a 512-wide image on a 1024-wide control is
			// 20 pixels wide.
			float regionWidthScreen = (float)(numRegionsX * widthFactor);
			float regionHeightScreen = (float)(numRegionsX * heightFactor);

			// Byte distance from a pixel's x displacement to its y displacement, used to reach the
			// second channel from the first.
			ulong offsetDy = m_MotionImage.GetImageDescription().GetChannelDescription(1).MemoryOffset.BytesInc;
			ulong offsetImageRow = 0;
			ulong offset = 0;
			double vx = 0;
			double vy = 0;
			double mag = 0;
			double nvx = 0;
			double nvy = 0;
			double pathLength = 0;
			double speed = 0;
			long count = 0;
			try
			{
				MemoryAccess memAccess = m_MotionImage.GetMemory(false);
				if(memAccess == null) throw new Exception("Error accessing image memory.");

				byte* pMemory = (byte*) memAccess.GetMemoryPtr();

				// Rounds down to whole blocks, so partial blocks at the right and bottom edges are
				// skipped; a width of 515 with 10-pixel blocks stops at 510.
				long maxY = (long)inDescY.NumberOfElements / numRegionsX * numRegionsX;
				long maxX = (long)inDescX.NumberOfElements / numRegionsX * numRegionsX;

				for(long y = 0; y < maxY; y += numRegionsX)
				{
					for(long x = 0; x < maxX; x += numRegionsX)
					{
						long accumulatedDX = 0;
						long accumulatedDY = 0;
						count = 0;

						// offsetImageRow is the byte offset of the first row of the current block
						// row, and offset walks down the rows inside one block.
						offset = offsetImageRow;
						for(long j = 0; j < numRegionsX; j++)
						{
							for(long i = 0; i < numRegionsX; i++)
							{
								sbyte* pdx = (sbyte*)(pMemory + offset + (x + i)*(long)inDescX.MemoryIncrement.BytesInc);
								sbyte* pdy = (sbyte*)((byte*)pdx + offsetDy);
								// Samples whose components both lie in -1..1 count as no motion
								// and are left out of the average.
								if(Math.Abs(*pdx) > 1 || Math.Abs(*pdy) > 1)
								{
									accumulatedDX += *pdx;
									accumulatedDY += *pdy;
									count++;
								}
							}
							offset += inDescY.MemoryIncrement.BytesInc;
						}

						if(count > 0)
						{
							// Opposite displacements can cancel out to a zero sum even when count
							// is positive; this test keeps mag from being zero in the division
							// below.
							if(accumulatedDX != 0 || accumulatedDY != 0)
							{
								vx = (double)accumulatedDX / (double)count;
								vy = (double)accumulatedDY / (double)count;
								mag = Math.Sqrt(vx*vx+vy*vy);
								// Half the unit direction: the arrow spans plus and minus this
								// fraction around the centre, so at full speed it is one block
								// long.
								nvx = vx / mag / 2.0;
								nvy = vy / mag / 2.0;
								// A mean of (3,4) gives mag 5, speed 1 and pathLength 1; a mean of
								// (2,0) gives mag 2, speed 0.5 and pathLength about 0.667.
								speed = Math.Min(1.0, mag/4.0);
								pathLength = Math.Min(1.0, mag/3.0);

								// With 20-pixel blocks, speed must exceed 0.2 (mag above 0.8) for
								// the arrow to be drawn.
								if(regionWidthScreen*speed > 4 && regionHeightScreen*speed > 4)
								{
									int centerX = (int)(x*widthFactor+regionWidthScreen/2.0f);
									int centerY = (int)(y*heightFactor+regionHeightScreen/2.0f);

									int dx1 = centerX-(int)(regionWidthScreen*nvx*speed);
									int dx2 = centerX+(int)(regionWidthScreen*nvx*speed);
									int dy1 = centerY-(int)(regionHeightScreen*nvy*speed);
									int dy2 = centerY+(int)(regionHeightScreen*nvy*speed);

									// The red value runs from 128 to 255; for the (2,0) example it
									// is 128+42=170, with a pen width of 1.5.
									penMotion.Color = System.Drawing.Color.FromArgb(128+(int)(127*pathLength*speed),0,0);
									penMotion.Width = Math.Max(1.0f,(float)(3.0 * speed));

									g.DrawLine(penMotion, dx1, dy1, dx2, dy2);
								}
							}
						}
					}
					// Moves to the next block row, numRegionsX image rows further down.
					offsetImageRow += (ulong)numRegionsX * inDescY.MemoryIncrement.BytesInc;
				}

				memAccess.Dispose();
			}
			catch(Exception error)
			{
				SoftwarePatterns.DebugTracer debugTracer = new DebugTracer();
				debugTracer.Write(error);
				debugTracer.Trace();
			}
		}
	}
}
