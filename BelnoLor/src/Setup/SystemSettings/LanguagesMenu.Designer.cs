using System.Drawing;
using System.Windows.Forms;

namespace BelnoLor.Setup.SystemSettings
{
    partial class LanguagesMenu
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguagesMenu));
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanelLanguage = new Renvaren.UIElements.UIPanel();
            this.uiImageLanguage = new Renvaren.UIElements.UIImage();
            this.uiLabelLanguageTitle = new Renvaren.UIElements.UILabel();
            this.uiRadioButtonEnglish = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonChinese = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonTraditionalChinese = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonPortuguese = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonCzech = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonFinnish = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonRussian = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonFrench = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonSpanish = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonGerman = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonSvenska = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonItalian = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonTurkish = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonJapanese = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonKorean = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonPolska = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonHungarian = new Renvaren.UIElements.UIRadioButton();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Silver;
            // 
            // uiElementPanelControl.Children.Add
            // 
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiGridPanel
            // 
            // 
            // uiGridPanel.Children.Add
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanelLanguage, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            // 
            // uiGridPanelButtonFooter.Children.Add
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            // 
            // uiButton2
            // 
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanelLanguage
            // 
            // 
            // uiPanelLanguage.Children.Add
            // 
            this.uiPanelLanguage.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelLanguage.BorderThickness = 2;
            this.uiPanelLanguage.Children.Add(this.uiImageLanguage);
            this.uiPanelLanguage.Children.Add(this.uiLabelLanguageTitle);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonEnglish);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonChinese);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonTraditionalChinese);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonPortuguese);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonCzech);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonFinnish);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonRussian);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonFrench);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonSpanish);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonGerman);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonSvenska);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonItalian);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonTurkish);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonJapanese);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonKorean);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonPolska);
            this.uiPanelLanguage.Children.Add(this.uiRadioButtonHungarian);
            this.uiPanelLanguage.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelLanguage.Name = "uiPanelLanguage";
            this.uiPanelLanguage.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelLanguage.RoundedCornerRadius = 10;
            this.uiPanelLanguage.TabIndex = 1;
            // 
            // uiImageLanguage
            // 
            this.uiImageLanguage.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Normal;
            this.uiImageLanguage.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, -3, 34, 0, 0, 272, 349);
            this.uiImageLanguage.Name = "uiImageLanguage";
            // 
            // uiLabelLanguageTitle
            // 
            this.uiLabelLanguageTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelLanguageTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelLanguageTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 97, 20);
            this.uiLabelLanguageTitle.Name = "uiLabelLanguageTitle";
            this.uiLabelLanguageTitle.TabIndex = 1;
            this.uiLabelLanguageTitle.Text = "Languages";
            // 
            // uiRadioButtonEnglish
            // 
            this.uiRadioButtonEnglish.Checked = true;
            this.uiRadioButtonEnglish.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiRadioButtonEnglish.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonEnglish.IsFocusable = false;
            this.uiRadioButtonEnglish.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 4, 33, 0, 0, 76, 28);
            this.uiRadioButtonEnglish.Name = "uiRadioButtonEnglish";
            this.uiRadioButtonEnglish.TabIndex = 5;
            this.uiRadioButtonEnglish.Text = "English";
            // 
            // uiRadioButtonChinese
            // 
            this.uiRadioButtonChinese.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonChinese.IsFocusable = false;
            this.uiRadioButtonChinese.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 4, 314, 0, 0, 70, 28);
            this.uiRadioButtonChinese.Name = "uiRadioButtonChinese";
            this.uiRadioButtonChinese.TabIndex = 1;
            this.uiRadioButtonChinese.Text = "Chinese";
            // 
            // uiRadioButtonTraditionalChinese
            // 
            this.uiRadioButtonTraditionalChinese.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonTraditionalChinese.IsFocusable = false;
            this.uiRadioButtonTraditionalChinese.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 4, 354, 0, 0, 130, 28);
            this.uiRadioButtonTraditionalChinese.Name = "uiRadioButtonTraditionalChinese";
            this.uiRadioButtonTraditionalChinese.TabIndex = 2;
            this.uiRadioButtonTraditionalChinese.Text = "Traditional Chinese";
            // 
            // uiRadioButtonPortuguese
            // 
            this.uiRadioButtonPortuguese.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonPortuguese.IsFocusable = false;
            this.uiRadioButtonPortuguese.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 143, 113, 0, 0, 88, 28);
            this.uiRadioButtonPortuguese.Name = "uiRadioButtonPortuguese";
            this.uiRadioButtonPortuguese.TabIndex = 3;
            this.uiRadioButtonPortuguese.Text = "Portuguese";
            // 
            // uiRadioButtonCzech
            // 
            this.uiRadioButtonCzech.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonCzech.IsFocusable = false;
            this.uiRadioButtonCzech.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 4, 73, 0, 0, 60, 28);
            this.uiRadioButtonCzech.Name = "uiRadioButtonCzech";
            this.uiRadioButtonCzech.TabIndex = 4;
            this.uiRadioButtonCzech.Text = "Czech";
            // 
            // uiRadioButtonFinnish
            // 
            this.uiRadioButtonFinnish.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonFinnish.IsFocusable = false;
            this.uiRadioButtonFinnish.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 4, 113, 0, 0, 66, 28);
            this.uiRadioButtonFinnish.Name = "uiRadioButtonFinnish";
            this.uiRadioButtonFinnish.TabIndex = 5;
            this.uiRadioButtonFinnish.Text = "Finnish";
            // 
            // uiRadioButtonRussian
            // 
            this.uiRadioButtonRussian.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonRussian.IsFocusable = false;
            this.uiRadioButtonRussian.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 143, 153, 0, 0, 69, 28);
            this.uiRadioButtonRussian.Name = "uiRadioButtonRussian";
            this.uiRadioButtonRussian.TabIndex = 6;
            this.uiRadioButtonRussian.Text = "Russian";
            // 
            // uiRadioButtonFrench
            // 
            this.uiRadioButtonFrench.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonFrench.IsFocusable = false;
            this.uiRadioButtonFrench.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 4, 153, 0, 0, 64, 28);
            this.uiRadioButtonFrench.Name = "uiRadioButtonFrench";
            this.uiRadioButtonFrench.TabIndex = 7;
            this.uiRadioButtonFrench.Text = "French";
            // 
            // uiRadioButtonSpanish
            // 
            this.uiRadioButtonSpanish.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonSpanish.IsFocusable = false;
            this.uiRadioButtonSpanish.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 143, 194, 0, 0, 70, 28);
            this.uiRadioButtonSpanish.Name = "uiRadioButtonSpanish";
            this.uiRadioButtonSpanish.TabIndex = 8;
            this.uiRadioButtonSpanish.Text = "Spanish";
            // 
            // uiRadioButtonGerman
            // 
            this.uiRadioButtonGerman.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonGerman.IsFocusable = false;
            this.uiRadioButtonGerman.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 4, 194, 0, 0, 70, 28);
            this.uiRadioButtonGerman.Name = "uiRadioButtonGerman";
            this.uiRadioButtonGerman.TabIndex = 9;
            this.uiRadioButtonGerman.Text = "German";
            // 
            // uiRadioButtonSvenska
            // 
            this.uiRadioButtonSvenska.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonSvenska.IsFocusable = false;
            this.uiRadioButtonSvenska.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 143, 234, 0, 0, 72, 28);
            this.uiRadioButtonSvenska.Name = "uiRadioButtonSvenska";
            this.uiRadioButtonSvenska.TabIndex = 10;
            this.uiRadioButtonSvenska.Text = "Svenska";
            // 
            // uiRadioButtonItalian
            // 
            this.uiRadioButtonItalian.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonItalian.IsFocusable = false;
            this.uiRadioButtonItalian.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 4, 234, 0, 0, 62, 28);
            this.uiRadioButtonItalian.Name = "uiRadioButtonItalian";
            this.uiRadioButtonItalian.TabIndex = 11;
            this.uiRadioButtonItalian.Text = "Italian";
            // 
            // uiRadioButtonTurkish
            // 
            this.uiRadioButtonTurkish.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonTurkish.IsFocusable = false;
            this.uiRadioButtonTurkish.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 143, 73, 0, 0, 67, 28);
            this.uiRadioButtonTurkish.Name = "uiRadioButtonTurkish";
            this.uiRadioButtonTurkish.TabIndex = 12;
            this.uiRadioButtonTurkish.Text = "Turkish";
            // 
            // uiRadioButtonJapanese
            // 
            this.uiRadioButtonJapanese.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonJapanese.IsFocusable = false;
            this.uiRadioButtonJapanese.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 4, 275, 0, 0, 77, 28);
            this.uiRadioButtonJapanese.Name = "uiRadioButtonJapanese";
            this.uiRadioButtonJapanese.TabIndex = 13;
            this.uiRadioButtonJapanese.Text = "Japanese";
            // 
            // uiRadioButtonKorean
            // 
            this.uiRadioButtonKorean.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonKorean.IsFocusable = false;
            this.uiRadioButtonKorean.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 143, 275, 0, 0, 66, 28);
            this.uiRadioButtonKorean.Name = "uiRadioButtonKorean";
            this.uiRadioButtonKorean.TabIndex = 15;
            this.uiRadioButtonKorean.Text = "Korean";
            // 
            // uiRadioButtonPolska
            // 
            this.uiRadioButtonPolska.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonPolska.IsFocusable = false;
            this.uiRadioButtonPolska.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 143, 33, 0, 0, 62, 28);
            this.uiRadioButtonPolska.Name = "uiRadioButtonPolska";
            this.uiRadioButtonPolska.TabIndex = 17;
            this.uiRadioButtonPolska.Text = "Polska";
            // 
            // uiRadioButtonHungarian
            // 
            this.uiRadioButtonHungarian.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiRadioButtonHungarian.IsFocusable = false;
            this.uiRadioButtonHungarian.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 143, 314, 0, 0, 83, 28);
            this.uiRadioButtonHungarian.Name = "uiRadioButtonHungarian";
            this.uiRadioButtonHungarian.TabIndex = 15;
            this.uiRadioButtonHungarian.Text = "Hungarian";
            // 
            // LanguagesMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "LanguagesMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIPanel uiPanelLanguage;
        private Renvaren.UIElements.UILabel uiLabelLanguageTitle;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonEnglish;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonChinese;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonTraditionalChinese;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonPortuguese;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonCzech;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonFinnish;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonRussian;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonFrench;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonSpanish;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonGerman;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonSvenska;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonItalian;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonTurkish;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonJapanese;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonKorean;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonPolska;
        private Renvaren.UIElements.UIImage uiImageLanguage;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonHungarian;
    }
}
