/*
 * Gives the AVI error results names as unsigned 32-bit values, so a raw result can be cast to this
 * type and compared by name; zero means no error, and every other value has its top bit set.
 */
using System;

namespace ImageConversion.AviFile
{
    [FlagsAttribute]
    internal enum EAVIErrorCodes : uint
    {
        AVIERR_NoError	             = 0,
        AVIERR_UNSUPPORTED	         = 0x80044065,
        AVIERR_BADFORMAT	         = 0x80044066,
        AVIERR_MEMORY	             = 0x80044067,
        AVIERR_INTERNAL	             = 0x80044068,
        AVIERR_BADFLAGS	             = 0x80044069,
        AVIERR_BADPARAM	             = 0x8004406A,
        AVIERR_BADSIZE	             = 0x8004406B,
        AVIERR_BADHANDLE	         = 0x8004406C,
        AVIERR_FILEREAD              = 0x8004406D,
        AVIERR_FILEWRITE	         = 0x8004406E,
        AVIERR_FILEOPEN	             = 0x8004406F,
        AVIERR_COMPRESSOR	         = 0x80044070,
        AVIERR_NOCOMPRESSOR	         = 0x80044071,
        AVIERR_READONLY	             = 0x80044072,
        AVIERR_NODATA	             = 0x80044073,
        AVIERR_BUFFERTOOSMALL         = 0x80044074,
        AVIERR_CANTCOMPRESS	         = 0x80044075,
        AVIERR_USERABORT	         = 0x800440C6,
        AVIERR_ERROR	             = 0x800440C7
    }
}
