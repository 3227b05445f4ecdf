using Renvaren.UICharts;
using Renvaren.Controls.OutlookControls.SVG;
using Sigma.Model.Utilities;
using Sigma.Model.Data;

namespace BelnoLor.Base
{
}
