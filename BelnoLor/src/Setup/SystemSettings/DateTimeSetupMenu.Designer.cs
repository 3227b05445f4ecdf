using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using BelnoLor.Common;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.SigmaDateTime;
using BelnoLor.Skins;
namespace BelnoLor.Setup.SystemSettings
{
    partial class DateTimeSetupMenu
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
            this.uiPanelDateTimePicker = new Renvaren.UIElements.UIPanel();
            this.uiDateTimePickerDate = new Renvaren.UIElements.UIDateTimePicker();
            this.uiDateTimePickerTime = new Renvaren.UIElements.UIDateTimePicker();
            this.uiLabelDateTimeTitle = new Renvaren.UIElements.UILabel();
            this.uiPanelDateTimeFormat = new Renvaren.UIElements.UIPanel();
            this.uiLabelFormatTitle = new Renvaren.UIElements.UILabel();
            this.uiPanelTimeFormat = new Renvaren.UIElements.UIPanel();
            this.uiRadioButton24hr = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButton12hr = new Renvaren.UIElements.UIRadioButton();
            this.uiPanelDateFormat = new Renvaren.UIElements.UIPanel();
            this.uiRadioButtonddmmyyyy = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonmmddyyyy = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonyyyymmdd = new Renvaren.UIElements.UIRadioButton();
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            ((Renvaren.UIElements.Controls.UIElementControl)(this.uiElementPanelControl)).SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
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
            this.uiGridPanelBody.Children.Add(this.uiPanelDateTimePicker, 0, 0);
            this.uiGridPanelBody.Children.Add(this.uiPanelDateTimeFormat, 0, 1);
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.TabIndex = 1;
            // 
            // uiPanelDateTimePicker
            // 
            this.uiPanelDateTimePicker.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelDateTimePicker.BorderThickness = 2;
            this.uiPanelDateTimePicker.Children.Add(this.uiDateTimePickerDate);
            this.uiPanelDateTimePicker.Children.Add(this.uiDateTimePickerTime);
            this.uiPanelDateTimePicker.Children.Add(this.uiLabelDateTimeTitle);
            this.uiPanelDateTimePicker.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 195);
            this.uiPanelDateTimePicker.Name = "uiPanelDateTimePicker";
            this.uiPanelDateTimePicker.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelDateTimePicker.RoundedCornerRadius = 10;
            // 
            // uiDateTimePickerDate
            // 
            this.uiDateTimePickerDate.ArrowElement.TriangleColor = System.Drawing.Color.White;
            this.uiDateTimePickerDate.ArrowElementWidth = 40;
            this.uiDateTimePickerDate.DropDownBackColor = System.Drawing.Color.Black;
            this.uiDateTimePickerDate.DropDownButtons = ((Renvaren.UIElements.DateTimeButtons)(2));
            this.uiDateTimePickerDate.DropDownStyle = Renvaren.UIElements.UIComboBoxStyle.DropDownList;
            this.uiDateTimePickerDate.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiDateTimePickerDate.ForeColor = System.Drawing.Color.White;
            this.uiDateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.uiDateTimePickerDate.IsFocusable = false;
            this.uiDateTimePickerDate.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 30, 0, 0, 240, 40);
            this.uiDateTimePickerDate.Name = "uiDateTimePickerDate";
            // 
            // uiDateTimePickerTime
            // 
            this.uiDateTimePickerTime.ArrowElement.TriangleColor = System.Drawing.Color.White;
            this.uiDateTimePickerTime.ArrowElementWidth = 40;
            this.uiDateTimePickerTime.DropDownBackColor = System.Drawing.Color.Black;
            this.uiDateTimePickerTime.DropDownButtons = ((Renvaren.UIElements.DateTimeButtons)(2));
            this.uiDateTimePickerTime.DropDownStyle = Renvaren.UIElements.UIComboBoxStyle.DropDownList;
            this.uiDateTimePickerTime.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiDateTimePickerTime.ForeColor = System.Drawing.Color.White;
            this.uiDateTimePickerTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.uiDateTimePickerTime.IsFocusable = false;
            this.uiDateTimePickerTime.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 89, 0, 0, 240, 40);
            this.uiDateTimePickerTime.MinuteInterval = 1;
            this.uiDateTimePickerTime.Name = "uiDateTimePickerTime";
            this.uiDateTimePickerTime.TabIndex = 1;
            // 
            // uiLabelDateTimeTitle
            // 
            this.uiLabelDateTimeTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelDateTimeTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelDateTimeTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 111, 20);
            this.uiLabelDateTimeTitle.Name = "uiLabelDateTimeTitle";
            this.uiLabelDateTimeTitle.TabIndex = 2;
            this.uiLabelDateTimeTitle.Text = "Date & Time";
            // 
            // uiPanelDateTimeFormat
            // 
            this.uiPanelDateTimeFormat.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelDateTimeFormat.BorderThickness = 2;
            this.uiPanelDateTimeFormat.Children.Add(this.uiLabelFormatTitle);
            this.uiPanelDateTimeFormat.Children.Add(this.uiPanelTimeFormat);
            this.uiPanelDateTimeFormat.Children.Add(this.uiPanelDateFormat);
            this.uiPanelDateTimeFormat.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 195);
            this.uiPanelDateTimeFormat.Name = "uiPanelDateTimeFormat";
            this.uiPanelDateTimeFormat.Padding = new Renvaren.UIElements.Thickness(3);
            this.uiPanelDateTimeFormat.RoundedCornerRadius = 10;
            this.uiPanelDateTimeFormat.TabIndex = 1;
            // 
            // uiLabelFormatTitle
            // 
            this.uiLabelFormatTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelFormatTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelFormatTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 65, 20);
            this.uiLabelFormatTitle.Name = "uiLabelFormatTitle";
            this.uiLabelFormatTitle.Text = "Format";
            // 
            // uiPanelTimeFormat
            // 
            this.uiPanelTimeFormat.Children.Add(this.uiRadioButton24hr);
            this.uiPanelTimeFormat.Children.Add(this.uiRadioButton12hr);
            this.uiPanelTimeFormat.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 165, 39, 0, 0, 97, 81);
            this.uiPanelTimeFormat.Name = "uiPanelTimeFormat";
            this.uiPanelTimeFormat.TabIndex = 2;
            // 
            // uiRadioButton24hr
            // 
            this.uiRadioButton24hr.Checked = true;
            this.uiRadioButton24hr.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiRadioButton24hr.ForeColor = System.Drawing.Color.White;
            this.uiRadioButton24hr.IsFocusable = false;
            this.uiRadioButton24hr.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 68, 28);
            this.uiRadioButton24hr.Name = "uiRadioButton24hr";
            this.uiRadioButton24hr.TabIndex = 2;
            this.uiRadioButton24hr.Text = "24:00";
            // 
            // uiRadioButton12hr
            // 
            this.uiRadioButton12hr.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiRadioButton12hr.ForeColor = System.Drawing.Color.White;
            this.uiRadioButton12hr.IsFocusable = false;
            this.uiRadioButton12hr.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 42, 0, 0, 68, 28);
            this.uiRadioButton12hr.Name = "uiRadioButton12hr";
            this.uiRadioButton12hr.TabIndex = 1;
            this.uiRadioButton12hr.Text = "12:00";
            // 
            // uiPanelDateFormat
            // 
            this.uiPanelDateFormat.Children.Add(this.uiRadioButtonddmmyyyy);
            this.uiPanelDateFormat.Children.Add(this.uiRadioButtonmmddyyyy);
            this.uiPanelDateFormat.Children.Add(this.uiRadioButtonyyyymmdd);
            this.uiPanelDateFormat.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 39, 0, 0, 138, 133);
            this.uiPanelDateFormat.Name = "uiPanelDateFormat";
            this.uiPanelDateFormat.TabIndex = 3;
            // 
            // uiRadioButtonddmmyyyy
            // 
            this.uiRadioButtonddmmyyyy.Checked = true;
            this.uiRadioButtonddmmyyyy.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiRadioButtonddmmyyyy.ForeColor = System.Drawing.Color.White;
            this.uiRadioButtonddmmyyyy.IsFocusable = false;
            this.uiRadioButtonddmmyyyy.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 115, 28);
            this.uiRadioButtonddmmyyyy.Name = "uiRadioButtonddmmyyyy";
            this.uiRadioButtonddmmyyyy.TabIndex = 3;
            this.uiRadioButtonddmmyyyy.Text = "dd/mm/yyyy";
            // 
            // uiRadioButtonmmddyyyy
            // 
            this.uiRadioButtonmmddyyyy.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiRadioButtonmmddyyyy.ForeColor = System.Drawing.Color.White;
            this.uiRadioButtonmmddyyyy.IsFocusable = false;
            this.uiRadioButtonmmddyyyy.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 43, 0, 0, 115, 28);
            this.uiRadioButtonmmddyyyy.Name = "uiRadioButtonmmddyyyy";
            this.uiRadioButtonmmddyyyy.TabIndex = 1;
            this.uiRadioButtonmmddyyyy.Text = "mm/dd/yyyy";
            // 
            // uiRadioButtonyyyymmdd
            // 
            this.uiRadioButtonyyyymmdd.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiRadioButtonyyyymmdd.ForeColor = System.Drawing.Color.White;
            this.uiRadioButtonyyyymmdd.IsFocusable = false;
            this.uiRadioButtonyyyymmdd.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 87, 0, 0, 115, 28);
            this.uiRadioButtonyyyymmdd.Name = "uiRadioButtonyyyymmdd";
            this.uiRadioButtonyyyymmdd.TabIndex = 2;
            this.uiRadioButtonyyyymmdd.Text = "yyyy/mm/dd";
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // DateTimeSetupMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "DateTimeSetupMenu";
            this.Size = new System.Drawing.Size(272, 450);
            ((Renvaren.UIElements.Controls.UIElementControl)(this.uiElementPanelControl)).ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIGridPanel uiGridPanelBody;
        private Renvaren.UIElements.UIPanel uiPanelDateTimePicker;
        private Renvaren.UIElements.UIDateTimePicker uiDateTimePickerDate;
        private Renvaren.UIElements.UIDateTimePicker uiDateTimePickerTime;
        private Renvaren.UIElements.UILabel uiLabelDateTimeTitle;
        private Renvaren.UIElements.UIPanel uiPanelDateTimeFormat;
        private Renvaren.UIElements.UILabel uiLabelFormatTitle;
        private Renvaren.UIElements.UIPanel uiPanelTimeFormat;
        private Renvaren.UIElements.UIRadioButton uiRadioButton24hr;
        private Renvaren.UIElements.UIRadioButton uiRadioButton12hr;
        private Renvaren.UIElements.UIPanel uiPanelDateFormat;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonddmmyyyy;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonmmddyyyy;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonyyyymmdd;
    }
}
