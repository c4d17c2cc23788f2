using System.Windows.Forms;
using System.Drawing.Imaging;

namespace LASLife.Viewer {
}
