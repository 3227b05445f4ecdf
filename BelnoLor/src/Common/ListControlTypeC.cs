/*
 * Shows a titled multi-select list of checkboxes supplied by an ABaseControlTypeCStrategy. The
 * user can invert every box, go back, or confirm. A strategy must be passed in with setStrategy
 * before SetupBeforeShow, which fills the section from the strategy's Title and ItemList.
 * ProcessViewAfterHide clears the section and drops the strategy, so each showing needs a new
 * setStrategy call. Confirm calls the strategy's confirmItemList and then returns to the previous
 * UI state.
 */
using Renvaren.UIElements;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using BelnoLor.Common;

namespace BelnoLor.Common
{
    public partial class ListControlTypeC : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic, IViewCommonProcessViewAfterHide
    {
        /// <summary>
        /// Null until setStrategy is called and again after the view is hidden; SetupBeforeShow and
        /// confirm use it without a null check.
        /// </summary>
        private ABaseControlTypeCStrategy mCurrentHandler;

        public ListControlTypeC()
        {
            InitializeComponent();
            initThemesLocal();
            initEvents();
            // Passes the view's action controller to the strategy base through its static setter,
            // once each time a view is constructed.
            ABaseControlTypeCStrategy.SetAbstractController(CommonView.mAbstractActionController);
        }

        #region IChangeThemeDynamic Members

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);

            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uibtnToggle);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);

            ThemeManager.applyUIPanelTheme(this.uiPanelBody);
            ThemeManager.applyUIOptionViewTheme(this.muiOptionView);
            ThemeManager.applyUIScrollBarTheme(uiScrollBarOptionViewList);
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(global::BelnoLor.Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uibtnToggle.Image = ThemeManager.GetImageFromFooterButtonImgList(global::BelnoLor.Skins.AbstractSkinTemplate.FooterButtonImgIDX.Restart);
            uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(global::BelnoLor.Skins.AbstractSkinTemplate.FooterButtonImgIDX.Okay);

        }

        #endregion

        #region Events

        public void initEvents()
        {
            this.uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonBack_Click);
            this.uibtnToggle.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uibtnToggle_Click);
            this.uiButtonConfirm.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonConfirm_Click);
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }

        private void uibtnToggle_Click(object sender, UIMouseEventArgs e)
        {
            // Each checkbox is inverted rather than all being set alike: boxes that are checked,
            // checked, unchecked become unchecked, unchecked, checked after one press. The cast
            // requires every item in the section to be an OptionCheckBox.
            foreach (OptionCheckBox opt in this.optionSectionList.Items)
            {
                opt.Checked = !opt.Checked;
            }

        }

        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            // The strategy reads the selections before the state changes back, while the
            // checkboxes are still in the section.
            mCurrentHandler.confirmItemList();
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }

        #endregion
        #region Implementation

        public void setStrategy(ABaseControlTypeCStrategy strategy)
        {
            mCurrentHandler = strategy;
        }
        #endregion

        #region IViewCommonSetupBeforeShow Members

        public void SetupBeforeShow()
        {
            this.uilblTitle.Text = mCurrentHandler.Title;
            // Clears the previous entries first so that repeated showings do not stack items.
            ListControlCommon.OptionSectionCleanup(optionSectionList);

            foreach (OptionCheckBox opt in mCurrentHandler.ItemList)
            {
                optionSectionList.Items.Add(opt);
            }
        }


        #endregion

        #region IChangeThemeDynamic Members

        public void ChangeFontAndDisplayText(Sigma.Model.Localization.ABaseLanguageManager langMgr)
        {
            // Only the title's header theme is reapplied; the language manager argument is not
            // used here.
            ThemeManager.applyUILabelHeaderTheme(this.uilblTitle);
        }

        #endregion

        #region IViewCommonProcessViewAfterHide Members

        public void ProcessViewAfterHide()
        {
            ListControlCommon.OptionSectionCleanup(this.optionSectionList);
            mCurrentHandler = null;
        }

        #endregion
    }
}
