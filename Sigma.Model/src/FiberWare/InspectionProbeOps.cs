/*
 * Drives the inspection-probe native library through FiberWarePinvoke: live, freeze and test
 * modes, still images, display options, and passing results in and out. Construction initialises
 * the native application once, with a fixed live-view position, and then stops live mode. The
 * first_init flag guards that setup, so later initDolphinApp calls, including the one in
 * setTestResult, do nothing. View settings reach the native side through an unmanaged marshaller
 * that is filled before initDolphinApplication. Version, model, profile and tip strings come back
 * as null-terminated buffers and are copied into managed strings.
 */
using System;
using System.Threading;
using Sigma.Model.Data;

namespace Sigma.Model.FiberWare {
    public class InspectionProbeOps {
        /// <summary>
        /// Starts unsignalled. This class only hands it out, and callers do the signalling and
        /// waiting.
        /// </summary>
        AutoResetEvent _inspection_invoked = new AutoResetEvent(false);
        /// <summary>
        /// Set on the first initialisation and never cleared, so native setup runs at most once per
        /// instance.
        /// </summary>
        private bool first_init;

        public InspectionProbeOps() {
            initDolphinApp();
            FiberWarePinvoke.stop_LiveMode();
        }

        private void initDolphinApp() {
            // The default view is at (3, 62), centred and not magnified.
            initDolphinApp(new System.Drawing.Point(3, 62), 1, 0);
        }

        /// <summary>
        /// True only before initialisation; because the constructor initialises, it returns false
        /// once construction finishes.
        /// </summary>
        public bool IsFirstInit() {
            return !first_init;
        }

        public AutoResetEvent getInspectionInvokedEvent() {
            return _inspection_invoked;
        }

        public void initDolphinApp(System.Drawing.Point live_view_loc, Int32 bCentered, Int32 bMagnified) {
            if (!first_init) {
                first_init = true;
                // The position and view flags are put on the marshalled settings before
                // initDolphinApplication is called below.
                using (var c = new UnmanagedDataMarshaller<DolphinSettings>(true, UnmanageDataMarshallerTypeE.InspectionProbeTestResultUnmanaged_DolphinSettings)) {
                    var settings = c.GetStructure();
                    settings.viewHPos = live_view_loc.X;
                    settings.viewVPos = live_view_loc.Y;
                    settings.bCentered = bCentered;
                    settings.bMagnified = bMagnified;
                }
                FiberWarePinvoke.initDolphinApplication();
            }
        }
        public void startTestMode() {
            FiberWarePinvoke.start_TestMode();
        }

        public void displayStillImage(Boolean IsMagnified, Boolean IsOverlayed) {
            FiberWarePinvoke.displayStillImage(IsMagnified, IsOverlayed);
        }

        public void showResultData(Boolean IsMagnified, Boolean IsOverlayed) {
            FiberWarePinvoke.showResult(IsMagnified, IsOverlayed);
        }

        public void startLiveMode() {
            FiberWarePinvoke.start_LiveMode();
        }

        public void stopLiveMode() {
            FiberWarePinvoke.stop_LiveMode();
        }

        public void startFreezeMode() {
            FiberWarePinvoke.start_FreezeMode();
        }

        public void setCaptureButtonMode(Boolean IsTestMode) {
            // The native side takes 1 or 0 in place of a Boolean; the other on/off setters follow
            // the same rule.
            FiberWarePinvoke.setCaptureButtonMode((IsTestMode ? 1 : 0));
        }

        public void setProfile(string profile_name) {
            FiberWarePinvoke.setProfile(profile_name);
        }

        public void setTip(string tip_name) {
            // Sent as ASCII bytes, so any non-ASCII character becomes '?'.
            FiberWarePinvoke.setTip(System.Text.Encoding.ASCII.GetBytes(tip_name));
        }

        public void setMagnification(Boolean IsMagnified) {
            FiberWarePinvoke.setMagnification((IsMagnified ? 1 : 0));
        }

        public void setOverlay(Boolean IsOverlayed) {
            FiberWarePinvoke.setOverlay((IsOverlayed ? 1 : 0));
        }

        /// <summary>
        /// Makes sure the native side is initialised, converts the managed result and passes it by
        /// reference. Whatever the call leaves in sizeFeatureH then decides the state: zero or
        /// below means no feature data, so FreezeData; any positive size gives TestData.
        /// </summary>
        public InspectionProbeStateE setTestResult(SigmaTestResult s) {
            initDolphinApp();
            var res = new InspectionProbeTestResult();
            res = SigmaTestResultsUtilityIP.ManagedTestResultToUnmanagedTestResults(s.ipTestResultFullManaged);
            FiberWarePinvoke.setResultData(ref res);
            if (res.sizeFeatureH <= 0) return InspectionProbeStateE.FreezeData;
            return InspectionProbeStateE.TestData;
        }

        public void setAutoCenter(Boolean IsCentered) {
            FiberWarePinvoke.setAutoCenter((IsCentered ? 1 : 0));
        }
        public void getFocusStatus(out Int32 focusHW, out Int32 focusQuality) {
            focusHW = 0;
            focusQuality = 0;
            FiberWarePinvoke.getFocusStatus(out focusHW, out focusQuality);
        }
        /// <summary>
        /// Reads a null-terminated 8-bit string at the pointer the native call returns, using the
        /// default ANSI code page. The native memory is not freed here.
        /// </summary>
        public unsafe String getFirmwareVersion() {
            IntPtr p;
            FiberWarePinvoke.getProbeFirmwareVersion(out p);
            SByte* ptr = (SByte*)(void*)p;
            return new String(ptr);
        }

        public unsafe String getModelNumber() {
            IntPtr p;
            FiberWarePinvoke.getProbeModelNumber(out p);
            SByte* ptr = (SByte*)(void*)p;
            return new String(ptr);
        }

        /// <summary>
        /// Profile names sit in fixed 100-character slots, so name i starts at index i*100; for
        /// example, the third name begins at 200. Each name is read up to its first null character.
        /// </summary>
        public unsafe string[] getProfileList() {
            var profiles = new System.Collections.Generic.List<string>();
            var c = new UnmanagedDataMarshaller<ProfileNameList>(false, UnmanageDataMarshallerTypeE.InspectionProbeTestResultUnmanaged_ProfileNameList);
            var s = c.GetStructure();
            for (int i = 0; i < s.totalProfiles; i++) {
                fixed (char* s0 = &s._profile[i * 100]) {
                    profiles.Add(new string(s0));
                }
            }
            return profiles.ToArray();
        }

        /// <summary>
        /// Tip names sit in fixed 50-byte slots, so tip 3 starts at byte 150. Each is read as a
        /// null-terminated 8-bit string.
        /// </summary>
        public unsafe string[] getTipList() {
            var tips = new System.Collections.Generic.List<string>();
            var c = new UnmanagedDataMarshaller<TipNameList>(false, UnmanageDataMarshallerTypeE.InspectionProbeTestResultUnmanaged_TipNameList);
            var s = c.GetStructure();
            for (int i = 0; i < s.totalTipData; i++) {
                fixed (byte* s0 = &s._tipdata[i * 50]) {
                    tips.Add(new string((SByte*)s0));
                }
            }
            return tips.ToArray();
        }

        public InspectionProbeTestResult getInspectionProbeTestResult() {
            InspectionProbeTestResult result;
            FiberWarePinvoke.getResultData(out result);
            return result;
        }
    }

}
