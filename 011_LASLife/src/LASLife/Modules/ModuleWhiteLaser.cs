using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using BRABETIX;
using CommonDataStructures;
using HWServerConnection;
using VelmeTro.Drawing;
using VelmeTro.GUI;

namespace LASLife.Modules
{
	/// <summary>
	/// Panel of the white light laser (the supercontinuum AOTF). Each laser line gets a vertical
	/// intensity slider that stands over a spectrum band at the x of the line's wavelength, with its
	/// intensity above and its wavelength and on/off box below.
	/// </summary>
	public class ModuleWhiteLaser : RALVONOPanel
	{
		#region Fields

		/// <summary>
		/// Left and right margin of the spectrum band, and its top and height in pixels. The band
		/// top leaves room for the index and intensity labels above the sliders.
		/// </summary>
		private const int			BAND_MARGIN_X	= 20;
		private const int			BAND_TOP		= 48;
		private const int			BAND_HEIGHT		= 80;

		private ServerStateNode_AOTF	m_SuperContinuumAOTF = null;
		private ScaleTransform			m_Transform;
		/// <summary>
		/// One ModuleWhiteLaserSlider per laser line, in the order of the lines in the AOTF node.
		/// </summary>
		private ArrayList				m_Sliders;

		#endregion

		/// <summary>
		/// Constructor: builds a slider for every line of the first supercontinuum AOTF in the AOTF
		/// list. Without such an AOTF the panel stays empty.
		/// </summary>
		public ModuleWhiteLaser()
		{
			this.Name = "ModuleWhiteLaser";
			m_Transform = new ScaleTransform();
			m_Sliders = new ArrayList();

			foreach (ServerStateNode_AOTF aotf in ServerStateNode_Root.Instance.Confocal.AOTFList)
			{
				if (aotf.AOTFeType.Value == (int)EAotfQualifier.eSupercontinuumVisible)
				{
					m_SuperContinuumAOTF = aotf;
					break;
				}
			}

			this.Size = new Size(670, BAND_TOP + BAND_HEIGHT + 60);
			SetDrawingArea();

			if (m_SuperContinuumAOTF != null)
				CreateSliders();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (ModuleWhiteLaserSlider slider in m_Sliders)
					slider.Dispose();
				m_Sliders.Clear();
			}
			base.Dispose(disposing);
		}

		#region Properties and public methods

		/// <summary>
		/// The supercontinuum AOTF node whose lines the sliders show; its children are the
		/// ServerStateNode_AOTFLaserLine nodes. Null when the system has no white light laser.
		/// </summary>
		public ServerStateNode_AOTF SuperContinuumAOTF
		{
			get { return m_SuperContinuumAOTF; }
		}

		/// <summary>
		/// Screen point at the bottom centre of the slider of laser line nIndex (0-based).
		/// </summary>
		public Point WLLLineScreenLocation(int nIndex)
		{
			return ((ModuleWhiteLaserSlider)m_Sliders[nIndex]).ScreenPos;
		}

		/// <summary>
		/// Switches the white-light-only feature off (true) or on (false): the typed wavelength
		/// input under each slider, which tunes a line to another wavelength. Intensities and the
		/// line boxes stay usable.
		/// </summary>
		public void DisableWLLSpecialFeature(bool bDisable)
		{
			foreach (ModuleWhiteLaserSlider slider in m_Sliders)
			{
				slider.LabelWaveLength.Enabled = !bDisable;
			}
		}

		#endregion

		#region Layout and drawing

		private void CreateSliders()
		{
			double dMin = m_SuperContinuumAOTF.WavelengthMin.Value;
			double dMax = m_SuperContinuumAOTF.WavelengthMax.Value;
			m_Transform.SetWorldCoordinates(dMin, dMax, 0, 100);

			int nIndex = 1;
			foreach (ServerStateNode_AOTFLaserLine lineNode in m_SuperContinuumAOTF)
			{
				ModuleWhiteLaserSlider slider = new ModuleWhiteLaserSlider();
				slider.Transform = m_Transform;
				slider.Index = nIndex++;
				if (dMin < dMax)
				{
					slider.MinWavelength = (int)dMin;
					slider.MaxWavelength = (int)dMax;
				}

				this.Controls.Add(slider.LabelIndex);
				this.Controls.Add(slider.LabelIntensity);
				this.Controls.Add(slider.LabelWaveLength);
				this.Controls.Add(slider.Checker);
				this.Controls.Add(slider.Slider);
				slider.Slider.Tracker.Parent = this;

				// Registering the line places the slider at its wavelength and loads its values.
				slider.RegisterObserver(lineNode);
				slider.Slider.SetFirstInZOrder();
				m_Sliders.Add(slider);
			}
		}

		/// <summary>
		/// The spectrum band spans the panel width less the margins.
		/// </summary>
		private void SetDrawingArea()
		{
			m_Transform.DrawingArea = new RectangleF(BAND_MARGIN_X, BAND_TOP,
				Math.Max(1, ClientSize.Width - 2 * BAND_MARGIN_X), BAND_HEIGHT);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (m_Transform == null)
				return;

			SetDrawingArea();
			foreach (ModuleWhiteLaserSlider slider in m_Sliders)
				slider.Slider.SetScreenPosition();
			Invalidate();
		}

		/// <summary>
		/// Draws the band in the colours of the wavelengths it covers.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_SuperContinuumAOTF == null)
				return;

			RectangleF area = m_Transform.DrawingArea;
			Graphics g = e.Graphics;
			for (int x = (int)area.Left; x < (int)area.Right; x++)
			{
				int nWavelength = (int)m_Transform.TransScreenToWorld_X(x);
				Pen pen = new Pen(Draw.getDarkColor(Draw.GetColorFromWaveLength(nWavelength), 60));
				g.DrawLine(pen, x, area.Top, x, area.Bottom);
				pen.Dispose();
			}
			g.DrawRectangle(Pens.DimGray, area.Left, area.Top, area.Width, area.Height);
		}

		#endregion
	}
}
