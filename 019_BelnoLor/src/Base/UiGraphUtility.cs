using Renvaren.UICharts;
using Renvaren.Controls.OutlookControls.SVG;
using Sigma.Model.UTS7.DataObject;
using Sigma.Model.UTS7;
using Sigma.Model.Utilities;
using Sigma.Model.UTS7.BasicQuery;
using Sigma.Model.Data;

namespace BelnoLor.Base
{
}
