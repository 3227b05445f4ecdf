/*
 * Hosts a set-reference flow on a fixed screen: a title, a two-row grid filled with sections from
 * the current strategy, and a footer with back and forward buttons. The constructor builds the
 * layout, applies the theme, wires the buttons and hands the controller and theme to the strategy
 * base. setStrategy picks a strategy from the factory for a SetRefState, and SetupBeforeShow
 * places its top and pre-test sections. The forward button starts the operation through the
 * strategy, and AfterSetReference swaps in the completed section and updates the text and picture.
 */
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BelnoLor.Skins;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Utilities;
using BelnoLor.Autotest;

namespace BelnoLor.Tools
{
    /// <summary>
    /// Screen that hosts one set-reference strategy at a time; setStrategy must run before
    /// SetupBeforeShow, AfterSetReference or the forward button, since every one of them reads
    /// strategy with no null check.
    /// </summary>
    public class ToolsSetReferencePage : BelnoLor.Common.CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic, IViewSetReferenceUpdate
    {
        /// <summary>
        /// Null until the first setStrategy call, then replaced by each later call.
        /// </summary>
        private ABaseSetReferencePage strategy;

        private System.ComponentModel.IContainer components = null;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonBack;
        private UIButton uiButton2;
        private UIButton uiButtonSetReference;
        private UIPanel uiPanelSetReference;
        private UILabel uiLabelSetReferenceTitle;
        /// <summary>
        /// Holds only what the strategy supplies: its children are rebuilt on every show and every
        /// result instead of being kept from the designer layout.
        /// </summary>
        private UIGridPanel uiGridPanelSetReference;

        public ToolsSetReferencePage()
        {
            // Must run first because the theme and event setup below dereference the controls it
            // creates.
            InitializeComponent();
            initThemesLocal();
            initEvents();
            // Hands the controller and theme to the static fields the strategies read while their
            // own fields are being built, so this must run before the first setStrategy call.
            ABaseSetReferencePage.SetControllerAndThemeManager(mAbstractActionController, ThemeManager);
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUILabelHeaderTheme(uiLabelSetReferenceTitle);

            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonSetReference);
            ThemeManager.applyUIPanelTheme(uiPanelSetReference);

            // Only the back and forward buttons get footer images; the middle button gets the
            // footer theme only.
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonSetReference.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Forward);
        }

        public void initEvents()
        {
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiButtonSetReference.Click += new UIMouseEventHandler(uiButtonSetReference_Click);
        }

        private void uiButtonSetReference_Click(object sender, UIMouseEventArgs e)
        {
            // The forward button only starts the operation; the result comes back later through
            // AfterSetReference.
            strategy.performevent();
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Leaving the screen only changes state; the strategy and its sections stay assigned
            // until the next setStrategy.
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Tools);
        }

        public void AfterSetReference(SetReferenceCompletedE s)
        {
            // Swaps the lower section for the completed one, then writes the result text and
            // picture; updatePages and updateImages run after the sections are placed so they act
            // on what is shown.
            DelegateVoidReturnVoidParam showCompletedSections = () => {
                    // For the copper strategies the completed section is the same object as the
                    // pre-test one, so it is cleared here and added back to the same row.
                    uiGridPanelSetReference.Children.Clear();
                    uiGridPanelSetReference.Children.Add(strategy.TopView.SectionView, 0, 0);
                    uiGridPanelSetReference.Children.Add(strategy.BottomViewCompleted.SectionView, 0, 1);
                    // Text before picture; for copper both calls read the near-device probe, so
                    // the remark and image reflect the probe attached when the result arrives.
                    strategy.updatePages(s);
                    strategy.updateImages(s);
            };

            // The result can be reported from a thread other than the UI thread, so the layout
            // change is routed through the controller's invoke helper.
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, showCompletedSections);
         }


        public void SetupBeforeShow()
        {
            // Row 0 holds the top section and row 1 the instruction section; the children are
            // cleared first so a repeated show does not stack sections from an earlier run.
            uiGridPanelSetReference.Children.Clear();
            uiGridPanelSetReference.Children.Add(strategy.TopView.SectionView, 0, 0);
            uiGridPanelSetReference.Children.Add(strategy.BottomView.SectionView, 0, 1);

            // Start draws the picture for the plain before-test state, not a warning or result.
            strategy.updateImages(SetReferenceCompletedE.Start);
            uiLabelSetReferenceTitle.Text = strategy.GetTitleString();
        }

        public void setStrategy( SetRefState state)
        {
            // Each call disposes the sections of the strategy the factory made before, so the old
            // strategy must not be used after this.
            strategy = ABaseSetReferencePageFactory.GetABaseSetReferencePage(state);
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // Only the header theme is reapplied here; the title text is set again in
            // SetupBeforeShow.
            ThemeManager.applyUILabelHeaderTheme(uiLabelSetReferenceTitle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The outer grid is 450 pixels high, with a 60-pixel footer row, so the content panel gets
        /// 450 - 60 = 390 pixels. Inside it the title label sits at 9,9 and is 20 high, and the
        /// section grid starts just below at 4,29 and is 341 high. The section grid has one column
        /// and two rows with the same percentage value. The footer has three columns with the same
        /// percentage value, for the back, middle and forward buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new UIElementPanelControl();
            this.uiGridPanel = new UIGridPanel();
            this.uiGridPanelButtonFooter = new UIGridPanel();
            this.uiButtonBack = new UIButton();
            this.uiButton2 = new UIButton();
            this.uiButtonSetReference = new UIButton();
            this.uiPanelSetReference = new UIPanel();
            this.uiLabelSetReferenceTitle = new UILabel();
            this.uiGridPanelSetReference = new UIGridPanel();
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
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanelSetReference, 0, 0);
            this.uiGridPanel.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new GridLinePosition(60D, GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSetReference, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonBack.TabIndex = 3;
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonSetReference
            // 
            this.uiButtonSetReference.BorderColor = Color.DarkSlateGray;
            this.uiButtonSetReference.ImageTransparentColor = Color.Black;
            this.uiButtonSetReference.IsFocusable = false;
            this.uiButtonSetReference.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonSetReference.Name = "uiButtonSetReference";
            this.uiButtonSetReference.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonSetReference.TabIndex = 2;
            // 
            // uiPanelSetReference
            // 
            this.uiPanelSetReference.AllowedScrollDirection = ScrollDirection.Vertical;
            this.uiPanelSetReference.BorderColor = Color.Silver;
            this.uiPanelSetReference.BorderThickness = 2;
            this.uiPanelSetReference.Children.Add(this.uiLabelSetReferenceTitle);
            this.uiPanelSetReference.Children.Add(this.uiGridPanelSetReference);
            this.uiPanelSetReference.EnableScroll = false;
            this.uiPanelSetReference.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelSetReference.Name = "uiPanelSetReference";
            this.uiPanelSetReference.Padding = new Thickness(2);
            this.uiPanelSetReference.RoundedCornerRadius = 10;
            this.uiPanelSetReference.TabIndex = 1;
            // 
            // uiLabelSetReferenceTitle
            // 
            this.uiLabelSetReferenceTitle.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.uiLabelSetReferenceTitle.ForeColor = Color.Cyan;
            this.uiLabelSetReferenceTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 9, 0, 0, 126, 20);
            this.uiLabelSetReferenceTitle.Name = "uiLabelSetReferenceTitle";
            this.uiLabelSetReferenceTitle.Text = "Set Reference";
            // 
            // uiGridPanelSetReference
            // 
            this.uiGridPanelSetReference.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelSetReference.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 4, 29, 0, 0, 255, 341);
            this.uiGridPanelSetReference.Name = "uiGridPanelSetReference";
            this.uiGridPanelSetReference.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelSetReference.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelSetReference.TabIndex = 1;
            // 
            // ToolsSetReferencePage
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsSetReferencePage";
            this.Size = new Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }

    }
}
