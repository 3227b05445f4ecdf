/*
 * A footer-driven list screen whose contents and button roles are chosen at run time from a list
 * type and a behavior. ResetListType passes the option view and section to
 * ListControlTypeAStrategy, sets the footer images and creates the matching handler, which fills
 * the list. Selection changes and the middle and right buttons then either switch the state
 * machine to another screen or call that handler to add, select all or delete. ResetListType must
 * run before selection, add or delete paths fire, since they read mCurrentHandler.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Controller;
using BelnoLor.Base;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Utilities;
using Sigma.Model.Localization;
using BelnoLor.Common;
using BelnoLor.Skins;

namespace BelnoLor.Common
{
    public partial class ListControlTypeA : CommonView, IChangeThemeDynamic
    {

        #region Declare Var
        /// <summary>
        /// Both fields hold the enum's zero value until ResetListType assigns the caller's choice.
        /// </summary>
        private ListControlTypeEnum mListControlType = 0;
        private ListControlTypeBehavior mListControlTypeBehavior = 0;
        /// <summary>
        /// Handler for the current list type, replaced on every ResetListType call; filling,
        /// selection and deletion go through it.
        /// </summary>
        private ListControlTypeAStrategy mCurrentHandler;
        public ListControlTypeA()
        {
            // Themes can only be applied after InitializeComponent has created the elements, and
            // events are attached last.
            InitializeComponent();
            
            initThemesLocal();
            initEvents();
        }

        public void initThemesLocal()
        {
            // The back button's image is fixed here, while the middle and right button images
            // depend on the behavior and are set in ResetListType.
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uibtnMiddle);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonRight);
            ThemeManager.applyUIPanelTheme(uiPanelNVP);
            ThemeManager.applyUIScrollIndicator(uiScrollIndicator);
            ThemeManager.applyUIOptionViewTheme(muiOptionView, true, true);
            ((UILabel)this.uiButtonBack).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
        }

        public void initEvents()
        {
            // Handlers are attached once per instance; calling initEvents again would attach each
            // one a second time.
            this.uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            this.uibtnMiddle.Click += new UIMouseEventHandler(uibtnMiddle_Click);
            this.uiButtonRight.Click += new UIMouseEventHandler(uiButtonRight_Click);
            this.muiOptionView.SelectionChanged += new EventHandler(muiOptionView_SelectionChanged);
        }

        void muiOptionView_SelectionChanged(object sender, EventArgs e)
        {
            // Selection changes raised while the control is hidden are ignored.
            if (!Visible)
            {
                return;
            }

            String sourceLabelStr = null;
            OptionLabel currentSelected = muiOptionView.SelectedItem;
            if (currentSelected != null)
            {
                // A label that is empty after trimming is handled like no selection: the option
                // view behavior gets false and the handler is not called.
                sourceLabelStr = StringHelper.SafeTrimmer(currentSelected.Label);
                if (!String.IsNullOrEmpty(sourceLabelStr))
                {
                    ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, muiOptionView);
                    // The handler receives only the trimmed label text, not the OptionLabel
                    // itself.
                    mCurrentHandler.SelectItemFromListViewHandlerPassATrimmedString(sourceLabelStr);
                }
                else
                {
                    ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, muiOptionView);
                }
            }
            else
            {
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, muiOptionView);
            }

        }
        /// <summary>
        /// Asks the localized delete question with Yes, No and Cancel; only a result accepted by
        /// IsDialogResultOkOrYes returns true, so both No and Cancel mean do not delete.
        /// </summary>
        private bool messageBoxQuestion()
        {
            DialogResult result = CommonView.mAbstractActionController.SigmaMessageBox.ShowMessageBox(String.Empty, 
                                            CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.COM_DIALOGBOX_DLTQUESTION),
                                            MessageBoxIcon.Question, MessageBoxButtons.YesNoCancel);
            if (!ViewUtilityCrossCut.IsDialogResultOkOrYes(result))
            {
                return false;
            }
            return true;
        }
        

        /// <summary>
        /// Button Right Click: Goto UIStatesGotoDetailedInfo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uiButtonRight_Click(object sender, UIMouseEventArgs e)
        {
            // Undefined means no screen change; only SelectionAddManage and
            // SelectionManageWithNoAdd map a list type to a management state, and any unlisted
            // type leaves it Undefined.
            UIStates gotoDetailedInfo = UIStates.Undefined;
            if (mListControlTypeBehavior == ListControlTypeBehavior.SelectionAddManage)
            {
                switch (mListControlType)
                {
                    case ListControlTypeEnum.Operator:
                        gotoDetailedInfo = UIStates.Setup_ProjectSettings_Operator_Management;
                        break;
                    case ListControlTypeEnum.Site:
                        gotoDetailedInfo = UIStates.Setup_ProjectSettings_Site_Management;
                        break;
                    case ListControlTypeEnum.CustomCopperCable:
                        gotoDetailedInfo = UIStates.Setup_CustomCableInsideManage;
                        break;
                    case ListControlTypeEnum.CustomCopperConnector:
                        gotoDetailedInfo = UIStates.Setup_CustomConnectorInsideManage;
                        break;
                    case ListControlTypeEnum.CustomFiberCable:
                        gotoDetailedInfo = UIStates.Setup_CustomFiberCableInsideManage;
                        break;
                    default:
                        break;
                }
            }
            else if (mListControlTypeBehavior == ListControlTypeBehavior.SelectionManageWithNoAdd)
            {
                switch (mListControlType)
                {
                    case ListControlTypeEnum.Lbt:
                        gotoDetailedInfo = UIStates.Setup_LabelSourceLbtManagement;
                        break;
                    case ListControlTypeEnum.ZalronexTasks:
                        gotoDetailedInfo = UIStates.setup_LabelSourceZalronexTasksManagement;
                        break;
                    case ListControlTypeEnum.CustomLimit:
                            gotoDetailedInfo = UIStates.Setup_CustomLimitInsideManage;
                        break;
                    case ListControlTypeEnum.DeleteLic:
                            gotoDetailedInfo = UIStates.Setup_DeleteLicManage;
                        break;
                    default:
                        break;
                }
            }
            // For example, with behavior InsideManage neither switch runs, gotoDetailedInfo stays
            // Undefined and control reaches the delete branch; with SelectAndExit nothing happens
            // at all.
            if (gotoDetailedInfo != UIStates.Undefined)
            {
                mIStateMachineController.SetCurrentState(gotoDetailedInfo);
            }
            else if(mListControlTypeBehavior == ListControlTypeBehavior.InsideManage)
            {
                // Deleting needs at least one selected item: zero selected shows the localized
                // must-choose message, otherwise the user confirms before the handler deletes and
                // updates the view with argument false.
                Int32 totalSelectedCount = mCurrentHandler.ReturnSelectedItemCount();
                if (totalSelectedCount != 0)
                {
                    if (messageBoxQuestion())
                    {
                        mCurrentHandler.DeleteOnFileListThenUpdateViewHandler(false);
                    }
                }
                else
                {
                    CommonView.mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.COM_DIALOGBOX_YOUMUSTCHOOSELEAST1INFO));
                }
            }
            
        }

        /// <summary>
        /// Button Middle Click: Goto UIStatesGotoAdd  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uibtnMiddle_Click(object sender, UIMouseEventArgs e)
        {
            // The final SetCurrentStateIfNotUndefined call receives Undefined for the Operator and
            // InsideManage cases, which do their work in place instead of naming a state.
            UIStates UIStatesGotoAdd = UIStates.Undefined;
            IAddable currentProcGotoAdd = null;
            if (mListControlTypeBehavior == ListControlTypeBehavior.SelectionAddManage)
            {
                switch (mListControlType)
                {
                    case ListControlTypeEnum.Operator:
                        // The Operator handler must implement IAddable, because the as-cast yields
                        // null otherwise and the Add call would throw.
                        currentProcGotoAdd = mCurrentHandler as IAddable;
                        currentProcGotoAdd.Add();   // Operator ListControl Specialization
                        break;
                    case ListControlTypeEnum.Site:
                        UIStatesGotoAdd = UIStates.Setup_ProjectSettings_SiteEditCreateNew;
                        break;
                    case ListControlTypeEnum.CustomCopperCable:
                        UIStatesGotoAdd = UIStates.Setup_Custom_Copper_AddCable_Menu;
                        break;
                    case ListControlTypeEnum.CustomCopperConnector:
                        UIStatesGotoAdd = UIStates.Setup_Custom_Copper_AddConnector_Menu;
                        break;
                    case ListControlTypeEnum.CustomFiberCable:
                        UIStatesGotoAdd = UIStates.Setup_Custom_Fiber_AddCable_Menu;
                        break;
                    default:
                        break;
                }
            }
            else if (mListControlTypeBehavior == ListControlTypeBehavior.InsideManage)
            {
                // In InsideManage the middle button toggles selection of all items through the
                // handler, matching the SelectOrDeselectAll image set in ResetListType.
                mCurrentHandler.SelectOrDeselectAll();  
            }
           
            CommonView.mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentStateIfNotUndefined(UIStatesGotoAdd);
        }

        /// <summary>
        /// Reconfigures the control for list type a and behavior b: strategy setup, footer buttons,
        /// title and handler, in that order.
        /// </summary>
        public void ResetListType(ListControlTypeEnum a, ListControlTypeBehavior b)
        {
            mListControlType = a;
            mListControlTypeBehavior = b;
            // These calls go to the ListControlTypeAStrategy type itself, so the behavior,
            // controller, section and option view are set before the new handler is created below.
            ListControlTypeAStrategy.SetListControlBehaviorVar(mListControlTypeBehavior);
            ListControlTypeAStrategy.GetAbstractActionController(CommonView.mAbstractActionController);
            ListControlTypeAStrategy.GetOptionSection(optionSection1);
            ListControlTypeAStrategy.SetUiOptionView(muiOptionView);
            // Both buttons are reset to enabled with no text or image so nothing from a previous
            // configuration carries over; only the cases below add images, and SelectAndExit
            // disables both.
            uibtnMiddle.Enabled = true;
            uiButtonRight.Enabled = true;
            uibtnMiddle.Text = "";
            uiButtonRight.Text = "";
            uibtnMiddle.Image = null;
            uiButtonRight.Image = null;
            switch (mListControlTypeBehavior)
            {
                case ListControlTypeBehavior.SelectionManageWithNoAdd:
                        uiButtonRight.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Detail_Manage);
                    break;
                case ListControlTypeBehavior.InsideManage:
                        uibtnMiddle.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.SelectOrDeselectAll);
                        uiButtonRight.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Delete);
                    break;
                case ListControlTypeBehavior.SelectionAddManage:
                        uibtnMiddle.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Add);
                        uiButtonRight.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Detail_Manage);
                    break;
                case ListControlTypeBehavior.SelectAndExit:
                    uibtnMiddle.Enabled = false;
                    uiButtonRight.Enabled = false;
                    break;
                default:
                    break;
            }

            ABaseLanguageManager langMgr = CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController;
            // Each type picks a title and a new handler; the copper and fiber custom cable types
            // share the SM_CUSTOMCABLE title, and ZalronexTasks uses fixed text rather than a
            // language key.
            switch (mListControlType)
            {
                case ListControlTypeEnum.Operator:
                    uilblTitle.Text = langMgr.GetString(LanguageKey.CMN_OPERATOR);
                    mCurrentHandler = new OperatorListHandler();
                    break;
                case ListControlTypeEnum.Site:
                    uilblTitle.Text = langMgr.GetString(LanguageKey.CMN_SITE);
                    mCurrentHandler = new SiteListHandler();
                    break;
                case ListControlTypeEnum.Lbt:
                    uilblTitle.Text = langMgr.GetString(LanguageKey.SM_LBT);
                    mCurrentHandler = new LbtListHandler();
                    break;
                case ListControlTypeEnum.CustomLimit:
                    uilblTitle.Text = langMgr.GetString(LanguageKey.SM_CUSTOMTESTLIMIT);
                    mCurrentHandler = new CustomLimitListHandler();
                    break;
                case ListControlTypeEnum.CustomCopperCable:
                    uilblTitle.Text = langMgr.GetString(LanguageKey.SM_CUSTOMCABLE);
                    mCurrentHandler = new CustomCableListHandler();
                    break;
                case ListControlTypeEnum.CustomCopperConnector:
                    uilblTitle.Text = langMgr.GetString(LanguageKey.CSM_CONNECTOR);
                    mCurrentHandler = new CustomConnectorListHandler();
                    break;
                case ListControlTypeEnum.CustomFiberCable:
                    uilblTitle.Text = langMgr.GetString(LanguageKey.SM_CUSTOMCABLE);
                    mCurrentHandler = new CustomFiberCableListHandler();
                    break;
                case ListControlTypeEnum.ZalronexTasks:
                    uilblTitle.Text = "Workflow";
                    mCurrentHandler = new ZalronexTasks();
                    break;
                case ListControlTypeEnum.DeleteLic:
                    uilblTitle.Text = langMgr.GetString(LanguageKey.SO_DELETELICENSE);
                    mCurrentHandler = new DeleteLicenses();
                    break;
                default:
                    mCurrentHandler = null;
                    break;
            }
            // The list is filled before the selected flags are reset, so the reset applies to the
            // freshly filled items.
            mCurrentHandler.FillListViewWithDataHandler();
            mCurrentHandler.ResetAllSelectedFlagToDefault();
        }
        #endregion

        #region Button Event Handler
        /// <summary>
        /// Button Back Click: Goto Last State
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Returns to the previous UI state whatever the list type or behavior.
            mIStateMachineController.BackPrevUIState();
        }
        #endregion

        #region Change FontTheme When ChangeFooterTheme
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // Only the title's header theme is reapplied; langMgr is not used and the title text
            // stays as ResetListType set it.
            ThemeManager.applyUILabelHeaderTheme(uilblTitle);
        }
        #endregion
    }
}
