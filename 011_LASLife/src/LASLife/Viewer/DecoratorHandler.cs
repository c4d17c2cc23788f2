using System.Windows.Forms;

using VelmeTro.GUI;

using ResLibrary;


namespace LASLife.Viewer {
}
