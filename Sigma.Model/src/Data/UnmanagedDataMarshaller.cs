/*
 * Gives managed code a copy of one native data block and can write changes back to it. The
 * constructor picks which native getter supplies the pointer from the marshaller type, then copies
 * that memory into a `T`. `GetStructure` returns that copy. `Dispose` copies it back into the same
 * native memory, but only when write-back was requested; the finalizer always turns write-back off
 * before disposing.
 */
using System;
using Sigma.Model.FiberWare;
using Sigma.Model.Unmanaged;
using Talrevio.Structure;
using System.Runtime.InteropServices;

using Sigma.Model.ViewMind;

namespace Sigma.Model.Data
{
    // a class which makes it easy to marshal unmanaged code
    public class UnmanagedDataMarshaller<T> : IDisposable
        {
        /// <summary>
        /// Address of the native block that the chosen getter supplies; it is read once at
        /// construction and, if write-back was requested, written once in `Dispose`.
        /// </summary>
        private IntPtr mIntPtr;
        private T mUnmanagedClass;
        /// <summary>
        /// When true, `Dispose` writes `mUnmanagedClass` back over the native block.
        /// </summary>
        private Boolean mPostProcess;

        /// <summary>
        /// `T` must have the same layout as the block the chosen getter returns, because
        /// `PtrToStructure` reads it purely by `T`'s layout.
        /// </summary>
        public UnmanagedDataMarshaller(Boolean sendBackToTheOrigin, UnmanageDataMarshallerTypeE unmanagedmarshallerType)
            {
            mPostProcess = sendBackToTheOrigin;
            mIntPtr = IntPtr.Zero;
            Type generictype = typeof (T); 
            string infoStr = "No case";
            switch (unmanagedmarshallerType)
                {
                case UnmanageDataMarshallerTypeE.CopperTestSettings: DalrovoWarePinvoke.getTestSettingsMem(out mIntPtr); infoStr = "CopperTestSettings"; break;
                case UnmanageDataMarshallerTypeE.DualDeviceInfo:
                {
                    IUnitInfo info = IUnitInfoFactory.GetDefaultIUnitInfo();
                    // Device info comes from the fiber library when the unit booted as Fiber or
                    // MPO, and from the copper library for any other boot type.
                    if (info.UnitTypeOnBootUp == UnitInfoOnBootUp.Fiber || info.UnitTypeOnBootUp == UnitInfoOnBootUp.MPO)
                    {
                        FiberWarePinvoke.getDeviceInfoMem(out mIntPtr);
                        infoStr = "DualDeviceInfo fiber";
                    }
                    else
                    {
                        DalrovoWarePinvoke.getDeviceInfoMem(out mIntPtr);
                        infoStr = "DualDeviceInfo copper";
                    }
                    break;
                }
                case UnmanageDataMarshallerTypeE.CopperTestResultFull: DalrovoWarePinvoke.getTestResultsMem(out mIntPtr); infoStr = "CopperTestResultFull"; break;
                case UnmanageDataMarshallerTypeE.CopperWiremapGUIdata: DalrovoWarePinvoke.getWiremapGUIdataMem(out mIntPtr); infoStr = "CopperWiremapGUIdata"; break;
                case UnmanageDataMarshallerTypeE.FiberTier1TestResult: FiberWareCommon.getFiberTestResultsMem(out mIntPtr); infoStr = "FiberTier1TestResult"; break;
                case UnmanageDataMarshallerTypeE.FiberTestSettings: FiberWareCommon.getFiberTestSettingsMem(out mIntPtr); infoStr = "FiberTestSettings"; break;            
                case UnmanageDataMarshallerTypeE.InspectionProbeTestResultUnmanaged_DolphinSettings: FiberWarePinvoke.getDolphinSettingsMem(out mIntPtr); infoStr = "DolphinSettings"; break;
                case UnmanageDataMarshallerTypeE.InspectionProbeTestResultUnmanaged_ProfileNameList: FiberWarePinvoke.getProfileInfo(out mIntPtr); infoStr = "ProfileNameList"; break;
                case UnmanageDataMarshallerTypeE.InspectionProbeTestResultUnmanaged_TipNameList: FiberWarePinvoke.getTipInfo(out mIntPtr); infoStr = "TipNameList"; break;
                case UnmanageDataMarshallerTypeE.MpoTestSettingsUnmanaged: FiberWarePinvoke.getMPOTestSettingsMem(out mIntPtr); infoStr = "MpoTestSettingsUnmanaged"; break;
                
                case UnmanageDataMarshallerTypeE.MpoTestResultUnmanaged: FiberWarePinvoke.getMPOTestResultsMem(out mIntPtr); infoStr = "MpoTestResultUnmanaged";break;

                }

            // A marshaller type with no case above leaves the pointer at zero, so the message then
            // ends in "No case"; a getter that returns a null pointer also lands here.
            if (mIntPtr == IntPtr.Zero)
                {
                throw new Exception("In UnmanagedDataMarshaller: IntPtr must not be zero " + infoStr);
                }

            mUnmanagedClass = (T)Marshal.PtrToStructure(mIntPtr, generictype);
            }


        public T GetStructure()
            {
            return mUnmanagedClass;
            }

        ~UnmanagedDataMarshaller() 
            {
  
            // Write-back is switched off here, so only an explicit `Dispose` call ever writes the
            // structure back to native memory.
            mPostProcess = false;
            Dispose();
            }

        private bool disposed = false;
        public void Dispose()
            {
            // The flag makes a second `Dispose`, including the one from the finalizer, do nothing.
            if (disposed) return;
            disposed = true;

            if (mPostProcess)
                {
                // The value passed as false skips freeing the block's old contents before it is
                // overwritten.
                Marshal.StructureToPtr(mUnmanagedClass, mIntPtr, false);
                }
            }

        }
}
