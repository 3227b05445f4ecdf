/*
 * Sequential-layout loss results for two wavelengths in each direction, with the local-to-remote
 * pair first and the remote-to-local pair after it.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct FiberResult
    {
        public LossTestResult Wavelength1_LocalToRemote;
        public LossTestResult Wavelength2_LocalToRemote;
        public LossTestResult Wavelength1_RemoteToLocal;
        public LossTestResult Wavelength2_RemoteToLocal;
    }
}
