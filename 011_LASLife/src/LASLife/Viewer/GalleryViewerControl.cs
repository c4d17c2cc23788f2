using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ResLibrary;

namespace LASLife.Viewer {
}
