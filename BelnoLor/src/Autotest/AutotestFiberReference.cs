/*
 * Screen showing the fiber set-reference values of an autotest result, with back and save buttons
 * and a two-row area filled by a page strategy. The constructor applies the skin, wires the
 * buttons and stores the controller and theme manager in static fields of ABaseSetReferencePage
 * for every page object to use. setStrategy must create the page before SetupBeforeShow places its
 * top and bottom sections in the grid and has it copy the current test result into a container
 * that both sections read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using BelnoLor.Common;
using Sigma.Model.Data;
using Sigma.Model.Utilities;
using Sigma.Model.Localization;
using Sigma.Model.Interfaces;
using BelnoLor.Skins;

namespace BelnoLor.Autotest
{
    public partial class AutotestFiberReference : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        private ABaseSetReferencePage strategy;

        public AutotestFiberReference() : base()
        {
            InitializeComponent();
            initThemesLocal();
            initEvents();
            // These static fields are shared by every page instance, and updatePages reads both,
            // so they must be set before any page is updated.
            ABaseSetReferencePage.SetControllerAndThemeManager(mAbstractActionController, ThemeManager);            
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUILabelHeaderTheme(uiLabelSetReferenceTitle);

            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonSave);

            ThemeManager.applyUIPanelTheme(uiPanelSetReference);
            
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(
                AbstractSkinTemplate.FooterButtonImgIDX.Back);

            // Registers the save button with the shared saving component, tagged as the
            // set-reference screen, so the save click and SetupBeforeShow below act on it.
            AutotestSaveDataUi save = AutotestSaveDataUi.GetContainer();
            save.Origin = SaveFromE.SetReference;
            save.UiButtonSave = uiButtonSave;

            mAbstractActionController.AutotestCommonSaving.Subscribe(save);

        }

        public void initEvents()
        {
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiButtonSave.Click += new UIMouseEventHandler(uiButtonSave_Click);
        }

        private void uiButtonSave_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Going back is left to the state machine, which restores the previous UI state.
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }

        public new void SetupBeforeShow()
        {
            // Clearing first keeps repeated shows from adding the sections twice; strategy must
            // already be set by setStrategy. The top section goes in grid row 0 and the bottom in
            // row 1, matching the two rows built in the designer.
            uiGridPanelSetReference.Children.Clear();
            uiGridPanelSetReference.Children.Add(strategy.TopView.SectionView, 0, 0);
            uiGridPanelSetReference.Children.Add(strategy.BottomViewCompleted.SectionView, 0, 1);
            // Data is loaded only after the sections are placed, then the saving component is told
            // which screen is showing.
            strategy.updatePages();
            mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(SaveFromE.SetReference);
        }

        public void setStrategy()
        {
            // Always installs the fiber variant; each call builds a new page with new section
            // views.
            strategy = new FiberSetReferencePage();
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(uiLabelSetReferenceTitle);
            // After restyling, the title is set to a fixed string, replacing the designer's text.
            uiLabelSetReferenceTitle.Text = "Set Reference Value";
        }
    }


#region Strategy class for being strategy section

/// <summary>
/// Base for a set-reference page: a subclass supplies a top and a bottom section view and fills
/// them in updatePages. The constructor calls the virtual setupPages, so a subclass's sections must
/// exist before its own constructor body runs.
/// </summary>
public abstract class ABaseSetReferencePage
{
    
    protected static Sigma.Controller.AbstractGenericActionController mAbstractActionController;
    protected static AbstractSkinTemplate theme_manager;
    
    private  IReferenceSection top = null;
    private  IReferenceSection bottom_completed = null;

    public abstract void setupPages();
    public abstract void updatePages();
    public abstract void updateImages();
    public abstract void DisposeV1();

    public static void SetControllerAndThemeManager(Sigma.Controller.AbstractGenericActionController a,
        AbstractSkinTemplate s)
    {
        mAbstractActionController = a; theme_manager = s;
    }

    public ABaseSetReferencePage() { this.setupPages(); }

    public IReferenceSection TopView
    {
        get
        {
            return top;
        }
        protected set
        {
            this.top = value;
        }
    }

    public IReferenceSection BottomViewCompleted
    {
        get { return bottom_completed; }
        protected set { bottom_completed = value; }
    }

}

public class FiberSetReferencePage : ABaseSetReferencePage
{

    /// <summary>
    /// These initializers run before the base constructor calls setupPages, so TopView and
    /// BottomViewCompleted receive built sections, not null.
    /// </summary>
    UiImagePanelFiber top_section = new UiImagePanelFiber();
    UIAutotestFiberReferenceBottomSection bottom_completed_section = new UIAutotestFiberReferenceBottomSection();

    public override void setupPages()
    {
        TopView = top_section;
        BottomViewCompleted = bottom_completed_section;
    }

    public override void updateImages()
    {
    }

    public override void updatePages()
    {
        SigmaTestResult tr = mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
        // GetContainer supplies the container that is filled here and passed to both sections.
        UiImagePanelFiberData container = UiImagePanelFiberData.GetContainer();

        SystemSettingsData settings_data =
            mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();

        FiberTestResultConfigurationManaged fc = tr.fxTestResultFullManaged.fiber_test_result_configuration;
        string limitstring = tr.autotestInfoCommonManaged.limitDbData.LimitName;

        short numSplice = fc.splice;
        short numConnection = fc.connectors;
        float len = tr.fxTestResultFullManaged.fiber_test_result_summary.FiberLengthInFloat;
       

        bool linkval;
        {
            // Any nonzero flag counts as active: 0 gives false, 1 or 2 give true.
            linkval = fc.updatedFiberLimit.linkValidationActive == 0 ? false : true;
             
        }

        // The calibration name is trimmed and matched ignoring case, so padding or letter case
        // still match; a name not defined in CalibMethod makes Enum.Parse throw ArgumentException.
        CalibMethod calibmethod = (CalibMethod)Enum.Parse(
            typeof(CalibMethod), StringHelper.SafeTrimmer(fc.calibMethod), true);
        TestMethod testmethod = fc.testMethod;
        RxMethod rxMethod = fc.rxConfig;

        SYNELOR_ProbeType ptype = tr.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType;

        container.calibmethod = calibmethod;
        container.isLinkVal = linkval;
        container.langMgr = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;
        container.length = len;
        container.lengthUnit = settings_data.LengthMetricUnit;
        container.numConnection = numConnection;
        container.numSplices = numSplice;
        container.strLimitSettingValue = limitstring;
        container.testmethod = testmethod;
        container.probeType = ptype;
        container.rxMethod = rxMethod;

        // The four dBm values, two wavelengths in each direction, are copied from the calibration
        // data of the result.
        container.setRefData.dbm_Wavelength1_LocalToRemote = tr.fxTestResultFullManaged.fiber_test_result_configuration.caliData.dbm_Wavelength1_LocalToRemote;
        container.setRefData.dbm_Wavelength1_RemoteToLocal = tr.fxTestResultFullManaged.fiber_test_result_configuration.caliData.dbm_Wavelength1_RemoteToLocal;
        container.setRefData.dbm_Wavelength2_LocalToRemote = tr.fxTestResultFullManaged.fiber_test_result_configuration.caliData.dbm_Wavelength2_LocalToRemote;
        container.setRefData.dbm_Wavelength2_RemoteToLocal = tr.fxTestResultFullManaged.fiber_test_result_configuration.caliData.dbm_Wavelength2_RemoteToLocal;
        container.probeType = tr.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType;

        container.themeManager = theme_manager;

        // Both sections get the same container, the bottom one first.
        bottom_completed_section.SetProperty(container);
        top_section.SetProperty(container);
    }

    public override void DisposeV1()
    {
        bottom_completed_section.Dispose();
    }

    public FiberSetReferencePage() 
    {
    }
}
#endregion



}
