using Renvaren.Controls;
using Renvaren.Controls.Impl;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.AdvancedList;

namespace Renvaren.UIElements
{
}
