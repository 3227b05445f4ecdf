/*
 * Builds a colour theme from system colours, or from a base colour and a selection colour, and
 * applies it to element appearances. Every constructor chains to the parameterless one, which
 * fills each colour property. The appearance methods then copy those colours, or background
 * objects made from them, into a UIElementAppearance and raise a property-changed notification.
 * SetBkgndObjects must run after any change to Control, ButtonFace, PressedBkgnd, Style or
 * m_gradientShift. This holds because the three background fields are only refreshed there, which
 * is why the constructors and ReadXml call it last. WriteXml and ReadXml save and restore the
 * Color properties by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using Renvaren.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UIElements.Themes
{
    internal class Colors : IUISerializable
    {
        /// <summary>
        /// Shift used by CreateGradient and by SetBkgndObjects. It stays 0 in this class, so
        /// gradient buttons appear only when a derived class sets it.
        /// </summary>
        protected int m_gradientShift = 0;
        /// <summary>
        /// The parameterless constructor, which every constructor runs, replaces this initial 1
        /// with 2. Focused borders are therefore twice the normal border width by default.
        /// </summary>
        private int m_focusedBorderMultiplier = 1;
        public AppearanceStyle Style = AppearanceStyle.Default;

        #region Properties
        public Color Window
        {
            get;
            protected set;
        }

        public Color WindowText
        {
            get;
            protected set;
        }

        public Color Popup
        {
            get;
            protected set;
        }

        public Color Control
        {
            get;
            protected set;
        }

        public Color ControlDark
        {
            get;
            protected set;
        }

        public Color ControlDarkDark
        {
            get;
            protected set;
        }

        public Color ControlLight
        {
            get;
            protected set;
        }

        public Color ControlLightLight
        {
            get;
            protected set;
        }

        public Color ButtonFace
        {
            get;
            protected set;
        }

        public Color EditableControl
        {
            get;
            protected set;
        }

        public Color EditableText
        {
            get;
            protected set;
        }

        public Color Border
        {
            get;
            protected set;
        }

        public Color Text
        {
            get;
            protected set;
        }

        public Color DisabledBkgnd
        {
            get;
            protected set;
        }

        public Color DisabledBorder
        {
            get;
            protected set;
        }

        public Color DisabledText
        {
            get;
            protected set;
        }

        public Color FocusedBkgnd
        {
            get;
            protected set;
        }

        public Color FocusedBorder
        {
            get;
            protected set;
        }

        public Color FocusedText
        {
            get;
            protected set;
        }

        public Color PressedBkgnd
        {
            get;
            protected set;
        }

        public Color PressedBorder
        {
            get;
            protected set;
        }

        public Color PressedText
        {
            get;
            protected set;
        }

        public Color Highlight
        {
            get;
            protected set;
        }

        public Color HighlightText
        {
            get;
            protected set;
        }
        #endregion
        #region Constructor
        public Colors(UIReader reader)
            : this()
        {
            this.ReadXml(reader);
        }

        public Colors()
        {
            // This doubles the focused border, e.g. a border of 1 gives a focused border of 2 in
            // DefaultWindowAppearance.
            m_focusedBorderMultiplier = 2;
            //general
            Control = SystemColors.Control;
            ControlDark = SystemColors.ControlDark;
            ControlDarkDark = SystemColors.ControlDarkDark;
            ControlLight = SystemColors.ControlLight;
            ControlLightLight = SystemColors.ControlLightLight;
            ButtonFace = SystemColors.Control;
            EditableControl = SystemColors.Window;
            EditableText = SystemColors.ControlText;
            Window = SystemColors.Window;
            // GetColor(40, Control) brightens each channel of Control by 40, clamped at 255.
            Popup = GetColor(40, Control);
            Border = SystemColors.WindowFrame;
            Text = SystemColors.ControlText;
            WindowText = SystemColors.WindowText;

            //specific appearances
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

            // A light Control can brighten into pure white, which replaces the popup colour with
            // fixed light grey. ToArgb compares only the channel values, so a known colour and an
            // equal FromArgb colour both match.
            if (Popup.ToArgb() == Color.White.ToArgb())
            {
                Popup = Color.FromArgb(220, 220, 220);
            }
            // This first call uses the Default style. The two-colour constructor calls it again
            // after changing Style.
            this.SetBkgndObjects();
        }

        public Colors(Color baseColor, Color selectionColor)
            : this()
        {
            // A fully transparent base colour leaves the system-colour scheme from the chained
            // constructor unchanged.
            if (baseColor.A != 0)//SchemeBase defined
            {
                // Integer average of the three channels, e.g. (20,30,40) gives 30. The avg value
                // is updated with the same ±48 as the colour, so the text test below sees the
                // adjusted brightness.
                int avg = ((baseColor.R + baseColor.G + baseColor.B) / 3);//average value of the base color
                //tone down if too dark or too white
                if (avg < 40)
                {
                    // Example: (20,30,40) with avg 30 becomes (68,78,88) with avg 78. Because 78 ≤
                    // 128, Text is then brightened by 128 to (196,206,216).
                    baseColor = GetColor(48, baseColor);
                    avg += 48;
                }
                else if (avg > 210)
                {
                    baseColor = GetColor(-48, baseColor);
                    avg -= 48;
                }

                // The Colorized style makes SetBkgndObjects replace the plain Control background
                // with a vertical gradient.
                Style = AppearanceStyle.Colorized;
                Control = baseColor;
                Border = GetColor(-128, baseColor);//darkest;

                //change text color brightness according to base color brightness
                Text = avg > 128 ? GetColor(-128, baseColor) : GetColor(128, baseColor);

                Window = Color.White;
                WindowText = Border;

                DisabledText = Color.DarkGray;
                DisabledBorder = Color.Transparent;

                // Focused, pressed and focused-border colours all share one shade, 37 darker than
                // the base.
                FocusedBkgnd = GetColor(-37, baseColor);
                FocusedBorder = FocusedBkgnd;
                PressedBkgnd = FocusedBkgnd;
                PressedBorder = Color.Transparent;

                Highlight = GetColor(-64, baseColor);
                HighlightText = GetColor(128, baseColor);
            }

            // A transparent selection colour keeps the highlight colours set above.
            if (selectionColor.A != 0)//SchemeSelection defined
            {
                // Setting the selection colour through HighlightColorMask also resets focused and
                // pressed borders and picks the highlight text.
                HighlightColorMask = selectionColor;
            }
            this.SetBkgndObjects();
        }
        #endregion
        #region Properties 
        /// <summary>
        /// The getter returns Highlight, but the setter writes four properties. Writing it back
        /// during ReadXml would overwrite saved values, so ReadXml skips it.
        /// </summary>
        public Color HighlightColorMask
        {
            get { return Highlight; }
            set
            {
                FocusedBorder = value;
                PressedBorder = value;
                //choose the color with better contrast
                Highlight = value;
                // Color equality also compares the known-colour identity. The system highlight
                // colour keeps the matching system text, while an equal colour built from ARGB
                // takes the brightness branch.
                if (value == SystemColors.Highlight)
                {
                    HighlightText = SystemColors.HighlightText;
                }
                else
                {
                    // Example: (0,120,215) averages 111, which is below 128, so HighlightText is
                    // white.
                    int avg = ((value.R + value.G + value.B) / 3);
                    HighlightText = avg < 128 ? Color.White : Color.Black;
                }
            }
        }
        #endregion
        #region Color assignment

        internal void DefaultWindowAppearance(UIElementAppearance a, int border, bool bFocusable)
        {
            // The flags are taken before a.Set, which changes the border thickness. Comparing
            // afterwards would always find the thicknesses equal and drop the BorderThickness
            // flag.
            BrushProperty flags = BrushProperty.BackColor | BrushProperty.ForeColor | (border != a.m_brush.BorderThickness ? BrushProperty.BorderThickness : 0);
            a.Set(Window, Border, WindowText, border);
            UIAppearance.Set(ref a.Disabled, Color.Transparent, DisabledBorder, DisabledText, -1);
            if (bFocusable)
                UIAppearance.Set(ref a.Focused, Color.Transparent, FocusedBorder, Color.Transparent, border * m_focusedBorderMultiplier);
            a.m_maxAvailableBorder = -1;
            a.m_brush.OnPropertyChanged(flags);
        }

        internal void DefaultEditableAppearance(UIElementAppearance a)
        {
            // The thickness test runs before Set forces the border to 1, so the flag is only
            // raised when the width really changes.
            BrushProperty flags = BrushProperty.BackColor | BrushProperty.ForeColor | (a.m_brush.BorderThickness != 1 ? BrushProperty.BorderThickness : 0);
            a.Set(EditableControl, Border, EditableText, 1);
            UIAppearance.Set(ref a.Disabled, Color.Transparent, DisabledBorder, DisabledText, -1);
            UIAppearance.Set(ref a.Focused, Color.Transparent, FocusedBorder, Color.Transparent, m_focusedBorderMultiplier);
            a.m_maxAvailableBorder = -1;
            a.m_brush.OnPropertyChanged(flags);
        }

        internal void DefaultControlAppearance(UIElementAppearance a, int border, bool bFocusable)
        {
            BrushProperty flags = BrushProperty.BackColor | BrushProperty.ForeColor | (border != a.m_brush.BorderThickness ? BrushProperty.BorderThickness : 0);
            a.Set(Control, Border, Text, border);
            UIAppearance.Set(ref a.Disabled, DisabledBkgnd, DisabledBorder, DisabledText, border);
            if (bFocusable)
                UIAppearance.Set(ref a.Focused, Color.Transparent, FocusedBorder, Color.Transparent, border * m_focusedBorderMultiplier);
            a.m_maxAvailableBorder = -1;
            a.m_brush.OnPropertyChanged(flags);
        }

        internal void DefaultButtonAppearance(UIElementAppearance a, int border)
        {
            BrushProperty flags = BrushProperty.BackColor | BrushProperty.ForeColor | (border != a.m_brush.BorderThickness ? BrushProperty.BorderThickness : 0);
            // m_buttonBkgnd is either the ButtonFace colour or a gradient built by
            // SetBkgndObjects, so it must be current before this call.
            a.Set(m_buttonBkgnd, Border, Text, border);
            UIAppearance.Set(ref a.Disabled, DisabledBkgnd, DisabledBorder, DisabledText, border);
            UIAppearance.Set(ref a.Focused, Color.Transparent, FocusedBorder, Color.Transparent, border * m_focusedBorderMultiplier);
            // The pressed background is the gradient reversed from the button background when one
            // exists, otherwise PressedBkgnd.
            UIAppearance.Set(ref a.Pressed, m_pressedBkgnd, PressedBorder, PressedText, -1);
            a.m_maxAvailableBorder = -1;
            a.m_brush.OnPropertyChanged(flags);
        }

        internal void DefaultCheckBoxAppearance(UIElementAppearance a)
        {
            // The previous border colour is saved so that a notification is raised only when Set
            // actually changes it. No other property is reported for check boxes.
            Color oldBorderColor = a.m_brush.BorderColor;

            a.Set(Color.Transparent, Border, WindowText, 0);
            UIAppearance.Set(ref a.Disabled, Color.Transparent, DisabledBorder, DisabledText, 0);
            UIAppearance.Set(ref a.Focused, Color.Transparent, FocusedBorder, Color.Transparent, m_focusedBorderMultiplier);
            a.m_maxAvailableBorder = -1;
            if (oldBorderColor != a.m_brush.BorderColor)
            {
                a.m_brush.OnPropertyChanged(BrushProperty.BorderColor);
            }                
        }
        #endregion
        #region Color composition
        /// <summary>
        /// Resets all three backgrounds to plain colours first, so switching away from Colorized
        /// also drops old gradients.
        /// </summary>
        private void SetBkgndObjects()
        {
            m_controlBkgnd = Control;
            m_buttonBkgnd = ButtonFace;
            m_pressedBkgnd = PressedBkgnd;

            if (Style == AppearanceStyle.Colorized)
            {
                // Example: Control (100,100,100) gives a vertical gradient from (137,137,137) to
                // (63,63,63).
                m_controlBkgnd = new GradientColor(GetColor(37), GetColor(-37), FillDirection.Vertical);
                if (m_gradientShift != 0)
                {
                    m_buttonBkgnd = new GradientColor(GetColor(37), GetColor(-37), FillDirection.Vertical);
                    GradientColor gradient = (GradientColor)m_buttonBkgnd;
                    // The pressed gradient swaps the start and end colours of the button gradient,
                    // so a pressed button appears shaded the opposite way.
                    m_pressedBkgnd = new GradientColor(gradient.EndColor, gradient.StartColor, FillDirection.Vertical);
                }
            }
        }

        /// <summary>
        /// These fields hold either a Color or a GradientColor, which is why they are typed as
        /// object.
        /// </summary>
        object m_controlBkgnd;
        object m_buttonBkgnd;
        object m_pressedBkgnd;
        #endregion
        #region Serialization

        public void WriteXml(UIWriter writer, string name)
        {
            writer.WriteStartElement(name);
            // Reflection covers every public property of the runtime type, including those of
            // derived classes. The order of the written elements follows whatever GetProperties
            // returns.
            foreach (PropertyInfo prop in this.GetType().GetProperties())
            {
                // HighlightColorMask is also of type Color, so it is written too, and ReadXml
                // later skips it.
                if (prop.PropertyType == typeof(Color)) //ignore other PreferedEmptySize, GradientDirection...
                {
                    MethodInfo getter = prop.GetGetMethod();
                    if (getter != null)
                    {
                        object[] idx = null;
                        object value = prop.GetValue(this, idx);
                        if (value != null)
                        {
                            string colorName = getter.Name;
                            // Getter names have the form get_Window, so cutting the first four
                            // characters leaves the property name used as the Name attribute.
                            colorName = colorName.Substring(4);

                            writer.WriteStartElement("Color");
                            writer.WriteAttributeString("Name", colorName);
                            writer.WriteAttributeString("Value", TypeConverterEx.ColorToString((Color)value));
                            writer.WriteEndElement();
                        }
                    }
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads Color elements until the first end tag and sets properties by name. Unknown names,
        /// unparsable values and the derived HighlightColorMask (its setter would overwrite the
        /// saved borders and highlight text) are skipped, and the backgrounds are rebuilt afterwards.
        /// </summary>
        public void ReadXml(UIReader reader)
        {
            Dictionary<string, object> stockObjects = reader.StockObjects;

            object value;
            Type thisType = this.GetType();
            // Reading stops at the first end tag, so the reader must be positioned inside the
            // theme element. Nested elements would end the loop early.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "Color")
                    {
                        value = TypeConverterEx.ToColor(reader["Value"]);
                        if (value != null)
                        {
                            // GetProperty finds only public properties by exact name. Names that
                            // match no property are ignored.
                            PropertyInfo prop = thisType.GetProperty(reader["Name"]);
                            if (prop != null && prop.Name != "HighlightColorMask")
                            {
                                object[] idx = null;
                                prop.SetValue(this, value, idx);
                            }
                        }
                    }

                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
            }
            // Restored Control or PressedBkgnd values only reach the appearances after the
            // background objects are rebuilt here.
            SetBkgndObjects();
        }
        #endregion
        #region Default appearances
        /// <summary>
        /// Shared theme made from the current system colours when the class is first used.
        /// </summary>
        public static readonly Colors Default = new Colors();
        #endregion
        #region Shared Methods
        /// <summary>
        /// Adds the same shift to each channel and clamps the result to 0–255, e.g. (250,10,100)
        /// shifted by 20 gives (255,30,120). The result is always opaque.
        /// </summary>
        /// <summary>
        /// Channel shifts for GetColor by the part a color is used for; a background takes the
        /// base color as it is.
        /// </summary>
        internal static class ColorBias
        {
            internal const int Background = 0;
        }

        internal static Color GetColor(int alpha, Color BaseColor)
        {
            // The shift goes to each channel and may be negative to darken. The channels of
            // BaseColor are kept, but its own alpha is not.
            int r = BaseColor.R + alpha;
            int g = BaseColor.G + alpha;
            int b = BaseColor.B + alpha;
            if (r < 0)
                r = 0;
            else if (r > 255)
                r = 255;
            if (g < 0)
                g = 0;
            else if (g > 255)
                g = 255;
            if (b < 0)
                b = 0;
            else if (b > 255)
                b = 255;

            return Color.FromArgb(r, g, b);
        }

        internal System.Drawing.Color GetColor(int alphaShift)
        {
            // Shifts relative to Control, e.g. GetColor(37) on (100,100,100) gives (137,137,137).
            return GetColor(alphaShift, Control);
        }


        internal GradientColor CreateGradient(Color c)
        {
            // The gradient ends m_gradientShift darker than c. With the shift at 0, both ends have
            // c's channels.
            return new GradientColor(c, Color.Transparent, Color.Transparent, GetColor(-m_gradientShift, c), FillDirection.Vertical);
        }

        internal GradientColor CreateGradient(Color c, int alphaShift)
        {
            // The gradient runs from alphaShift darker to alphaShift lighter, e.g. a shift of 20
            // on (100,100,100) goes from (80,80,80) to (120,120,120).
            return new GradientColor(GetColor(-alphaShift, c), Color.Transparent, Color.Transparent, GetColor(alphaShift, c), FillDirection.Vertical);
        }
        #endregion
    }
}
