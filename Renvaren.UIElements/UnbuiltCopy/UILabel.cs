/*
 * Draws formatted text with an optional image, holding per-state image data in a UIStateIcons
 * object that is created only when an image-related value is written. DisplayText caches the
 * formatted Text, and clearing that cache is how format changes take effect. MeasureContentSize
 * combines padded text size with image size according to TextImageRelation for auto-sizing, while
 * OnDrawImageAndText performs the matching layout at paint time through AlignmentToLocation.
 * Setters act only when the value changes, then invalidate layout, the drawing, or both.
 * Label-only booleans live in m_privateLabelFlags.
 */
namespace Renvaren.UIElements
{
	using System;
	using System.Drawing;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using Renvaren.Controls;
	using Renvaren.Graphics;
	using Renvaren.Drawing;
	using Renvaren.UIElements.Controls;

	public class UILabel : UIControl
	{
		/// <summary>
		/// Null until an image value is written or GetUIIcon/StateImages is used; getters return
		/// fixed defaults while it is null, so reads do not allocate it.
		/// </summary>
		internal UIStateIcons m_stateImages;
		/// <summary>
		/// Holds AutoEllipsis, NoWrap, AutoCheck and IsTwoStateButton bits, read and changed
		/// through HasFlags, SetFlags and ResetFlags.
		/// </summary>
		internal LabelInternalFlags m_privateLabelFlags;
		/// <summary>
		/// Composite format applied to Text; null or exactly "{0}" shows Text unchanged.
		/// </summary>
		private string m_formatString = "{0}";
		/// <summary>
		/// Added to measured text size and subtracted again before drawing, so it widens the
		/// element without shifting the text box.
		/// </summary>
		private Thickness m_textPadding = Thickness.Empty;

		public UILabel() : base(null, null)
        {
        }

		internal UILabel(Renvaren.UIElements.Themes.UIStyle style, string name) : base(style, name)
		{
			m_layoutRules = LayoutBehaviorRules.Moveable;
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			// Labels let mouse input pass through and size themselves by default; they are not
			// focusable.
			return ElementInternalFlags.TransparentMouse | ElementInternalFlags.AutoSizeMode;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_stateImages != null)
			{
				// Setting the field to null makes the getters fall back to their defaults after
				// disposal.
				m_stateImages.Dispose();
				m_stateImages = null;
			}
			base.Dispose (disposing);
		}

		#region **** Text properties ***

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string DisplayText
		{
			get 
			{
				// The cached string is rebuilt only when cleared, as TextFormat's setter does;
				// e.g. format "Total: {0}" with Text "5" yields "Total: 5".
				if (m_displayText == null)
				{
					if (m_formatString == null || m_formatString.CompareTo("{0}") == 0)
					{
						m_displayText = Text;
					}
					else
					{
						m_displayText = String.Format(m_formatString, Text);
					}
				}
				return m_displayText;
			}
		}

		[DefaultValue("{0}")]
		[XmlAttribute]
		public virtual string TextFormat
		{
			get { return m_formatString; }
			set
			{
				if (m_formatString != value)
				{
					// The cache is cleared before the new format is stored, so the next
					// DisplayText read reformats it.
					m_displayText = null;
					m_formatString = value;
					InvalidateContent();
				}
			}
		}

		[XmlAttribute]
		public Thickness TextPadding
		{
			get { return m_textPadding; }
			set 
			{
				if (m_textPadding != value)
				{
					m_textPadding = value;
					// Padding changes the measured size, so auto-size must be recomputed as well
					// as repainted.
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeTextPadding()
		{
			return m_textPadding != Thickness.Empty;
		}

		public virtual void ResetTextPadding()
		{
			TextPadding = Thickness.Empty;
		}


		#endregion
		protected internal override bool ClipContentArea
		{
			// Clipping is requested only when there is text to draw.
			get { return base.ClipContentArea && !String.IsNullOrEmpty(DisplayText); }
			set { base.ClipContentArea = value; }
		}

		[DefaultValue(false)]
		[XmlAttribute]
		public bool AutoEllipsis
		{
			get { return HasFlags(LabelInternalFlags.AutoEllipsis); }
			set
			{
				if (value)
				{
					if (SetFlags(LabelInternalFlags.AutoEllipsis))
					{
						Invalidate();
					}
				}
				else
				{
					if (ResetFlags(LabelInternalFlags.AutoEllipsis))
					{
						Invalidate();
					}
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(true)]
		public bool WordWrap
		{
			// Stored inverted as NoWrap, so a zero flag set means wrapping is on, matching
			// DefaultValue(true).
			get { return !HasFlags(LabelInternalFlags.NoWrap); }
			set
			{
				if (value)
				{
					if (ResetFlags(LabelInternalFlags.NoWrap))
					{
						Invalidate();
					}
				}
				else
				{
					if (SetFlags(LabelInternalFlags.NoWrap))
					{
						Invalidate();
					}
				}
			}
		}

		internal UIStateIcons StateImages
		{
			get
			{
				if (m_stateImages == null)
				{
					m_stateImages = new UIStateIcons();
				}
				return m_stateImages;
			}
		}
		
		internal UIIcon GetUIIcon(ElementState state)
		{
			if (m_stateImages == null)
			{
				m_stateImages = new UIStateIcons();
			}
			// Ensures the icon collection exists and passes OnStateIconPropertyChanged as the
			// handler for the requested state's icon.
			return m_stateImages.GetValidStateIcon(state, new EventHandler(OnStateIconPropertyChanged));
		}

		internal void OnStateIconPropertyChanged(object sender, EventArgs e)
		{
			// An icon change can change content size, so auto-size is invalidated before
			// repainting.
			SetAutoSizeInvalid();
			Invalidate();
		}

		[XmlIgnore]
		public Image Image
		{
			get
			{
				if (m_stateImages == null)
				{
					return null;
				}
				return m_stateImages.GetStateImage(ElementState.Normal);
			}
			set
			{
				// Comparing through the getter means assigning null to a label without icons
				// creates nothing.
				if (Image != value)
				{
					GetUIIcon(ElementState.Normal).Image = value;
				}
			}
		}

		protected virtual bool ShouldSerializeImage()
		{
			if (m_stateImages == null)
			{
				return false;
			}
			else
			{
				return m_stateImages.ShouldSerializeImage(ElementState.Normal);
			}
		}

		public virtual void ResetImage()
		{
			if (m_stateImages != null)
			{
				m_stateImages.ResetImage(ElementState.Normal);
			}
		}

		[DefaultValue("00FFFFFF")]
		[XmlIgnore]
		public Color ImageTransparentColor
		{
			get
			{
				if (m_stateImages == null)
				{
					return Color.Transparent;
				}
				return m_stateImages.ImageTransparentColor;
			}
			set
			{
				if (value != ImageTransparentColor)
				{
					// Reached only when the value differs from the current one, which is
					// Transparent while no icons exist, so only then is the collection created.
					StateImages.ImageTransparentColor = value;
					Invalidate();
				}
			}
		}

		[XmlIgnore]
		public Alignment ImageAlignment
		{
			get
			{
				if (m_stateImages == null)
				{
					return Renvaren.Drawing.Alignment.Center;
				}
				return m_stateImages.ImageAlignment;
			}
			set
			{
				if (ImageAlignment != value)
				{
					StateImages.ImageAlignment = value;
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		[XmlIgnore]
		public ImageListEx ImageList
		{
			get
			{
				if (m_stateImages == null)
				{
					return null;
				}
				return m_stateImages.ImageList;
			}
			set
			{
				if (ImageList != value)
				{
					StateImages.ImageList = value;
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeImageList()
		{
			// Only a list that actually contains images is serialized.
			return ImageList != null && ImageList.Images.Count > 0;
		}

		public virtual void ResetImageList()
		{
			if (m_stateImages != null)
			{
				ImageList = null;
			}
		}

		[XmlIgnore]
		public int ImageIndex
		{
			get
			{
				if (m_stateImages == null)
				{
					return 0;
				}
				return m_stateImages.GetImageIndex(ElementState.Normal);
			}
			set
			{
				if (ImageIndex != value)
				{
					GetUIIcon(ElementState.Normal).ImageIndex = value;
				}
			}
		}

		protected virtual bool ShouldSerializeImageIndex()
		{
			// The index is saved only when no StateIcon is selected.
			return ImageIndex != 0 && StateIcon == Renvaren.UIElements.StateIcon.None;
		}

		public virtual void ResetImageIndex()
		{
				ImageIndex = 0;
		}

		[XmlIgnore]
		public StateIcon StateIcon
		{
			get
			{
				if (m_stateImages == null)
				{
					return Renvaren.UIElements.StateIcon.None;
				}
				return m_stateImages.GetStateIcon(ElementState.Normal);
			}
			set
			{
				if (StateIcon != value)
				{
					GetUIIcon(ElementState.Normal).StateIcon = value;
					// Clearing the state icon also returns the image index to 0.
					if (value == StateIcon.None)
					{
						ResetImageIndex();
					}
				}
			}
		}

		[DefaultValue(0)]
		[XmlAttribute]
		public int TextImageSpacing
		{
			get
			{
				if (m_stateImages == null)
				{
					return 0;
				}
				return m_stateImages.TextImageSpacing;
			}
			set
			{
				if (TextImageSpacing != value)
				{
					StateImages.TextImageSpacing = value;
					SetAutoSizeInvalid();
					Invalidate();

				}
			}
		}

		[XmlIgnore]
		public TextImageRelation TextImageRelation
		{
			get
			{
				if (m_stateImages == null)
				{
					return Renvaren.UIElements.TextImageRelation.ImageBeforeText;
				}
				return m_stateImages.TextImageRelation;
			}
			set
			{
				if (TextImageRelation != value)
				{
					StateImages.TextImageRelation = value;
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		#region Image access from the state of the label

		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIIcon FocusedImage
		{
			get
			{
				return GetUIIcon(ElementState.Focused);
			}
		}

		protected virtual bool ShouldSerializeFocusedImage()
		{
			if (m_stateImages == null)
			{
				return false;
			}
			return m_stateImages.ShouldSerializeIcon(ElementState.Focused);
		}

		public void ResetFocusedImage()
		{
			if (m_stateImages != null)
			{
				m_stateImages.ResetIcon(ElementState.Focused, new EventHandler(OnStateIconPropertyChanged));
			}
		}

		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIIcon DisabledImage
		{
			get
			{
				return GetUIIcon(ElementState.Disabled);
			}
		}

		protected virtual bool ShouldSerializeDisabledImage()
		{
			if (m_stateImages == null)
			{
				return false;
			}
			return m_stateImages.ShouldSerializeIcon(ElementState.Disabled);
		}

		public void ResetDisabledImage()
		{
			if (m_stateImages != null)
			{
				m_stateImages.ResetIcon(ElementState.Disabled, new EventHandler(OnStateIconPropertyChanged));
			}
		}

		#endregion

		protected override Size OnCalculateDesiredContentSize()
		{
			// Without a container the label reports no content; otherwise it measures against an
			// unbounded size.
			if (this.ElementContainer != null)
			{
				return MeasureContentSize(null, new Size(Int32.MaxValue, Int32.MaxValue));
			}
			else
			{
				return Size.Empty;
			}
		}

		/// <summary>
		/// Uses the supplied Graphics, or one from the nearest container up the parent chain, or a
		/// screen Graphics as a last resort. A positive width wraps at that width; 0 measures
		/// without a width limit. Padding is added to the result.
		/// </summary>
		private Size MeasureTextSize(System.Drawing.Graphics gx, string str, int width)
		{
			Font f = Font;
			Size textSize = Size.Empty;

			if (f == null)
			{
				f = UIControl.DefaultFont;
			}

			if (gx != null)
			{
				if (width > 0)
				{
					textSize = GraphicsEx.MeasureString(gx, str, f, width, false);
				}
				else
				{
					textSize = GraphicsEx.MeasureString(gx, str, f, false);
				}		
			}
			else
			{
				UIElementControl container = ElementContainer;

				if (container == null)
				{
					// Walks up the Parent chain until some ancestor reports a container.
					for (UIElement parent = Parent; container == null && parent != null; container = parent.ElementContainer, parent = parent.Parent) ;
				}

				if (container != null && !container.IsDisposed)
				{
					using (Graphics graphics = container.CreateGraphics())
					{
						if (width > 0)
						{
							textSize = GraphicsEx.MeasureString(graphics, str, f, width, false);
						}
						else
						{
							textSize = GraphicsEx.MeasureString(graphics, str, f, false);
						}
					}
				}
				else
				{
					using (ScreenGraphics sg = new ScreenGraphics())
					{
						if (sg != null && sg.Graphics != null)
						{
							if (width > 0)
							{
								textSize = GraphicsEx.MeasureString(sg.Graphics, str, f, width, false);
							}
							else
							{
								textSize = GraphicsEx.MeasureString(sg.Graphics, str, f, false);
							}
						}
					}
				}
			}

			textSize.Width += m_textPadding.Horizontal;
			textSize.Height += m_textPadding.Vertical;

			return textSize;
		}

		protected internal override Size MeasureContentSize(Graphics gx, Size parentSize)
		{
			Size textSize = Size.Empty;
			Size imageSize = Size.Empty;

			string str = DisplayText;
			if (!String.IsNullOrEmpty(str))
			{
				// NoWrap passes 0, meaning no width limit; otherwise the text wraps at the parent
				// width, which is Int32.MaxValue when called from OnCalculateDesiredContentSize.
				int tWidth = ((m_privateLabelFlags & LabelInternalFlags.NoWrap) == LabelInternalFlags.NoWrap) ? 0 : parentSize.Width;
				textSize = MeasureTextSize(gx, str, tWidth);
			}
            				
			if (m_stateImages != null)
			{
				Image img = Image;
				int imageIndex = ImageIndex;
				int tsp = m_stateImages.TextImageSpacing;

				// A valid image-list index takes precedence over the Normal image; with neither,
				// only the text size counts.
				if (m_stateImages.ImageList != null && imageIndex >= 0 && imageIndex < m_stateImages.ImageList.Images.Count)
				{
					imageSize = m_stateImages.ImageList.ImageSize;
				}
				else if (img != null)
				{
					imageSize = img.Size;
				}
				else
				{
					return textSize;
				}

				// Overlay takes the larger extent per axis. Side-by-side adds image width plus
				// spacing: text 50x14 and image 16x16 with spacing 4 give 70x16. Any other
				// relation stacks vertically.
				if (m_stateImages.TextImageRelation == Renvaren.UIElements.TextImageRelation.Overlay)
				{
					if (imageSize.Width > textSize.Width)
					{
						textSize.Width = imageSize.Width;
					}
					if (imageSize.Height > textSize.Height)
					{
						textSize.Height = imageSize.Height;
					}
				}
				else
				if (m_stateImages.TextImageRelation == Renvaren.UIElements.TextImageRelation.ImageBeforeText ||
					m_stateImages.TextImageRelation == Renvaren.UIElements.TextImageRelation.TextBeforeImage)
				{
					textSize.Width += imageSize.Width + tsp;
					if (imageSize.Height > textSize.Height)
					{
						textSize.Height = imageSize.Height;
					}
				}
				else
				{
					textSize.Height += imageSize.Height + tsp;
					if (imageSize.Width > textSize.Width)
					{
						textSize.Width = imageSize.Width;
					}						
				}
			}
			return textSize;
		}

		/// <summary>
		/// True only when every bit in flag is set.
		/// </summary>
		internal bool HasFlags(LabelInternalFlags flag)
		{
			return (m_privateLabelFlags & flag) == flag;
		}

		/// <summary>
		/// Returns true only when it actually changed a bit; callers use this to skip redundant
		/// invalidation.
		/// </summary>
		internal bool SetFlags(LabelInternalFlags flag)
		{
			if ((m_privateLabelFlags & flag) != flag)
			{
				m_privateLabelFlags |= flag;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Clears the bits if any of them are set, returning whether anything changed.
		/// </summary>
		internal bool ResetFlags(LabelInternalFlags flag)
		{
			if ((m_privateLabelFlags & flag) != 0)
			{
				m_privateLabelFlags &= ~flag;
				return true;
			}
			return false;
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			OnDrawImageAndText(e, rect, DisplayText, ImageToDraw);
		}

		/// <summary>
		/// Returns the top-left for a box of size sz inside rect and trims the ref text rectangle
		/// to leave room for it. Horizontal cases subtract the image width plus spacing; TopCenter
		/// and BottomCenter subtract height only. Example: rect (0,0,100,20), sz 16x16, CenterLeft
		/// gives pos (0,2), and text shifts right by 16 plus spacing. Center and unlisted values
		/// leave text untouched.
		/// </summary>
		internal Point AlignmentToLocation(Alignment a, Rectangle rect, Size sz, ref Rectangle text)
		{
			Point pos = rect.Location;
			int spacing = m_stateImages != null ? m_stateImages.TextImageSpacing : 0;

			switch (a)
			{
				case Renvaren.Drawing.Alignment.TopLeft:
					text.X += sz.Width + spacing;
					text.Width -= sz.Width + spacing;
					break;
				case Renvaren.Drawing.Alignment.Center:
					pos.X = rect.X + (rect.Width - sz.Width) / 2;
					pos.Y = rect.Y + (rect.Height - sz.Height) / 2;
					break;
				case Renvaren.Drawing.Alignment.CenterRight:
					pos.X = rect.Right - sz.Width;
					pos.Y = rect.Y + (rect.Height - sz.Height) / 2;
					text.Width -= sz.Width + spacing;
					break;
				case Renvaren.Drawing.Alignment.CenterLeft:
					pos.Y = rect.Y + (rect.Height - sz.Height) / 2;
					text.X += sz.Width + spacing;
					text.Width -= sz.Width + spacing;
					break;
				case Renvaren.Drawing.Alignment.BottomCenter:
					pos.X = rect.X + (rect.Width - sz.Width) / 2;
					pos.Y = rect.Bottom - sz.Height;
					text.Height -= sz.Height;
					break;
				case Renvaren.Drawing.Alignment.BottomRight:
					pos.X = rect.Right - sz.Width;
					pos.Y = rect.Bottom - sz.Height;
					text.Width -= sz.Width + spacing;
					break;
				case Renvaren.Drawing.Alignment.BottomLeft:
					pos.Y = rect.Bottom - sz.Height;
					text.X += sz.Width + spacing;
					text.Width -= sz.Width + spacing;
					break;
				case Renvaren.Drawing.Alignment.TopCenter:
					pos.X = rect.X + (rect.Width - sz.Width) / 2;
					text.Y += sz.Height;
					text.Height -= sz.Height;
					break;
				case Renvaren.Drawing.Alignment.TopRight:
					pos.X = rect.Right - sz.Width;
					text.Width -= sz.Width + spacing;
					break;
			}
			return pos;
		}

		internal Image ImageToDraw
		{
			get
			{
				if (m_stateImages == null)
				{
					return null;
				}
				// Selects the image for the element's current state.
				return m_stateImages.GetImageToDraw(State);
			}
		}

		/// <summary>
		/// Draws the image and text, then returns the rectangle the text was placed in, with
		/// padding removed.
		/// </summary>
		protected Rectangle OnDrawImageAndText(UIPaintEventArgs e, Rectangle rect, string txt, Image image)
		{
			Rectangle textSize = rect;

			if (image != null && m_stateImages != null)
			{
				TextImageRelation tsr = m_stateImages.TextImageRelation;
				Alignment ia = m_stateImages.ImageAlignment;
				int tsp = m_stateImages != null ? m_stateImages.TextImageSpacing : 0;

				Size imageSize = image.Size;
				Size contentSize = imageSize;
				
				// Overlay, or an image with no text, is placed by ImageAlignment alone, and the
				// text keeps the full rectangle.
				if (tsr == Renvaren.UIElements.TextImageRelation.Overlay || String.IsNullOrEmpty(txt))
				{
					Point imagePos = AlignmentToLocation(ia, rect, imageSize, ref textSize);
					m_stateImages.DrawImage(e, image, rect, imagePos.X, imagePos.Y);
					// AlignmentToLocation trimmed textSize, so it is restored for overlaid text.
					textSize = rect;
				}
				else
				{
					Point posIT = Point.Empty;
					Point posCT = Point.Empty;
					Size textSz, loc;
					
					Font textFont = ActualDrawObjects.Font;
					int txtSpaceForImage;
					// The wrap width excludes padding and, for side-by-side layouts, the image and
					// spacing.
					if (WordWrap)
					{
						txtSpaceForImage = rect.Width - this.m_textPadding.Horizontal;
						if (tsr == Renvaren.UIElements.TextImageRelation.ImageBeforeText || tsr == Renvaren.UIElements.TextImageRelation.TextBeforeImage)
						{
							txtSpaceForImage -= contentSize.Width + tsp;
						}
						textSz = GraphicsEx.MeasureString(e.Graphics, txt, textFont != null ? textFont : DefaultFont, txtSpaceForImage, false);
					}
					else
					{
						textSz = GraphicsEx.MeasureString(e.Graphics, txt, textFont != null ? textFont : DefaultFont, false);
					}
					textSz.Width += m_textPadding.Horizontal;
					textSz.Height += m_textPadding.Vertical;
					loc = textSz;

					posCT.X = (contentSize.Width - imageSize.Width) / 2;
					posCT.Y = (contentSize.Height - imageSize.Height) / 2;

					// loc becomes the combined image-and-text block; when the image is taller,
					// posIT centers the text. Text 40x14 and image 16x16 with spacing 4 give loc
					// 60x16 and posIT.Y 1.
					if (tsr == Renvaren.UIElements.TextImageRelation.ImageBeforeText || tsr == Renvaren.UIElements.TextImageRelation.TextBeforeImage)
					{
						loc.Width += imageSize.Width + tsp;
						if (loc.Height < imageSize.Height)
						{
							posIT.Y = (imageSize.Height - loc.Height) / 2;
							loc.Height = imageSize.Height;
						}
					}
					else
					{
						loc.Height += imageSize.Height + tsp;
						if (loc.Width < imageSize.Width)
						{
							posIT.X = (imageSize.Width - loc.Width) / 2;
							loc.Width = imageSize.Width;
						}
					}

					// The whole block is positioned by the text alignment, not ImageAlignment;
					// each branch below places the image inside that block.
					Point originT = AlignmentToLocation(m_textAlignment, rect, loc, ref textSize);
					if (tsr == Renvaren.UIElements.TextImageRelation.ImageBeforeText)
					{
						m_stateImages.DrawImage(e, image, rect, originT.X + posCT.X, originT.Y + (loc.Height - imageSize.Height) / 2);
						textSize = new Rectangle(originT.X + imageSize.Width + tsp, originT.Y + posIT.Y, textSz.Width, textSz.Height);
					}
					else if (tsr == Renvaren.UIElements.TextImageRelation.TextBeforeImage)
					{
						textSize = new Rectangle(originT.X, originT.Y + posIT.Y, textSz.Width, textSz.Height);
						m_stateImages.DrawImage(e, image, rect, posCT.X + textSize.Right + tsp, originT.Y + (loc.Height - imageSize.Height) / 2);
					}
					else if (tsr == Renvaren.UIElements.TextImageRelation.ImageAboveText)
					{
						m_stateImages.DrawImage(e, image, rect, originT.X + (loc.Width - imageSize.Width) / 2, originT.Y + posCT.Y);
						textSize = new Rectangle(originT.X + posIT.X, originT.Y + imageSize.Height + tsp, textSz.Width, textSz.Height);
					}
					else if (tsr == Renvaren.UIElements.TextImageRelation.TextAboveImage)
					{
						textSize = new Rectangle(originT.X + posIT.X, originT.Y, textSz.Width, textSz.Height);
						m_stateImages.DrawImage(e, image, rect, originT.X + (loc.Width - imageSize.Width) / 2, posCT.Y + textSize.Bottom + tsp);
					}
				}	
			}

			if (!String.IsNullOrEmpty(txt))
			{			
				// The measured size included padding, so it is removed here to get the actual text
				// box.
				textSize.Offset(m_textPadding.Left, m_textPadding.Top);
				textSize.Width -= m_textPadding.Horizontal;
				textSize.Height -= m_textPadding.Vertical;

				DrawStringOptions drawTextFlags = DrawStringOptions.Trimming;
				if (AutoEllipsis)
				{
					drawTextFlags |= DrawStringOptions.Ellipsis;
				}

				if (!WordWrap)
				{
					drawTextFlags |= DrawStringOptions.NoWrap;
				}
								
				// Text that runs past the right or bottom edge is cut back to rect.
				if (textSize.Right > rect.Right)
				{
					textSize.Width -= textSize.Right - rect.Right;
				}

				if (textSize.Bottom > rect.Bottom)
				{
					textSize.Height -= textSize.Bottom - rect.Bottom;
				}

				// When the element does not clip and the text starts left of or above rect, a
				// temporary clip limits drawing to rect and the previous clip is restored
				// afterwards.
				if (!HasFlags(ElementInternalFlags.ClipContent) && (textSize.Left < rect.Left || textSize.Top < rect.Top))
				{
					UIClip oldClip = e.Clip;
					using (Region cr = new Region(rect))
					{
						UIClip clipTxt = new UIClip(cr, rect);
						e.SetClip(clipTxt);
						DrawString(e.Graphics, txt, textSize, drawTextFlags);
						e.SetClip(oldClip);
					}
				}
				else
				{
					DrawString(e.Graphics, txt, textSize, drawTextFlags);
				}
			}

			return textSize;
		}
	
	}
}
