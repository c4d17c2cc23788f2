using System.Windows.Forms;
using VelmeTro.ImageProcessing;
using System.Drawing.Imaging;

namespace LASLife.Viewer {
}
