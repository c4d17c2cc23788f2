using System;
using System.IO;

namespace ImageConversion.AviFile
{
    /// <summary>
    /// Types and codes of the AVI file format (RIFF) that AviManager and VideoStream write. The
    /// AVIFile library of Windows cannot be had, so the file is written in managed code: one video
    /// stream of uncompressed 24-bit frames (DIB) with an index.
    /// </summary>
    public class Avi
    {
        #region Constants

        /// <summary>
        /// Stream type of a video stream, "vids".
        /// </summary>
        public static readonly UInt32 streamtypeVIDEO = mmioFOURCC('v', 'i', 'd', 's');

        /// <summary>
        /// Handler of uncompressed device independent bitmaps, "DIB ".
        /// </summary>
        public static readonly UInt32 comptypeDIB = mmioFOURCC('D', 'I', 'B', ' ');

        #endregion

        #region Structures

        /// <summary>
        /// Compression settings of a video stream. A stream hands them out through
        /// VideoStream.CompressOptions, so that the streams of further files are made alike.
        /// </summary>
        public struct AVICOMPRESSOPTIONS
        {
            /// <summary>
            /// Stream type, streamtypeVIDEO for a video stream.
            /// </summary>
            public UInt32 fccType;

            /// <summary>
            /// The codec the frames are stored with; written as the handler of the stream header.
            /// </summary>
            public UInt32 fccHandler;
        }

        #endregion

        #region Functions

        /// <summary>
        /// Packs four characters into a chunk or type code, the first character in the lowest
        /// byte, so that the code is written to the file in reading order.
        /// </summary>
        public static UInt32 mmioFOURCC(char ch0, char ch1, char ch2, char ch3)
        {
            return ((UInt32)(byte)ch0) | ((UInt32)(byte)ch1 << 8) |
                ((UInt32)(byte)ch2 << 16) | ((UInt32)(byte)ch3 << 24);
        }

        /// <summary>
        /// The exception for a failed AVI operation; its HResult is the AVIFile error code.
        /// </summary>
        internal static IOException Error(EAVIErrorCodes code, string operation)
        {
            return new IOException(operation + ": " + code.ToString(), unchecked((int)code));
        }

        #endregion
    }
}
