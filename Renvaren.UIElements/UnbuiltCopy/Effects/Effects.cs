using Resco.Effects;
using Renvaren.Drawing;
using Renvaren.Controls;

namespace Renvaren.UIElements.Effects
{
}
