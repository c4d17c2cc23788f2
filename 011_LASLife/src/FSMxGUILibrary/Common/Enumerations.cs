namespace FSMxGUILibrary.Common.Enumerations
{
	/// <summary>
	/// Scan state as the matrix applications show it; the values are those of the hardware
	/// server's scan state.
	/// </summary>
	public enum EScanState
	{
		eScanIdle = 0,
		eScanContinuous = 1,
		eScanSingle = 2,
		eScanSeries = 3
	}

	/// <summary>
	/// The matrix screener applications: the ten panels (MatrixApplication0-4, MosaicApplication0-4)
	/// and the licensed applications the intro page offers, each of which opens one of the panels.
	/// </summary>
	public enum EMatrixApp
	{
		MatrixApplication0 = 0,
		MatrixApplication1 = 1,
		MatrixApplication2 = 2,
		MatrixApplication3 = 3,
		MatrixApplication4 = 4,
		MosaicApplication0 = 5,
		MosaicApplication1 = 6,
		MosaicApplication2 = 7,
		MosaicApplication3 = 8,
		MosaicApplication4 = 9,
		eFabaz = 10,
		eHEK = 11,
		eCell = 12,
		eTransfection = 13,
		eDecay = 14,
		eBEST = 15,
		eRapidFRET = 16,
		eTurboFRET = 17,
		ePolTracker = 18,
		eTIRFMosaicBulk = 19,
		eTIRFMosaicFine = 20
	}
}
