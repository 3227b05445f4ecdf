using System.Drawing.Imaging;
using System.Drawing.Text;
using Renvaren.Controls;
using Renvaren.Controls.Renderers;

namespace Renvaren.UIElements
{
}
