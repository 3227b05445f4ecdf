/*
 * Shows a setup screen that lists the label source choices in one option section, and turns a
 * selection into either an immediate "None" setting or a move to the matching setup state. The
 * constructor builds the controls, applies the theme, wires the handlers, and then removes or
 * renames the workflow entry depending on the unit type. SetupBeforeShow fills the localized
 * section and item texts before the view is shown. Selection and the back button both work through
 * the state machine controller, so the screen itself keeps no state beyond its controls.
 */
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Labeling;
using Sigma.Model.Localization;
using Sigma.Model.Mediator;
using BelnoLor.Base;
using BelnoLor.Common;
using BelnoLor.Skins;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

namespace BelnoLor.Setup.TestSettings
{
    /// <summary>
    /// ラベルソース選択メニューを作成する（OptionView）。
    /// </summary>
    public class LabelSourceMainMenu : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        private IContainer components;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelFooterButton;
        private UIButton uiButton1;
        private UIButton uiButton2;
        private UIButton uiButtonBack;
        /// <summary>
        /// Hosts the single section of selectable pages, and its SelectionChanged event drives all
        /// navigation out of this screen.
        /// </summary>
        private UIOptionView uiOptionViewLabelSource;
        private OptionSection optionSectionCableLabelSource;
        private OptionBasePage optionBasePageNone;
        private OptionBasePage optionBasePageSimple;
        private OptionBasePage optionBasePageLbt;
        private OptionBasePage optionBasePageTemplate;
        private OptionBasePage optionBasePageFreeform;
        /// <summary>
        /// The only page whose presence depends on the unit type, because the constructor removes
        /// it on Dalrovo units.
        /// </summary>
        private OptionBasePage optionBasePageZalronex;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public LabelSourceMainMenu()
        {
            // Must run first, because the theme and event setup that follow dereference the
            // controls created here.
            this.InitializeComponent();
            this.initThemesLocal();
            this.initEvents();
            if(mAbstractActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsDalrovo())
            {
                // On Dalrovo units the workflow entry is removed from the section before
                // disposal, so the option view never lists a disposed page. Its field still holds
                // the disposed object, but the selection handler can no longer match it.
                this.optionSectionCableLabelSource.Items.Remove(this.optionBasePageZalronex);
                this.optionBasePageZalronex.Dispose();
            }
            else
            {
                // SetupBeforeShow localizes the other five entries but never this one, so this
                // text replaces the designer default and stays the same in every language.
                this.optionBasePageZalronex.Text = "Workflow";
            }
        }

        /// <summary>
        /// テーマ適応メソッド。
        /// エントリーポイント：コンストラクタ
        /// </summary>
        public void initThemesLocal()
        {
            // テーマの設定
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            // All three footer buttons get the footer theme, but only the back button is given an
            // image and a click handler.
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton1);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);

            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
        }

        /// <summary>
        /// 各コントロールに動的アクションを定義。
        /// ※イベント追加の際はDispose()で削除する
        /// エントリーポイント：コンストラクタ
        /// </summary>
        public void initEvents()
        {
            this.uiButtonBack.Click += this.uiButtonBack_Click;
            // Each selection is handled at once, with no confirm step: choosing an item either
            // saves a setting or leaves the screen.
            this.uiOptionViewLabelSource.SelectionChanged += this.uiOptionViewLabelSource_SelectionChanged;
        }

        /// <summary>
        /// OptionViewの選択アイテム変更時のイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void uiOptionViewLabelSource_SelectionChanged(object sender, EventArgs e)
        {
            var optionItem = this.uiOptionViewLabelSource.SelectedItem;

            // 選択アイテムが見つからなかった場合
            if (optionItem == null)
            {
                // With no selected item there is nothing to match, so no setting is changed and no
                // state is entered.
                return;
            }
            // These defaults stay in place for the None branch and for any item that matches no
            // page field, so the transition at the end is skipped in both cases.
            UIStates nextUIState = UIStates.Undefined;
            bool isDoNextBehavior = false;

            if (optionItem.Equals(this.optionBasePageNone))
            {
                // The None choice is saved here instead of on a later screen: the shared container
                // gets LabelType None and is pushed to the labeling parameters. The option view is
                // then updated and the state machine goes back.
                LabelUiCommonData labelUiCommonData = LabelUiCommonData.GetContainer();
                labelUiCommonData.LabelType = LabelingTypeE.None;
                mAbstractActionController.ModelMediatorFacade.LabelUiOps.SetLabelingParameter(labelUiCommonData);
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, this.uiOptionViewLabelSource);
                // This branch reaches the state machine through the mediator facade, while the
                // other branches and the back button use mIStateMachineController.
                mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
            }
            else if (optionItem.Equals(this.optionBasePageSimple))
            {
                nextUIState = UIStates.Setup_LabelSourceSimpleLabel;
                isDoNextBehavior = true;
            }
            else if (optionItem.Equals(this.optionBasePageLbt))
            {
                nextUIState = UIStates.Setup_LabelSourceLbt;
                isDoNextBehavior = true;
            }
            else if (optionItem.Equals(this.optionBasePageTemplate))
            {
                nextUIState = UIStates.Setup_LabelSourceTemplateLabel;
                isDoNextBehavior = true;
            }
            else if (optionItem.Equals(this.optionBasePageZalronex))
            {
                nextUIState = UIStates.Setup_ZalronexTasks;
                isDoNextBehavior = true;
            }
            else if (optionItem.Equals(this.optionBasePageFreeform))
            {
                nextUIState = UIStates.Setup_LabelSourceFreeformLabel;
                isDoNextBehavior = true;
            }

            // Only true for the Simple, LBT, Template, workflow and Freeform entries, which each
            // picked their target state above.
            if (isDoNextBehavior == true)
            {
                // This one call both sets the chosen state and applies the option view's default
                // behaviour after a selection.
                ViewUtility.UiOptionViewStateMachineSetStateAndDoDefaultBehavior(mIStateMachineController, nextUIState, this.uiOptionViewLabelSource);
            }
        }

        /// <summary>
        /// 戻るボタン押下時の処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void uiButtonBack_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Goes back without writing any label setting, so the current labeling type stays as
            // it was.
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// 表示前の言語対応テキスト設定。
        /// </summary>
        public void SetupBeforeShow()
        {
            // Each text set below replaces the English designer default with the string for the
            // current language.
            ABaseLanguageManager languageManager = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;
            this.optionSectionCableLabelSource.Text = languageManager.GetString(LanguageKey.TEST_SETTING_CABLESYSTEM_LABEL_SOURCE);
            this.optionBasePageNone.Text = languageManager.GetString(LanguageKey.TEST_SETTING_CABLESYSTEM_LABEL_SOURCE_NONE);
            this.optionBasePageSimple.Text = languageManager.GetString(LanguageKey.LABELING);
            this.optionBasePageTemplate.Text = languageManager.GetString(LanguageKey.TEST_SETTING_TEMPLATE_LABEL);
            this.optionBasePageLbt.Text = languageManager.GetString(LanguageKey.TEST_SETTING_CABLESYSTEM_LABEL_SOURCE_LBT);
            this.optionBasePageFreeform.Text = languageManager.GetString(LanguageKey.LABEL_FREEFORM);

            // 各コントロールの表示状況を設定
            LabelSettingsData labelInfoData = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData();
            switch (labelInfoData.LabelingType)
            {
                case LabelingTypeE.None:
                    break;
                case LabelingTypeE.SetSimpleLabelIfLbt:
                    break;
                case LabelingTypeE.ListBasedTesting:
                    break;
                case LabelingTypeE.SimpleLabel:
                    break;
                case LabelingTypeE.TemplateBasedLabel:
                    break;
                case LabelingTypeE.ZalronexTasks:
                    break;
                case LabelingTypeE.FreeformBasedLabel:
                    break;
            }
        }

        /// <summary>
        /// 言語変更対応メソッド
        /// </summary>
        /// <param name="langMgr">新言語</param>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // Only reapplies the option view theme and does not read langMgr, so the texts change
            // only the next time SetupBeforeShow runs.
            ThemeManager.applyUIOptionViewTheme(this.uiOptionViewLabelSource);
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true</param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, when disposing is true,
            // and only if the container was ever created.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Runs on both paths, so the base view always releases its own resources, including on
            // a finalizer call.
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new UIElementPanelControl();
            this.uiGridPanel = new UIGridPanel();
            this.uiGridPanelFooterButton = new UIGridPanel();
            this.uiButton1 = new UIButton();
            this.uiButton2 = new UIButton();
            this.uiButtonBack = new UIButton();
            this.uiOptionViewLabelSource = new UIOptionView();
            this.optionSectionCableLabelSource = new OptionSection();
            this.optionBasePageNone = new OptionBasePage();
            this.optionBasePageSimple = new OptionBasePage();
            this.optionBasePageTemplate = new OptionBasePage();
            this.optionBasePageLbt = new OptionBasePage();
            this.optionBasePageZalronex = new OptionBasePage();
            this.optionBasePageFreeform = new OptionBasePage();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelFooterButton, 0, 1);
            this.uiGridPanel.Children.Add(this.uiOptionViewLabelSource, 0, 0);
            this.uiGridPanel.Columns.Add(new GridLinePosition(100d, (GridLineValueType)0, true));
            this.uiGridPanel.Layout = new ElementLayout((HAlignment)3, (VAlignment)3, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new GridLinePosition(100d, (GridLineValueType)0, true));
            this.uiGridPanel.Rows.Add(new GridLinePosition(60d, (GridLineValueType)1, true));
            // 
            // uiGridPanelFooterButton
            // 
            this.uiGridPanelFooterButton.Children.Add(this.uiButton1, 2, 0);
            this.uiGridPanelFooterButton.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelFooterButton.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelFooterButton.Columns.Add(new GridLinePosition(100d, (GridLineValueType)0, true));
            this.uiGridPanelFooterButton.Columns.Add(new GridLinePosition(100d, (GridLineValueType)0, true));
            this.uiGridPanelFooterButton.Columns.Add(new GridLinePosition(100d, (GridLineValueType)0, true));
            this.uiGridPanelFooterButton.Layout = new ElementLayout((HAlignment)3, (VAlignment)3, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelFooterButton.Name = "uiGridPanelFooterButton";
            this.uiGridPanelFooterButton.Rows.Add(new GridLinePosition(100d, (GridLineValueType)0, true));
            // 
            // uiButton1
            // 
            this.uiButton1.BorderColor = Color.DarkSlateGray;
            this.uiButton1.IsFocusable = false;
            this.uiButton1.Layout = new ElementLayout((HAlignment)3, (VAlignment)3, 0, 0, 0, 0, 90, 60);
            this.uiButton1.Name = "uiButton1";
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new ElementLayout((HAlignment)3, (VAlignment)3, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = Color.DarkSlateGray;
            this.uiButtonBack.ForeColor = Color.White;
            this.uiButtonBack.ImageTransparentColor = Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new ElementLayout((HAlignment)3, (VAlignment)3, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonBack.TabIndex = 2;
            this.uiButtonBack.TextImageRelation = (Renvaren.UIElements.TextImageRelation)0;
            // 
            // uiOptionViewLabelSource
            // 
            this.uiOptionViewLabelSource.Layout = new ElementLayout((HAlignment)3, (VAlignment)3, 0, 0, 0, 0, 272, 390);
            this.uiOptionViewLabelSource.Name = "uiOptionViewLabelSource";
            this.uiOptionViewLabelSource.PageAnimationDelay = 0;
            this.uiOptionViewLabelSource.Sections.Add(this.optionSectionCableLabelSource);
            this.uiOptionViewLabelSource.TabIndex = 1;
            // 
            // optionSectionCableLabelSource
            // 
            this.optionSectionCableLabelSource.Items.Add(this.optionBasePageNone);
            this.optionSectionCableLabelSource.Items.Add(this.optionBasePageSimple);
            this.optionSectionCableLabelSource.Items.Add(this.optionBasePageTemplate);
            this.optionSectionCableLabelSource.Items.Add(this.optionBasePageLbt);
            this.optionSectionCableLabelSource.Items.Add(this.optionBasePageFreeform);
            this.optionSectionCableLabelSource.Items.Add(this.optionBasePageZalronex);
            this.optionSectionCableLabelSource.Name = "optionSectionCableLabelSource";
            this.optionSectionCableLabelSource.Text = "Cable Label Source";
            // 
            // optionBasePageNone
            // 
            this.optionBasePageNone.Name = "optionBasePageNone";
            this.optionBasePageNone.Text = "None";
            // 
            // optionBasePageSimple
            // 
            this.optionBasePageSimple.Name = "optionBasePageSimple";
            this.optionBasePageSimple.Text = "Simple Label";
            // 
            // optionBasePageTemplate
            // 
            this.optionBasePageTemplate.Name = "optionBasePageTemplate";
            this.optionBasePageTemplate.Text = "Template Label";
            // 
            // optionBasePageLbt
            // 
            this.optionBasePageLbt.Name = "optionBasePageLbt";
            this.optionBasePageLbt.Text = "List Based";
            // 
            // optionBasePageFreeform
            // 
            this.optionBasePageFreeform.Name = "optionBasePageFreeform";
            this.optionBasePageFreeform.Text = "Free Form";
            // 
            // optionBasePageZalronex
            // 
            this.optionBasePageZalronex.Name = "optionBasePageZalronex";
            this.optionBasePageZalronex.Text = "ZALRONEX";
            // 
            // LabelSourceMainMenu
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "LabelSourceMainMenu";
            this.Size = new Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }
    }
}
