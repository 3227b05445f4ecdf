using System;
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct InspectionCriteria
    {
        //current version is 1.00
        // need to increase version when new type of item comes
        // if version is not matched, zero out member number
        public Int32 magicNum;

        /// <summary>
        /// Compared with the expected version; on mismatch the member count is zeroed.
        /// </summary>
        public double version;

        // description or name, based on standards
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string name;

        // # of available zones
        public Int32 numZones;

        /// <summary>
        /// numZones is the available zone count and numZonesActual the count in use.
        /// </summary>
        public Int32 numZonesActual;
    }
}
