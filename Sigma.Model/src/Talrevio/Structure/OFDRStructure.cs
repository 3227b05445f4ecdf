/*
 * Converts OFDR result structures to and from raw bytes through a temporary block of native
 * memory. `getBytesStructure` serializes any marshalable object, `setBytesStructure` rebuilds
 * `OFDRTestResults` from bytes, and `initStructure` builds an all-zero instance. Each call
 * allocates its own block and frees it before returning.
 */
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
            // The size is the native marshalled size, so the byte array follows the native layout
            // rather than the managed one.
            int iSize = Marshal.SizeOf(structure);
            byte[] bytes = new byte[iSize];
            IntPtr iPtr = Marshal.AllocHGlobal(iSize);
            Marshal.StructureToPtr(structure, iPtr, false);
            Marshal.Copy(iPtr, bytes, 0, iSize);
            // The block is freed only after the bytes have been copied out of it.
            Marshal.FreeHGlobal(iPtr);
            return bytes;
        }

        // convert bytes[] to OFDRTestResults
        public static OFDRTestResults setBytesStructure(byte[] bytes)
        {
            OFDRTestResults testResults = new OFDRTestResults();
            // The input must hold at least this many bytes or `Marshal.Copy` throws; any extra
            // bytes are ignored.
            int iSize = Marshal.SizeOf(testResults);
            IntPtr iPtr = Marshal.AllocHGlobal(iSize);
            Marshal.Copy(bytes, 0, iPtr, iSize);
            testResults = (OFDRTestResults)Marshal.PtrToStructure(iPtr, testResults.GetType());
            Marshal.FreeHGlobal(iPtr);
            return testResults;
        }

        // create OFDRTestResults from freshly allocated memory
        public static OFDRTestResults initStructure()
        {
            OFDRTestResults testResults = new OFDRTestResults();
            int iSize = Marshal.SizeOf(testResults);
            IntPtr iPtr = Marshal.AllocHGlobal(iSize);
            // Zero-filling and then reading the block back gives fixed arrays already allocated at
            // their marshalled length of 20 and set to zero. A plain `new OFDRTestResults()`
            // leaves those arrays null.
            Marshal.Copy(new byte[iSize], 0, iPtr, iSize);
            testResults = (OFDRTestResults)Marshal.PtrToStructure(iPtr, testResults.GetType());
            Marshal.FreeHGlobal(iPtr);
            return testResults;
        }

        /// <summary>
        /// The field order and the `SizeConst` values fix the native layout that all three methods
        /// depend on.
        /// </summary>
        public struct OFDRTestResults
        {
            public short limitPass;
            public short limitFail;
            public int resolution;
            /// <summary>
            /// Each array marshals as exactly 20 inline elements; an array of a different length
            /// does not match `SizeConst` when marshalled.
            /// </summary>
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
