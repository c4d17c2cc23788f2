using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASLife
{
}
