/*
 * Win32 helpers for packing and splitting 16-bit words, measuring single-line text and copying a
 * form or control image into a caller-supplied bitmap. Each drawing method first checks
 * WindowsAPI.IsWin32 and otherwise falls back to managed measuring or DrawToBitmap. The GDI paths
 * borrow device contexts from Graphics objects and release each one before disposing that
 * Graphics. The capture methods return true on every path.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace VelmeTro.Win32
{
	// Environment class
	public class Tools
	{
		#region Word helper routines

		/// <summary>
		/// Keeps the low 16 bits of l and shifts h into the high half, so bits of h above 16 are
		/// lost; for example l = 0x12345 and h = 2 give 0x22345.
		/// </summary>
		public static int MAKEWPARAM(int l, int h)
		{
			return (l & 0xFFFF) | (h << 16);
		}

		public static int LoWord(int l)
		{
			return l & 0xFFFF;
		}

		/// <summary>
		/// The shift is done on an unsigned value, so a negative input still yields 0 to 65535; for
		/// example -1 gives 0xFFFF.
		/// </summary>
		public static int HiWord(int h)
		{
			return (int)((uint)h >> 16);
		}

		#endregion Word helper routines

        #region Font Management routines

		/// <summary>
		/// Measures the text as one line in the given font and returns its width and height in
		/// pixels.
		/// </summary>
		public static Size GetTextSize(Graphics graphics, string text, Font font)
		{
			const int DT_SINGLELINE = 0x0020;
			const int DT_CALCRECT = 0x0400;

			// Without Win32 there is no GDI DrawText; the font measures the line itself.
			if (!WindowsAPI.IsWin32)
				return TextRenderer.MeasureText(graphics, text, font, Size.Empty, TextFormatFlags.SingleLine);

			// The font must be selected into the device context before DrawText, because DrawText
			// measures with whichever font the context holds.
			IntPtr hdc = graphics.GetHdc();
			IntPtr hfont = font.ToHfont();
			IntPtr hOldFont = WindowsAPI.SelectObject(hdc, hfont);

			RECT rect = new RECT();
			rect.left = 0;
			rect.right = 0;
			rect.top = 0;
			rect.bottom = 0;

			// With DT_CALCRECT, DrawText only widens the zero rectangle to fit the text and draws
			// nothing.
			WindowsAPI.DrawText(hdc, text, text.Length, ref rect, DT_CALCRECT | DT_SINGLELINE);

			// The old font is put back before the temporary HFONT is deleted, since GDI objects
			// should not be deleted while still selected into a device context.
			WindowsAPI.SelectObject(hdc, hOldFont);
			WindowsAPI.DeleteObject(hfont);
			graphics.ReleaseHdc(hdc);
			
			return new Size(rect.right - rect.left, rect.bottom - rect.top);
		}

        #endregion Font Management routines


        /// <summary>
        /// Copies the form's on-screen pixels, including its border and caption, into the bitmap.
        /// </summary>
        public static bool CaptureForm(System.Windows.Forms.Form form, ref System.Drawing.Bitmap bitmap)
        {
            const int SM_CYCAPTION = 4;
            const int SM_CXBORDER = 5;
            const int SM_CYBORDER = 6;
            const int SM_CXFRAME = 32;
            const int SM_CYFRAME = 33;
            const uint SRCCOPY = 0x00CC0020;
            const uint CAPTUREBLT = 0x40000000;

            // Without Win32 the screen cannot be copied; the form draws itself into the bitmap.
            if (!WindowsAPI.IsWin32)
            {
                // The rectangle is clipped to both the form and the bitmap, so a smaller bitmap
                // receives only the top-left part.
                form.DrawToBitmap(bitmap, new Rectangle(0, 0, Math.Min(form.Width, bitmap.Width), Math.Min(form.Height, bitmap.Height)));
                return true;
            }

            Graphics graphics = System.Drawing.Graphics.FromHwnd(form.Handle);
            IntPtr hdcSource = graphics.GetHdc();

            Graphics graphicsBitmap = Graphics.FromImage(bitmap);
            IntPtr hdcDest = graphicsBitmap.GetHdc();

            int cxWidthDiff = 0; // the device-width of border
            int cyHeightDiff = 0; // the device-height of border+caption

            // Graphics.FromHwnd gives a client-area context, so the offsets below reach back over
            // the border and caption; say frame 4 and caption 19 with border 1 give cyHeightDiff =
            // 4 + 19 - 1 = 22. Border styles with no case here keep both offsets at 0.
            int cyCaption = WindowsAPI.GetSystemMetrics(SM_CYCAPTION);
            int cyBorder = WindowsAPI.GetSystemMetrics(SM_CYBORDER);

            switch (form.FormBorderStyle)
            {
                case FormBorderStyle.None:
                    cxWidthDiff = 0;
                    cyHeightDiff = 0;
                    break;

                case FormBorderStyle.FixedSingle:
                case FormBorderStyle.Fixed3D:
                case FormBorderStyle.FixedDialog:
                    cxWidthDiff = WindowsAPI.GetSystemMetrics(SM_CXBORDER);
                    cyHeightDiff = WindowsAPI.GetSystemMetrics(SM_CYBORDER) + cyCaption - cyBorder;
                    break;

                case FormBorderStyle.Sizable:
                    cxWidthDiff = WindowsAPI.GetSystemMetrics(SM_CXFRAME);
                    cyHeightDiff = WindowsAPI.GetSystemMetrics(SM_CYFRAME) + cyCaption - cyBorder;
                    break;
            }

            // start the block transfer

            int offsetX = -cxWidthDiff; //cancel out the border
            int offsetY = -cyHeightDiff; //with the caption

            // CAPTUREBLT also copies layered windows drawn over the area.
            WindowsAPI.BitBlt
            (
                hdcDest,
                0, 0,
                form.Width, form.Height,
                hdcSource,
                offsetX, offsetY,
                SRCCOPY | CAPTUREBLT
            );
            graphics.ReleaseHdc(hdcSource);
            graphics.Dispose();
            graphicsBitmap.ReleaseHdc(hdcDest);
            graphicsBitmap.Dispose();

            return true;
        }


        public static bool CaptureWindow(System.Windows.Forms.Control control, ref System.Drawing.Bitmap bitmap)
        {
            const int WM_PRINT = 0x0317;

            // Without Win32 there is no WM_PRINT; the control draws itself into the bitmap.
            if (!WindowsAPI.IsWin32)
            {
                control.DrawToBitmap(bitmap, new Rectangle(0, 0, Math.Min(control.Width, bitmap.Width), Math.Min(control.Height, bitmap.Height)));
                return true;
            }

            Graphics graphicsBitmap = Graphics.FromImage(bitmap);
			int flags = 12;
			IntPtr lParam = new IntPtr(flags);
			IntPtr hdcDest = graphicsBitmap.GetHdc();

			//paint into the  bitmap
			WindowsAPI.SendMessage
				(
				control.Handle,
				WM_PRINT,
				hdcDest.ToInt32(),
				lParam.ToInt32()
				);
            graphicsBitmap.ReleaseHdc(hdcDest);
            graphicsBitmap.Dispose();

			return true;
		}

        /// <summary>
        /// Unlike CaptureForm, the copy starts at the client-area origin with no border offset.
        /// </summary>
        public static bool CaptureControlPanel(System.Windows.Forms.Control control, ref System.Drawing.Bitmap bitmap, bool bWithChildren)
        {
			const uint SRCCOPY = 0x00CC0020;
			const uint CAPTUREBLT = 0x40000000;

			// Without Win32 the screen cannot be copied; the control draws itself into the bitmap.
			if (!WindowsAPI.IsWin32)
			{
				control.DrawToBitmap(bitmap, new Rectangle(0, 0, Math.Min(control.Width, bitmap.Width), Math.Min(control.Height, bitmap.Height)));
				return true;
			}

			Graphics graphics = System.Drawing.Graphics.FromHwnd(control.Handle);
			IntPtr hdcSource = graphics.GetHdc();

			Graphics graphicsBitmap = Graphics.FromImage(bitmap);
			IntPtr hdcDest = graphicsBitmap.GetHdc();

			// start the block transfer

			int offsetX = 0;
			int offsetY = 0;

			WindowsAPI.BitBlt
				(
				hdcDest,
				0, 0,
				control.Width, control.Height, 
				hdcSource,
				offsetX, offsetY,
				SRCCOPY | CAPTUREBLT
				);
			graphics.ReleaseHdc(hdcSource);
			graphics.Dispose();
			graphicsBitmap.ReleaseHdc(hdcDest);
			graphicsBitmap.Dispose();

			return true;
		}
	}
}
