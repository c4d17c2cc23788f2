using System;

namespace ImageProcessing.AviFile
{
	/// <summary>
	/// AVI Error Codes
	/// </summary>
	[FlagsAttribute()] 
	enum EAVIErrorCodes : uint
	{
		/// <summary>
		/// Values match the AVIFile error HRESULTs, so results can be compared against these
		/// members directly.
		/// </summary>
		AVIERR_NoError      = 0,							//!< no error. The return value of AVIERR_NoError is guaranteed to be 0.
		AVIERR_UNSUPPORTED  = 0x80044065,					//!< unsupported operation. Compatibility Note?Unlike most new error return codes in Microsoft Windows? 95, AVIERR_UNSUPPORTED is defined substantially lower than the other Microsoft Video for Windows error codes. Some applications will fail to recognize this error message because of its placement.
		AVIERR_BADFORMAT    = 0x80044066,					//!< invalid file format
		AVIERR_MEMORY       = 0x80044067,					//!< insufficient memory
		AVIERR_INTERNAL     = 0x80044068,					//!< internal error
		AVIERR_BADFLAGS     = 0x80044069,					//!< invalid flags
		AVIERR_BADPARAM     = 0x8004406A,					//!< invalid parameter
		AVIERR_BADSIZE      = 0x8004406B,					//!< bad size
		AVIERR_BADHANDLE    = 0x8004406C,					//!< invalid handle
		AVIERR_FILEREAD     = 0x8004406D,					//!< error reading file
		AVIERR_FILEWRITE    = 0x8004406E,					//!< error writing file
		AVIERR_FILEOPEN     = 0x8004406F,					//!< error opening the file
		AVIERR_COMPRESSOR   = 0x80044070,					//!< error in compression
		AVIERR_NOCOMPRESSOR = 0x80044071,					//!< no suitable compressor found
		AVIERR_READONLY     = 0x80044072,					//!< read only
		AVIERR_NODATA       = 0x80044073,					//!< no data
		AVIERR_BUFFERTOOSMALL = 0x80044074,					//!< the buffer is too small
		AVIERR_CANTCOMPRESS = 0x80044075,					//!< can not compress data
		/// <summary>
		/// The last two codes follow a gap after AVIERR_CANTCOMPRESS and are not part of the
		/// consecutive range.
		/// </summary>
		AVIERR_USERABORT    = 0x800440C6,					//!< User abort
		AVIERR_ERROR        = 0x800440C7,					//!< General AVIFile error
	}

}
