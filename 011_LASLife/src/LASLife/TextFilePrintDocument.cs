/*
 * Prints one page showing the image currently in the viewer. The page has a header line with the
 * image name, the selected channels and the positions on the non-spatial dimensions, and below it
 * a bitmap of the current frame scaled to fit the margins. OnBeginPrint must run first, because it
 * creates the font that OnPrintPage uses for measuring and drawing. Viewer state is read from the
 * shared viewer subject node singleton.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using GUISubject;
using GUISubject.SubjectNodes;
using TaldeVel;
using ImageProcessing;
using CommonDataStructures.SISystem;

namespace LASLife
{
	public class TextFilePrintDocument : PrintDocument
	{
		/// <summary>
		/// Created in OnBeginPrint and used for every string on the page and for the line height.
		/// </summary>
		Font printFont;

		public TextFilePrintDocument()
		{
		}

		protected override void OnBeginPrint(PrintEventArgs ev)
		{
			base.OnBeginPrint (ev);
			printFont = new Font("Arial", 10);
		}

        /// <summary>Calculates the optimal output size which has the same aspect ratio as the image</summary>
        /// <param name="WndSize">Current size of the output window</param>
        /// <param name="ImageXLength">Length of the image in X direction</param>
        /// <param name="ImageYLength">Length of the image in Y direction</param>
        /// <param name="OutputSize">Calculated output size</param>
        /// <returns>True: OutputSize is the optimal output size. False: No valid output size possible.</returns>
        bool GetOptimalSize(System.Drawing.Size WndSize, double ImageXLength, double ImageYLength, ref Size OutputSize)
        {
            // A zero image length forces a zero output, so both that case and a zero window size
            // return false before any division.
            OutputSize = WndSize;
            if ((ImageXLength == 0) || (ImageYLength == 0))
            {
                OutputSize.Width = OutputSize.Height = 0;
            }
            if ((OutputSize.Width == 0) || (OutputSize.Height == 0))
            {
                return false;
            }

            double Factor = 1.0;
            double ImageRatio = ImageYLength / ImageXLength;
            double WndRatio = (float)OutputSize.Height / (float)OutputSize.Width;
            // Fits by whichever side constrains. Example: a 600x800 area with a 300x200 image
            // gives a window ratio of 1.33, which is above the image ratio of 0.67. The factor is
            // therefore 600/300 = 2, and the output is 600x400.
            if (WndRatio > ImageRatio)
            {
                Factor = OutputSize.Width / ImageXLength;
            }
            else
            {
                Factor = OutputSize.Height / ImageYLength;
            }
            OutputSize.Width = (int)System.Math.Round(Factor * ImageXLength);
            // Rounding can reach 0 for very thin images, so each side is clamped to at least 1
            // pixel.
            if (OutputSize.Width < 1)
            {
                OutputSize.Width = 1;
            }
            OutputSize.Height = (int)System.Math.Round(Factor * ImageYLength);
            if (OutputSize.Height < 1)
            {
                OutputSize.Height = 1;
            }

            return true;
        }

		
		protected override void OnPrintPage(PrintPageEventArgs ev)
		{
			base.OnPrintPage (ev);
			
			float x = ev.MarginBounds.Left;
			float y = ev.MarginBounds.Top; 
			
			
			#region Image
			LASLife.Viewer.ViewerControl.SubjectNode viewerNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance;
			UInt32 channels = (UInt32) viewerNode.ActiveChannels.Get();

			DMObject elem = DataManager .Instance.Factory.GetElement( (int) viewerNode.CurrentImageID.Get());
			DMImage img = elem as DMImage;
			// With no image, only the message is drawn and printing stops after this page.
			if(img == null) // if no image selected
			{
				ev.Graphics.DrawString ("No valid image!", printFont, Brushes.Black, x, y, new StringFormat());
				ev.HasMorePages = false;
				return;
			}

			// Image and dimension description
			DMImageDescription desc = img.GetImageDescription();
			int[] Pos = (int[]) viewerNode.CurrentDimPositions.Get();
			
			int nDims = desc.NumberOfDimensions;
			string ChanString = "- Channels: ";
			bool bFirstString = true;
			int channelCount = (int) viewerNode.ChannelCount.Get();
			for ( int ch = 0 ; ch < channelCount ; ch++ )
			{
				// Bit ch of the mask marks channel ch, which is printed 1-based. Example: mask
				// 0b101 with 3 channels gives "1, 3".
				if ( (channels & ( 1 << ch ) ) != 0 )
				{
					if ( !bFirstString ) 
					{
						ChanString += ", ";
					}
					ChanString += (ch+1).ToString();
					bFirstString = false;
				}
			}
			// Channel info + X,Y Dims string
			if ( nDims == Pos.Length + 2 )
			{
				for ( int i = 0 ; i < Pos.Length ; i++ )
				{
					if ( i == 0 ) 
					{
						ChanString += " ";
					}

					DMDimensionDescription dimension = desc.GetDimDescription( i + 2 );
					double value = dimension.GetPhysicalValueOfElement( (ulong) Pos[i] );
					LMSQuantity qty = new LMSQuantity();
					qty.BaseUnit = dimension.Unit;
					qty.Value = value;
					string valStr = qty.CreateFullSIString(  0, 2 );
				
					ChanString +=
						string.Format("{0} = {1} ({2}) ", dimension.DimensionTag , Pos[i] + 1 , valStr);
				}
			}
			
			// And finally the image name
			string strImage = string.Format("Image: {0} {1}", img.Name, ChanString);
			float height= printFont.GetHeight(ev.Graphics);
			ev.Graphics.DrawString (strImage, printFont, Brushes.Black, x, y, new StringFormat());
			#endregion

			// RGB without split => Combine single channels to one RGB mask
			if ( desc.IsRGBImage() && !viewerNode.SplitRGBChannels.Value )
			{
				UInt32 newVal = 0;
				for ( int ch = 0 ; ch < channelCount ; ch++ )
				{
					if ( (channels & ( 1 << ch ) ) != 0 )
					{
						// In RGB mode each selected channel widens to three adjacent bits.
						// Example: mask 0b11 becomes 0b111 | 0b111000 = 0x3F.
						UInt32 add = 7u << ch * 3;
						newVal |= add;
					}
				}
				channels = newVal;
			}
			
			#region Image Printing
			
			FrameFilter ff = new FrameFilter();
			ff.InputImage = img;
			IImage frame=ff.GetFrame((int) viewerNode.CurrentImageFrameIndex.Get());

			
			BitmapFilter bmp = new BitmapFilter();
			BitmapFilter.ParameterSet bmpParams = bmp.Parameters;
			bmpParams.ChannelBitMask = channels;
			bmp.Parameters = bmpParams;
			bmp.InputImage = frame;
			
			Bitmap image = null;			
			
			image = bmp.GetBitmap();

			System.Drawing.Size size = new Size();
			// Two text line heights are reserved at the top for the header, and the image is drawn
			// just below them. When GetOptimalSize returns false, size keeps its zero width and
			// height.
			GetOptimalSize(new Size(ev.MarginBounds.Width, ev.MarginBounds.Height - (int)Math.Round(2*height)), image.Width, image.Height, ref size);
			ev.Graphics.DrawImage(image, ev.MarginBounds.Left, ev.MarginBounds.Top + 2*height, size.Width, size.Height);
			// The bitmap and the fetched element are disposed once drawing is done.
			image.Dispose();
			elem.Dispose();
			#endregion
			// The document always prints exactly one page.
			ev.HasMorePages = false;		
		}
	}
}
