using Sigma.Model.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using BelnoLor.Skins;
using Sigma.Model.Localization;
using Sigma.Controller;
using ZALRONEX.MPO;

namespace BelnoLor.Tools
{
    partial class ToolsMPOLightSource
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Designer Strategy
        public class LightSourceSelector : IToolsMPOLightSourceStrategy, IFooterButtonStrategy
        {
            // Reference back to view to manipulate graphical elements
            private ToolsMPOLightSource uiToolsMPOLightSource;

            #region Interface methods

            public void setUIContext(ToolsMPOLightSource u)
            {
                this.uiToolsMPOLightSource = u;
            }

            public void changeBehaviour()
            {
                this.uiToolsMPOLightSource.uiLabelMPOLightsourceTitle.Text = ToolsMPOLightSource.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LIGHTSOURCE);
                this.uiToolsMPOLightSource.uiLabelDescription.Text = ToolsMPOLightSource.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SELECT_TX_CHANNEL_DESCRIPTION);
                this.uiToolsMPOLightSource.uiButtonBack.Image = null;
                this.uiToolsMPOLightSource.uiButtonOff.Image = this.uiToolsMPOLightSource.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Cancel);
                this.uiToolsMPOLightSource.uiButtonToggle.Image = this.uiToolsMPOLightSource.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Restart);
            }

            public void SetupBeforeShow()
            {
                channelSelectionChanged();
            }

            public void channelSelectionChanged()
            {
                MPOChannel chan = new MPOChannel();

                if (this.uiToolsMPOLightSource.uiCheckBoxTx1.Checked == true)
                {
                    chan |= MPOChannel.TX1;
                }
                else
                {
                    chan &= ~MPOChannel.TX1;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx2.Checked == true)
                {
                    chan |= MPOChannel.TX2;
                }
                else
                {
                    chan &= ~MPOChannel.TX2;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx3.Checked == true)
                {
                    chan |= MPOChannel.TX3;
                }
                else
                {
                    chan &= ~MPOChannel.TX3;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx4.Checked == true)
                {
                    chan |= MPOChannel.TX4;
                }
                else
                {
                    chan &= ~MPOChannel.TX4;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx5.Checked == true)
                {
                    chan |= MPOChannel.TX5;
                }
                else
                {
                    chan &= ~MPOChannel.TX5;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx6.Checked == true)
                {
                    chan |= MPOChannel.TX6;
                }
                else
                {
                    chan &= ~MPOChannel.TX6;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx7.Checked == true)
                {
                    chan |= MPOChannel.TX7;
                }
                else
                {
                    chan &= ~MPOChannel.TX7;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx8.Checked == true)
                {
                    chan |= MPOChannel.TX8;
                }
                else
                {
                    chan &= ~MPOChannel.TX8;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx9.Checked == true)
                {
                    chan |= MPOChannel.TX9;
                }
                else
                {
                    chan &= ~MPOChannel.TX9;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx10.Checked == true)
                {
                    chan |= MPOChannel.TX10;
                }
                else
                {
                    chan &= ~MPOChannel.TX10;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx11.Checked == true)
                {
                    chan |= MPOChannel.TX11;
                }
                else
                {
                    chan &= ~MPOChannel.TX11;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx12.Checked == true)
                {
                    chan |= MPOChannel.TX12;
                }
                else
                {
                    chan &= ~MPOChannel.TX12;
                }

                ToolsMPOLightSource.mAbstractActionController.ModelMediatorFacade.MPOOps.setTXChannel(chan);
            }

            public void LeftButtonClick()
            {
            }

            public void MiddleButtonClick()
            {
                //state: setting transmitter
                // on turn all off
                this.uiToolsMPOLightSource.uiCheckBoxTx1.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx2.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx3.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx4.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx5.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx6.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx7.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx8.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx9.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx10.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx11.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx12.Checked = false;
            }

            public void RightButtonClick()
            {
                //state: setting transmitter
                this.uiToolsMPOLightSource.uiCheckBoxTx1.Checked = !this.uiToolsMPOLightSource.uiCheckBoxTx1.Checked;
                this.uiToolsMPOLightSource.uiCheckBoxTx2.Checked = !this.uiToolsMPOLightSource.uiCheckBoxTx2.Checked;
                this.uiToolsMPOLightSource.uiCheckBoxTx3.Checked = !this.uiToolsMPOLightSource.uiCheckBoxTx3.Checked;
                this.uiToolsMPOLightSource.uiCheckBoxTx4.Checked = !this.uiToolsMPOLightSource.uiCheckBoxTx4.Checked;
                this.uiToolsMPOLightSource.uiCheckBoxTx5.Checked = !this.uiToolsMPOLightSource.uiCheckBoxTx5.Checked;
                this.uiToolsMPOLightSource.uiCheckBoxTx6.Checked = !this.uiToolsMPOLightSource.uiCheckBoxTx6.Checked;
                this.uiToolsMPOLightSource.uiCheckBoxTx7.Checked = !this.uiToolsMPOLightSource.uiCheckBoxTx7.Checked;
                this.uiToolsMPOLightSource.uiCheckBoxTx8.Checked = !this.uiToolsMPOLightSource.uiCheckBoxTx8.Checked;
                this.uiToolsMPOLightSource.uiCheckBoxTx9.Checked = !this.uiToolsMPOLightSource.uiCheckBoxTx9.Checked;
                this.uiToolsMPOLightSource.uiCheckBoxTx10.Checked = !this.uiToolsMPOLightSource.uiCheckBoxTx10.Checked;
                this.uiToolsMPOLightSource.uiCheckBoxTx11.Checked = !this.uiToolsMPOLightSource.uiCheckBoxTx11.Checked;
                this.uiToolsMPOLightSource.uiCheckBoxTx12.Checked = !this.uiToolsMPOLightSource.uiCheckBoxTx12.Checked;
            }
            #endregion
        }

        public class ChannelSelector : IToolsMPOLightSourceStrategy, IFooterButtonStrategy
        {
            // Reference back to view to manipulate graphical elements
            private ToolsMPOLightSource uiToolsMPOLightSource;

            #region Interface methods

            public void setUIContext(ToolsMPOLightSource u)
            {
                this.uiToolsMPOLightSource = u;
            }

            public void changeBehaviour()
            {
                this.uiToolsMPOLightSource.uiLabelMPOLightsourceTitle.Text = ToolsMPOLightSource.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TEST_CHANNEL);
                this.uiToolsMPOLightSource.uiLabelDescription.Text = ToolsMPOLightSource.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SET_CHANNELS_DESCRIPTION);
                this.uiToolsMPOLightSource.uiButtonBack.Image = this.uiToolsMPOLightSource.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
                this.uiToolsMPOLightSource.uiButtonOff.Image = this.uiToolsMPOLightSource.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Cancel);
                this.uiToolsMPOLightSource.uiButtonToggle.Image = this.uiToolsMPOLightSource.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
            }

            public void SetupBeforeShow()
            {
                ConsolidatedSettings setting = ToolsMPOLightSource.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                
                this.uiToolsMPOLightSource.uiCheckBoxTx1.Checked = ((setting.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX1) == MPOChannel.TX1) ? true : false;
                this.uiToolsMPOLightSource.uiCheckBoxTx2.Checked = ((setting.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX2) == MPOChannel.TX2) ? true : false;
                this.uiToolsMPOLightSource.uiCheckBoxTx3.Checked = ((setting.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX3) == MPOChannel.TX3) ? true : false;
                this.uiToolsMPOLightSource.uiCheckBoxTx4.Checked = ((setting.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX4) == MPOChannel.TX4) ? true : false;
                this.uiToolsMPOLightSource.uiCheckBoxTx5.Checked = ((setting.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX5) == MPOChannel.TX5) ? true : false;
                this.uiToolsMPOLightSource.uiCheckBoxTx6.Checked = ((setting.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX6) == MPOChannel.TX6) ? true : false;
                this.uiToolsMPOLightSource.uiCheckBoxTx7.Checked = ((setting.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX7) == MPOChannel.TX7) ? true : false;
                this.uiToolsMPOLightSource.uiCheckBoxTx8.Checked = ((setting.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX8) == MPOChannel.TX8) ? true : false;
                this.uiToolsMPOLightSource.uiCheckBoxTx9.Checked = ((setting.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX9) == MPOChannel.TX9) ? true : false;
                this.uiToolsMPOLightSource.uiCheckBoxTx10.Checked = ((setting.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX10) == MPOChannel.TX10) ? true : false;
                this.uiToolsMPOLightSource.uiCheckBoxTx11.Checked = ((setting.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX11) == MPOChannel.TX11) ? true : false;
                this.uiToolsMPOLightSource.uiCheckBoxTx12.Checked = ((setting.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX12) == MPOChannel.TX12) ? true : false;
            }
            public void channelSelectionChanged()
            {
                //do nothing
            }

            public void LeftButtonClick()
            {
                //back to menu
                ToolsMPOLightSource.mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
            }

            public void MiddleButtonClick()
            {
                //state: setting transmitter
                // on turn all off
                this.uiToolsMPOLightSource.uiCheckBoxTx1.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx2.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx3.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx4.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx5.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx6.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx7.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx8.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx9.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx10.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx11.Checked = false;
                this.uiToolsMPOLightSource.uiCheckBoxTx12.Checked = false;
            }

            public void RightButtonClick()
            {
                //state: setting transmitter
                MPOChannel chan = new MPOChannel();

                if (this.uiToolsMPOLightSource.uiCheckBoxTx1.Checked == true)
                {
                    chan |= MPOChannel.TX1;
                }
                else
                {
                    chan &= ~MPOChannel.TX1;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx2.Checked == true)
                {
                    chan |= MPOChannel.TX2;
                }
                else
                {
                    chan &= ~MPOChannel.TX2;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx3.Checked == true)
                {
                    chan |= MPOChannel.TX3;
                }
                else
                {
                    chan &= ~MPOChannel.TX3;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx4.Checked == true)
                {
                    chan |= MPOChannel.TX4;
                }
                else
                {
                    chan &= ~MPOChannel.TX4;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx5.Checked == true)
                {
                    chan |= MPOChannel.TX5;
                }
                else
                {
                    chan &= ~MPOChannel.TX5;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx6.Checked == true)
                {
                    chan |= MPOChannel.TX6;
                }
                else
                {
                    chan &= ~MPOChannel.TX6;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx7.Checked == true)
                {
                    chan |= MPOChannel.TX7;
                }
                else
                {
                    chan &= ~MPOChannel.TX7;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx8.Checked == true)
                {
                    chan |= MPOChannel.TX8;
                }
                else
                {
                    chan &= ~MPOChannel.TX8;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx9.Checked == true)
                {
                    chan |= MPOChannel.TX9;
                }
                else
                {
                    chan &= ~MPOChannel.TX9;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx10.Checked == true)
                {
                    chan |= MPOChannel.TX10;
                }
                else
                {
                    chan &= ~MPOChannel.TX10;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx11.Checked == true)
                {
                    chan |= MPOChannel.TX11;
                }
                else
                {
                    chan &= ~MPOChannel.TX11;
                }

                if (this.uiToolsMPOLightSource.uiCheckBoxTx12.Checked == true)
                {
                    chan |= MPOChannel.TX12;
                }
                else
                {
                    chan &= ~MPOChannel.TX12;
                }

                ConsolidatedSettings setting = ToolsMPOLightSource.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                setting.TestSettingsMPO.loss_limit.channelUnderTest = chan;
                ToolsMPOLightSource.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(setting);

                //go back
                ToolsMPOLightSource.mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
            }

            #endregion  
        }

        /// <summary>
        /// The strategy definition for the footer buttons
        /// </summary>
        public interface IFooterButtonStrategy
        {
            void LeftButtonClick();

            void MiddleButtonClick();

            void RightButtonClick();
        }

        /// <summary>
        /// The strategy definition for test setting
        /// </summary>
        public interface IToolsMPOLightSourceStrategy : IFooterButtonStrategy
        {
            void setUIContext(ToolsMPOLightSource u);

            void changeBehaviour();

            void SetupBeforeShow();

            void channelSelectionChanged();
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButtonOff = new Renvaren.UIElements.UIButton();
            this.uiButtonToggle = new Renvaren.UIElements.UIButton();
            this.uiPanelMPOLightsource = new Renvaren.UIElements.UIPanel();
            this.uiLabelMPOLightsourceTitle = new Renvaren.UIElements.UILabel();
            this.uiGridPanelLightSource = new Renvaren.UIElements.UIGridPanel();
            this.uiCheckBoxTx2 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxTx4 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxTx6 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxTx8 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxTx10 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxTx12 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxTx1 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxTx3 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxTx5 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxTx7 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxTx9 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxTx11 = new Renvaren.UIElements.UICheckBox();
            this.uiLabelDescription = new Renvaren.UIElements.UILabel();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanelMPOLightsource, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonOff, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonToggle, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 3;
            // 
            // uiButtonOff
            // 
            this.uiButtonOff.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonOff.IsFocusable = false;
            this.uiButtonOff.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonOff.Name = "uiButtonOff";
            this.uiButtonOff.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonOff.TabIndex = 1;
            // 
            // uiButtonToggle
            // 
            this.uiButtonToggle.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonToggle.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonToggle.IsFocusable = false;
            this.uiButtonToggle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonToggle.Name = "uiButtonToggle";
            this.uiButtonToggle.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonToggle.TabIndex = 2;
            // 
            // uiPanelMPOLightsource
            // 
            this.uiPanelMPOLightsource.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelMPOLightsource.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelMPOLightsource.BorderThickness = 2;
            this.uiPanelMPOLightsource.Children.Add(this.uiLabelMPOLightsourceTitle);
            this.uiPanelMPOLightsource.Children.Add(this.uiGridPanelLightSource);
            this.uiPanelMPOLightsource.Children.Add(this.uiLabelDescription);
            this.uiPanelMPOLightsource.EnableScroll = false;
            this.uiPanelMPOLightsource.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelMPOLightsource.Name = "uiPanelMPOLightsource";
            this.uiPanelMPOLightsource.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelMPOLightsource.RoundedCornerRadius = 10;
            this.uiPanelMPOLightsource.TabIndex = 1;
            // 
            // uiLabelMPOLightsourceTitle
            // 
            this.uiLabelMPOLightsourceTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelMPOLightsourceTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelMPOLightsourceTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 38, 20);
            this.uiLabelMPOLightsourceTitle.Name = "uiLabelMPOLightsourceTitle";
            this.uiLabelMPOLightsourceTitle.Text = "NVP";
            // 
            // uiGridPanelLightSource
            // 
            this.uiGridPanelLightSource.Children.Add(this.uiCheckBoxTx2, 1, 0);
            this.uiGridPanelLightSource.Children.Add(this.uiCheckBoxTx4, 1, 1);
            this.uiGridPanelLightSource.Children.Add(this.uiCheckBoxTx6, 1, 2);
            this.uiGridPanelLightSource.Children.Add(this.uiCheckBoxTx8, 1, 3);
            this.uiGridPanelLightSource.Children.Add(this.uiCheckBoxTx10, 1, 4);
            this.uiGridPanelLightSource.Children.Add(this.uiCheckBoxTx12, 1, 5);
            this.uiGridPanelLightSource.Children.Add(this.uiCheckBoxTx1, 0, 0);
            this.uiGridPanelLightSource.Children.Add(this.uiCheckBoxTx3, 0, 1);
            this.uiGridPanelLightSource.Children.Add(this.uiCheckBoxTx5, 0, 2);
            this.uiGridPanelLightSource.Children.Add(this.uiCheckBoxTx7, 0, 3);
            this.uiGridPanelLightSource.Children.Add(this.uiCheckBoxTx9, 0, 4);
            this.uiGridPanelLightSource.Children.Add(this.uiCheckBoxTx11, 0, 5);
            this.uiGridPanelLightSource.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLightSource.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLightSource.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 29, 0, 0, 244, 260);
            this.uiGridPanelLightSource.Name = "uiGridPanelLightSource";
            this.uiGridPanelLightSource.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLightSource.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLightSource.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLightSource.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLightSource.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLightSource.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLightSource.TabIndex = 1;
            // 
            // uiCheckBoxTx2
            // 
            this.uiCheckBoxTx2.AutoSize = false;
            this.uiCheckBoxTx2.IsFocusable = false;
            this.uiCheckBoxTx2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 43);
            this.uiCheckBoxTx2.Name = "uiCheckBoxTx2";
            this.uiCheckBoxTx2.Text = "2";
            this.uiCheckBoxTx2.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            // 
            // uiCheckBoxTx4
            // 
            this.uiCheckBoxTx4.AutoSize = false;
            this.uiCheckBoxTx4.IsFocusable = false;
            this.uiCheckBoxTx4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 43);
            this.uiCheckBoxTx4.Name = "uiCheckBoxTx4";
            this.uiCheckBoxTx4.TabIndex = 1;
            this.uiCheckBoxTx4.Text = "4";
            this.uiCheckBoxTx4.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            // 
            // uiCheckBoxTx6
            // 
            this.uiCheckBoxTx6.AutoSize = false;
            this.uiCheckBoxTx6.IsFocusable = false;
            this.uiCheckBoxTx6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 43);
            this.uiCheckBoxTx6.Name = "uiCheckBoxTx6";
            this.uiCheckBoxTx6.TabIndex = 2;
            this.uiCheckBoxTx6.Text = "6";
            this.uiCheckBoxTx6.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            // 
            // uiCheckBoxTx8
            // 
            this.uiCheckBoxTx8.AutoSize = false;
            this.uiCheckBoxTx8.IsFocusable = false;
            this.uiCheckBoxTx8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 43);
            this.uiCheckBoxTx8.Name = "uiCheckBoxTx8";
            this.uiCheckBoxTx8.TabIndex = 3;
            this.uiCheckBoxTx8.Text = "8";
            this.uiCheckBoxTx8.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            // 
            // uiCheckBoxTx10
            // 
            this.uiCheckBoxTx10.AutoSize = false;
            this.uiCheckBoxTx10.IsFocusable = false;
            this.uiCheckBoxTx10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 43);
            this.uiCheckBoxTx10.Name = "uiCheckBoxTx10";
            this.uiCheckBoxTx10.TabIndex = 4;
            this.uiCheckBoxTx10.Text = "10";
            this.uiCheckBoxTx10.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            // 
            // uiCheckBoxTx12
            // 
            this.uiCheckBoxTx12.AutoSize = false;
            this.uiCheckBoxTx12.IsFocusable = false;
            this.uiCheckBoxTx12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 43);
            this.uiCheckBoxTx12.Name = "uiCheckBoxTx12";
            this.uiCheckBoxTx12.TabIndex = 5;
            this.uiCheckBoxTx12.Text = "12";
            this.uiCheckBoxTx12.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            // 
            // uiCheckBoxTx1
            // 
            this.uiCheckBoxTx1.AutoSize = false;
            this.uiCheckBoxTx1.IsFocusable = false;
            this.uiCheckBoxTx1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 43);
            this.uiCheckBoxTx1.Name = "uiCheckBoxTx1";
            this.uiCheckBoxTx1.TabIndex = 6;
            this.uiCheckBoxTx1.Text = "1";
            this.uiCheckBoxTx1.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            this.uiCheckBoxTx1.TextPadding = new Renvaren.UIElements.Thickness(0, 0, 5, 0);
            // 
            // uiCheckBoxTx3
            // 
            this.uiCheckBoxTx3.AutoSize = false;
            this.uiCheckBoxTx3.IsFocusable = false;
            this.uiCheckBoxTx3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 43);
            this.uiCheckBoxTx3.Name = "uiCheckBoxTx3";
            this.uiCheckBoxTx3.TabIndex = 7;
            this.uiCheckBoxTx3.Text = "3";
            this.uiCheckBoxTx3.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            // 
            // uiCheckBoxTx5
            // 
            this.uiCheckBoxTx5.AutoSize = false;
            this.uiCheckBoxTx5.IsFocusable = false;
            this.uiCheckBoxTx5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 43);
            this.uiCheckBoxTx5.Name = "uiCheckBoxTx5";
            this.uiCheckBoxTx5.TabIndex = 8;
            this.uiCheckBoxTx5.Text = "5";
            this.uiCheckBoxTx5.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            // 
            // uiCheckBoxTx7
            // 
            this.uiCheckBoxTx7.AutoSize = false;
            this.uiCheckBoxTx7.IsFocusable = false;
            this.uiCheckBoxTx7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 43);
            this.uiCheckBoxTx7.Name = "uiCheckBoxTx7";
            this.uiCheckBoxTx7.TabIndex = 9;
            this.uiCheckBoxTx7.Text = "7";
            this.uiCheckBoxTx7.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            // 
            // uiCheckBoxTx9
            // 
            this.uiCheckBoxTx9.AutoSize = false;
            this.uiCheckBoxTx9.IsFocusable = false;
            this.uiCheckBoxTx9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 43);
            this.uiCheckBoxTx9.Name = "uiCheckBoxTx9";
            this.uiCheckBoxTx9.TabIndex = 10;
            this.uiCheckBoxTx9.Text = "9";
            this.uiCheckBoxTx9.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            // 
            // uiCheckBoxTx11
            // 
            this.uiCheckBoxTx11.AutoSize = false;
            this.uiCheckBoxTx11.IsFocusable = false;
            this.uiCheckBoxTx11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 43);
            this.uiCheckBoxTx11.Name = "uiCheckBoxTx11";
            this.uiCheckBoxTx11.TabIndex = 11;
            this.uiCheckBoxTx11.Text = "11";
            this.uiCheckBoxTx11.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            // 
            // uiLabelDescription
            // 
            this.uiLabelDescription.AutoSize = false;
            this.uiLabelDescription.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 294, 0, 0, 244, 75);
            this.uiLabelDescription.Name = "uiLabelDescription";
            this.uiLabelDescription.TabIndex = 2;
            this.uiLabelDescription.Text = "To turn on a channel, click the button next to the channel number.\r\nLoss Limit wi" +
    "ll be applied to all selected channel(s).";
            // 
            // ToolsMPOLightSource
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsMPOLightSource";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #region UI Component Variables

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButtonOff;
        private Renvaren.UIElements.UIButton uiButtonToggle;
        private Renvaren.UIElements.UIPanel uiPanelMPOLightsource;
        private Renvaren.UIElements.UILabel uiLabelMPOLightsourceTitle;
        private Renvaren.UIElements.UIGridPanel uiGridPanelLightSource;
        private Renvaren.UIElements.UICheckBox uiCheckBoxTx2;
        private Renvaren.UIElements.UICheckBox uiCheckBoxTx4;
        private Renvaren.UIElements.UICheckBox uiCheckBoxTx6;
        private Renvaren.UIElements.UICheckBox uiCheckBoxTx8;
        private Renvaren.UIElements.UICheckBox uiCheckBoxTx10;
        private Renvaren.UIElements.UICheckBox uiCheckBoxTx12;
        private Renvaren.UIElements.UICheckBox uiCheckBoxTx1;
        private Renvaren.UIElements.UICheckBox uiCheckBoxTx3;
        private Renvaren.UIElements.UICheckBox uiCheckBoxTx5;
        private Renvaren.UIElements.UICheckBox uiCheckBoxTx7;
        private Renvaren.UIElements.UICheckBox uiCheckBoxTx9;
        private Renvaren.UIElements.UICheckBox uiCheckBoxTx11;
        private Renvaren.UIElements.UILabel uiLabelDescription;

        #endregion
        #endregion
    }
}
