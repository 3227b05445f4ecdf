/*
 * Turns an option item into an in-place text editor whose right-hand control is a UITextBox.
 * Selecting the item sets EditMode through OnSelectionChanged, which copies the stored title into
 * the box, shows it and focuses it. Deselecting copies the edited text back through Text, hides
 * the box and focuses its parent. Text changes raise the item's changing and changed events, and
 * DisplayText masks the title whenever a password character is set.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;

namespace Renvaren.UIElements {
    /// <summary>
    /// OptionTextBox appearance.
    /// </summary>
    public class OptionTextBox : OptionLabel {
        /// <summary>
        /// Constructs new OptionTextBox UIOptionItem.
        /// </summary>
        public OptionTextBox()
            : base() {
        }

        /// <summary>
        /// <para>Gets or sets a value indicating whether item is in edit mode</para>
        /// </summary>
        [XmlIgnore]
        public bool EditMode {
            get {
                return (m_flags & InternalOptionItemFlags.EditMode) == InternalOptionItemFlags.EditMode;
            }
            set {
                // Returning early on an unchanged value keeps the setter from re-seeding the box
                // or moving focus again.
                if(EditMode == value) return;
                UITextBox tb = (UITextBox)RightControl;
                // A disabled item cannot enter edit mode; asking it to takes the else branch,
                // which clears the flag instead.
                if(value && Enabled) {
                    m_flags |= InternalOptionItemFlags.EditMode;
                    if(tb != null) {
                        // A box not yet attached to a container is attached to its parent's, so
                        // the Visible and Focus calls below can take effect.
                        if(tb.m_control == null && tb.m_parent != null && tb.m_parent.m_control != null)
                            tb.SetContainer(tb.m_parent.m_control, tb.m_parent);
                        ((UIElement)tb).SetFlags(ElementInternalFlags.Template, false);
                        // The box is seeded from m_title rather than Text, because the flag is
                        // already set and Text would now read the box itself.
                        tb.Text = m_title;
                        tb.SelectionStart = tb.Text.Length;
                        tb.Multiline = WrapText;
                        tb.Visible = true;
                        tb.Focus();
                    }
                } else {
                    m_flags &= ~InternalOptionItemFlags.EditMode;
                    if(tb != null && tb.ElementIsVisible) {
                        // The flag is cleared first, so the Text setter compares against the
                        // stored title and raises change events only when the edit actually
                        // differs.
                        Text = tb.Text;
                        ((UIElement)tb).SetFlags(ElementInternalFlags.Template, true);
                        tb.Visible = false;
                        tb.Parent.Focus();
                        // With auto height the view recalculates sizes instead; this path returns
                        // before the Invalidate below.
                        if((m_flags & InternalOptionItemFlags.AutoHeight) != 0) {
                            UIOptionView view = (UIOptionView)tb.Parent;
                            if(view != null) {
                                if(view.RecalculateAutoSizes(this))
                                    m_flags |= InternalOptionItemFlags.RefreshAnchorPositions;
                                return;
                            }
                        }
                    }
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the character to use for masking characters in a password.
        /// </summary>
        [XmlAttribute]
        [DefaultValue('\x0000')]
        public char PasswordChar {
            get {
                return ((UITextBox)RightControl).PasswordChar;
            }
            set {
                ((UITextBox)RightControl).PasswordChar = value;
                Invalidate();
            }
        }

        internal override string DisplayText {
            get {
                UITextBox tb = (UITextBox)RightControl;
                // A non-empty masked title always shows six mask characters, so the display does
                // not reflect the real length. An empty title is returned unmasked.
                if(tb != null && tb.PasswordChar != '\0' && !string.IsNullOrEmpty(m_title))
                    return new string(tb.PasswordChar, 6);
                return m_title;
            }
        }

        /// <summary>
        /// <para>Gets or sets the text associated with this item</para>
        /// </summary>
        [XmlAttribute]
        public override string Text {
            get {
                UITextBox tb = (UITextBox)RightControl;
                // While editing, the live text in the box is returned, not the stored title.
                if(tb != null && EditMode) {
                    return tb.Text;
                }
                // Never returns null; a missing title reads as an empty string.
                return m_title ?? string.Empty;
            }
            set {
                if(m_title != value) {
                    // Handlers may cancel the change or substitute another value, and the
                    // substituted value is what gets stored and pushed to the box.
                    UIOptionItemChangingEventArgs e = new UIOptionItemChangingEventArgs(this, m_title, value);
                    OnItemChanging(e);
                    if(e.Cancel)
                        return;
                    value = (string)e.NewValue;
                    m_title = value;
                    UITextBox tb = (UITextBox)RightControl;
                    if(tb != null) {
                        tb.Text = value;
                    }
                    if((m_flags & InternalOptionItemFlags.AutoHeight) != 0)
                        RefreshAutoHeight();
                    else
                        Invalidate();
                    OnItemChanged(new UIOptionActionEventArgs(this));
                }
            }
        }

        /// <summary>
        /// Gets internal TextBox
        /// </summary>
        public UITextBox TextBoxElement {
            get {
                return (UITextBox)RightControl;
            }
        }

        /// <summary>
        /// Gets or sets default textbox text which is displayed when Text property is empty.
        /// </summary>
        [XmlAttribute]
        [DefaultValue("")]
        public string DefaultText {
            get {
                UITextBox tb = (UITextBox)RightControl;
                if(tb != null)
                    return tb.DefaultText;
                return null;
            }
            set {
                UITextBox tb = (UITextBox)RightControl;
                if(tb != null)
                    tb.DefaultText = value;
            }
        }

        /// <summary>
        /// Creates the UIOptionItemElements for the control.
        /// </summary>
        protected override UIElement OnCreateElement() {
            UITextBox tb = new UITextBox() {
                Visible = false,
                BorderThickness = 0,
                Padding = new Thickness(2, 0),
                BackColor = Color.Transparent,
                DefaultTextColor = Color.DarkGray
            };
            UIBrush b = tb.FocusedBackground;
            b.BorderThickness = 1;
            b.BackColor = Color.White;
            b.BorderColor = Color.DarkGray;
            tb.Multiline = false;
            tb.EnableScroll = false;
            tb.Font = null;

            // Each margin is the negated sum of the border and the padding on that side. For
            // example, border 0 with padding 2 gives a margin of -2, so the box's text lines up
            // with the item's own text.
            int mw = tb.BorderThickness;
            Thickness pad = tb.Padding;
            Thickness m = new Thickness(-(mw + pad.Left), -(mw + pad.Top), -(mw + pad.Right), -(mw + pad.Bottom));
            tb.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, m, Size.Empty);
            return tb;
        }

        protected internal override void OnSelectionChanged(bool bSelected) {
            // Selection alone drives editing, so selecting an item opens its editor and
            // deselecting it commits the edit.
            EditMode = bSelected;
        }


        /// <summary>
        /// Draw the RightControl of this Item
        /// </summary>
        protected internal override void DrawRightControl(UIPaintEventArgs e, Rectangle rect, Point pos) {
            // The box is drawn only while editing, or when the text is empty and a DefaultText
            // placeholder exists to show.
            if(EditMode || (string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(DefaultText))) {
                base.DrawRightControl(e, rect, pos);
            }
        }
    }
}
