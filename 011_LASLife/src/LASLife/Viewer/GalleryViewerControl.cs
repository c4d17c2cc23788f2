using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Viewer3Lib;
using ResLibrary;

namespace LASLife.Viewer {
}
