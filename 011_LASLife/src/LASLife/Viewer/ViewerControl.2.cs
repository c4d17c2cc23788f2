using System.Windows.Forms;

using Alrinor.LMSSoftware;

using Viewer3Lib;
using ResLibrary;
using LASLife.Characteristics;
using LASLife.Managed;
using VelmeTro.GUI;

namespace LASLife.Viewer {
}
