/*
 * Builds the widescreen USB menu: a silver panel filling the control holds a two-row grid, with
 * the option list on top and a three-button footer below. The option view carries four sections
 * whose texts USBMenu later replaces from the language manager and whose pages it enables from USB
 * storage data, so InitializeComponent must run before those calls.
 */
namespace BelnoLor.Setup.SystemSettings
{
    using Renvaren.UIElements;

    partial class USBMenu
    {
        /// <summary>
        /// Held in a widescreen layout; sizes assume a 272 by 450 pixel area scaled from 96 DPI.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonBack;
        private UIButton uiButton2;
        private UIButton uiButton3;
        private UIPanel uiPanelUSB;
        private UIOptionView uiOptionViewUSB;
        /// <summary>
        /// USBMenu matches the selected item against these page fields with Equals to choose a UI
        /// state.
        /// </summary>
        private OptionSection optionSectionFirmware;
        private OptionBasePage optionBasePageUpgradeFirmware;
        private OptionSection optionSectionExport;
        private OptionBasePage optionBasePageTestResults;
        private OptionSection optionSectionImport;
        private OptionBasePage optionBasePageCustomLimit;
        private OptionBasePage optionBasePageLabelList;
        /// <summary>
        /// On Evtara units this section is emptied, blanked and disposed at runtime.
        /// </summary>
        private OptionSection optionSectionLicensing;
        private OptionBasePage optionBasePageLicensing;

        /// <summary>
        /// Only components is disposed here; option pages removed at runtime are disposed in
        /// prepareUsbUiView.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check matters because InitializeComponent never creates components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list grid gives all remaining height to the option view and 60 pixels to the footer;
        /// 450 minus 60 leaves 390 for the USB panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButton3 = new Renvaren.UIElements.UIButton();
            this.uiPanelUSB = new Renvaren.UIElements.UIPanel();
            this.uiOptionViewUSB = new Renvaren.UIElements.UIOptionView();
            this.optionSectionFirmware = new Renvaren.UIElements.OptionSection();
            this.optionBasePageUpgradeFirmware = new Renvaren.UIElements.OptionBasePage();
            this.optionSectionExport = new Renvaren.UIElements.OptionSection();
            this.optionBasePageTestResults = new Renvaren.UIElements.OptionBasePage();
            this.optionSectionImport = new Renvaren.UIElements.OptionSection();
            this.optionSectionLicensing = new Renvaren.UIElements.OptionSection();
            this.optionBasePageCustomLimit = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageLabelList = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageLicensing = new Renvaren.UIElements.OptionBasePage();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Silver;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanelUSB, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton3, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton2.TabIndex = 1;
            this.uiButton3.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButton3.IsFocusable = false;
            this.uiButton3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton3.Name = "uiButton3";
            this.uiButton3.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton3.TabIndex = 2;
            this.uiPanelUSB.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelUSB.BorderThickness = 2;
            this.uiPanelUSB.Children.Add(this.uiOptionViewUSB);
            this.uiPanelUSB.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelUSB.Name = "uiPanelUSB";
            this.uiPanelUSB.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelUSB.RoundedCornerRadius = 10;
            this.uiPanelUSB.TabIndex = 1;
            this.uiOptionViewUSB.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular);
            this.uiOptionViewUSB.HeaderFont = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.uiOptionViewUSB.HeaderForeColor = System.Drawing.Color.Cyan;
            this.uiOptionViewUSB.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 264, 382);
            this.uiOptionViewUSB.Name = "uiOptionViewUSB";
            this.uiOptionViewUSB.PageAnimationDelay = 0;
            this.uiOptionViewUSB.RowHeight = 40;
            this.uiOptionViewUSB.Sections.Add(this.optionSectionFirmware);
            this.uiOptionViewUSB.Sections.Add(this.optionSectionExport);
            this.uiOptionViewUSB.Sections.Add(this.optionSectionImport);
            this.uiOptionViewUSB.Sections.Add(this.optionSectionLicensing);
            this.optionSectionFirmware.Items.Add(this.optionBasePageUpgradeFirmware);
            this.optionSectionFirmware.Name = "optionSectionFirmware";
            this.optionSectionFirmware.Text = "Firmware";
            this.optionBasePageUpgradeFirmware.Label = "7.0";
            this.optionBasePageUpgradeFirmware.Name = "optionBasePageUpgradeFirmware";
            this.optionBasePageUpgradeFirmware.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageUpgradeFirmware.Text = "Upgrade Firmware";
            this.optionSectionExport.Items.Add(this.optionBasePageTestResults);
            this.optionSectionExport.Name = "optionSectionExport";
            this.optionSectionExport.Text = "Export";
            this.optionBasePageTestResults.Name = "optionBasePageTestResults";
            this.optionBasePageTestResults.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageTestResults.Text = "Test Results";
            this.optionSectionImport.Items.Add(this.optionBasePageCustomLimit);
            this.optionSectionImport.Items.Add(this.optionBasePageLabelList);
            this.optionSectionImport.Name = "optionSectionImport";
            this.optionSectionImport.Text = "Import";
            this.optionBasePageCustomLimit.Name = "optionBasePageCustomLimit";
            this.optionBasePageCustomLimit.Text = "Custom Limit";
            this.optionBasePageLabelList.Name = "optionBasePageLabelList";
            this.optionBasePageLabelList.Text = "Label List";
            this.optionSectionLicensing.Items.Add(this.optionBasePageLicensing);
            this.optionSectionLicensing.Name = "optionSectionLicensing";
            this.optionSectionLicensing.Text = "Licensing";
            this.optionBasePageLicensing.Name = "optionBasePageLicensing";
            this.optionBasePageLicensing.Text = "Activate License(s)";
            base.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            base.Controls.Add(this.uiElementPanelControl);
            base.Name = "USBMenu";
            base.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }
    }
}
