using System;
using VelmeTro.GUI;

namespace CommonDataStructures.License
{
	/// <summary>
	/// Answers which parts of the program the licences on the CodeMeter boxes allow. The free
	/// version is not decided here: its callers test LicenseHelper.IsFreeVersion themselves.
	/// </summary>
	public class BaseLicenseHelper
	{
		/// <summary>
		/// The base licence, or the AF6000E licence that stands in for it on those systems.
		/// </summary>
		public static bool HasMinimalBaseLicense()
		{
			return LMSLicense.IsValid(ProductCodes.LASAFBaseLicense) || LMSLicense.IsValid(ProductCodes.LASAFAF6000E);
		}

		/// <summary>
		/// The full base licence itself; the AF6000E licence alone is not enough.
		/// </summary>
		public static bool HasFullBaseLicense()
		{
			return LMSLicense.IsValid(ProductCodes.LASAFBaseLicense);
		}

		public static bool HasAcquisition()
		{
			return LMSLicense.IsValid(ProductCodes.LASAFAcquisition);
		}

		public static bool HasZControllLicense()
		{
			return LMSLicense.IsValid(ProductCodes.LASAFZControl);
		}

		public static bool HasTimeLapseLicense()
		{
			return LMSLicense.IsValid(ProductCodes.LASAFTimeLapse);
		}

		public static bool HasRatioImgLicense()
		{
			return LMSLicense.IsValid(ProductCodes.LASAFRatioImaging);
		}

		public static bool HasMultiChannelLicense()
		{
			return LMSLicense.IsValid(ProductCodes.LASAFMultiChannel);
		}

		public static bool HasFRETSELicense()
		{
			return LMSLicense.IsValid(ProductCodes.FRET_MODULE);
		}

		/// <summary>
		/// The matrix screener licence; without it a message tells the user so when bShowMessage is
		/// set.
		/// </summary>
		public static bool HasMatrixLicense(bool bShowMessage)
		{
			bool bValid = LMSLicense.IsValid(ProductCodes.MS);
			if (!bValid && bShowMessage)
			{
				RALVONOMessageBox.Show("No valid Matrix Screener license!", "LAS AF");
			}
			return bValid;
		}

		/// <summary>
		/// A matrix screener application or option: its own code together with the matrix
		/// screener licence.
		/// </summary>
		public static bool HasValidMSLicense(ProductCodes ProductCode)
		{
			return HasMatrixLicense(false) && LMSLicense.IsValid(ProductCode);
		}

		/// <summary>
		/// Live data mode inside the matrix screener needs both licences.
		/// </summary>
		public static bool HasLDMSupportInMatrixScreener()
		{
			return HasMatrixLicense(false) && LMSLicense.IsValid(ProductCodes.LDM_ONLY_MODULE);
		}
	}
}
