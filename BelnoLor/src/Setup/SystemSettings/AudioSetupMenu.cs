/*
 * Shows an audio settings screen with three on/off switches and a volume bar of six levels, 0 to
 * 5, and writes the choices to the stored system settings. The constructor builds the control
 * tree, themes it and wires the Back, Confirm and volume-tap handlers. SetupBeforeShow copies the
 * stored settings into the switches and into mVolume, the one piece of state the handlers share,
 * and a tap on the volume overlay changes mVolume and the bar. Confirm merges the switch states
 * and mVolume into freshly fetched settings, saves them, returns to the previous screen and then
 * applies the audio settings, while Back leaves without saving.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Interfaces;
using BelnoLor.Common;
using BelnoLor.Skins;

namespace BelnoLor.Setup.SystemSettings
{
    /// <summary>
    /// Both the tap handler and SetupBeforeShow set mVolume and the bar together, so after either
    /// one runs the bar shows mVolume times 20.
    /// </summary>
    public class AudioSetupMenu : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        public AudioSetupMenu()
        {
            // The controls must exist before themes, images and handlers are applied to them.
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        #region IChangeThemeDynamic Members

        /// <summary>
        /// Applies skin styles one control at a time: the outer element panel, the three footer
        /// buttons, both group panels and the bar. It then sets the footer icons for Back and
        /// Confirm and the on/off images for the three switches. Fonts and texts of the labels and
        /// switches are set separately in ChangeFontAndDisplayText.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIPanelTheme(uiPanelAudioSettings);
            ThemeManager.applyUIPanelTheme(uiPanelVolumeControl);
            ThemeManager.applyUIProgressBarTheme(uiProgressBarVolumeControl,
                                                 FontTypeSizeE.Pt20);
            // WORKAROUND!!
            ThemeManager.applyUIPanelTheme(uiPanelVolumeTouch, false, true);

            // On/Off buttons.
            uiButtonBack.Image
                = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.
                                                                   Back);
            uiButtonConfirm.Image
                = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.
                                                                   Okay);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonTouchClick);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonSpeakerAndTone);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonVoicePrompt);
        }

        public void initEvents()
        {
            uiButtonBack.Click += uiButtonBack_Click;
            uiButtonConfirm.Click += uiButtonConfirm_Click;
            // uiPanelVolumeTouch has the same layout as the progress bar (9, 88, 245 by 65) and is
            // added after it, so taps on the bar are taken by this panel.
            uiPanelVolumeTouch.Click += uiPanelVolumeTouch_Click;
        }

        #endregion

        /// <summary>
        /// Maps a tap on the volume bar to a level from 0 to 5. The X is taken in screen
        /// coordinates and divided by the panel width to get a percentage. Integer division by 20
        /// then gives the level. For example, 50% gives level 2 and a bar value of 40, and 19%
        /// gives level 0.
        /// </summary>
        private void uiPanelVolumeTouch_Click(object sender, UIMouseEventArgs e)
        { 
            var p = (UIPanel) sender;
            // The cast to int truncates, so a tap at 39.9% of the width gives 39 and later level
            // 1. A tap at 99.5% gives 99, which the snap below turns into 100.
            int percent = (int) ((e.Convert(e.Location, CoordinateSystem.Screen)).X/(double) p.Size.Width*100);
            // Anything above 90% snaps to 100 so the last band reaches level 5. Without this, a
            // tap at 95% would give 95/20 = 4, and full volume could only be hit at the very edge.
            if (percent > 90) percent = 100;
            // For a percent from 0 to 100 the quotient stays between 0 and 5: 60 gives 3, 89 gives
            // 4 and the snapped 100 gives 5.
            mVolume = (byte) (percent/20);
            // The bar shows the level scaled by 20, so levels 0 to 5 fill it in steps of 20 up to
            // 100.
            uiProgressBarVolumeControl.Value = mVolume*20;
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Leaves without writing anything, so changed switches and volume are dropped.
            // SetupBeforeShow reloads them from the stored settings on the next show.
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Starts from the stored settings so that fields this screen does not edit are written
        /// back unchanged.
        /// </summary>
        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            //Current data.
            var data = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.
                                                 FetchData();

            // Only these three flags and VolumeLevel are overwritten. Every other field keeps the
            // value FetchData returned.
            data.TouchClickEnabled = uiSwitchButtonTouchClick.Checked;
            data.SpeakerEnabled = uiSwitchButtonSpeakerAndTone.Checked;
            data.VoicePromtpEnabled = uiSwitchButtonVoicePrompt.Checked;
            // mVolume holds a level from 0 to 5, not the bar value from 0 to 100.
            data.VolumeLevel = mVolume;

            // The save comes before SetAudioSettings, which takes no arguments, so the new values
            // are stored when it runs.
            mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.
                                      PushDataToMemoryAndFile(data);
            //Back prev UI state.
            mIStateMachineController.BackPrevUIState();

            // Set audio settings.
            mAbstractActionController.ModelMediatorFacade.AudioController.SetAudioSettings();
        }

        #region IViewCommonSetupBeforeShow Members

        /// <summary>
        /// Fills the switches and the bar from the stored settings each time the screen is shown,
        /// so edits that were never confirmed do not carry over.
        /// </summary>
        public void SetupBeforeShow()
        {
            // UI from data.
            var data = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.
                                                 FetchData();

            // The switches read the same three flags that uiButtonConfirm_Click writes, so
            // confirming and then showing the screen again restores exactly what was saved.
            uiSwitchButtonTouchClick.Checked = data.TouchClickEnabled;
            uiSwitchButtonSpeakerAndTone.Checked = data.SpeakerEnabled;
            uiSwitchButtonVoicePrompt.Checked = data.VoicePromtpEnabled;
            mVolume = data.VolumeLevel;
            // Uses the same scale of 20 as the tap handler, so a stored level of 3 shows as 60.
            uiProgressBarVolumeControl.Value = mVolume*20;
        }

        #endregion

        #region IChangeThemeDynamic

        /// <summary>
        /// Restyles the two header labels and the three switches. It then replaces their designer
        /// texts, such as "Audio Settings", with strings that langMgr looks up by key.
        /// </summary>
        public void ChangeFontAndDisplayText(
            Sigma.Model.Localization.ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(uiLabelAudioSettingTitle);
            ThemeManager.applyUISwitchButtonTheme(uiSwitchButtonTouchClick);
            ThemeManager.applyUISwitchButtonTheme(uiSwitchButtonSpeakerAndTone);
            ThemeManager.applyUISwitchButtonTheme(uiSwitchButtonVoicePrompt);
            ThemeManager.applyUILabelHeaderTheme(uiLabelVolumeControlTitle);

            uiLabelAudioSettingTitle.Text
                = langMgr.GetString(Sigma.Model.Localization.LanguageKey.
                                        ALK_Sigma_Audio_Settings);

            uiSwitchButtonTouchClick.Text
                = langMgr.GetString(Sigma.Model.Localization.LanguageKey.
                                        ALK_Sigma_TouchClick);
            uiSwitchButtonSpeakerAndTone.Text
                = langMgr.GetString(Sigma.Model.Localization.LanguageKey.
                                        ALK_Sigma_SpeakerAndTone);
            uiSwitchButtonVoicePrompt.Text
                = langMgr.GetString(Sigma.Model.Localization.LanguageKey.
                                        ALK_Sigma_Voice_Prompt);
            uiLabelVolumeControlTitle.Text
                = langMgr.GetString(Sigma.Model.Localization.LanguageKey.
                                        ALK_Sigma_VolumeControl);

            
        }

        #endregion

        #region Properties

        #endregion

        #region Methods

        #endregion

        #region Event Handlers

        #endregion

        #region IDisposable

        /// <summary>
        /// Disposes the components container only when disposing is true and the container is not
        /// null. The call is then always passed on to the base view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the view tree inside uiElementPanelControl, which fills the 272 by 450 view. It
        /// holds a grid with a body row sized by percentage and a 60-pixel footer row. The body is
        /// split 40% and 60% between the switch panel and the volume panel. The footer has three
        /// equal columns that hold Back, uiButton2 and Confirm from left to right. Layout is
        /// suspended while the children are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
            this.uiPanelAudioSettings = new Renvaren.UIElements.UIPanel();
            this.uiLabelAudioSettingTitle = new Renvaren.UIElements.UILabel();
            this.uiSwitchButtonTouchClick = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonSpeakerAndTone = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonVoicePrompt = new Renvaren.UIElements.UISwitchButton();
            this.uiPanelVolumeControl = new Renvaren.UIElements.UIPanel();
            this.uiLabelVolumeControlTitle = new Renvaren.UIElements.UILabel();
            this.uiProgressBarVolumeControl = new Renvaren.UIElements.UIProgressBar();
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiPanelVolumeTouch = new Renvaren.UIElements.UIPanel();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 2;
            // 
            // uiGridPanelBody
            // 
            this.uiGridPanelBody.Children.Add(this.uiPanelAudioSettings, 0, 0);
            this.uiGridPanelBody.Children.Add(this.uiPanelVolumeControl, 0, 1);
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(40, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.TabIndex = 1;
            // 
            // uiPanelAudioSettings
            // 
            this.uiPanelAudioSettings.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelAudioSettings.BorderThickness = 2;
            this.uiPanelAudioSettings.Children.Add(this.uiLabelAudioSettingTitle);
            this.uiPanelAudioSettings.Children.Add(this.uiSwitchButtonTouchClick);
            this.uiPanelAudioSettings.Children.Add(this.uiSwitchButtonSpeakerAndTone);
            this.uiPanelAudioSettings.Children.Add(this.uiSwitchButtonVoicePrompt);
            this.uiPanelAudioSettings.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 156);
            this.uiPanelAudioSettings.Name = "uiPanelAudioSettings";
            this.uiPanelAudioSettings.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelAudioSettings.RoundedCornerRadius = 10;
            // 
            // uiLabelAudioSettingTitle
            // 
            this.uiLabelAudioSettingTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelAudioSettingTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelAudioSettingTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 132, 20);
            this.uiLabelAudioSettingTitle.Name = "uiLabelAudioSettingTitle";
            this.uiLabelAudioSettingTitle.Text = "Audio Settings";
            // 
            // uiSwitchButtonTouchClick
            // 
            this.uiSwitchButtonTouchClick.AutoSize = false;
            this.uiSwitchButtonTouchClick.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiSwitchButtonTouchClick.ForeColor = System.Drawing.Color.White;
            this.uiSwitchButtonTouchClick.IsFocusable = false;
            this.uiSwitchButtonTouchClick.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 36, 0, 0, 250, 35);
            this.uiSwitchButtonTouchClick.Name = "uiSwitchButtonTouchClick";
            this.uiSwitchButtonTouchClick.TabIndex = 2;
            this.uiSwitchButtonTouchClick.Text = "Touch Click";
            // 
            // uiSwitchButtonSpeakerAndTone
            // 
            this.uiSwitchButtonSpeakerAndTone.AutoSize = false;
            this.uiSwitchButtonSpeakerAndTone.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiSwitchButtonSpeakerAndTone.ForeColor = System.Drawing.Color.White;
            this.uiSwitchButtonSpeakerAndTone.IsFocusable = false;
            this.uiSwitchButtonSpeakerAndTone.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 71, 0, 0, 250, 35);
            this.uiSwitchButtonSpeakerAndTone.Name = "uiSwitchButtonSpeakerAndTone";
            this.uiSwitchButtonSpeakerAndTone.TabIndex = 3;
            this.uiSwitchButtonSpeakerAndTone.Text = "Speaker & Tone";
            // 
            // uiSwitchButtonVoicePrompt
            // 
            this.uiSwitchButtonVoicePrompt.AutoSize = false;
            this.uiSwitchButtonVoicePrompt.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiSwitchButtonVoicePrompt.ForeColor = System.Drawing.Color.White;
            this.uiSwitchButtonVoicePrompt.IsFocusable = false;
            this.uiSwitchButtonVoicePrompt.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 106, 0, 0, 250, 35);
            this.uiSwitchButtonVoicePrompt.Name = "uiSwitchButtonVoicePrompt";
            this.uiSwitchButtonVoicePrompt.TabIndex = 4;
            this.uiSwitchButtonVoicePrompt.Text = "Voice Prompt";
            // 
            // uiPanelVolumeControl
            // 
            this.uiPanelVolumeControl.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelVolumeControl.BorderThickness = 2;
            this.uiPanelVolumeControl.Children.Add(this.uiLabelVolumeControlTitle);
            this.uiPanelVolumeControl.Children.Add(this.uiProgressBarVolumeControl);
            this.uiPanelVolumeControl.Children.Add(this.uiPanelVolumeTouch);
            this.uiPanelVolumeControl.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 234);
            this.uiPanelVolumeControl.Name = "uiPanelVolumeControl";
            this.uiPanelVolumeControl.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelVolumeControl.RoundedCornerRadius = 10;
            this.uiPanelVolumeControl.TabIndex = 1;
            // 
            // uiLabelVolumeControlTitle
            // 
            this.uiLabelVolumeControlTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelVolumeControlTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelVolumeControlTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 139, 20);
            this.uiLabelVolumeControlTitle.Name = "uiLabelVolumeControlTitle";
            this.uiLabelVolumeControlTitle.Text = "Volume Control";
            // 
            // uiProgressBarVolumeControl
            // 
            this.uiProgressBarVolumeControl.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 88, 0, 0, 245, 65);
            this.uiProgressBarVolumeControl.Name = "uiProgressBarVolumeControl";
            this.uiProgressBarVolumeControl.TabIndex = 1;
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiPanelVolumeTouch
            // 
            this.uiPanelVolumeTouch.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 88, 0, 0, 245, 65);
            this.uiPanelVolumeTouch.Name = "uiPanelVolumeTouch";
            // 
            // AudioSetupMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "AudioSetupMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Fields

        /// <summary>
        /// The chosen volume level from 0 to 5. It is set by a tap or by SetupBeforeShow and saved
        /// only on confirm.
        /// </summary>
        private byte mVolume;
        private IContainer components;
        private UIGridPanel uiGridPanel;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonConfirm;
        private UIButton uiButton2;
        private UIButton uiButtonBack;
        private UIGridPanel uiGridPanelBody;
        private UIPanel uiPanelAudioSettings;
        private UILabel uiLabelAudioSettingTitle;
        private UISwitchButton uiSwitchButtonTouchClick;
        private UISwitchButton uiSwitchButtonSpeakerAndTone;
        private UISwitchButton uiSwitchButtonVoicePrompt;
        private UIPanel uiPanelVolumeControl;
        private UILabel uiLabelVolumeControlTitle;
        /// <summary>
        /// Its Value is only ever set from code, as mVolume times 20, and no handler reads it back.
        /// </summary>
        private UIProgressBar uiProgressBarVolumeControl;
        private UIPanel uiPanelVolumeTouch;

        #endregion
    }
}
