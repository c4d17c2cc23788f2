using System;
using FSGUILibrary.ScanningTemplate;
using FSMxGUILibrary.Common;

namespace FSMxGUILibrary.MatrixApp0
{
	/// <summary>
	/// Matrix application 1: a grid of fields, without well distance and triggers.
	/// </summary>
	public class MatrixApplication0 : MatrixApplicationBase
	{
		public MatrixApplication0() : base(EAPPLICATIONTYPE.Matrix, false, false) { }
	}
}

namespace FSMxGUILibrary.MatrixApp1
{
	/// <summary>
	/// Matrix application 2: a grid of fields in a grid of wells.
	/// </summary>
	public class MatrixApplication1 : MatrixApplicationBase
	{
		public MatrixApplication1() : base(EAPPLICATIONTYPE.Matrix, true, false) { }
	}
}

namespace FSMxGUILibrary.MatrixApp2
{
	/// <summary>
	/// Matrix application 3: a grid of fields in a grid of wells.
	/// </summary>
	public class MatrixApplication2 : MatrixApplicationBase
	{
		public MatrixApplication2() : base(EAPPLICATIONTYPE.Matrix, true, false) { }
	}
}

namespace FSMxGUILibrary.MatrixApp3
{
	/// <summary>
	/// Matrix application 4: a grid of fields in a grid of wells.
	/// </summary>
	public class MatrixApplication3 : MatrixApplicationBase
	{
		public MatrixApplication3() : base(EAPPLICATIONTYPE.Matrix, true, false) { }
	}
}

namespace FSMxGUILibrary.MatrixApp4
{
	/// <summary>
	/// Matrix application 5: fields in a grid of wells whose positions can be marked in the live
	/// image (mark and find), with triggers.
	/// </summary>
	public class MatrixApplication4 : MatrixApplicationBase
	{
		public MatrixApplication4() : base(EAPPLICATIONTYPE.MarkAndFind, true, true) { }

		/// <summary>
		/// A point was clicked in the live image: the pixel (from the image center) is turned into a
		/// stage position and becomes the next field.
		/// </summary>
		/// <param name="pxSizeX">Pixel width in meters.</param>
		/// <param name="pxSizeY">Pixel height in meters.</param>
		/// <param name="curStagePosX">Stage x position of the image center in meters.</param>
		/// <param name="curStagePosY">Stage y position of the image center in meters.</param>
		/// <param name="px">Pixel column from the image center.</param>
		/// <param name="py">Pixel row from the image center.</param>
		/// <param name="pz">Z position in meters.</param>
		/// <param name="angle">Scan field rotation in degrees.</param>
		public void AddScanFieldDataToList(double pxSizeX, double pxSizeY, double curStagePosX, double curStagePosY, double px, double py, double pz, double angle)
		{
			double radians = angle * Math.PI / 180;
			double dx = px * pxSizeX;
			double dy = py * pxSizeY;
			ScanningTemplate.MarkPosition(curStagePosX + dx * Math.Cos(radians) - dy * Math.Sin(radians),
				curStagePosY + dx * Math.Sin(radians) + dy * Math.Cos(radians), pz, angle);
		}
	}
}

namespace FSMxGUILibrary.MosaicApp0
{
	/// <summary>
	/// Mosaic application 1: one mosaic area per well.
	/// </summary>
	public class MosaicApplication0 : MosaicApplicationBase
	{
		public MosaicApplication0() : base(false, false) { }
	}
}

namespace FSMxGUILibrary.MosaicApp1
{
	/// <summary>
	/// Mosaic application 2: one mosaic area per well in a grid of wells.
	/// </summary>
	public class MosaicApplication1 : MosaicApplicationBase
	{
		public MosaicApplication1() : base(true, false) { }
	}
}

namespace FSMxGUILibrary.MosaicApp2
{
	/// <summary>
	/// Mosaic application 3: one mosaic area per well.
	/// </summary>
	public class MosaicApplication2 : MosaicApplicationBase
	{
		public MosaicApplication2() : base(false, false) { }
	}
}

namespace FSMxGUILibrary.MosaicApp3
{
	/// <summary>
	/// Mosaic application 4: one mosaic area per well.
	/// </summary>
	public class MosaicApplication3 : MosaicApplicationBase
	{
		public MosaicApplication3() : base(false, false) { }
	}
}

namespace FSMxGUILibrary.MosaicApp4
{
	/// <summary>
	/// Mosaic application 5: the mosaic area can be drawn in the live image; with triggers.
	/// </summary>
	public class MosaicApplication4 : MosaicApplicationBase
	{
		public MosaicApplication4() : base(false, true) { }

		/// <summary>
		/// A frame was drawn in the live image: its corners (pixels from the image center) become
		/// the mosaic start and end point of the well being scanned.
		/// </summary>
		/// <param name="pxSizeX">Pixel width in meters.</param>
		/// <param name="pxSizeY">Pixel height in meters.</param>
		/// <param name="curStagePosX">Stage x position of the image center in meters.</param>
		/// <param name="curStagePosY">Stage y position of the image center in meters.</param>
		/// <param name="pxs">Start column.</param>
		/// <param name="pys">Start row.</param>
		/// <param name="pxe">End column.</param>
		/// <param name="pye">End row.</param>
		public void AddMosaicSectionDataToList(double pxSizeX, double pxSizeY, double curStagePosX, double curStagePosY, double pxs, double pys, double pxe, double pye)
		{
			NumMosaicImgStartX.Value = (decimal)((curStagePosX + pxs * pxSizeX) * 1E6);
			NumMosaicImgStartY.Value = (decimal)((curStagePosY + pys * pxSizeY) * 1E6);
			NumMosaicImgEndX.Value = (decimal)((curStagePosX + pxe * pxSizeX) * 1E6);
			NumMosaicImgEndY.Value = (decimal)((curStagePosY + pye * pxSizeY) * 1E6);

			ScanField well = ScanningTemplate.BlinkerField;
			int slide = well.SlideNo - 1;
			ScanningTemplate.MosaicCalibrationImageStartXToWell(slide, well.WellX - 1, well.WellY - 1, (double)NumMosaicImgStartX.Value);
			ScanningTemplate.MosaicCalibrationImageStartYToWell(slide, well.WellX - 1, well.WellY - 1, (double)NumMosaicImgStartY.Value);
			ScanningTemplate.MosaicCalibrationImageEndXToWell(slide, well.WellX - 1, well.WellY - 1, (double)NumMosaicImgEndX.Value);
			ScanningTemplate.MosaicCalibrationImageEndYToWell(slide, well.WellX - 1, well.WellY - 1, (double)NumMosaicImgEndY.Value);
		}
	}
}
