/*
 * Exposes a UITextBox to the forms designer and to code through a UIElementControl wrapper. The
 * constructor hands a new UITextBox to the base class, then keeps a typed reference to it. Nearly
 * every property, method and the ButtonClick event forward one-to-one to that instance, and the
 * wrapper keeps no state of its own. Attributes decide what the designer writes into generated
 * code: selection, scroll position and text are written, Buttons is not, and AcceptButton is
 * written only when one is set. Only the scrollbar members check the field for null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Renvaren.UIElements.Controls
{
    /// <summary>
    /// Designer-facing wrapper around a UITextBox; text, selection, caret, buttons and scrolling
    /// all forward to the inner element.
    /// </summary>
    public class UITextBoxControl : UIElementControl
    {
        /// <summary>
        /// Typed reference to the same element the base class holds as UIControl, so members can
        /// reach UITextBox-specific API without casting each time. It is assigned once, in the
        /// constructor.
        /// </summary>
        private UITextBox m_textBox;

        public UITextBoxControl()
            : base(new UITextBox())
        {
            // The base constructor has already run by this point. The cast assumes UIControl
            // returns the instance passed to base, and it would throw InvalidCastException if that
            // value were not a UITextBox.
            m_textBox = (UITextBox)this.UIControl;
        }


        public bool AcceptsReturn
        {
            get { return m_textBox.AcceptsReturn; }
            set { m_textBox.AcceptsReturn = value; }
        }

        /// <summary>
        /// Selection properties are serialized as Visible, so the designer writes them into
        /// generated code; their order against Text there can affect whether the values fit the
        /// text.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int SelectionStart
        {
            get { return m_textBox.SelectionStart; }
            set { m_textBox.SelectionStart = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int SelectionLength
        {
            get { return m_textBox.SelectionLength; }
            set { m_textBox.SelectionLength = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string SelectedText
        {
            get { return m_textBox.SelectedText; }
            set { m_textBox.SelectedText = value; }
        }

        public bool HideSelection
        {
            get { return m_textBox.HideSelection; }
            set { m_textBox.HideSelection = value; }
        }

        public System.Drawing.Color SelectedBackColor
        {
            get { return m_textBox.SelectedBackColor; }
            set { m_textBox.SelectedBackColor = value; }
        }

        public System.Drawing.Color SelectedForeColor
        {
            get { return m_textBox.SelectedForeColor; }
            set { m_textBox.SelectedForeColor = value; }
        }

        /// <summary>
        /// Virtual, unlike the other forwarding properties, so a subclass can override how
        /// DefaultText is read or stored. The mode, color and font settings below stay on the inner
        /// box either way.
        /// </summary>
        public virtual string DefaultText
        {
            get { return m_textBox.DefaultText; }
            set { m_textBox.DefaultText = value; }
        }

        public UITextBoxDefaultTextVisibleMode DefaultTextVisibleMode
        {
            get { return m_textBox.DefaultTextVisibleMode; }
            set { m_textBox.DefaultTextVisibleMode = value; }
        }

        public System.Drawing.Color DefaultTextColor
        {
            get { return m_textBox.DefaultTextColor; }
            set { m_textBox.DefaultTextColor = value; }
        }

        public System.Drawing.Font DefaultTextFont
        {
            get { return m_textBox.DefaultTextFont; }
            set { m_textBox.DefaultTextFont = value; }
        }


        public int CaretWidth
        {
            get { return m_textBox.CaretWidth; }
            set { m_textBox.CaretWidth = value; }
        }

        public System.Drawing.Color CaretColor
        {
            get { return m_textBox.CaretColor; }
            set { m_textBox.CaretColor = value; }
        }


        public bool Multiline
        {
            get { return m_textBox.Multiline; }
            set { m_textBox.Multiline = value; }
        }

        public bool WordWrap
        {
            get { return m_textBox.WordWrap; }
            set { m_textBox.WordWrap = value; }
        }

        public bool ReadOnly
        {
            get { return m_textBox.ReadOnly; }
            set { m_textBox.ReadOnly = value; }
        }

        public int MaxLength
        {
            get { return m_textBox.MaxLength; }
            set { m_textBox.MaxLength = value; }
        }

        public UITextBoxCharacterCasing CharacterCasing
        {
            get { return m_textBox.CharacterCasing; }
            set { m_textBox.CharacterCasing = value; }
        }

        public char PasswordChar
        {
            get { return m_textBox.PasswordChar; }
            set { m_textBox.PasswordChar = value; }
        }




        /// <summary>
        /// There is no setter and serialization is Hidden, so the designer writes no code for this
        /// collection. Buttons added at design time are therefore not recreated by generated code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UITextBoxButtonCollection Buttons
        {
            get { return m_textBox.Buttons; }
        }



        public int ButtonSpace
        {
            get { return m_textBox.ButtonSpace; }
            set { m_textBox.ButtonSpace = value; }
        }

        public int ButtonTextSpace
        {
            get { return m_textBox.ButtonTextSpace; }
            set { m_textBox.ButtonTextSpace = value; }
        }


        /// <summary>
        /// Holds a reference to a UIButton on the inner box. Whether the designer persists it is
        /// decided by the ShouldSerialize/Reset pair below.
        /// </summary>
        public UIButton AcceptButton
        {
            get { return m_textBox.AcceptButton; }
            set { m_textBox.AcceptButton = value; }
        }

        /// <summary>
        /// Designer convention: AcceptButton is only written to generated code when one is
        /// assigned, and ResetAcceptButton clears it to null.
        /// </summary>
        protected virtual bool ShouldSerializeAcceptButton()
        {
            return this.AcceptButton != null;
        }


        public virtual void ResetAcceptButton()
        {
            this.AcceptButton = null;
        }


        /// <summary>
        /// Visible serialization lets the designer persist the text through the base Text property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// Read-only, yet marked Visible for serialization.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsTextSelection
        {
            get { return m_textBox.IsTextSelection; }
        }

        public UITextBoxSelectionMode TextSelectionMode
        {
            get { return m_textBox.TextSelectionMode; }
            set { m_textBox.TextSelectionMode = value; }
        }


        /// <summary>
        /// Selects from 0 to the current length, e.g. "abc" gives Select(0, 3); this reads
        /// this.Text, which goes through the base property rather than the inner box.
        /// </summary>
        public void SelectAll()
        {
            m_textBox.Select(0, this.Text.Length);
        }

        /// <summary>
        /// Both values pass through unchanged. Any clamping or range checking against the text
        /// length happens in the inner box.
        /// </summary>
        public void Select(int selStart, int selLength)
        {
            m_textBox.Select(selStart, selLength);
        }

        /// <summary>
        /// The wrapper tracks nothing between BeginTextSelection and EndTextSelection. Whether a
        /// selection is in progress lives in the inner box, which IsTextSelection reads.
        /// </summary>
        public void BeginTextSelection()
        {
            m_textBox.BeginTextSelection();
        }

        public void EndTextSelection()
        {
            m_textBox.EndTextSelection();
        }

        /// <summary>
        /// Each overload forwards to the matching overload of the inner box, and none of them
        /// touches the clipboard here.
        /// </summary>
        public void Paste()
        {
            m_textBox.Paste();
        }

        public void Paste(string str)
        {
            m_textBox.Paste(str);
        }

        public void Paste(string str, bool selectStr)
        {
            m_textBox.Paste(str, selectStr);
        }

        public void ScrollToCaret()
        {
            m_textBox.ScrollToCaret();
        }


        /// <summary>
        /// Handlers are attached to the inner box, so the sender is the UITextBox.
        /// </summary>
        public event UITextBoxButtonEventHandler ButtonClick
        {
            add { m_textBox.ButtonClick += value; }
            remove { m_textBox.ButtonClick -= value; }
        }


        /// <summary>
        /// Because this is Visible, the designer writes the Point into generated code, and it is
        /// applied when that code runs like any other property assignment.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public System.Drawing.Point ScrollPosition
        {
            get { return m_textBox.ScrollPosition; }
            set { m_textBox.ScrollPosition = value; }
        }

        /// <summary>
        /// Maps a bool onto ScrollBarsMode: true sets AutoHide and false sets Default. The getter
        /// returns true only for AutoHide, so any other mode reads as false, and writing false
        /// replaces it with Default. For example, with the mode at AutoHide, assigning false leaves
        /// it at Default. XmlIgnore keeps the property out of XmlSerializer output, while the
        /// designer still writes it.
        /// </summary>
        [Obsolete("Use property \"ScrollBarsMode=ScrollBarsMode.AutoHide\" instead of \"AutoHideScrollers\" ")]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool AutoHideScrollers
        {
            // Null checks let these members be touched before the constructor body assigns
            // m_textBox; in that case the getter reports Default and the setter does nothing.
            get { return m_textBox != null && m_textBox.ScrollBarsMode == ScrollBarsMode.AutoHide; }
            set { if (m_textBox != null) m_textBox.ScrollBarsMode = value ? ScrollBarsMode.AutoHide : ScrollBarsMode.Default; }
        }


        /// <summary>
        /// This property writes the same inner setting as AutoHideScrollers. When generated code
        /// assigns both, whichever assignment runs last decides the mode.
        /// </summary>
        public ScrollBarsMode ScrollBarsMode
        {
            get { return m_textBox == null ? ScrollBarsMode.Default : m_textBox.ScrollBarsMode; }
            set { if (m_textBox != null) m_textBox.ScrollBarsMode = value; }
        }

    }
}
