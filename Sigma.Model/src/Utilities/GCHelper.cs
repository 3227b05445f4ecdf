/*
 * Gives one static call that forces an immediate collection of all garbage-collector generations.
 */
using System;

namespace Sigma.Model.Utilities
{
    /// <summary>
    /// MSDN reference
    /// http://msdn.microsoft.com/en-us/library/ee787088.aspx
    /// </summary>
    public class GCHelper
    {
        public static void GCCollect()
        {
            GC.Collect();
        }
    }
}
