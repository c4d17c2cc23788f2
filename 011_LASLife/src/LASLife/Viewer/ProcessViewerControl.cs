using System.Windows.Forms;

using Alrinor.LMSSoftware;

using LASLife.Managed;
using ResLibrary;

namespace LASLife.Viewer {
}
