using System;
using System.Runtime.InteropServices;

using Sigma.Model.Data;
using Talrevio.Structure;

namespace Talrevio.Structure
{
    public class OFDRStructure
    {
        // convert an object to bytes[]
        public static byte[] getBytesStructure(object structure)
        {
            int iSize = Marshal.SizeOf(structure);
            byte[] arr = new byte[iSize];
            IntPtr iPtr = Marshal.AllocHGlobal(iSize);
            Marshal.StructureToPtr(structure, iPtr, false);
            Marshal.Copy(iPtr, arr, 0, iSize);
            Marshal.FreeHGlobal(iPtr);
            return arr;
        }

        // convert bytes[] to OFDRTestResults
        public static OFDRTestResults setBytesStructure(byte[] arr)
        {
            OFDRTestResults obj = new OFDRTestResults();
            int iSize = Marshal.SizeOf(obj);
            IntPtr iPtr = Marshal.AllocHGlobal(iSize);
            Marshal.Copy(arr, 0, iPtr, iSize);
            obj = (OFDRTestResults)Marshal.PtrToStructure(iPtr, obj.GetType());
            Marshal.FreeHGlobal(iPtr);
            return obj;
        }

        // create OFDRTestResults from freshly allocated memory
        public static OFDRTestResults initStructure()
        {
            OFDRTestResults obj = new OFDRTestResults();
            int iSize = Marshal.SizeOf(obj);
            IntPtr iPtr = Marshal.AllocHGlobal(iSize);
            Marshal.Copy(new byte[iSize], 0, iPtr, iSize);
            obj = (OFDRTestResults)Marshal.PtrToStructure(iPtr, obj.GetType());
            Marshal.FreeHGlobal(iPtr);
            return obj;
        }

        public struct OFDRTestResults
        {
            public short limitPass;
            public short limitFail;
            public int resolution;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 20)]
            public float[] distance;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 20)]
            public short[] reflection;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 20)]
            public ResultType[] result;
            public ResultType overallResult;
            public int totalLength;
            public short overallLoss;
            public short numEvents;
            public AutoTestInfoCommon autotest_info_common;
        }

        public struct OFDRTestSettings
        {
            public int maxLength;
            public short limitPass;
            public short limitFail;
        };
    }
}
