using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.CommonControls;
using Renvaren.Controls.AdvancedComboBox;
using Renvaren.Drawing;
using System.Xml;

namespace Renvaren.UIElements.Themes
{
	internal class Colors : IUISerializable
	{
		public Colors()
		{
			// The default set doubles the focused border width; the field initializer of 1 is
			// overwritten here for every constructor, since they all chain to this one.
			m_focusedBorderMultiplier = 2;

			Control = SystemColors.Control;
			ControlDark = SystemColors.ControlDark;
			ControlDarkDark = SystemColors.ControlDarkDark;
			ControlLight = SystemColors.ControlLight;
			ControlLightLight = SystemColors.ControlLightLight;
			ButtonFace = SystemColors.Control;
			EditableControl = SystemColors.Window;
			EditableText = SystemColors.ControlText;
			Window = SystemColors.Window;
			// Pop-up surface is the control color lightened by 40 per channel, clamped at 255.
			Popup = GetColor(40, Control);
			Border = SystemColors.WindowFrame;
			Text = SystemColors.ControlText;
			WindowText = SystemColors.WindowText;
			DisabledBorder = SystemColors.InactiveBorder;
			DisabledText = SystemColors.GrayText;
			FocusedBorder = SystemColors.Highlight;
			PressedBkgnd = SystemColors.WindowText;
			PressedBorder = Color.Transparent;
			PressedText = SystemColors.Window;
			DisabledBkgnd = Color.Transparent;
			FocusedBkgnd = Color.Transparent;
			FocusedText = Color.Transparent;
			Highlight = SystemColors.Highlight;
			HighlightText = SystemColors.HighlightText;
			// A pure white pop-up is replaced by light gray, for example when the control color is
			// already near white and the shift of 40 clamps all channels to 255.
			if (Popup.ToArgb() == Color.White.ToArgb())
				Popup = Color.FromArgb(220, 220, 220);
            // Must run last so the cached background objects reflect the colors just assigned.
            SetBkgndObjects();
		}

		/// <summary>
		/// Setting this drives four colors at once: focused border, pressed border, highlight and
		/// highlight text.
		/// </summary>
		public Color HighlightColorMask
		{
			get
			{
				return Highlight;
			}
			set
			{
				FocusedBorder = value;
				PressedBorder = value;
				Highlight = value;
				// The system highlight keeps its paired system text color instead of a computed
				// one.
				if (value == SystemColors.Highlight)
				{
					HighlightText = SystemColors.HighlightText;
					return;
				}
				// Plain channel average as brightness; for example (200, 40, 40) gives 93, which
				// is below 128 and so gets white text.
				int grayValue = (value.R + value.G + value.B) / 3;
				HighlightText = grayValue < 128 ? Color.White : Color.Black;
			}
		}

		/// <summary>
		/// A zero alpha on either argument leaves that part of the system defaults untouched, so
		/// Color.Empty or Transparent means "not set".
		/// </summary>
		public Colors(Color baseColor, Color selectionColor)
			: this()
		{
			if (baseColor.A != 0)
			{
				int grayValue = (baseColor.R + baseColor.G + baseColor.B) / 3;

				// Very dark or very light bases are moved 48 toward the middle so the -128/+128
				// shifts below still give visible contrast; for example a gray of 20 becomes 68.
				if (grayValue < 40)
				{
					baseColor = GetColor(48, baseColor);
					// The average is adjusted by the same 48 as the channels, ignoring clamping,
					// so it stays roughly in step with the shifted color.
					grayValue += 48;
				}
				else if (grayValue > 210)
				{
					baseColor = GetColor(-48, baseColor);
					grayValue -= 48;
				}

				this.Style = AppearanceStyle.Colorized;
				Control = baseColor;
				Border = GetColor(-128, baseColor);
				// Text goes 128 darker on a light base and 128 lighter on a dark one.
				Text = (grayValue > 128) ? GetColor(-128, baseColor) : GetColor(128, baseColor);
				Window = Color.White;
				WindowText = Border;
				DisabledText = Color.DarkGray;
				DisabledBorder = Color.Transparent;

				FocusedBkgnd = GetColor(-37, baseColor);
				FocusedBorder = FocusedBkgnd;
				PressedBkgnd = FocusedBkgnd;
				PressedBorder = Color.Transparent;

				Highlight = GetColor(-64, baseColor);
				// A later non-empty selection color overrides these two through
				// HighlightColorMask.
				HighlightText = GetColor(128, baseColor);
			}

			if (selectionColor.A != 0)
			{
				HighlightColorMask = selectionColor;
			}
            
            // Called again because the colorized style and base color set here change the gradient
            // objects built by the parameterless constructor.
            SetBkgndObjects();
        }

        protected int m_gradientShift;


		private object m_controlBkgnd;
		private object m_buttonBkgnd;
		private object m_pressedBkgnd;


        public AppearanceStyle Style = AppearanceStyle.Default;

        /// <summary>
        /// Starts from system defaults, so any color missing from the XML keeps its system value.
        /// </summary>
        public Colors(UIReader reader)
            : this()
        {
            ReadXml(reader);
        }

        /// <summary>
        /// Built once from the system colors current when the type is first used.
        /// </summary>
        public static readonly Colors Default = new Colors();
        
        int m_focusedBorderMultiplier = 1;

        internal void DefaultWindowAppearance(UIElementAppearance app, int border, bool bFocusable)
        {
            // BorderThickness is flagged only when the thickness actually changes; the old value
            // must be read before app.Set overwrites it.
            BrushProperty flags = app.m_brush.BorderThickness != border ? BrushProperty.BackColor | BrushProperty.BorderColor | BrushProperty.BorderThickness : BrushProperty.BackColor | BrushProperty.BorderColor;
            app.Set(Window, Border, WindowText, border);
            // A thickness of -1 is passed for the disabled state, unlike the thicknesses given to
            // the other states.
            UIAppearance.Set(ref app.Disabled, Color.Transparent, DisabledBorder, DisabledText, -1);
            if (bFocusable)
                UIAppearance.Set(ref app.Focused, Color.Transparent, FocusedBorder, Color.Transparent, border * m_focusedBorderMultiplier);
            // Each Default*Appearance method resets m_maxAvailableBorder to -1 before raising the
            // change notification.
            app.m_maxAvailableBorder = -1;
            app.m_brush.OnPropertyChanged(flags);
        }

        internal void DefaultEditableAppearance(UIElementAppearance app)
        {
            BrushProperty flags = app.m_brush.BorderThickness != 1 ? BrushProperty.BackColor | BrushProperty.BorderColor | BrushProperty.BorderThickness : BrushProperty.BackColor | BrushProperty.BorderColor;
            app.Set(EditableControl, Border, EditableText, 1);
            UIAppearance.Set(ref app.Disabled, Color.Transparent, DisabledBorder, DisabledText, -1);
            UIAppearance.Set(ref app.Focused, Color.Transparent, FocusedBorder, Color.Transparent, m_focusedBorderMultiplier);
            app.m_maxAvailableBorder = -1;
            app.m_brush.OnPropertyChanged(flags);
        }

        internal void DefaultControlAppearance(UIElementAppearance app, int border, bool bFocusable)
        {
            BrushProperty flags = app.m_brush.BorderThickness != border ? BrushProperty.BackColor | BrushProperty.BorderColor | BrushProperty.BorderThickness : BrushProperty.BackColor | BrushProperty.BorderColor;
            app.Set(Control, Border, Text, border);
            UIAppearance.Set(ref app.Disabled, DisabledBkgnd, DisabledBorder, DisabledText, border);
            if (bFocusable)
                UIAppearance.Set(ref app.Focused, Color.Transparent, FocusedBorder, Color.Transparent, border * m_focusedBorderMultiplier);
            app.m_maxAvailableBorder = -1;
            app.m_brush.OnPropertyChanged(flags);
        }

        internal void DefaultButtonAppearance(UIElementAppearance app, int border)
        {
            BrushProperty flags = app.m_brush.BorderThickness != border ? BrushProperty.BackColor | BrushProperty.BorderColor | BrushProperty.BorderThickness : BrushProperty.BackColor | BrushProperty.BorderColor;
            app.Set(m_buttonBkgnd, Border, Text, border);
            UIAppearance.Set(ref app.Disabled, DisabledBkgnd, DisabledBorder, DisabledText, border);
            UIAppearance.Set(ref app.Focused, Color.Transparent, FocusedBorder, Color.Transparent, border * m_focusedBorderMultiplier);
            UIAppearance.Set(ref app.Pressed, m_pressedBkgnd, PressedBorder, PressedText, -1);
            app.m_maxAvailableBorder = -1;
            app.m_brush.OnPropertyChanged(flags);
        }

        internal void DefaultCheckBoxAppearance(UIElementAppearance app)
        {
            // The old border color is captured first so a change event is raised only if app.Set
            // actually altered it.
            Color oldBorderColor = app.m_brush.BorderColor;
            app.Set(Color.Transparent, Border, WindowText, 0);
            UIAppearance.Set(ref app.Disabled, Color.Transparent, DisabledBorder, DisabledText, 0);
            UIAppearance.Set(ref app.Focused, Color.Transparent, FocusedBorder, Color.Transparent, m_focusedBorderMultiplier);
            app.m_maxAvailableBorder = -1;
            if (oldBorderColor != app.m_brush.BorderColor)
                app.m_brush.OnPropertyChanged(BrushProperty.BorderColor);
        }

        /// <summary>
        /// Serializes the colors to xml.
        /// </summary>
        /// <param name="writer">The initialized <see cref="UIWriter"/>.</param>
        /// <param name="name">The name of serialized element.</param>
        public void WriteXml(UIWriter writer, string name)
        {
            writer.WriteStartElement(name);
            // Every public Color property is written, using the property name as the Name
            // attribute that ReadXml matches back.
            foreach (var property in GetType().GetProperties())
            {
                if (property.PropertyType == typeof(Color))
                {
                    var getMethod = property.GetGetMethod();
                    if (getMethod != null)
                    {
                        var getResult = property.GetValue(this, null);
                        if (getResult != null)
                        {
                            string colorName = getMethod.Name;
                            // skip "get_"
                            colorName = colorName.Substring(4);

                            writer.WriteStartElement("Color");
                            writer.WriteAttributeString("Name", colorName);
                            writer.WriteAttributeString("Value", TypeConverterEx.ColorToString((Color)getResult));
                            writer.WriteEndElement();
                        }
                    }
                }
            }
            writer.WriteEndElement();
        }


        public void ReadXml(UIReader reader)
        {
            object colorValue;
            var colorSchemType = GetType();
            // Reads sibling Color elements until the first end element, which is taken as the end
            // of this color block; nested elements are not expected.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "Color")
                    {
                        colorValue = TypeConverterEx.ToColor(reader["Value"]);
                        if (colorValue != null)
                        {
                            // Unknown names are skipped silently, so XML written by a class with
                            // more colors still loads.
                            PropertyInfo colorProperty = colorSchemType.GetProperty(reader["Name"]);
                            if (colorProperty != null)
                            {
                                object[] parms = null;
                                colorProperty.SetValue(this, colorValue, parms);
                            }
                        }
                    }
                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
            }
            // Cached backgrounds must be rebuilt because loaded colors may differ from the
            // constructor's.
            SetBkgndObjects();
        }
        

        private void SetBkgndObjects()
        {
            m_controlBkgnd = Control;
            m_buttonBkgnd = ButtonFace;
            m_pressedBkgnd = PressedBkgnd;
            if (Style == AppearanceStyle.Colorized)
            {
                // Colorized style paints controls with a diagonal gradient from 37 lighter to 37
                // darker than Control.
                m_controlBkgnd = new GradientColor(GetColor(37), GetColor(-37), FillDirection.DiagonalRight);

                // Buttons get gradients only when a gradient shift is set; the pressed one
                // reverses the button's start and end colors.
                if(m_gradientShift != 0)
                {
                    m_buttonBkgnd = new GradientColor(GetColor(37), GetColor(-37), FillDirection.DiagonalRight);
                    GradientColor g = m_buttonBkgnd as GradientColor;
                    m_pressedBkgnd = new GradientColor(g.EndColor, g.StartColor, FillDirection.DiagonalRight);
                }

            }
        }

        #region colors

        /// <summary>
        /// Gets or sets the default color for unlimited edit area.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color Window { get; protected set; }

        /// <summary>
        /// Gets or sets the default text color for windows.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color WindowText { get; protected set; }

        /// <summary>
        /// Gets or sets 3D default surface color for pop-up windows.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color Popup { get; protected set; }

        /// <summary>
        /// Gets or sets 3D default surface color.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color Control { get; protected set; }

        /// <summary>
        /// Gets or sets 3D shadow color.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color ControlDark { get; protected set; }

        /// <summary>
        /// Gets or sets 3D dark shadow color.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color ControlDarkDark { get; protected set; }

        /// <summary>
        /// Gets or sets 3D light color.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color ControlLight { get; protected set; }

        /// <summary>
        /// Gets or sets 3D highlight color. 
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color ControlLightLight { get; protected set; }

        /// <summary>
        /// Gets or sets the face shading on push buttons.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color ButtonFace { get; protected set; }

        /// <summary>
        /// Gets or sets the background color when the editable control has unlimited edit area.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color EditableControl { get; protected set; }

        /// <summary>
        /// Gets or sets the text color when the editable control has unlimited edit area.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color EditableText { get; protected set; }

        /// <summary>
        /// Gets or sets the default border color.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color Border { get; protected set; }

        /// <summary>
        /// Gets or sets the default text color.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color Text { get; protected set; }

        /// <summary>
        /// Gets or sets the default background color when the control is disabled.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color DisabledBkgnd { get; protected set; }

        /// <summary>
        /// Gets or sets the default border color when the control is disabled.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color DisabledBorder { get; protected set; }

        /// <summary>
        /// Gets or sets the default text color when the control is disabled.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color DisabledText { get; protected set; }

        /// <summary>
        /// Gets or sets the button background color when a control is focused.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color FocusedBkgnd { get; protected set; }

        /// <summary>
        /// Gets or sets the border color when a control is focused.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color FocusedBorder { get; protected set; }

        /// <summary>
        /// Gets or sets the button text color when a control is focused.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color FocusedText { get; protected set; }

        /// <summary>
        /// Gets or sets the button background color when a button is selected.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color PressedBkgnd { get; protected set; }

        /// <summary>
        /// Gets or sets the border color when a button is selected.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color PressedBorder { get; protected set; }

        /// <summary>
        /// Gets or sets the text color when a button is selected.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color PressedText { get; protected set; }

        /// <summary>
        /// Gets or sets the background color of highlighted text.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color Highlight { get; protected set; }

        /// <summary>
        /// Gets or sets the color of highlighted text.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value.
        /// </value>
        public Color HighlightText { get; protected set; }

        #endregion

        #region help methods

        /// <summary>
        /// Adds the same signed shift to R, G and B and clamps each to 0..255; for example (250,
        /// 100, 0) with +20 gives (255, 120, 20). The result is always opaque.
        /// </summary>
        internal static Color GetColor(int alpha, Color BaseColor)
        {
            int ra = BaseColor.R + alpha;
            int ga = BaseColor.G + alpha;
            int ba = BaseColor.B + alpha;
            if (ra < 0)
                ra = 0;
            else if (ra > 255)
                ra = 255;
            if (ga < 0)
                ga = 0;
            else if (ga > 255)
                ga = 255;
            if (ba < 0)
                ba = 0;
            if (ba > 255)
                ba = 255;
            return Color.FromArgb(ra, ga, ba);
        }
        internal Color GetColor(int alphaShift)
        {
            return GetColor(alphaShift, Control);
        }

        internal GradientColor CreateGradient(Color c)
        {
            // Runs from c to c darkened by m_gradientShift, with the two middle colors
            // transparent.
            return new GradientColor(c, Color.Transparent, Color.Transparent, GetColor(-m_gradientShift, c), FillDirection.DiagonalRight);
        }

        internal GradientColor CreateGradient(Color c, int alphaShift)
        {
            return new GradientColor(GetColor(-alphaShift, c), Color.Transparent, Color.Transparent, GetColor(alphaShift, c), FillDirection.DiagonalRight);
        }

        #endregion
    }
}	
