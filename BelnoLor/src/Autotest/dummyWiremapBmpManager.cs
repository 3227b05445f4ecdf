using System.Windows.Forms;
using Renvaren.UIElements;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Utilities;
using Sigma.Model.Wiremap;
using BelnoLor.Base;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// To create a dummy object to an Interface. Normally partial used for testing purpose
    /// </summary>
   public class dummyWiremapBmpManager : IWiremapBmpManager
    {
       /// <summary>
       /// Does nothing, so no control ever receives a wiremap image.
       /// </summary>
       public void Register(object control)
       {
           
       }

       /// <summary>
       /// Draws nothing and keeps no bitmap.
       /// </summary>
       public void CreateBitMapAndAssignToMembers(SigmaTestResult sigmaTestRes, LengthUnit lengthUnit)
        {
            
        }
    }
}
