namespace BelnoLor.Skins
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Renvaren.Controls;
    using Renvaren.Controls.OutlookControls;
    using Renvaren.Controls.SmartGrid;
    using Renvaren.Drawing;
    using Renvaren.UICharts;
    using Renvaren.UIElements;
    using Renvaren.UIElements.Controls;
    using System.Drawing;
    using System.Drawing.Drawing2D;


    #region API Doc
    // <sumary>
    // This class provides all of the required pieces to
    // utilize a skin with minimal effort on the part of the
    // view developer.
    // 
    // All GUI components should now call the appropriate method
    // here to select the proper colors, fonts, and other
    // miscellaneous theme related UI elements.  If no override is
    // provided in the derived class, these will default to the Windows
    // look and feel.
    // </sumary>
    #endregion
    public abstract class AbstractSkinTemplate
    {
        #region Constants

        /// <summary>
        /// The common border width; applied unless an overload removes it with -1.
        /// </summary>
        private const int BORDER_THICKNESS = 2;
        private const int BORDER_ROUNDED_RADIUS = 5;

        #endregion

        #region Member Fields

        private ABaseImageLoader mABaseImageLoader;
		private IFontManager mIFontManager;

        #region Skin graphical appearance gradientColor objects

        protected GradientColor pBackgroundgradientColor;
        protected GradientColor pMsgBoxBackgroundgradientColor;
        protected GradientColor pButtongradientColor;
        protected GradientColor pFooterButtongradientColor;

        #endregion

        private Bitmap mBmpArrow;

        /// <summary>
        /// The fixed size of every footer button themed by applyUIButtonThemeFooterButton.
        /// </summary>
        private readonly Size FOOTER_BUTTON_SZ = new Size(87, 60);

        #endregion

        #region Template Methods

        #region API Doc
        // <sumary>
        // Gets the gradient color for the skin background of the MsgBox
        // </sumary>
        #endregion
        protected abstract GradientColor getMessageBoxBackgroundGradientColor();

        #region API Doc
        // <sumary>
        // Gets the gradient color for general skin background of the UI
        // </sumary>
        #endregion
        protected abstract GradientColor getBackgroundGradientColor();

        #region API Doc
        // <sumary>
        // Gets the background color of this skin - mostly used for non gradient consumers
        // </sumary>
        #endregion
        public abstract Color getBackgroundColor();
        protected abstract Color getContrastingBackGroundColor();

        #region API Doc
        // <sumary>
        // Gets the gradient color for controls such as UIRollerPicker, UINumeric, UIComboBox
        // </sumary>
        #endregion
        protected abstract GradientColor getButtonGradientColor();

        #region API Doc
        // <sumary>
        // Gets the gradient color for UIButton which are call in the footer
        // </sumary>
        #endregion
        protected abstract GradientColor getFooterButtonGradientColor();

        #region API Doc
        // <sumary>
        // Gets the color for the general text on the skin, it should contrast with the general background color
        // </sumary>
        #endregion
        public abstract Color getTextColor();
        public abstract Color getTextContrastingTextColor();

        #region API Doc
        // <sumary>
        // Gets the color for the emphasized text, for example set by the applyUILabelHeaderTheme method
        // </sumary>
        #endregion
        public abstract Color getHighlightTextColor();

        #region API Doc
        // <sumary>
        // Gets the color for the controls border contrasting with the background
        // </sumary>
        #endregion
        public abstract Color getBorderColor();

        #region API Doc
        // <sumary>
        // Gets the color for the the transparent color to blend the image when using the UIImage control
        // </sumary>
        #endregion
        public abstract Color getTransparentImgColor();

        #region API Doc
        // <sumary>
        // gets the backgroun color for the listview
        // </sumary>
        #endregion
        public abstract Color getListViewBackgroundColor();

        #region API Doc
        // <sumary>
        // get the line colors to be used for plot charts
        // </sumary>
        #endregion
        public abstract Color[] getPlotChartColor();

        #region API Doc
        // <sumary>
        // get the line colors to be used for locator charts
        // </sumary>
        #endregion
        public abstract Color[] getLocatorChartColor();
        #endregion

        #region Protected Methods
        private Font getFontFromFactory(FontTypeSizeE f)
        {
            return mIFontManager.GetFont(f);
        }
        #endregion

        #region Initialization

        /// <summary>
        /// The font manager and image loader are created here, before any theming call; isLocal is
        /// passed straight to the image loader's Init.
        /// </summary>
        public AbstractSkinTemplate(bool isLocal)
        {
			mIFontManager = new FontManagerv1();
            // image factory - not needed with gradient UI, needed only on TopMenu 
            mABaseImageLoader = new FileBasedImageLoader();
            mABaseImageLoader.Init(isLocal);
        }
        #endregion
        
        #region Theming

		protected Color GetUiTextBoxBackColor()
		{
			return Color.White;
		}

		protected Color GetUiTextBoxForeColor()
		{
			return Color.Black;
		}

        #region Temporary workaround for displaying "disabled" controls, once the disabled state is supported this can be removed
        /// <summary>
        /// A new all-transparent gradient is built on every read, so each control gets its own
        /// instance.
        /// </summary>
        private GradientColor UITransparentGColor
        {
            get
            {
                return new GradientColor(Color.Transparent, Color.Transparent, Color.Transparent, Color.Transparent, Renvaren.Drawing.FillDirection.Horizontal);
            }
        }

        protected Font getFontPt11Bold()
        {
            return getFontFromFactory(FontTypeSizeE.Pt11Bold);
        }

        protected Font getFontPt9Bold()
        {
            return getFontFromFactory(FontTypeSizeE.Pt9Bold);
        }

        #region API Doc
        // <sumary>
        // For Changing the common font type
        // </sumary>
        /// <param name="value"> font name or type</param>
        #endregion
        public string FontCommon { set { mIFontManager.FontCommon = value; } }

        #region API Doc
        // <sumary>
        // Initializing the BmpArrow field with a 1x1 gray bitmap if it is null and returning it
        // </sumary>
        #endregion
        public Bitmap GetBitmapForTransparentArrowBmp()
        {
            // The arrow bitmap is created lazily on the first call and cached, so every later call
            // returns the same 1x1 gray instance; callers share it and must not dispose or modify
            // it.
            if(mBmpArrow==null)
            {
                Bitmap bmp= new Bitmap(1,1);
                using(Graphics g= Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Gray);
                }
                mBmpArrow= bmp;
            }
            return mBmpArrow;
        }
        #endregion
        /// <summary>
        /// sets the border thickness of the disabled background to zero
        /// </summary>
        /// <param name="r"></param>
        private void disableBackgroundSetup(UIElement r)
        {
            r.DisabledBackground.BorderThickness = 0;
        }

        public void applyUIScrollIndicator(UIScrollIndicator ind)
        {
            ind.Thumb.BackColor = getHighlightTextColor();
        }

        public void applyUIElementControlTheme(UIElementControl uiElementControl)
        {
            uiElementControl.BackgroundGradient = getBackgroundGradientColor();
        }

        public void applyUIElementControlTheme4MsgBox(UIElementControl uiElementControl)
        {
            uiElementControl.BackgroundGradient = getMessageBoxBackgroundGradientColor();
            uiElementControl.BorderThickness = 3;
            uiElementControl.BorderColor = getContrastingBackGroundColor();
        }

        public void applyUIGridTheme(UIGridPanel p)
        {
            disableBackgroundSetup(p);
        }

        public void applyUILabelHeaderTheme(UILabel uiLabel)
        {
            applyUILabelHeaderTheme(uiLabel, false, FontTypeSizeE.Pt13Bold);
        }

        public void applyWinFormLabelHeaderTheme(Label uiLabel, bool changeTextColor)
        {
            uiLabel.Font = getFontFromFactory(FontTypeSizeE.Pt13Bold);
            if (changeTextColor)
            {
                uiLabel.ForeColor = getHighlightTextColor();
            }
        }

        public void applyUILabelHeaderTheme(UILabel uiLabel, bool removeborder)
        {
            applyUILabelHeaderTheme(uiLabel, removeborder, FontTypeSizeE.Pt13Bold);
        }

        public void applyUILabelHeaderTheme(UILabel uiLabel, bool removeborder, FontTypeSizeE fontType)
        {
            uiLabel.Font = getFontFromFactory(fontType);
            uiLabel.ForeColor = getHighlightTextColor();
            if (removeborder)
            {
                // A border thickness of -1 is what the label uses to mean no border; the header
                // overloads only touch the border when removeborder is true and otherwise leave
                // the label's existing border as it was.
                uiLabel.BorderThickness = -1;
            }
        }

        public void applyUIAnimatedLabel(UIAnimatedLabel uiLabel)
        {
            uiLabel.Font = getFontPt11Bold();
            uiLabel.ForeColor = getTextContrastingTextColor();
        }

        public void applyUILabelColorOnly(UILabel uiLabel)
        {
            uiLabel.ForeColor = getTextColor();
        }

        public void applyLabelRegularTheme(Label lbl)
        {
            lbl.Font = getFontFromFactory(FontTypeSizeE.Pt11Bold);
        }

        public void applySmartGridTheme(SmartGrid s)
        {
            s.HeaderFont = this.getFontPt9Bold();
        }

        public void applySmartGridStyleHeaderTheme(Style s)
        {
            s.Font = this.getFontPt9Bold();
        }

        public void applyUILabelRegularTheme(UILabel uiLabel)
        {
            applyUILabelRegularTheme(uiLabel, getTextColor(), true,FontTypeSizeE.Pt11Bold);
        }

        public void applyUILabelRegularTheme(UILabel uiLabel, bool removeBorderThickness)
        {
            applyUILabelRegularTheme(uiLabel, getTextColor(), removeBorderThickness,FontTypeSizeE.Pt11Bold);
        }

        public void applyUILabelRegularTheme(UILabel uiLabel, FontTypeSizeE f)
        {
            applyUILabelRegularTheme(uiLabel, getTextColor(), true, f);
            
        }
        public void applyUILabelRegularTheme(UILabel uiLabel, FontTypeSizeE f, Color c)
        {
            applyUILabelRegularTheme(uiLabel, c, true, f);

        }


        public void applyUILabelRegularTheme(UILabel uiLabel, Color foreColor, bool removeBorderThickness,FontTypeSizeE f)
        {
            uiLabel.Font = getFontFromFactory(f);
            uiLabel.ForeColor = foreColor;
            if (removeBorderThickness)
            {
                // -1 removes the border entirely; the else branch draws a one pixel border in the
                // contrasting background colour instead.
                uiLabel.BorderThickness = -1;
            }
            else
            {
                uiLabel.BorderColor = getContrastingBackGroundColor();
                uiLabel.BorderThickness = 1;
            }
            // The disabled background is reset after the border choice, so a disabled label never
            // shows a border regardless of which branch ran.
            disableBackgroundSetup(uiLabel);
        }

        public void applyUiLabelFontOnly(UILabel uiLabel, FontTypeSizeE f)
        {
            applyUiLabelTheme(uiLabel, f, ThemeColorE.NoColor);
        }

        public void applyUiLabelTheme(UILabel uiLabel, FontTypeSizeE f, ThemeColorE t)
        {
            uiLabel.Font = getFontFromFactory(f);
            // NoColor leaves the label's current fore colour untouched, which is how
            // applyUiLabelFontOnly changes only the font.
            if (t != ThemeColorE.NoColor)
            {
                // Any ThemeColorE value other than the two handled cases falls through to
                // Transparent, which makes the text invisible.
                Color c = Color.Transparent;
                switch(t)
                {
                        case ThemeColorE.HighlightTextColor:
                        c = getHighlightTextColor();
                        break;
                    case ThemeColorE.TextColor:
                        c = getTextColor();
                        break;
                }
                uiLabel.ForeColor = c;
            }
        }

        public void applyUILinkLabelRegularTheme(UILinkLabel uiLinkLabel)
        {
            uiLinkLabel.ActiveLinkColor = getHighlightTextColor(); 
            uiLinkLabel.BorderColor = getBorderColor();
            uiLinkLabel.BorderThickness = 1;
            uiLinkLabel.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;

            uiLinkLabel.Font = getFontPt11Bold();
            uiLinkLabel.ForeColor = getTextColor();
            

        }

        public void applyUIComboBoxTheme(UIComboBox c)
        {
            c.BackgroundGradient = getButtonGradientColor();
            c.ForeColor = getTextColor();
            c.IsFocusable = false;
            c.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;
            // The drop-down list copies the combo box's gradient, colour, font and height, so it
            // must run after those are set on the combo box itself; if the drop-down content is
            // not a UIListView it is left unthemed.
            UIListView uilist = c.DropDownContent as UIListView; ;
            if (uilist != null)
            {
                uilist.BackgroundGradient = c.BackgroundGradient;
                uilist.ForeColor = c.ForeColor;
                uilist.Font = c.Font;
                uilist.SelectedFont = c.Font;
                // The list height is set equal to the combo box height, so the drop-down opens at
                // the same height as the closed control.
                uilist.Height = c.Height;
                uilist.BounceMode = Renvaren.UIElements.BounceMode.None;
            }
        }

        #region API Doc
        // <sumary>
        // This method will apply the skin to the ImageButton control this
        // will go back to Flat Border Style with no Border Size
        // </sumary>
        // <param name="imgbtn">
        // imgbtn to skin
        // </param>
        #endregion
        public void applyImageButtonTheme(ImageButton imgbtn )
        {
            imgbtn.BorderSize=0;
            imgbtn.BorderStyle = RenvarenBorderStyle.Flat;
        }

        public void applyUIButtonTheme(UIButton uiButton, FontTypeSizeE type)
        {
            uiButton.Font = getFontFromFactory(type);
            uiButton.ForeColor = getTextColor();            
            uiButton.BackgroundGradient = getFooterButtonGradientColor();
            uiButton.BorderColor = getBorderColor();
            uiButton.ImageTransparentColor = getTransparentImgColor();
            uiButton.PressedContentOffset = 5;
            uiButton.IsFocusable = false;
            // A transparent pressed background keeps the footer gradient visible while pressed;
            // the press is shown only by moving the content 5 pixels.
            uiButton.PressedBackground.BackColor = Color.Transparent;
            uiButton.BorderThickness = BORDER_THICKNESS;
        }
        public void applyUIButtonTheme(UIButton uiButton)
        {
            applyUIButtonTheme(uiButton, FontTypeSizeE.Pt13Bold);
        }


        public void applyUIButtonTheme(UIButton uiButton, int pressedContentOffset, bool removeBorderThickness)
        {
            uiButton.Font = getFontFromFactory(FontTypeSizeE.Pt13Bold);
            uiButton.ForeColor = getTextColor();            
            uiButton.BackgroundGradient = getFooterButtonGradientColor();
            uiButton.BorderColor = getBorderColor();
            uiButton.ImageTransparentColor = getTransparentImgColor();
            uiButton.PressedContentOffset = pressedContentOffset;
            uiButton.IsFocusable = false;
            uiButton.PressedBackground.BackColor = Color.Transparent;
            // Unlike the other overload, this one leaves the border thickness unchanged when
            // removeBorderThickness is false rather than forcing BORDER_THICKNESS.
            if (removeBorderThickness)
            {
                uiButton.BorderThickness = -1;
            }
        }

        public void applyUIButtonThemeFooterButton(UIButton uiButton)
        {
            // The base button theme runs first and its border colour is then overridden with light
            // gray, so the order of these calls matters.
            applyUIButtonTheme(uiButton);
            // Footer buttons use a larger corner radius (15) than the common BORDER_ROUNDED_RADIUS
            // of 5 and a fixed 87 x 60 size.
            uiButton.RoundedCornerRadius = 15;
            uiButton.BorderThickness = BORDER_THICKNESS;
            uiButton.BorderColor = Color.LightGray;
            uiButton.Size = FOOTER_BUTTON_SZ;
        }

        public void applyUIHeaderButtonThemeWithImageOnly(UIButton uiButton)
        {
            // Image-only header buttons draw no border and no background, and the content moves
            // just 1 pixel when pressed.
            uiButton.BorderThickness = -1;
            uiButton.PressedContentOffset = 1;
            uiButton.IsFocusable = false;
            uiButton.BackColor = Color.Transparent;
            uiButton.PressedBackground.BackColor = Color.Transparent;
            uiButton.ImageTransparentColor = getTransparentImgColor();
            disableBackgroundSetup(uiButton);
        }

        public void applyUIImageButtonTheme(UIButton uiButton)
        {
            uiButton.Font =  getFontPt9Bold();
            uiButton.ForeColor = getTextColor();
            // A gradient whose four stops are all transparent lets the parent background show
            // through the button.
            uiButton.BackgroundGradient = UITransparentGColor;
            uiButton.BorderColor = getBorderColor();
            uiButton.ImageTransparentColor = getTransparentImgColor();
            disableBackgroundSetup(uiButton);
        }


        #region API Doc
        // <sumary>
        // This method applies the Rounded Radius
        // </sumary>
        // <parameter name="button">
        // Button to supply with the radius
        // </parameter>
        // <parameter name="radius">
        // The radius to apply to the button
        // </parameter>
        #endregion
        public void applyUIButtonRoundedRadius(UIButton button, int radius)
        {
            button.RoundedCornerRadius = radius;
            // Applying the radius to all corners overrides any per-corner style that was set
            // earlier on the button.
            button.RoundedCornerStyles = RoundedCornerStyles.All;
        }

        public void applyUIRollerTheme(UIRoller uiroller)
        {
            uiroller.Font = getFontFromFactory(FontTypeSizeE.Pt20);
            uiroller.SelectedFont = getFontFromFactory(FontTypeSizeE.Pt20);
        }

        public void applyUIRollerPickerTheme(UIRollerPicker uirollerpicker)
        {
            uirollerpicker.BackgroundGradient = getButtonGradientColor();
            uirollerpicker.ForeColor = getTextColor();
            uirollerpicker.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;
        }

        #region API Doc
        // <sumary>
        // This applies the colors for background and border to the UIPanel 
        // using the getBorderColor to the uiPanel
        // </sumary>
        #endregion
        public void applyUIPanelTheme(UIPanel uiPanel)
        {
            applyUIPanelTheme(uiPanel, false);
        }

        #region API Doc
        // <sumary>
        // This applies the colors for background and border to the UIPanel 
        // using the getBorderColor to the uiPanel
        // And making the background color contrast depending in the bool parameter.
        // </sumary>
        #endregion
        public void applyUIPanelTheme(UIPanel uiPanel, bool addbackgroundColor)
        {
            applyUIPanelTheme(uiPanel, addbackgroundColor, false);
        }

        public void applyUIPanelTheme(UIPanel uiPanel, bool addbackgroundColor, bool addRoundedBorder)
        {
            uiPanel.BorderColor = getBorderColor();
            uiPanel.IsFocusable = false;
            // Scrolling is switched off and scroll bars hidden, so panel content that does not fit
            // is clipped.
            uiPanel.EnableScroll = false;
            uiPanel.ScrollBarsVisibility = ScrollBars.None;
            uiPanel.BorderThickness = BORDER_THICKNESS;
            if (addRoundedBorder)
            {
                uiPanel.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;
            }
            if (addbackgroundColor)
            {
                // The contrasting colour is applied only on request; otherwise the panel keeps its
                // current back colour.
                uiPanel.BackColor = getContrastingBackGroundColor();
            }
        }

        public void applyUICheckBoxTheme(UICheckBox uiCheckBox)
        {
            uiCheckBox.ForeColor = getTextColor();
            uiCheckBox.Font = getFontPt11Bold();
            uiCheckBox.IsFocusable = false;
        }

        public void applyUIChartTheme(UIChart uiChart)
        {
            uiChart.Font = getFontFromFactory(FontTypeSizeE.Pt13Bold);
            uiChart.ForeColor = getHighlightTextColor();
            uiChart.AxisY.Labels.ForeColor = getTextColor();
            uiChart.AxisX.Labels.ForeColor = getTextColor();
        }

        //Parameters: HeaderLabel Definition
        public void applyUIOptionViewTheme_LabelDef(UIOptionView uiOptionView, bool addBorderThickness, bool addBorderRadius)
        {
            uiOptionView.Font = getFontPt9Bold();
            uiOptionView.ForeColor = Color.Black;
            uiOptionView.HeaderFont = getFontFromFactory(FontTypeSizeE.Pt13Bold);
            uiOptionView.HeaderForeColor = getHighlightTextColor();
            uiOptionView.LabelForeColor = Color.Black; ;
            uiOptionView.SectionBorderColor = getBorderColor();
            // Rows use the system control colour and black text rather than skin colours, so
            // option rows look the same under every skin.
            uiOptionView.RowColor = SystemColors.Control;
            uiOptionView.SelectedForeColor = Color.Black;
            uiOptionView.BounceMode = Renvaren.UIElements.BounceMode.None;

            if (addBorderRadius)
            {
                uiOptionView.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;
            }
            if (addBorderThickness)
            {
                uiOptionView.BorderThickness = BORDER_THICKNESS;
                uiOptionView.BorderColor = getBorderColor();
            }
        }

        public void applyUIOptionViewTheme(UIOptionView uiOptionView, bool addBorderThickness, bool addBorderRadius)
        {
            uiOptionView.Font = getFontPt9Bold();
            uiOptionView.ForeColor = Color.Black;
            uiOptionView.HeaderFont = getFontFromFactory(FontTypeSizeE.Pt13Bold);
            uiOptionView.HeaderForeColor = getHighlightTextColor();
            uiOptionView.LabelFont = getFontPt9Bold();
            uiOptionView.LabelForeColor = Color.Black; ;
            uiOptionView.SectionBorderColor = getBorderColor();
            uiOptionView.RowColor = SystemColors.Control;
            uiOptionView.SelectedForeColor = Color.Black;
            uiOptionView.BounceMode = Renvaren.UIElements.BounceMode.None;

            if (addBorderRadius)
            {
                uiOptionView.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;
            }
            if (addBorderThickness)
            {
                uiOptionView.BorderThickness = BORDER_THICKNESS;
                uiOptionView.BorderColor = getBorderColor();
            }
        }

        public void applyUIOptionViewTheme(UIOptionView uiOptionView)
        {
            applyUIOptionViewTheme(uiOptionView, false, false);
        }

        public void applyOptionBasePageTheme(OptionBasePage optionBasePage)
        {
        }

        #region API Doc
        // <sumary>
        // This call the skin the UITabPanel
        // </sumary>
        // <param name="uiTabPanel">
        // UITabPanel to skin
        // </param>
        #endregion
        public void applyUITabPanelTheme(UITabPanel uiTabPanel)
        {
            // The pressed tab text gets the same font as the normal tab text so the tab does not
            // change size when pressed.
            uiTabPanel.Toolbar.ItemTemplate.PressedText.Font = getFontFromFactory(FontTypeSizeE.Pt13Bold); //Pt13Bold
            uiTabPanel.Toolbar.ItemTemplate.Font = getFontFromFactory(FontTypeSizeE.Pt13Bold);
            uiTabPanel.Font = getFontFromFactory(FontTypeSizeE.Pt13Bold);
            uiTabPanel.Toolbar.BackgroundGradient = getButtonGradientColor();

        }

        #region API Doc
        // <sumary>
        // This call the skin the UITabPage
        // </sumary>
        // <param name="uiTabPage">
        // UITabPage to skin
        // </param>
        #endregion
        public void applyUITabPageTheme(UITabPage uiTabPage)
        {
            uiTabPage.Font = getFontFromFactory(FontTypeSizeE.Pt10);
        }

        public void applyUITextBoxTheme(UITextBox uiTextBox)
        {
            applyUITextBoxTheme(uiTextBox, FontTypeSizeE.Pt13Bold);
        }

        public void applyUITextBoxTheme(UITextBox uiTextBox, FontTypeSizeE fontSize)
        {
            applyUITextBoxTheme(uiTextBox, fontSize, false);
        }

        public void applyUITextBoxTheme(UITextBox uiTextBox, FontTypeSizeE fontSize, bool addBorderThickness)
        {
            uiTextBox.BorderColor = getBorderColor();
            uiTextBox.BackColor = GetUiTextBoxBackColor();
            // Text boxes are not focusable, matching the other touch controls in this class.
            uiTextBox.IsFocusable = false;// the current behavior for touch screen
            uiTextBox.Font = getFontFromFactory(fontSize);
            uiTextBox.ForeColor = GetUiTextBoxForeColor();
            uiTextBox.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;
            if (addBorderThickness)
            {
                uiTextBox.BorderThickness = BORDER_THICKNESS;
            }
        }

        #region API Doc
        // <sumary>
        // This will apply the image transparency for the UIImage
        // </sumary>
        // <param name="uiImage">
        // Image to apply the transparency
        // </param>
        #endregion
        public void applyUIImageTheme(UIImage uiImage)
        {
            uiImage.ImageTransparentColor = getTransparentImgColor();
            uiImage.BorderThickness = -1;
            uiImage.ImageSizeMode = ImageSizeMode.StretchImage;
            uiImage.IsFocusable = false;
            disableBackgroundSetup(uiImage);
        }

        #region API Doc
        // <sumary>
        // This call the applyUIListViewTheme with the Boolean false.
        // </sumary>
        // <param name="uiListView">
        // UI List View to apply the skin 
        // </param>
        #endregion
        public void applyUIListViewTheme(UIListView uiListView)
        {
            applyUIListViewTheme(uiListView, false);
        }

        #region API Doc
        // <sumary>
        // This apply the skin to the UIListView with border radius if the boolean is true
        // Using the propeties that are included in AbstracSkinTemplate:
        // Font, SelectedFont, BorderColor,ForeColor,BounceMode
        // </sumary>
        // <param name="uiListView">
        // UIListView control the apply skin
        // </param>
        // <param name="addBorderRadius">
        // If this is true, the uilistView will add border radius
        // </param>
        #endregion
        public void applyUIListViewTheme(UIListView uiListView, bool addBorderRadius)
        {
            uiListView.Font = getFontPt9Bold();
            uiListView.SelectedFont = getFontPt9Bold();
            uiListView.ForeColor = getTextColor();
            uiListView.BorderColor = getBorderColor();
            uiListView.BounceMode = Renvaren.UIElements.BounceMode.None;
            if(addBorderRadius)
            {
                uiListView.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;
            }
            // The border thickness is always set, even when no rounded radius is requested.
            uiListView.BorderThickness = BORDER_THICKNESS;
        }


        public void applyUIListViewTheme2(UIListView uiListView)
        {
            uiListView.BounceMode = Renvaren.UIElements.BounceMode.None;
            uiListView.BackColor = Color.Transparent;
            uiListView.CellMinimumSize = new Size(30, 40);
            uiListView.HorizontalAlignment = HAlignment.Left;
            uiListView.ScrollBarsMode = ScrollBarsMode.OverContent;
            uiListView.VerticalScrollBarSize = 30;
            uiListView.Font = getFontPt9Bold();
            uiListView.SelectedFont = getFontPt9Bold();
            uiListView.ForeColor = getTextColor();
            uiListView.BorderColor = getBorderColor();
        }


        public void applyUIListViewThemePure(UIListView uiListView)
        {
            uiListView.Font = getFontFromFactory(FontTypeSizeE.Pt13);//by default: Pt13Style, 13F
            uiListView.SelectedFont = getFontFromFactory(FontTypeSizeE.Pt13Bold);
            uiListView.ForeColor = getTextColor();
            uiListView.BorderColor = getBorderColor();
            uiListView.BounceMode = Renvaren.UIElements.BounceMode.None;
        }

        #region API Doc
        // <sumary>
        // This aplies the theme to the UIListView with bigger cells and fonts
        // </sumary>
        // <param name="uiListView">
        // The UIListView to apply the theme.
        // </param>
        #endregion
        public void applyUIListViewThemeBig(UIListView uiListView)
        {
            uiListView.BackColor = getListViewBackgroundColor();
            uiListView.CellMinimumSize = new Size(30, 40);
            uiListView.Font = getFontFromFactory(FontTypeSizeE.Pt13);
            uiListView.SelectedFont = getFontFromFactory(FontTypeSizeE.Pt13Bold);
            uiListView.ForeColor = getTextColor();
            uiListView.HorizontalAlignment = HAlignment.Stretch;
            uiListView.BounceMode = Renvaren.UIElements.BounceMode.None;
        }

        #region API Doc
        // <sumary>
        // This apply the theme to the UIScrollBar with the BackgroundGradient,BorderColor
        // </sumary>
        // <param name="uiScrollBar">
        // UIScrollBar which it need to appy the theme
        // </param>
        #endregion
        public void applyUIScrollBarTheme(UIScrollBar uiScrollBar)
        {
            uiScrollBar.BackgroundGradient = getButtonGradientColor();
            uiScrollBar.BorderColor = getBorderColor();
        }

        public void applyUIScrollBarTheme2(UIScrollBar uiScrollBar)
        {
            uiScrollBar.BackgroundGradient = getButtonGradientColor();
            uiScrollBar.BorderColor = getBorderColor();
            uiScrollBar.ArrowButtonsLayout = ScrollBarArrowButtonsLayout.Edges;
            uiScrollBar.MinimalThumbSize = 40;
            uiScrollBar.Orientation = Orientation.Vertical;
        }

        #region API Doc
        // <sumary>
        // This apply theme to the UISwitchButton control
        // </sumary>
        // <param name="uiSwitchButton">
        // The switch control which it need to apply the theme
        // </param>
        #endregion
        public void applyUISwitchButtonTheme(UISwitchButton uiSwitchButton)
        {
            uiSwitchButton.Font = getFontPt9Bold();
            uiSwitchButton.ForeColor = getTextColor();
        }

        #region API Doc
        // <sumary>
        // This apply theme to the UIProgressBar with custom gradient
        // colors for the background,progressfill colors and font
        // </sumary>
        // <param name="uiProgressBar">
        // UiProgressBar to apply the theme
        // </param>
        // <param name="fontType">
        // Which font from the factory want to apply to the control
        // </param>
        #endregion
        public void applyUIProgressBarTheme(UIProgressBar uiProgressBar, FontTypeSizeE fontType)
        {
            // Black background with a DodgerBlue fill; the font and border are then set by the
            // font-only method.
            applyUIProgressBarTheme(uiProgressBar, new GradientColor(Color.Black, Renvaren.Drawing.FillDirection.Horizontal), new GradientColor(Color.DodgerBlue, Renvaren.Drawing.FillDirection.Horizontal));
            applyUIProgressBarThemeChangeFontOnly(uiProgressBar, fontType);
        }

        public void applyUIProgressBarTheme(UIProgressBar uiProgressBar)
        {
            applyUIProgressBarTheme(uiProgressBar, new GradientColor(Color.Black, Renvaren.Drawing.FillDirection.Horizontal), new GradientColor(Color.DodgerBlue, Renvaren.Drawing.FillDirection.Horizontal));
            applyUIProgressBarThemeChangeFontOnly(uiProgressBar, FontTypeSizeE.Pt9);
        }
        #region API Doc
        // <sumary>
        // This apply theme to the UIProgressBar with default gradient colors
        // colors for the background,progressfill colors and font
        // </sumary>
        // <param name="uiProgressBar">
        // UiProgressBar to apply the theme
        // </param>
        #endregion
        public void applyUIProgressBarThemeData(UIProgressBar uiProgressBar)
        {
            // Red background with a green fill, so the unfilled remainder of the bar shows in red.
            applyUIProgressBarTheme(uiProgressBar, new GradientColor(Color.Red, Renvaren.Drawing.FillDirection.Horizontal), new GradientColor(Color.Green, Renvaren.Drawing.FillDirection.Horizontal));
            applyUIProgressBarThemeChangeFontOnly(uiProgressBar, FontTypeSizeE.Pt9);
        }

        public void applyUIProgressBarThemeChangeFontOnly(UIProgressBar uiProgressBar, FontTypeSizeE fontType)
        {
            uiProgressBar.Font = getFontFromFactory(fontType); // Normal for Wire, SmallRegular for Fiber
            uiProgressBar.BorderColor = getBorderColor();
            uiProgressBar.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;
        }

        private void applyUIProgressBarTheme(UIProgressBar uiProgressBar, GradientColor backgroundGradient, GradientColor fillColorGradient)
        {
            uiProgressBar.ForeColor = Color.White;
            uiProgressBar.BorderColor = getBorderColor();
            uiProgressBar.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;
            // A null background gradient leaves the progress bar's existing background in place;
            // the fill gradient is always assigned.
            if (backgroundGradient != null)
            {
                uiProgressBar.BackgroundGradient = backgroundGradient;
            }

            uiProgressBar.ProgressFill.Gradient = fillColorGradient;
        }

        public void applyUIDateTimePickerTheme(UIDateTimePicker uiDateTimePicker)
        {
            uiDateTimePicker.BackgroundGradient = getButtonGradientColor();
            uiDateTimePicker.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;
            uiDateTimePicker.BorderThickness = BORDER_THICKNESS;
            uiDateTimePicker.BorderColor = getBorderColor();
            uiDateTimePicker.ForeColor = getTextColor();
            uiDateTimePicker.TriangleColor = getTextColor();

            UIDateTimeForm uiDateTimeForm = uiDateTimePicker.DateTimeForm;
            uiDateTimeForm.BorderColor = getBorderColor();
            uiDateTimeForm.BorderThickness = BORDER_THICKNESS;
            uiDateTimeForm.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;
            // The date-time form title uses the contrasting colour on the plain background colour,
            // and the title shadow is made transparent.
            uiDateTimeForm.Title.ForeColor = getContrastingBackGroundColor();
            uiDateTimeForm.Title.ForeShadow = Color.Transparent;
            uiDateTimeForm.Title.BackColor = getBackgroundColor();
            uiDateTimeForm.Title.Font = getFontFromFactory(FontTypeSizeE.Pt13Bold);
            uiDateTimeForm.ForeColor = getContrastingBackGroundColor();
            uiDateTimeForm.BackColor = getBackgroundColor();
        }
        #region API Doc
        // <sumary>
        // This apply theme to the UIRadioButton control
        // </sumary>
        // <param name="uiRadioButton">
        // UIRadioButton to apply the theme
        // </param>
        #endregion
        public void applyUIRadioButtonTheme(UIRadioButton uiRadioButton)
        {
            uiRadioButton.Font = getFontPt11Bold();
            uiRadioButton.ForeColor = getTextColor();
            uiRadioButton.IsFocusable = false;
        }

        public void applyUIRadioButtonAndClearText(UIRadioButton uiRadioButton)
        {
            applyUIRadioButtonTheme(uiRadioButton);
            // Replaces the caption with a run of spaces so the radio button shows no visible text
            // but keeps the space a caption would take.
            uiRadioButton.Text = "          ";
        }

        #region API Doc
        // <sumary>
        // This apply theme to the UINumericUpDown with the paramater
        // of FontTypeSize
        // </sumary>
        // <param name="uiNumericUpDown">
        // UINumericUpDown to apply the theme
        // </param>
        // <param name="fontType">
        // Which font from the factory to apply to the control
        // </param>
        #endregion  
        public void applyUINumericUpDownTheme(UINumericUpDown uiNumericUpDown, FontTypeSizeE fontType)
        {
            uiNumericUpDown.BorderColor = getBorderColor();
            uiNumericUpDown.FocusedBackground.BorderColor = getBorderColor();
            uiNumericUpDown.ForeColor = getTextColor();
            uiNumericUpDown.Font = getFontFromFactory(fontType);
            uiNumericUpDown.MinusButton.BackgroundGradient = getButtonGradientColor();
            uiNumericUpDown.PlusButton.BackgroundGradient = getButtonGradientColor();
            uiNumericUpDown.MinusButton.ForeColor = getTextColor();
            uiNumericUpDown.PlusButton.ForeColor = getTextColor();
            uiNumericUpDown.IsFocusable = false;
        }

        #region API Doc
        /// <sumary>
        /// this method applies the theme to the UISwitchButton with user images On and Off
        /// </sumary>
        /// <param name="uiSwitchButton">
        /// The UISwitchButton control which need the images and skin
        /// </param>
        #endregion
        public void applyUISwitchOnOffImages(UISwitchButton uiSwitchButton)
        {
            uiSwitchButton.ImageTransparentColor = getTransparentImgColor();
            // The loader returns an Image; the cast to Bitmap throws if the loaded switch image is
            // not a Bitmap.
            uiSwitchButton.CheckedBoxImage = (Bitmap)GetImageFromSwitchImgList(SwitchImgIDX.On);
            uiSwitchButton.UncheckedBoxImage = (Bitmap)GetImageFromSwitchImgList(SwitchImgIDX.Off);
            uiSwitchButton.RoundedCornerRadius = BORDER_ROUNDED_RADIUS;
            uiSwitchButton.IsFocusable = false;
        }

        #endregion

        #region Image Loader

        #region API Doc
        // <sumary>
        // This is a Wrapper where the actual called method will be defined in the des Template
        // </sumary>
        #endregion
        public Image GetImageFromAutotestImgList(AutotestImgIDX idx)
        {
            return mABaseImageLoader.GetImageFromAutotestImgList(idx);
        }
        public Image GetImageSetRefFiberImgList(AutotestFiberImgProbeIDX idx)
        {
            return mABaseImageLoader.GetImageSetRefFiberImgList(idx);
        }
        
        #region API Doc
        // <sumary>
        // This is just a wrapper where the actual called method is defined in the des Template
        // </sumary>
        #endregion
        public Image GetImageFromFiberImgList(FiberImgIDX idx)
        {
            return mABaseImageLoader.GetImageFromFiberImgList(idx);
        }

        #region API Doc
        // <sumary>
        // This is just a wrapper where the actual called method is defined in the des Template
        // </sumary>
        #endregion
        public Image GetImageFromNotificationImgList(NotificationImgIDX idx)
        {
            return mABaseImageLoader.GetImageFromNotificationImgList(idx);
        }

        #region API Doc
        // <sumary>
        // This is just a wrapper where the actual called method is defined in the des Template
        // </sumary>
        #endregion
        public Image GetImageFromStatusBar(StatusBarImgIDX idx)
        {
            return mABaseImageLoader.GetImageFromStatusBar(idx);
        }

        #region API Doc
        // <sumary>
        // This is just a wrapper where the actual called method is defined in the des Template
        // </sumary>
        #endregion
        public Image GetImageFromFooterButtonImgList(FooterButtonImgIDX idx)
        {
            return mABaseImageLoader.GetImageFromFooterButtonImgList(idx);
        }

        #region API Doc
        // <sumary>
        // This is just a wrapper where the actual called method is defined in the des Template
        // </sumary>
        #endregion
        public Image GetImageFromMiscImgList(MiscImgIDX idx)
        {
            return mABaseImageLoader.GetImageFromMiscImgList(idx);
        }
        
        #region API Doc
        // <sumary>
        // This is just a wrapper where the actual called method is defined in the des Template
        // </sumary>
        #endregion
        public Image GetImageFromToolsImgList(ToolsImgIDX idx)
        {
            return mABaseImageLoader.GetImageFromToolsImgList(idx);
        }
        
        #region API Doc
        // <sumary>
        // This is just a wrapper where the actual called method is defined in the des Template
        // </sumary>
        #endregion
        public Image GetImageFromCopperImgList(CopperImgIDX idx)
        {
            return mABaseImageLoader.GetImageFromCopperImgList(idx);
        }
        
        #region API Doc
        // <sumary>
        // This is just a wrapper where the actual called method is defined in the des Template
        // </sumary>
        #endregion
        public Image GetImageFromSwitchImgList(SwitchImgIDX idx)
        {
            return mABaseImageLoader.GetImageFromSwitchImgList(idx);
        }

        public Image GetImageAutotestFiberImgList(AutotestFiberImgProbeIDX idx)
        {
            return mABaseImageLoader.GetImageAutotestFiberImgList(idx);
        }



        #endregion

        #region SplashScreen
        #region API Doc
        // <sumary>
        // Returns the default file path name for the Common SplashScreen
        // </sumary>
        #endregion
        public static string Common_SplashScreenFileName()
        {
            return @"\ResidentFlash2\Sigma\Images\Themes\Common\SplashScreen\yinyang.png";
        }
        #region API Doc
        // <sumary>
        // Returns the default file path name for the WireXpert and it dependes 
        // on the Hardware OF THE DEVICE
        // </sumary>
        #endregion
        public static string Common_WireXpertSplashScreen(int valFromDeviceInfo)
        {
            // Values other than 1 and 4, including 0, all return the default splash_wx image.
            switch (valFromDeviceInfo)
            {
                case 0:
                    return @"\ResidentFlash2\Sigma\Images\Themes\Common\SplashScreen\splash_wx.jpg";
                case 1:
                    return @"\ResidentFlash2\Sigma\Images\Themes\Common\SplashScreen\splash_c40g.jpg";
                case 4:
                    return @"\ResidentFlash2\Sigma\Images\Themes\Common\SplashScreen\splash_c10g.jpg";
                default:
                    return @"\ResidentFlash2\Sigma\Images\Themes\Common\SplashScreen\splash_wx.jpg";
            }
        }
        #endregion

        #region naming convention for enum typesafe

        /// <summary>
        /// The member order sets each integer value, so inserting or reordering members changes the
        /// numbers that existing image lookups depend on; add new members only at the end.
        /// </summary>
        public enum FooterButtonImgIDX : int
        {
            Autotest,
            Back,
            Detail,
            Exit,
            Format,
            Okay,
            Plot_By_Pair,
            Reset,
            Restart,
            Save,
            USB,
            Worst_Pair,
            Detail_Manage,
            Forward,
            Add_Site,
            Add,
            Delete,
            DeleteAll,
            Rename,
            Cancel,
            Info,
            PeakDetector,
            SelectOrDeselectAll,
            FiberMap,
            MPOChart,
            MPOGrid,
            ScopeLive,
            ScopeTest,
            SetRef,
            TransmitOff,
            TransmitOn,
            CloudSiteTransfer,
            CloudLbtTransfer,
            CloudLogout,
            PCConectEject
        }
        #endregion
    }
}
