using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sigma.Controller;
using Renvaren.UIElements;
using Sigma.Model.Localization;
using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace BelnoLor.Common
{
    /// <summary>
    /// The abstract base class for the Control Type C. Depending on the data that is loaded in the ViewModel, 
    /// the concrete strategy will be selected and then be assigned to this class determine the content to be displayed. 
    /// </summary>
    public abstract class ABaseControlTypeCStrategy
    {
        /// <summary>
        /// List of OptionCheckbox. Items are added when the ItemList is read. 
        /// </summary>
        protected List<OptionCheckBox> lstOptionCheckBox = new List<OptionCheckBox>();

        /// <summary>
        /// The title to be displayed in the global application.
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// Shared by every strategy instance. SetAbstractController must run before any Title,
        /// ItemList or confirmItemList call, since each dereferences this field.
        /// </summary>
        protected static AbstractGenericActionController mAbstractActionController;
        public static void SetAbstractController(AbstractGenericActionController a)
        {
            mAbstractActionController = a;
        }

        /// <summary>
        /// Any subclass must implement this method in order to show the list of OptionCheckbox items 
        /// from a certain kind of standard in the limit file. 
        /// </summary>
        protected abstract string[] protGetStandardNameStringArray(SYNELOR_ProbeType probeType,
                                                                   FiberTestParameters testparam,
                                                                   FiberCableGradeType Cablegrade);

        /// <summary>
        /// Tells confirmItemList which kind of limit to add or remove, so each concrete strategy
        /// keeps its names apart from the other kinds.
        /// </summary>
        protected abstract FiberLimitTypeE protGetFiberLimitType();

        /// <summary>
        /// Builds one check box per standard name for the current probe, test parameters and cable
        /// grade. confirmItemList later walks these same boxes, so this must be read before
        /// confirming.
        /// </summary>
        public List<OptionCheckBox> ItemList
        {
            get
            {
                // Settings and probe ID are fetched on every read, so the list reflects the
                // current test setup rather than a cached one.
                var ConsolidatedSettings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                var probeType = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.getProbeID();
                string[] stringStandardNameArray = protGetStandardNameStringArray(
                       probeType,
                       ConsolidatedSettings.TestSettingsFx.fiberTestParameters,
                       ConsolidatedSettings.TestSettingsFx.fiber_cable.PerformanceGrade);
                // An empty list still returns normally, with no boxes; the message only tells the
                // user there is nothing to choose.
                if (stringStandardNameArray.Length == 0)
                {
                    mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                        mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.NO_ITEMS_AVAILABLE));
                }

                lstOptionCheckBox.Clear();
                foreach (string standardName in stringStandardNameArray)
                {
                    OptionCheckBox optionCheckBox = new OptionCheckBox();
                    optionCheckBox.Text = standardName;
                    FiberLimitSaved mind = ConsolidatedSettings.TestSettingsFx.fiberLimitSaved;
                    // fiber_network_limit and lstIsLimitActive are read as parallel lists that
                    // share an index. A name not found gives -1 and leaves the box unchecked.
                    int idx = mind.fiber_network_limit.IndexOf(standardName);
                    // A name that is stored but inactive also stays unchecked. Example: names
                    // ["A","B"] with flags [false,true] check only "B".
                    if (idx > -1 && mind.lstIsLimitActive[idx])
                    {
                        optionCheckBox.Checked = true;
                    }

                    lstOptionCheckBox.Add(optionCheckBox);
                }
                return lstOptionCheckBox;
            }
        }

        /// <summary>
        /// Confirm the list of OptionCheckbox items.
        /// This method will be triggered when Fieldbase is finshed saving the limit to ViewModel, then we need to write it to mind. 
        /// </summary>
        public void confirmItemList()
        {
            // The single-mode flag comes from the near device's probe info, not from the probe ID
            // used to build the list.
            DualDeviceInfoManaged dualDevMaster = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
            bool isSMProbe = FiberDictionary.IsSMProbe(dualDevMaster.NearDeviceInfo.probeInfo.probeType);

            // Every box is written back: checked ones are added and unchecked ones removed, so the
            // stored set ends up matching the screen for these names.
            foreach (OptionCheckBox optionCheckBoxItem in this.lstOptionCheckBox)
            {
                string name = optionCheckBoxItem.Text;
                if (optionCheckBoxItem.Checked)
                {
                    mAbstractActionController.ModelMediatorFacade.FiberLimitsViewMind.Add(protGetFiberLimitType(), name, isSMProbe);
                }
                else
                {
                    mAbstractActionController.ModelMediatorFacade.FiberLimitsViewMind.Remove(protGetFiberLimitType(), name);
                }
            }

            // The limit file is reloaded only after all adds and removes, so it sees the full new
            // selection at once.
            mAbstractActionController.ModelMediatorFacade.LimitLoader.LoadLimitFile();
        }
    }

    /// <summary>
    /// If ethernet standard is available in the limit data, this class' instance will be used in Control Type C.  
    /// </summary>
    public class FiberEthernetStandard : ABaseControlTypeCStrategy
    {
        public override string Title { get { return mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ETHERNET_STANDARDS); } }

        protected override string[] protGetStandardNameStringArray(SYNELOR_ProbeType probeType,
                                                                   FiberTestParameters testparam,
                                                                   FiberCableGradeType Cablegrade)
        {
            return mAbstractActionController.ModelMediatorFacade.DataParamsFacade.FiberLimitsConnectorCable.GetEthernetStandardNames(probeType, testparam, Cablegrade);
        }

        protected override FiberLimitTypeE protGetFiberLimitType()
        {
            return FiberLimitTypeE.Ethernet;
        }
    }

    /// <summary>
    /// If fiber channel standard is available in the limit data, this class' instance will be used in Control Type C.  
    /// </summary>
    public class FiberChannelStandard : ABaseControlTypeCStrategy
    {
        public override string Title { get { return mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FIBER_CHANNELS); } }

        protected override string[] protGetStandardNameStringArray(SYNELOR_ProbeType probeType,
                                                                   FiberTestParameters testparam,
                                                                   FiberCableGradeType Cablegrade)
        {
            return mAbstractActionController.ModelMediatorFacade.DataParamsFacade.FiberLimitsConnectorCable.GetFiberChannelNames(probeType, testparam, Cablegrade);
        }

        protected override FiberLimitTypeE protGetFiberLimitType()
        {
            return FiberLimitTypeE.Channel;
        }
    }

    /// <summary>
    /// If fiber custom limits standard is available in the limit data, this class' instance will be used in Control Type C.  
    /// </summary>
    public class FiberCustomLimit : ABaseControlTypeCStrategy
    {
        public override string Title { get { return mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CUSTOM_LIMITS); } }

        protected override string[] protGetStandardNameStringArray(SYNELOR_ProbeType probeType,
                                                                    FiberTestParameters testparam,
                                                                    FiberCableGradeType Cablegrade)
        {
            // Custom limits ignore probe type, test parameters and cable grade; the same names
            // appear for any setup.
            return mAbstractActionController.ModelMediatorFacade.DataParamsFacade.FiberLimitsConnectorCable.GetFiberCustomLimit();
        }

        protected override FiberLimitTypeE protGetFiberLimitType()
        {
            return FiberLimitTypeE.Custom;
        }
    }
}
