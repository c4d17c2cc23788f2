using System.Windows.Forms;


using ResLibrary;
using VelmeTro.GUI;

namespace LASLife.Viewer {
}
