/*
 * Displays a titled, single-choice list whose rows and whose reaction to a choice come from an
 * AbstractListControlTypeBStrategy. SetStrategy stores the strategy and at once rebuilds the
 * option section from its Item_List and title, so it has to be called before the view is used.
 * Choosing a row while the view is visible passes that row's index to the strategy's
 * SetSelectedItem. The Back button only returns to the previous UI state. Themes and event
 * handlers are set up once, in the constructor.
 */
using System;
using System.Collections.Generic;
using Sigma.Model.Interfaces;
using Renvaren.UIElements;
using BelnoLor.Skins;
using Sigma.Model.Data;
using Sigma.Controller;
using Sigma.Model.Utilities;
using BelnoLor.Base;
using Sigma.Model.Localization;
using Renvaren.UIElements.Controls;
using System.Windows.Forms;
using System.Drawing;

namespace BelnoLor.Common
{
    /***********************************************************
     * This serves the purpose to list a bunch of data retrieved from json, selectable
     * Collection of "list of strings" with a name
     * Json files that store that list
     * Strategy of how to interact with it
     */
    public partial class ListControlTypeB : BelnoLor.Common.CommonView, Sigma.Model.Interfaces.IChangeThemeDynamic, Sigma.Model.Interfaces.IViewCommonProcessViewAfterHide
    {
        /// <summary>
        /// This field is set only through SetStrategy. Selection events and setupBeforeShow use it
        /// without a null check.
        /// </summary>
        AbstractListControlTypeBStrategy mCurrentHandler;
        public ListControlTypeB()
        {
            // The view's inherited controller is handed to the static field that all strategies
            // share, so any strategy shown in this view can reach it.
            AbstractListControlTypeBStrategy.SetAbstractGenericActionController(mAbstractActionController);
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        #region Interface Implement.
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
         
            ThemeManager.applyUIButtonThemeFooterButton(uibtnMiddle);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonRight);
            ThemeManager.applyUIPanelTheme(uiPanelBody);
            ThemeManager.applyUIOptionViewTheme(muiOptionView);
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);

        }

        public void initEvents()
        {
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            muiOptionView.SelectionChanged += new EventHandler(muiOptionView_SelectionChanged);
        }
        /// <summary>
        /// Selection changes that happen while the view is hidden are ignored and never reach the
        /// strategy.
        /// </summary>
        private void muiOptionView_SelectionChanged(Object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }
            //Get the selected list option item handle
            int clickedIdx = optionSectionList.Items.IndexOf(this.muiOptionView.SelectedItem);

            // IndexOf returns -1 when nothing is selected, so the strategy is called only for a
            // real row. The index matches the item's position in Item_List because setupBeforeShow
            // adds the rows in list order.
            if (clickedIdx >= 0)
            {
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, muiOptionView);                
                mCurrentHandler.SetSelectedItem(clickedIdx);
            }

            // This reset runs on every visible selection change, including right after a strategy
            // call.
            ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, muiOptionView);
        }


        /// <summary>
        /// Unlike protGoBackAndPushMessageToRemote, the Back button does not push the settings to
        /// the remote side.
        /// </summary>
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }
        #endregion

#region custom methods

        public void SetStrategy(AbstractListControlTypeBStrategy strategy)
        {
            mCurrentHandler = strategy;
            setupBeforeShow();
        }

        private void setupBeforeShow()
        {
           
            List<string> textList = mCurrentHandler.Item_List;
            ListControlCommon.OptionSectionCleanup(optionSectionList);
            this.uilblTitle.Text = mCurrentHandler.title;
            
            // The section is cleared and the title is set even when Item_List is null, which
            // leaves an empty list.
            if (textList != null)
            {
                string selectedItem = mCurrentHandler.GetItemSelected();
                foreach (string sp in textList)
                {

                    // Each string becomes a text-only option label, and the labels are added in
                    // list order.
                    OptionLabel option = ListControlCommon.GetOptionLabelDefaultTextOnly(sp);
                    this.optionSectionList.Items.Add(option);
                    StringHelper.IsEqualTrimBothStrings(selectedItem, sp);
                }
            }

        }


        #endregion

        #region IViewCommonProcessViewAfterHide Members

        public void ProcessBeforeHide()
        {
            
        }

        #endregion

        #region IchangeFontDynamic
        /// <summary>
        /// Applies the header theme to the title label.
        /// </summary>
        /// <param name="langMgr"></param>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(uilblTitle);
        }

        public void ProcessViewAfterHide()
        {
           
        }
        #endregion
    }
}
