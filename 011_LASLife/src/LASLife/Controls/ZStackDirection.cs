/*
 * Two orientation values for a z-stack direction: vertical as 0 and horizontal as 1.
 */
using System.Windows.Forms;

using GUISubject;
using LASAF.Common;
using VelmeTro.GUI;
using VelmeTro.General;
using SoftwarePatterns;

namespace LASLife.Controls
{
    public enum ZStackDirection
    {
        eVertical = 0x00,
        eHorizontal = 0x01
    }
}
