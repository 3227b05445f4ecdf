/*
 * Provides a setup screen for viewing and changing one NVP setting kept in the stored test
 * settings. Each time the screen is shown, SetupBeforeShow loads the stored value into an up-down
 * control limited to 10 to 100, and a read-only text box shows the same value to one decimal.
 * Tapping the text box opens a numeric keyboard, and a parsed result goes through setNvpToUi, the
 * same path the stored value takes. Confirm truncates the value to one decimal, saves it locally,
 * pushes settings to the remote side and returns to the previous state. Back returns without
 * saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Common;
using BelnoLor.Skins;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

namespace BelnoLor.Setup.SystemSettings
{
	/// <summary>
	/// Summary description for NVPMenu.
	/// </summary>
	public class NVPMenu :
		CommonView,
		IViewCommonSetupBeforeShow,
		IChangeThemeDynamic
	{
        #region UIObjectDeclarations
        
        // 编译器所需的公共类项
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Root element host that fills this control and carries the whole element tree built in
        /// InitializeComponent.
        /// </summary>
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        /// <summary>
        /// Two-row grid: the NVP panel takes the proportional top row and the footer takes a fixed
        /// 60-pixel bottom row.
        /// </summary>
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        /// <summary>
        /// Three equal columns that hold Back, the middle button and Confirm, from left to right.
        /// </summary>
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIPanel uiPanelNVP;
        private Renvaren.UIElements.UILabel uiLabelNVPTitle;
        /// <summary>
        /// Holds the value that Confirm saves; the text box only displays it.
        /// </summary>
        private Renvaren.UIElements.UINumericUpDown uiNumericUpDownNVP;
        /// <summary>
        /// Sits inside the up-down's area as the large display, and its Click is where typing a
        /// value starts.
        /// </summary>
        private Renvaren.UIElements.UITextBox uiTextBoxNVP;

        #endregion

		#region Constructors

        /// <summary>
        /// Creates a new setup screen.
        /// </summary>
        public NVPMenu()
            : base()
		{
			// 此调用是开发器设计器的必需调用。
			InitializeComponent();
            
            // The theme is applied before events are wired, so the range set there is in place
            // before any ValueChanged handler can run.
            initThemesLocal();

            // Each call adds another set of handlers, so this runs once per instance, here in the
            // constructor.
            initEvents();
		}

        #endregion

        #region InterfaceMethod - IChangeThemeDynamic


        /// <summary>
        /// A repeat call re-applies the styles and images and sets the 10 to 100 range again.
        /// </summary>
        public void initThemesLocal()
        {
            //设置主题样式
            //===============
            //UIElementControl 设置最底层背景图片
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);

            //各种主要的UIButton 和 各种UILabel当做Button的样式设定
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);

            //各种panel设定
            ThemeManager.applyUIPanelTheme(this.uiPanelNVP);

            //String显示 & KeyInput - Text + Numeric 设定
            ThemeManager.applyUINumericUpDownTheme(this.uiNumericUpDownNVP, FontTypeSizeE.Pt20);
            ThemeManager.applyUITextBoxTheme(this.uiTextBoxNVP, FontTypeSizeE.Pt20);

            //其他特殊元件设定
            ((UILabel)this.uiButtonBack).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            ((UILabel)this.uiButtonConfirm).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
            // These override the designer's Minimum of 1 and start value of 69, so the step
            // buttons and typed entries are kept within 10 to 100.
            this.uiNumericUpDownNVP.Maximum = 100M;
            this.uiNumericUpDownNVP.Minimum = 10M;
        }
        #endregion

        #region initLocalEvents

        public void initEvents()
        {
            //这个menu上各个object在使用者按下时，一定要执行的动作

            ((UIElement)this.uiButtonBack).Click += new UIMouseEventHandler(uiButtonBack_Click);
            ((UIElement)this.uiButtonConfirm).Click += new UIMouseEventHandler(uiButtonConfirm_Click);
            ((UIElement)this.uiTextBoxNVP).Click += new UIMouseEventHandler(uiTextBoxNVP_Click);
            // This handler is not tied to a tap, so it fires whenever Value changes, whether from
            // the step buttons or from setNvpToUi.
            this.uiNumericUpDownNVP.ValueChanged += new EventHandler(uiNumericUpDownNVP_ValueChanged);

        }

        #endregion

        #region onEventMethods
        /// <summary>
        /// The step buttons change only Value, so this keeps the large text box in step with it at
        /// one decimal, for example 69 shown as "69.0".
        /// </summary>
        private void uiNumericUpDownNVP_ValueChanged(object sender, System.EventArgs e)
        {
            this.uiTextBoxNVP.Text = this.uiNumericUpDownNVP.Value.ToString("F1");

        }

        private void uiTextBoxNVP_Click(object sender, UIMouseEventArgs e)
        {
            numericupdownGotCursorFocus();
        }

        /// <summary>
        /// The keyboard result comes back as the call's return value, so the typed input is handled
        /// within this same call.
        /// </summary>
        private void numericupdownGotCursorFocus()
        {
            // The number pad is the only way to type a value, because both the text box and the
            // up-down control are read-only.
            KeyboardInputOutputData CurKeyboardInputOutputData = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard("", "", false, KeyboardMode.Numeric);
            // When the pad gives back no parsed number, the current value is left unchanged.
            if (CurKeyboardInputOutputData.parsedNumericData != null)
            {
                float NvpValue;
                // The trimmed text is parsed again as a float, and if that fails nothing is
                // applied.
                bool IsConvertToFloatValue = TryParserUtility.TryParse(
                        CurKeyboardInputOutputData.DataStringTrimmed,
                        out NvpValue);
                if(IsConvertToFloatValue)
                {
                    // Routes the typed number through the same path as the stored value, so both
                    // get the range and the one-decimal text.
                    setNvpToUi(NvpValue);
                }
            }

        }

        /// <summary>
        /// 只是单纯小数点后1位
        /// </summary>
        /// <param name="nvp"></param>
        private void setNvpToUi(float nvp)
        {
            // The control's 10 to 100 range applies here, to values both from the number pad and
            // from saved settings.
            this.uiNumericUpDownNVP.Value = (decimal)nvp;
            // Reads back what the control actually holds after the assignment, so the text shows
            // the stored value rather than the raw typed one.
            nvp = (float)this.uiNumericUpDownNVP.Value;
            // Setting the text here does not depend on ValueChanged having fired, and it uses the
            // current culture's decimal separator; for example, 12.5 read back shows as "12.5".
            this.uiTextBoxNVP.Text = nvp.ToString("F1");
        }

        /// <summary>
        /// Wired in initEvents to the footer Back button.
        /// </summary>
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Leaves without saving, so any change made on this screen is dropped.
            mIStateMachineController.BackPrevUIState();
        }

        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            // Truncates toward zero to one decimal rather than rounding, so the saved value never
            // exceeds what is shown. For example, 69.87 becomes 698 after scaling and the int
            // cast, then 69.8.
            decimal tmp_Samllest10 = (decimal)((int)((this.uiNumericUpDownNVP.Value) * 10.0M)) / 10.0M;
            // The setting is stored locally first so that the remote sync that follows sends the
            // new value.
            mAbstractActionController.ModelMediatorFacade.TestSettingOps.PushManagedTestSettings(
                tmp_Samllest10,
                TestSettingParameterUpdate.CuNvp);
            mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            



            // Leaves the screen only after both saving and syncing are done.
            mIStateMachineController.BackPrevUIState();
        }

        #endregion

        #region InterfaceMethod - IViewCommonSetupBeforeShow

        /// <summary>
        /// Runs before each showing, so the screen always starts from the stored NVP rather than
        /// from an edit left over from the last visit.
        /// </summary>
        public void SetupBeforeShow()
        {
            // Reads the stored settings again, so a value saved by Confirm on an earlier visit is
            // the one that appears.
            ConsolidatedSettings tmp_ConsolidatedSettings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // Passes through setNvpToUi, so a stored value meets the control's 10 to 100 range
            // just as a typed one does.
            setNvpToUi(tmp_ConsolidatedSettings.TestSettingsCu.cableDbData.NVP);
            return;
        }
        #endregion

        #region InterfaceMethod - IChangeThemeDynamic

        /// <summary>
        /// Sets the title's header style and its localized text, replacing the designer's
        /// placeholder "NVP".
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelNVPTitle);
            this.uiLabelNVPTitle.Text = langMgr.GetString(LanguageKey.Measure_NVP_title);
            return;
        }
        #endregion


		/// <summary>
		/// 清除任何使用中的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// True when called through Dispose() rather than from a finalizer, which is the only
			// case in which owned managed objects are released.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true, so the base control releases its own
			// resources in both cases.
			base.Dispose( disposing );
		}

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanelNVP = new Renvaren.UIElements.UIPanel();
            this.uiLabelNVPTitle = new Renvaren.UIElements.UILabel();
            this.uiNumericUpDownNVP = new Renvaren.UIElements.UINumericUpDown();
            this.uiTextBoxNVP = new Renvaren.UIElements.UITextBox();
            ((Renvaren.UIElements.Controls.UIElementControl)(this.uiElementPanelControl)).SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            uiGridPanel.Children.Add(uiPanelNVP, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, ((Renvaren.UIElements.GridLineValueType)(0)), true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(((Renvaren.UIElements.HAlignment)(3)), ((Renvaren.UIElements.VAlignment)(3)), 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, ((Renvaren.UIElements.GridLineValueType)(0)), true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, ((Renvaren.UIElements.GridLineValueType)(1)), true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, ((Renvaren.UIElements.GridLineValueType)(0)), true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, ((Renvaren.UIElements.GridLineValueType)(0)), true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, ((Renvaren.UIElements.GridLineValueType)(0)), true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(((Renvaren.UIElements.HAlignment)(3)), ((Renvaren.UIElements.VAlignment)(3)), 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, ((Renvaren.UIElements.GridLineValueType)(0)), true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(((Renvaren.UIElements.HAlignment)(3)), ((Renvaren.UIElements.VAlignment)(3)), 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 3;
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(((Renvaren.UIElements.HAlignment)(3)), ((Renvaren.UIElements.VAlignment)(3)), 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(((Renvaren.UIElements.HAlignment)(3)), ((Renvaren.UIElements.VAlignment)(3)), 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanelNVP
            // 
            this.uiPanelNVP.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelNVP.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelNVP.BorderThickness = 2;
            this.uiPanelNVP.Children.Add(this.uiLabelNVPTitle);
            this.uiPanelNVP.Children.Add(this.uiNumericUpDownNVP);
            this.uiPanelNVP.Children.Add(this.uiTextBoxNVP);
            this.uiPanelNVP.EnableScroll = false;
            this.uiPanelNVP.Layout = new Renvaren.UIElements.ElementLayout(((Renvaren.UIElements.HAlignment)(3)), ((Renvaren.UIElements.VAlignment)(3)), 0, 0, 0, 0, 272, 390);
            this.uiPanelNVP.Name = "uiPanelNVP";
            this.uiPanelNVP.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelNVP.RoundedCornerRadius = 10;
            this.uiPanelNVP.TabIndex = 1;
            // 
            // uiLabelNVPTitle
            // 
            this.uiLabelNVPTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelNVPTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelNVPTitle.Layout = new Renvaren.UIElements.ElementLayout(((Renvaren.UIElements.HAlignment)(0)), ((Renvaren.UIElements.VAlignment)(0)), 9, 9, 0, 0, 38, 20);
            this.uiLabelNVPTitle.Name = "uiLabelNVPTitle";
            this.uiLabelNVPTitle.Text = "NVP";
            // 
            // uiNumericUpDownNVP
            // 
            this.uiNumericUpDownNVP.AutoSelectOnPlusMinus = false;
            this.uiNumericUpDownNVP.BackColor = System.Drawing.Color.Transparent;
            this.uiNumericUpDownNVP.BorderColor = System.Drawing.Color.Silver;
            this.uiNumericUpDownNVP.BorderThickness = 3;
            this.uiNumericUpDownNVP.Font = new System.Drawing.Font("Arial", 48F, System.Drawing.FontStyle.Regular);
            this.uiNumericUpDownNVP.ForeColor = System.Drawing.Color.White;
            this.uiNumericUpDownNVP.FormatString = "{0}";
            this.uiNumericUpDownNVP.IsFocusable = false;
            this.uiNumericUpDownNVP.Layout = new Renvaren.UIElements.ElementLayout(((Renvaren.UIElements.HAlignment)(0)), ((Renvaren.UIElements.VAlignment)(0)), 9, 36, 0, 0, 243, 212);
            this.uiNumericUpDownNVP.Minimum = (new decimal(new int[] {
            1,
            0,
            0,
            0}));
            this.uiNumericUpDownNVP.MinusButton.AdornmentSize = 30;
            this.uiNumericUpDownNVP.MinusButton.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.Black, Renvaren.Drawing.FillDirection.Vertical);
            this.uiNumericUpDownNVP.MinusButton.ForeColor = System.Drawing.Color.White;
            this.uiNumericUpDownNVP.MinusButton.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiNumericUpDownNVP.Name = "uiNumericUpDownNVP";
            this.uiNumericUpDownNVP.PlusButton.AdornmentSize = 30;
            this.uiNumericUpDownNVP.PlusButton.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.Black, Renvaren.Drawing.FillDirection.Vertical);
            this.uiNumericUpDownNVP.PlusButton.ForeColor = System.Drawing.Color.White;
            this.uiNumericUpDownNVP.PlusButton.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiNumericUpDownNVP.ReadOnly = true;
            this.uiNumericUpDownNVP.RoundedCornerRadius = 20;
            this.uiNumericUpDownNVP.TabIndex = 4;
            this.uiNumericUpDownNVP.TextAlignment = Renvaren.Drawing.Alignment.Center;
            this.uiNumericUpDownNVP.UpDownAlign = Renvaren.UIElements.UpDownAlignment.Right;
            this.uiNumericUpDownNVP.UpDownWidth = 60;
            this.uiNumericUpDownNVP.Value = (new decimal(new int[] {
            69,
            0,
            0,
            0}));
            // 
            // uiTextBoxNVP
            // 
            this.uiTextBoxNVP.BorderThickness = -1;
            this.uiTextBoxNVP.Layout = new Renvaren.UIElements.ElementLayout(((Renvaren.UIElements.HAlignment)(0)), ((Renvaren.UIElements.VAlignment)(0)), 12, 101, 0, 0, 237, 83);
            this.uiTextBoxNVP.Name = "uiTextBoxNVP";
            this.uiTextBoxNVP.ReadOnly = true;
            this.uiTextBoxNVP.Text = "uiTextBox1";
            this.uiTextBoxNVP.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // NVPMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "NVPMenu";
            this.Size = new System.Drawing.Size(272, 450);
            ((Renvaren.UIElements.Controls.UIElementControl)(this.uiElementPanelControl)).ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
