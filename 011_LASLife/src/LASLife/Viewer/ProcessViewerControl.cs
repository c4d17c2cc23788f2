using System.Windows.Forms;


using ResLibrary;

namespace LASLife.Viewer {
}
