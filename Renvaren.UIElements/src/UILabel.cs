/*
 * Draws a text caption with an optional image and measures the space both need for auto-sizing.
 * The display text comes from Text through a format string and is cached. Images, image lists,
 * alignment and the text/image arrangement live in a UIStateIcons object created only when first
 * needed; getters that would otherwise create it return fixed defaults instead. MeasureContentSize
 * and OnDrawImageAndText apply the same arrangement rules: one computes the desired size and the
 * other places the image and text inside the paint rectangle, using AlignmentToLocation to
 * position the combined block. Setters that affect size call SetAutoSizeInvalid before Invalidate,
 * so layout is recomputed and not just repainted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Renvaren.Controls;

using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
	#region Label
	public class UILabel : UIControl {
#region Construction
		/// <summary>
		/// Created on first need by StateImages or GetUIIcon and released in Dispose. While it is
		/// null, the image getters return their defaults.
		/// </summary>
		internal UIStateIcons m_stateImages;
		/// <summary>
		/// Option bits such as AutoCheck, AutoEllipsis, NoWrap and the two-state button bit, read
		/// and written through HasFlags and SetFlags.
		/// </summary>
		internal LabelInternalFlags m_privateLabelFlags;
		/// <summary>
		/// With the default {0}, DisplayText is Text unchanged.
		/// </summary>
		private string m_formatString = "{0}";
		private Thickness m_textPadding = Thickness.Empty;

		public UILabel() : base(null, null) { 
		}

		internal UILabel(UIStyle style, string name) : base(style, name) { 
			m_layoutRules = LayoutBehaviorRules.Moveable;
		}

		internal override ElementInternalFlags DefaultFlags() { 
			return ElementInternalFlags.TransparentMouse | 
				ElementInternalFlags.AutoSizeMode; 
		}

		protected override void Dispose(bool disposing) {
			if (disposing) { 
				if (m_stateImages != null) { 
					m_stateImages.Dispose();
					m_stateImages = null;
				}
			}
			base.Dispose (disposing);
		}

#endregion		
#region Publix GetSet
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string DisplayText { 
			// Computed once and then cached, and TextFormat clears the cache when the format
			// changes. For the format "Total: {0}" and Text "5", the result is "Total: 5".
			get { 
				if (m_displayText == null) { 
					if (m_formatString == null || m_formatString.CompareTo("{0}") == 0) { 
						m_displayText = this.Text;
					}
					else {
						m_displayText = System.String.Format(m_formatString, this.Text);
					}
				}
				return m_displayText;
			}
		}

		[XmlAttribute, DefaultValue("{0}")]
		public virtual string TextFormat { 
			get { 
				return m_formatString;
			} 
			set { 
				if (m_formatString != value) {
					m_displayText = null;
					m_formatString = value; 
					this.InvalidateContent();
				}
			}
		}

		[XmlAttribute]
		public Thickness TextPadding { 
			get { 
				return m_textPadding;
			}
			set { 
				if (m_textPadding != value) { 
					m_textPadding = value;
					// Padding is added to the measured text size, so auto-size must be recomputed.
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeTextPadding() {
			return m_textPadding != Thickness.Empty;
		}

		public virtual void ResetTextPadding() {
			TextPadding = Thickness.Empty;
		}
		
		protected internal override bool ClipContentArea { 
			get { 
				// A label with no display text reports no content clipping, even when the base
				// setting is on.
				return base.ClipContentArea && this.DisplayText != null && this.DisplayText.Length > 0; 
			}
			set { 
				base.ClipContentArea = value;
			}
		}


		[XmlAttribute, DefaultValue(false)]
		public bool AutoEllipsis { 
			get { 
				return this.HasFlags(LabelInternalFlags.AutoEllipsis);
			}
			set { 
				if (this.SetFlags(LabelInternalFlags.AutoEllipsis, value)) { 
					Invalidate();
				}
			}
		}

		[XmlAttribute, DefaultValue(true)]
		public bool WordWrap { 
			get { 
				// Stored inverted as the NoWrap flag. With the flag clear, which is the initial
				// value, wrapping is on.
				return !this.HasFlags(LabelInternalFlags.NoWrap);
			}
			set { 
				if (this.SetFlags(LabelInternalFlags.NoWrap, !value)) { 
					Invalidate();
				}
			}
		}

		#endregion
		#region State icons
		/// <summary>
		/// Creates the icon store on first access; setters use it when they must store a value.
		/// </summary>
		internal UIStateIcons StateImages { 
			get { 
				if (m_stateImages == null) { 
					m_stateImages = new UIStateIcons();
				}
				return m_stateImages;
			}
		}

		internal UIIcon GetUIIcon(ElementState state) { 
			if (m_stateImages == null) { 
				m_stateImages = new UIStateIcons();
			}
			// Passes OnStateIconPropertyChanged, which marks auto-size invalid and repaints.
			return m_stateImages.GetValidStateIcon(state, new EventHandler(OnStateIconPropertyChanged));
		}
		internal void OnStateIconPropertyChanged (object sender, EventArgs e) {
			SetAutoSizeInvalid();
			Invalidate();
		}
		#region Images
		[XmlIgnore]
		public Image Image { 
			get { 
				if (m_stateImages == null) {
					return null;
				}
				return m_stateImages.GetStateImage(ElementState.Normal); 
			}
			set { 
				// Compares first, so assigning the image already returned does not create the icon
				// store.
				if (this.Image != value) { 
					GetUIIcon(ElementState.Normal).Image = value;
				}
			}
		}

		protected virtual bool ShouldSerializeImage() {
			if (m_stateImages == null) { 
				return false;
			}
			return m_stateImages.ShouldSerializeImage(ElementState.Normal);
		}

		public virtual void ResetImage () {
			if (m_stateImages != null) { 
				m_stateImages.ResetImage (ElementState.Normal);
			}
		}

		[DefaultValue("00FFFFFF"), XmlIgnore]
		public Color ImageTransparentColor {
			get {
				if (m_stateImages == null) 
					return Color.Transparent;
				return m_stateImages.ImageTransparentColor;
			}
			set { 
				if (value != this.ImageTransparentColor) { 
					this.StateImages.ImageTransparentColor = value;
					Invalidate();
				}
			}
		}

		[XmlIgnore]
		public Alignment ImageAlignment {
			get {
				if (m_stateImages == null) 
					return Alignment.Center;
				return m_stateImages.ImageAlignment;
			}
			set { 
				if (this.ImageAlignment != value) { 
					this.StateImages.ImageAlignment = value;
					SetAutoSizeInvalid();
					Invalidate ();
				}
			}
		}

		[XmlIgnore]
		public ImageListEx ImageList {
			get {
				if (m_stateImages != null) { 
					return m_stateImages.ImageList;
				}
				return null;
			}
			set {
				if (this.ImageList != value) { 
					this.StateImages.ImageList = value;
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeImageList() {
			return this.ImageList != null && this.ImageList.Images.Count > 0;
		}

		public virtual void ResetImageList() {
			if (m_stateImages != null) { 
				// Skipped when no store exists, because assigning through ImageList would create
				// one.
				this.ImageList = null;
			}
		}
        
		[XmlIgnore]
		public int ImageIndex {
			get {
				if (m_stateImages == null) { 
					return 0;
				}
				return m_stateImages.GetImageIndex(ElementState.Normal);
			}
			set {
				if (this.ImageIndex != value) { 
					GetUIIcon(ElementState.Normal).ImageIndex = value;
				}
			}
		}

		protected virtual bool ShouldSerializeImageIndex() {
			// The index is serialized only when it is non-zero and no StateIcon is chosen.
			return this.ImageIndex != 0 && this.StateIcon == StateIcon.None;
		}

		public virtual void ResetImageIndex() {
			this.ImageIndex = 0;
		}

		[XmlIgnore]
		public StateIcon StateIcon {
			get {
				if (m_stateImages == null) { 
					return StateIcon.None;
				}
				return m_stateImages.GetStateIcon(ElementState.Normal);
			}
			set {
				if (this.StateIcon != value) { 
					GetUIIcon(ElementState.Normal).StateIcon = value;
					// Clearing the state icon also returns the image index to 0.
					if (value == StateIcon.None)
						ResetImageIndex ();
				}
			}
		}

		[XmlAttribute, DefaultValue(0)]
		public int TextImageSpacing {
			get {
				if (m_stateImages == null) { 
					return 0;
				}
				return m_stateImages.TextImageSpacing;
			}
			set {
				if (this.TextImageSpacing != value) { 
					this.StateImages.TextImageSpacing = value;
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		[XmlIgnore]
		public TextImageRelation TextImageRelation {
			get {
				if (m_stateImages == null) { 
					return TextImageRelation.ImageBeforeText;
				}
				return m_stateImages.TextImageRelation;
			}
			set {
				if (this.TextImageRelation != value) { 
					this.StateImages.TextImageRelation = value;
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		[XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIIcon FocusedImage {
			get {
				return GetUIIcon(ElementState.Focused);
			}
		}

		protected virtual bool ShouldSerializeFocusedImage() {
			if (m_stateImages == null) { 
				return false;
			}
			return m_stateImages.ShouldSerializeIcon(ElementState.Focused);
		}

		public void ResetFocusedImage () {
			if (m_stateImages != null) { 
				m_stateImages.ResetIcon (ElementState.Focused, new EventHandler (OnStateIconPropertyChanged));
			}
		}
		
		[XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIIcon DisabledImage {
			get {
				return GetUIIcon(ElementState.Disabled);
			}
		}

		protected virtual bool ShouldSerializeDisabledImage() {
			if (m_stateImages == null) { 
				return false;
			}
			return m_stateImages.ShouldSerializeIcon(ElementState.Disabled);
		}

		public void ResetDisabledImage () {
			if (m_stateImages != null) { 
				m_stateImages.ResetIcon(ElementState.Disabled, new EventHandler (OnStateIconPropertyChanged));
			}
		}

#endregion
#endregion
#region Layout management
		protected override Size OnCalculateDesiredContentSize() {
			// Without a host control nothing is measured. With one, the text is measured against
			// an unbounded width, so only its own line breaks split it.
			if (this.ElementContainer != null) { 
				return MeasureContentSize(null,  new Size(int.MaxValue, int.MaxValue));
			}
			
			return Size.Empty;
		}

		/// <summary>
		/// A width greater than 0 wraps the text at that width, and 0 measures without a wrap
		/// limit. Graphics come from gx, then from the nearest host control on this element or its
		/// ancestors, then from the screen. When none can be had, Size.Empty is returned.
		/// </summary>
		private Size MeasureTextSize(Graphics gx, string str, int width) {
			Font font = this.Font;
			if (font == null) {
				font = Renvaren.UIElements.UIControl.DefaultFont;
			}
			if (gx != null) {
				if (width > 0)
					return GraphicsEx.MeasureString (gx, str, font, width, false);
				return	GraphicsEx.MeasureString (gx, str, font, false);
			}
			Renvaren.UIElements.Controls.UIElementControl elementControl = this.ElementContainer;
			if (elementControl == null) {
				Renvaren.UIElements.UIElement parent = this.Parent;
				for ( ; elementControl == null && parent != null; parent = parent.Parent) { 
					elementControl = parent.ElementContainer;
				}
			}
			if (elementControl != null && !elementControl.IsDisposed) {
				using (Graphics g = elementControl.CreateGraphics()) {
					if (width > 0)
						return GraphicsEx.MeasureString (g, str, font, width, false);
					return GraphicsEx.MeasureString (g, str, font, false);
				}
			}
			else {
				using (ScreenGraphics sg = new ScreenGraphics()) {
					if (sg != null && sg.Graphics != null) {
						if (width > 0)
							return GraphicsEx.MeasureString (sg.Graphics, str, font, width, false);
						return GraphicsEx.MeasureString (sg.Graphics, str, font, false);
					}
				}
			}
			return Size.Empty;
		}
		
		protected internal override Size MeasureContentSize (Graphics gx, Size parentSize) {
			Size textSize = Size.Empty;
			Size imageSize = Size.Empty;
			string text = this.DisplayText;
			if (text != null && text.Length > 0) {
				// NoWrap measures with width 0, which means no wrap limit.
				int width = (m_privateLabelFlags & LabelInternalFlags.NoWrap) != 0 ? 0 : parentSize.Width; 
				textSize = MeasureTextSize(gx, text, width);
				textSize.Width += m_textPadding.Horizontal;
				textSize.Height += m_textPadding.Vertical;
			}
			
			if (m_stateImages != null) { 
				Image image = this.Image;
				int index = this.ImageIndex;
				int spacing = m_stateImages.TextImageSpacing;
				// An image list entry wins when the index is in range, and its size is the list's
				// fixed ImageSize. The Normal-state image and index are used whatever the current
				// state is.
				if (m_stateImages.ImageList != null && index >= 0 && index < m_stateImages.ImageList.Images.Count) {
					imageSize = m_stateImages.ImageList.ImageSize;
				}
				else if (image != null)
				{
					imageSize = image.Size;
				}
				else {
					// With no image, the padded text size is the result.
					return textSize;
				}

				// Example with text 50x14, image 16x16 and spacing 4: Overlay gives 50x16, side by
				// side gives 70x16, and stacked gives 50x34.
				if (m_stateImages.TextImageRelation == TextImageRelation.Overlay) { 
					if (imageSize.Width > textSize.Width)
						textSize.Width = imageSize.Width;
					if (imageSize.Height > textSize.Height)
						textSize.Height = imageSize.Height;
				}
				else if (m_stateImages.TextImageRelation == TextImageRelation.ImageBeforeText || m_stateImages.TextImageRelation == TextImageRelation.TextBeforeImage) { 
					textSize.Width += imageSize.Width + spacing;
					if (imageSize.Height > textSize.Height)
						textSize.Height = imageSize.Height;
				}
				else { 
					textSize.Height += imageSize.Height + spacing;
					if (imageSize.Width > textSize.Width)
						textSize.Width = imageSize.Width;
				}
			}
			return textSize;
		}
#endregion
#region Private methods
		internal bool HasFlags(LabelInternalFlags flag) {
			// True only when every bit of flag is set.
			return (m_privateLabelFlags & flag) == flag;
		}

		/// <summary>
		/// Returns true only when the flags actually changed, so callers can skip invalidation when
		/// a set changes nothing.
		/// </summary>
		internal bool SetFlags(LabelInternalFlags flag, bool bSet) {
			if (bSet) {
				if ((m_privateLabelFlags & flag) == flag) { 
					return false;
				}
				m_privateLabelFlags |= flag;
			}
			else {
				if ((m_privateLabelFlags & flag) == 0) { 
					return false;
				}
				m_privateLabelFlags &= ~flag;
			}
			return true;
		}

#endregion
#region Drawing
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect) {
			OnDrawImageAndText(e, rect, this.DisplayText, this.ImageToDraw);
		}

		/// <summary>
		/// Returns the top-left point for an item of size sz placed in rect by the alignment, and
		/// trims text to leave out the space the item takes. Centered example: rect 0,0,100,20 with
		/// sz 16x16 gives 42,2 and leaves text unchanged. Any other alignment keeps rect's location
		/// and leaves text as it was.
		/// </summary>
		internal Point AlignmentToLocation(Alignment a, Rectangle rect, Size sz, ref Rectangle text) {
			Point pt = rect.Location;
			int spacing = (m_stateImages != null ? m_stateImages.TextImageSpacing : 0);
			switch (a) {
			case Alignment.TopLeft:
				text.X += sz.Width + spacing;
				text.Width -= sz.Width + spacing;
				break;
			case Alignment.Center:
				pt.X = rect.X + (rect.Width - sz.Width) / 2;
				pt.Y = rect.Y + (rect.Height - sz.Height) / 2;
				break;
			case Alignment.MiddleRight:
				pt.X = rect.Right - sz.Width;
				pt.Y = rect.Y + (rect.Height - sz.Height) / 2;
				text.Width -= sz.Width + spacing;
				break;
			case Alignment.MiddleLeft:
				pt.Y = rect.Y + (rect.Height - sz.Height) / 2;
				text.X += sz.Width + spacing;
				text.Width -= sz.Width + spacing;
				break;
			case Alignment.BottomCenter:
				pt.X = rect.X + (rect.Width - sz.Width) / 2;
				pt.Y = rect.Bottom - sz.Height;
				text.Height -= sz.Height;
				break;
			case Alignment.BottomRight:
				pt.X = rect.Right - sz.Width;
				pt.Y = rect.Bottom - sz.Height;
				text.Width -= sz.Width + spacing;
				break;
			case Alignment.BottomLeft:
				pt.Y = rect.Bottom - sz.Height;
				text.X += sz.Width + spacing;
				text.Width -= sz.Width + spacing;
				break;
			case Alignment.TopCenter:
				pt.X = rect.X + (rect.Width - sz.Width) / 2;
				text.Y += sz.Height;
				text.Height -= sz.Height;
				break;
			case Alignment.TopRight:
				pt.X = rect.Right - sz.Width;
				text.Width -= sz.Width + spacing;
				break;
			}
			return pt;
		}

		internal Image ImageToDraw { 
			get { 
				if (m_stateImages == null) {
					return null;
				}
				// The image is chosen by the element's current State.
				return m_stateImages.GetImageToDraw(this.State);
			}
		}

		protected Rectangle OnDrawImageAndText(UIPaintEventArgs e, Rectangle rect, string txt, Image image) { 
			Rectangle textRect = rect;
			if (image != null && m_stateImages != null) { 

				TextImageRelation relation = m_stateImages.TextImageRelation;
				Alignment imageAlignment = m_stateImages.ImageAlignment;

				Size imageSize = image.Size;
				Size area = imageSize;
				int spacing = (m_stateImages != null ? m_stateImages.TextImageSpacing : 0);

				// When overlaid or when there is no text, the image is placed by ImageAlignment
				// and the text keeps the whole rect.
				if (relation == TextImageRelation.Overlay || String.IsNullOrEmpty(txt)) { 
					Point ipt = AlignmentToLocation(imageAlignment, rect, imageSize, ref textRect);
					m_stateImages.DrawImage(e, image, rect, ipt.X, ipt.Y);
					textRect = rect;
				}
				else {
					Size total = Size.Empty, textSize;
					Point pt = Point.Empty, px = Point.Empty;
					Font font = this.ActualDrawObjects.Font;
					if (WordWrap) {
						// The wrap width leaves room for the padding and, when image and text sit
						// side by side, for the image and the spacing.
						int w = rect.Width - m_textPadding.Horizontal;
						if (relation == TextImageRelation.ImageBeforeText || relation == TextImageRelation.TextBeforeImage) { 
							w -= area.Width + spacing;
						}
						textSize = GraphicsEx.MeasureString(e.Graphics, txt, font != null ? font : UIControl.DefaultFont, w, false);
					}
					else {
						textSize = GraphicsEx.MeasureString(e.Graphics, txt, font != null ? font : UIControl.DefaultFont, false);
					}
					textSize.Width += m_textPadding.Horizontal;
					textSize.Height += m_textPadding.Vertical;
					total = textSize;

					px.X = (area.Width - imageSize.Width) / 2;
					px.Y = (area.Height - imageSize.Height) / 2;
					// Builds the combined block. Text 40x12 beside a 16x16 image with spacing 4
					// gives total 60x16 and pt.Y 2, which centers the text against the taller
					// image.
					if (relation == TextImageRelation.ImageBeforeText || relation == TextImageRelation.TextBeforeImage) { 
						//image & text are next to each other 
						total.Width += area.Width + spacing;
						if (total.Height < area.Height) { 
							pt.Y = (area.Height - total.Height) / 2 ;
							total.Height = area.Height;
						}
					}
					else {
						//image & text are below each other 
						total.Height += area.Height + spacing;
						if (total.Width < area.Width) { 
							pt.X = (area.Width - total.Width) / 2 ;
							total.Width = area.Width;
						}
					}
					// The whole block is positioned by the label's text alignment, not by the
					// image alignment.
					Point total_location = AlignmentToLocation(m_textAlignment, rect, total, ref textRect);

					// The image and text are then laid out inside the block in the order the
					// relation names.
					if (relation == TextImageRelation.ImageBeforeText) { 
						m_stateImages.DrawImage(e, image, rect, total_location.X + px.X, total_location.Y + (total.Height - imageSize.Height) / 2);
						textRect = new Rectangle(total_location.X + area.Width + spacing, total_location.Y + pt.Y, textSize.Width, textSize.Height);
					}
					else if (relation == TextImageRelation.TextBeforeImage) { 
						textRect = new Rectangle(total_location.X, total_location.Y + pt.Y, textSize.Width, textSize.Height);
						m_stateImages.DrawImage(e, image, rect, px.X + textRect.Right + spacing, total_location.Y + (total.Height - imageSize.Height) / 2);
					}
					else if (relation == TextImageRelation.ImageAboveText) { 
						m_stateImages.DrawImage(e, image, rect, total_location.X + (total.Width - imageSize.Width) / 2, total_location.Y + px.Y);
						textRect = new Rectangle(total_location.X + pt.X, total_location.Y + area.Height + spacing, textSize.Width, textSize.Height);
					}
					else if (relation == TextImageRelation.TextAboveImage) { 
						textRect = new Rectangle(total_location.X + pt.X, total_location.Y, textSize.Width, textSize.Height);
						m_stateImages.DrawImage(e, image, rect, total_location.X + (total.Width - imageSize.Width) / 2, px.Y + textRect.Bottom + spacing);
						
					}
				}
			}
			if (!string.IsNullOrEmpty(txt)) { 
				// Padding is applied inside the text box, and the box is then trimmed so it does
				// not reach past rect's right or bottom edge.
				textRect.Offset(m_textPadding.Left, m_textPadding.Top);
				textRect.Width -= m_textPadding.Horizontal;
				textRect.Height -= m_textPadding.Vertical;
				DrawStringOptions options = DrawStringOptions.None;
				if (AutoEllipsis) {
					options |= DrawStringOptions.DrawEllipsis;
				}
				if (!WordWrap) { 
					options |= DrawStringOptions.NoWrap;
				}

				if (textRect.Right > rect.Right) {
					textRect.Width -= textRect.Right - rect.Right;
				}
				if (textRect.Bottom > rect.Bottom) {
					textRect.Height -= textRect.Bottom - rect.Bottom;
				}
				
				// When the element does not clip its content and the text starts left of or above
				// rect, a temporary clip to rect is set around the draw and the previous clip is
				// restored.
				if (!this.HasFlags (ElementInternalFlags.ClipContent) && (textRect.Left < rect.Left || textRect.Top < rect.Top)) { 
					UIClip oldClip = e.Clip;
					using (Region r = new Region(rect)) {
						UIClip newClip = new UIClip(r, rect);
						e.SetClip(newClip);
						DrawString(e.Graphics, txt, textRect, options);
						e.SetClip(oldClip);
					}
				}
				else { 
					DrawString(e.Graphics, txt, textRect, options);
				}
			}
			// With no text, the result is rect itself.
			return textRect;
		}
#endregion
	}
	#endregion Label
}
