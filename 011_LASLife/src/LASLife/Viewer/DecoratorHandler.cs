using System.Windows.Forms;

using VelmeTro.GUI;
using Alrinor.LMSSoftware;

using ResLibrary;


namespace LASLife.Viewer {
}
