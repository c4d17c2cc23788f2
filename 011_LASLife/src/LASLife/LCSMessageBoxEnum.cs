/*
 * Internal codes for message-box buttons, icons and options. Button sets use the single bits 0x1
 * to 0x8, icon kinds the values 0x20 to 0x100, and higher bits carry further options.
 */
using System.Windows.Forms;
using CommonDataStructures;
using GUISubject;
using TaldeVel;
using SoftwarePatterns;

namespace LASLife
{
    internal enum LCSMessageBoxEnum
    {
        LMB_OK                  = 0x00000001,
        LMB_OKCANCEL            = 0x00000002,
        LMB_YESNO               = 0x00000004,
        LMB_YESNOCANCEL         = 0x00000008,

        LMB_WARNING             = 0x00000020,
        /// <summary>
        /// 0x30 includes the 0x20 bit of LMB_WARNING, so a mask test for that bit also matches this
        /// value.
        /// </summary>
        LMB_ICONEXCLAMATION     = 0x00000030,
        LMB_INFORMATION         = 0x00000040,
        LMB_QUESTION            = 0x00000080,
        LMB_ERROR               = 0x00000100,

        LMB_NOLOG               = 0x00000200,
        LMB_COLOR               = 0x00000800,
        /// <summary>
        /// These three are consecutive values, 0x14 to 0x16, not single bits.
        /// </summary>
        LMBOK                   = 0x00000014,
        LMBCANCEL               = 0x00000015,
        LMBNO                   = 0x00000016,

    }
}
