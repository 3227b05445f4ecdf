/*
 * Builds three set-reference screens: fiber set reference, copper set reference and copper probe
 * calibration. Each screen is a set of top and bottom UI sections. Every page shares one
 * controller and one theme manager held in static fields. SetControllerAndThemeManager must
 * therefore run before any page is created, because the subclass field initializers pass
 * theme_manager into their bottom sections and the base constructor at once calls setupPages,
 * which reads the controller. performevent starts the operation through AutoTestOps. updatePages
 * and updateImages take a SetReferenceCompletedE status and change remarks, data or pictures, and
 * DisposeV1 releases the sections a page made.
 */
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using BelnoLor.Autotest;
using BelnoLor.Skins;
using System.Text;
using System.Windows.Forms;

namespace BelnoLor.Tools
{
    /// <summary>
    /// Base for the pages: each subclass creates its sections as field initializers and hands them
    /// to TopView, BottomView and BottomViewCompleted inside setupPages.
    /// </summary>
    public abstract class ABaseSetReferencePage
    {
        /// <summary>
        /// Static fields start as null, so a page constructed before SetControllerAndThemeManager
        /// fails as soon as setupPages or a section constructor uses these.
        /// </summary>
        protected static AbstractGenericActionController mAbstractActionController;
        protected static AbstractSkinTemplate theme_manager;
        
        /// <summary>
        /// Replaces both shared references for all pages at once, including pages that already
        /// exist.
        /// </summary>
        public static void SetControllerAndThemeManager(AbstractGenericActionController a, AbstractSkinTemplate s)
        {
            mAbstractActionController = a;
            theme_manager = s;
        }

        /// <summary>
        /// C# runs a derived class's field initializers before this base constructor body, so the
        /// sections declared as fields in each subclass already exist when this virtual setupPages
        /// call reaches them.
        /// </summary>
        public ABaseSetReferencePage()
        {
            setupPages();
        }

        private IReferenceSection top;
        private IReferenceSection bottom;
        private IReferenceSection bottom_completed;

        /// <summary>
        /// Runs exactly once, from the base constructor; the implementations here set the first
        /// remark and assign all three view properties.
        /// </summary>
        public abstract void setupPages();
        /// <summary>
        /// Receives the completion status of the operation; implementations turn it into remark
        /// text or fresh data for the completed view.
        /// </summary>
        public abstract void updatePages(SetReferenceCompletedE s);
        public abstract void updateImages(SetReferenceCompletedE s);
        
        public abstract void performevent();
        public abstract string GetTitleString();
        /// <summary>
        /// The setters are protected so only subclasses, here always inside setupPages, decide
        /// which section object each view shows.
        /// </summary>
        public IReferenceSection TopView
        {
            get
            {
                return top;
            }
            protected set
            {
                top = value;
            }
        }
        public IReferenceSection BottomView
        {
            get
            {
                return bottom;
            }
            protected set
            {
                bottom = value;
            }
        }
        /// <summary>
        /// May point at the same object as BottomView, as the copper pages do, so callers should
        /// not assume three distinct sections.
        /// </summary>
        public IReferenceSection BottomViewCompleted
        {
            get
            {
                return bottom_completed;
            }
            protected set
            {
                bottom_completed = value;
            }
        }
        /// <summary>
        /// The factory calls this on the previous page before it builds a new one.
        /// </summary>
        public abstract void DisposeV1();
    }

    public class FiberSetReferencePage : ABaseSetReferencePage
    {
        UIFiberReferenceTopSection top_section = new UIFiberReferenceTopSection();
        /// <summary>
        /// The fiber bottom section is used only as the completed view and gets its data in
        /// updatePages. The pending BottomView is a copper bottom section that just carries the
        /// plug-in remark.
        /// </summary>
        UIFiberReferenceBottomSection bottom_completed_section = new UIFiberReferenceBottomSection();
        /// <summary>
        /// Reads the static theme_manager during field initialization, which is why the shared
        /// references must be set first.
        /// </summary>
        UICopperReferenceBottomSection bottom_section = new UICopperReferenceBottomSection(theme_manager);

        public override void performevent()
        {
            mAbstractActionController.AutoTestOps.performSetReference(true);
        }

        /// <summary>
        /// The top section shows the fiber data read at construction time. The bottom view only
        /// shows the instruction to plug into the fiber probe.
        /// </summary>
        public override void setupPages()
        {
            top_section.SetProperty(getFiberData());
            bottom_section.SetRemarks(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.INFO_PLUG_IN_TO_FIBER_PROBE));
            
            TopView = top_section;
            BottomView = bottom_section;
            BottomViewCompleted = bottom_completed_section;
        }

        /// <summary>
        /// Fiber pages keep their pictures unchanged for every status.
        /// </summary>
        public override void updateImages(SetReferenceCompletedE s)
        {

        }
        public override string GetTitleString()
        {
            return mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FIBER_SET_REFERENCE);
        }

        /// <summary>
        /// Ignores the status and rebuilds the data through getFiberData, so the completed view
        /// shows the readings as they are at the time of this call.
        /// </summary>
        public override void updatePages(SetReferenceCompletedE s)
        {
            UiImagePanelFiberData fiberdata = getFiberData();
            bottom_completed_section.SetProperty(fiberdata);
        }

        /// <summary>
        /// Gathers system and test settings, the current probe type and the latest
        /// FiberTier1TestResult into the container that the fiber sections draw from.
        /// </summary>
        public UiImagePanelFiberData getFiberData()
        {
            SystemSettingsData system_settings = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
            ConsolidatedSettings consolidated_settings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            TestSettingsDataFx test_settings = consolidated_settings.TestSettingsFx;

            var marshaller = new UnmanagedDataMarshaller<FiberTier1TestResult>(false, UnmanageDataMarshallerTypeE.FiberTier1TestResult);
            FiberTier1TestResult fiber_res = marshaller.GetStructure();

            CalibMethod calib_method = test_settings.calibMethod;
            RxMethod rx_method = test_settings.rxConfig;
            // The test mode is fixed to single direction rather than taken from the test settings.
            TestMethod test_mode = TestMethod.SingleDirection;
            SYNELOR_ProbeType prType = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.getProbeID();

            FiberWLCombinationData fiber_data = FiberDictionary.GetFiberCombinationData(prType);
            bool sm_only = FiberDictionary.IsSMProbe(prType);

            // Values are written into whatever UiImagePanelFiberData.GetContainer returns, not
            // into an object built here.
            UiImagePanelFiberData con = UiImagePanelFiberData.GetContainer();
            con.calibmethod = calib_method;
            con.langMgr = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;
            con.lengthUnit = system_settings.LengthMetricUnit;
            con.testmethod = test_mode;
            con.themeManager = theme_manager;
            con.probeType = prType;
            con.rxMethod = rx_method;

            // Both local-to-remote readings come from fiber1 and both remote-to-local readings
            // from fiber2, which gives four dBm values, two per wavelength.
            con.setRefData.dbm_Wavelength1_LocalToRemote = fiber_res.fiber1.Wavelength1_LocalToRemote.resultData;
            con.setRefData.dbm_Wavelength2_LocalToRemote = fiber_res.fiber1.Wavelength2_LocalToRemote.resultData;
            con.setRefData.dbm_Wavelength1_RemoteToLocal = fiber_res.fiber2.Wavelength1_RemoteToLocal.resultData;
            con.setRefData.dbm_Wavelength2_RemoteToLocal = fiber_res.fiber2.Wavelength2_RemoteToLocal.resultData;

            return con;
        }

        public override void DisposeV1()
        {
            // Disposes all three sections, because each view here is a different object.
            top_section.Dispose();
            bottom_completed_section.Dispose();
            bottom_section.Dispose();
        }
    }

    public class CopperSetReferencePage : ABaseSetReferencePage
    {

        UICopperReferenceTopSection top_section = new UICopperReferenceTopSection();
        UICopperReferenceBottomSection bottom_section = new UICopperReferenceBottomSection(theme_manager);

        public override void performevent()
        {
            mAbstractActionController.AutoTestOps.performSetReference(true);
        }
        public override string GetTitleString()
        {
            return mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FIBER_SET_REFERENCE);
        }
        /// <summary>
        /// The remark depends on the near device's probe type. Each GG45 probe type and the CAT6A
        /// connector probe get their own note, both coax probes share one note, and any other probe
        /// gets the generic copper plug-in text.
        /// </summary>
        public override void setupPages()
        {
            DualDeviceInfoManaged device = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();

            if (device.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_GG45_CHANNEL)
            {
                bottom_section.SetRemarks(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.INFO_PLUG_IN_TO_SCRA_PROBE));//note for SCR-Adapter
            }
            else if (device.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_GG45_LINK)
            {
                bottom_section.SetRemarks(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.INFO_PLUG_IN_TO_SCRC_PROBE));//note for SCR-Cobra
            }
            else if (device.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_CAT6A_CONN_HW)
            {
                bottom_section.SetRemarks(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.INFO_QUALIFY_T1A_NOTE));//note for CU100GC654T
            }
            else if (device.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_COAX_75OHMS||
                     device.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_COAX_50OHMS)
            {
                bottom_section.SetRemarks(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.INFO_COPPPER_SET_REF_NOTE));
            }
            else
            {
                bottom_section.SetRemarks(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.INFO_PLUG_IN_TO_COPPER_PROBE));
            }
            
            TopView = top_section;
            BottomView = bottom_section;
            // The same bottom section serves as both the pending and the completed view, so
            // updatePages changes its remark in place.
            BottomViewCompleted = bottom_section;
        }

        /// <summary>
        /// Picks the picture from the status and the near probe. For COPPER_T1_WARNING,
        /// PROBE_CAT6A_CONN_HW gets Tera_To_Tera_Set_Ref_Warn, coax gets Coax_Set_Ref and every
        /// other probe, the GG45 ones included, gets Copper_Set_Reference_Warn. For any other
        /// status, both GG45 types and CAT6A get Tera_To_Tera_Set_Ref, coax still gets Coax_Set_Ref
        /// and the rest get Copper_Set_Reference.
        /// </summary>
        public override void updateImages( SetReferenceCompletedE s)
        {
            DualDeviceInfoManaged ddim = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
            CopperImgIDX index;
            if (s == SetReferenceCompletedE.COPPER_T1_WARNING)
            {
                if (ddim.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_CAT6A_CONN_HW)
                {
                    index = CopperImgIDX.Tera_To_Tera_Set_Ref_Warn;
                }
                else if (ddim.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_COAX_75OHMS ||
                         ddim.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_COAX_50OHMS)
                {
                    index = CopperImgIDX.Coax_Set_Ref;
                }
                else
                {
                  
                    index = CopperImgIDX.Copper_Set_Reference_Warn;
                }
            }
            else
            {
                if (ddim.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_GG45_CHANNEL || ddim.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_GG45_LINK || ddim.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_CAT6A_CONN_HW)
                {
                    index = CopperImgIDX.Tera_To_Tera_Set_Ref;
                }
                else if (ddim.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_COAX_75OHMS ||
                         ddim.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_COAX_50OHMS)
                {
                    index = CopperImgIDX.Coax_Set_Ref;
                }
                else
                {
                   
                    index = CopperImgIDX.Copper_Set_Reference;
                }
            }
            top_section.SetImage(theme_manager.GetImageFromCopperImgList(index));
        }

        /// <summary>
        /// Maps the status to remark text, treating NearEndPass like COMPLETE. Statuses without a
        /// case leave t null, so the current remark stays as it was.
        /// </summary>
        public override void updatePages(SetReferenceCompletedE s)
        {
            ABaseLanguageManager lang = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;
            string t;
            switch (s)
            {
                case SetReferenceCompletedE.NearEndPass:
                case SetReferenceCompletedE.COMPLETE:
                    t = lang.GetString(LanguageKey.TEXT_SET_REF_COMPLETE);
                    break;
                case SetReferenceCompletedE.ABORT:
                    t = lang.GetString(LanguageKey.TEXT_SET_REF_ABORTED);
                    break;
                case SetReferenceCompletedE.COPPER_INCONSISTENT_REF:
                    t = lang.GetString(LanguageKey.INCONSISTENT_COPPER_TEST);
                    break;
                case SetReferenceCompletedE.FIBER_INCONSISTENT_REF:
                    t = lang.GetString(LanguageKey.INCONSISTENT_TEST);
                    break;
                case SetReferenceCompletedE.FIBER_PHANTOM:
                    t = lang.GetString(LanguageKey.PHANTOM_FIBER);
                    break;
                case SetReferenceCompletedE.COPPER_T1_WARNING:
                    // A T1 warning still reports completion: the completion text, a blank line,
                    // then the T1 speed note.
                    t = lang.GetString(LanguageKey.TEXT_SET_REF_COMPLETE) + "\n\n" + 
                        lang.GetString(LanguageKey.TEXT_SET_COPPER_T1_SPEED);
                    break;
                default:
                    t = null;
                    break;
            }

            if (t != null)
            {
                bottom_section.SetRemarks(t);
            }
        }

        /// <summary>
        /// BottomViewCompleted refers to bottom_section, so disposing these two covers all three
        /// views.
        /// </summary>
        public override void DisposeV1()
        {
            top_section.Dispose();
            bottom_section.Dispose();
        }

    }


    public class CopperProbeCalibrationPage : ABaseSetReferencePage
    {
        UICopperReferenceTopSection top_section = new UICopperReferenceTopSection();
        UICopperReferenceBottomSection bottom_section = new UICopperReferenceBottomSection(theme_manager);

        public override void performevent()
        {
            // Starts copper probe calibration instead of a set reference.
            mAbstractActionController.AutoTestOps.performcoppercalibration();
        }
        public override string GetTitleString()
        {
            return mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.COPPER_PROBE_CALIBRATION);
        }
        public override void setupPages()
        {
            // One fixed calibration note, whatever the probe type.
            bottom_section.SetRemarks(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.INFO_COPPPER_CALIBRATION_NOTE));
            
            TopView = top_section;
            BottomView = bottom_section;
            BottomViewCompleted = bottom_section;
        }

        /// <summary>
        /// Always shows the probe calibration picture, whatever the status or the probe.
        /// </summary>
        public override void updateImages(SetReferenceCompletedE s)
        {
            DualDeviceInfoManaged ddim = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
            CopperImgIDX index = CopperImgIDX.Copper_Probe_Calibration;

            top_section.SetImage(theme_manager.GetImageFromCopperImgList(index));
        }

        /// <summary>
        /// NearEndPass and CALIBRATION_COMPLETE show the calibration-complete text. ABORT and the
        /// four charging-related completion statuses all show the same power-source text, and any
        /// other status keeps the current remark.
        /// </summary>
        public override void updatePages(SetReferenceCompletedE s)
        {
            ABaseLanguageManager lang = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;
            string t;
            switch (s)
            {
                case SetReferenceCompletedE.NearEndPass:
                case SetReferenceCompletedE.CALIBRATION_COMPLETE:
                    t = lang.GetString(LanguageKey.CALIBRATION_COMPLETE);
                    break;
                case SetReferenceCompletedE.ABORT:
                case SetReferenceCompletedE.PROBE_CALIBRATION_COMPLETE_CHARGING_REQUIRED:
                case SetReferenceCompletedE.PROBE_CALIBRATION_COMPLETE_CHARGE_FULLY:
                case SetReferenceCompletedE.PROBE_CALIBRATION_COMPLETE_CHARGE_OFF:
                case SetReferenceCompletedE.PROBE_CALIBRATION_COMPLETE_CHARGE_BACKLIGHT_ON:
                    t = lang.GetString(LanguageKey.POWER_SOURCE_INFO_ON_PROBE);
                    break;
                default:
                    t = null;
                    break;
            }

            if (t != null)
            {
                bottom_section.SetRemarks(t);
            }
        }

        public override void DisposeV1()
        {
            top_section.Dispose();
            bottom_section.Dispose();
        }

    }

}
