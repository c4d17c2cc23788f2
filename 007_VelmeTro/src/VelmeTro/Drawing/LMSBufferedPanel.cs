using System.Windows.Forms;

namespace VelmeTro.Drawing
{
	/// <summary>
	/// Panel that paints itself double-buffered; derived panels read the alignment and child
	/// offset when they paint, as LMSBufferedUserControl does for user controls.
	/// </summary>
	public class LMSBufferedPanel : Panel
	{
		protected EnumControlAlignment m_eControlAlignment;
		protected System.Drawing.Point m_XYOffset;
		protected DoubleBuffer m_DoubleBuffer = new DoubleBuffer();

		public LMSBufferedPanel()
		{
			// All painting happens in WM_PAINT through the buffer, so background and foreground
			// never flicker separately.
			this.SetStyle(ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			this.m_eControlAlignment = EnumControlAlignment.None;
			this.m_XYOffset = new System.Drawing.Point(0, 0);
		}

		#region Properties
		public EnumControlAlignment ControlAlignment
		{
			get { return this.m_eControlAlignment; }
			set
			{
				this.m_eControlAlignment = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Sets or gets the XY Offset off the child controls
		/// </summary>
		public System.Drawing.Point XYOffset
		{
			get { return this.m_XYOffset; }
			set
			{
				this.m_XYOffset = value;
				this.Invalidate();
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				m_DoubleBuffer.Dispose();
			}
		}
	}
}
