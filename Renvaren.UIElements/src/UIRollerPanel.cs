/*
 * Lays out a horizontal row of roller child controls, pushes the panel's title, selection,
 * background, font, alignment and scroll settings down to each roller, and routes mouse, keyboard
 * and focus to them. Rollers live in the nested collection, whose add and remove hooks call
 * OnRollerAdded and OnRollerRemoved; these copy the panel's stored settings onto the roller,
 * manage its selection event subscriptions and trigger Rearrange. Rearrange measures through
 * MeasureContentSize. In auto-size mode that takes each roller's desired size. Otherwise it shares
 * the available width among the visible rollers using CalculateScale, keeps each roller at or
 * above its minimum width, and positions the rollers left to right. Most setters act on rollers
 * only when IsValid (at least one roller) and otherwise just store the value for OnRollerAdded.
 * The RearrangePanel and IsRearranging flags carry deferred layout requests and block re-entrant
 * layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

using Renvaren.Drawing;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Templates;
using Renvaren.UIElements.Themes;
using static Renvaren.UIElements.Internals.DrawObjects;


namespace Renvaren.UIElements
{
	/// <summary>
	/// Container whose children are rollers only, managed through the Rollers collection rather
	/// than a general child list.
	/// </summary>
	public class UIRollerPanel : UIControl
	{
		/// <summary>
		/// Calling OnAutoSizeChanged refreshes m_layoutRules for the initial AutoSize value; with
		/// no rollers yet, IsValid is false and no layout runs.
		/// </summary>
		public UIRollerPanel()
		{
			SetFlags(ElementInternalFlags.ClipContent | ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ClipRoundedBounds, true);
			OnAutoSizeChanged();
		}

		/// <summary>
		/// Unhooks the background brush handler, then disposes the title font, all rollers through
		/// DisposeAndClear and the custom background; the roller background brush is only
		/// unsubscribed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			m_isDisposed = true;
			if (disposing)
			{
				// The handler is removed only when the brush reports that one is attached.
				if (m_rollerBackground != null)
					if (m_rollerBackground.HasPropertyChangedEvent)
						m_rollerBackground.PropertyChanged -= new UIBrushEventHandler(OnRollerBackgroundChanged);


				if (m_titleFont != null)
				{
					m_titleFont.Dispose();
					m_titleFont = null;
				}
				if (m_rollers != null)
				{
					m_rollers.DisposeAndClear();
					m_rollers = null;
				}
				if (m_selection != null)
				{
					m_selection = null;
				}
				if (m_customRollerBkg != null)
				{
					m_customRollerBkg.Dispose();
					m_customRollerBkg = null;
				}

			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Rebuilt on every read and also written to m_layoutRules as a side effect; in auto-size
		/// mode the HeightChangeAffectsWidth rule is dropped.
		/// </summary>
		public override LayoutBehaviorRules LayoutBehavior
		{
			get
			{
				m_layoutRules = LayoutBehaviorRules.RecalculateWidthOrHeight | LayoutBehaviorRules.WidthChangeAffectsHeight | LayoutBehaviorRules.HeightChangeAffectsWidth | LayoutBehaviorRules.RearrangeOnChildsChange;
				if (AutoSize)
					m_layoutRules &= ~LayoutBehaviorRules.HeightChangeAffectsWidth;
				return m_layoutRules;
			}
		}

		/// <summary>
		/// Entering auto-size clears each roller's m_AutoCellSize so it is measured again; layout
		/// runs when auto-size is on or a rearrange is already pending.
		/// </summary>
		protected override void OnAutoSizeChanged()
		{
			m_layoutRules = LayoutBehavior;
			
			if (IsValid){
				bool autoSize = AutoSize;
				foreach (UIRoller roller in Rollers){
					if (autoSize) roller.m_AutoCellSize = Size.Empty;
					roller.AutoSize = autoSize;
				}
				if (autoSize || HasFlags(ElementInternalFlags.RearrangePanel))
					Rearrange();
			}
		}
		
		/// <summary>
		/// Rollers resume first so their layout is current before the base resumes and any pending
		/// rearrange measures them.
		/// </summary>
		protected internal override void OnLayoutResumed()
		{
			if (m_rollers != null)
			{
				for(int i=0; i<m_rollers.Count; i++)
				{
					m_rollers[i].OnLayoutResumed();
				}
			}
			base.OnLayoutResumed();
			if ((m_privateFlags & ElementInternalFlags.RearrangePanel) != 0)
			{
				Rearrange();
			}

		}

		private void ValidateRollerBitmap(int height)
		{
			
		}


        #region South Beach extensions

		/// <summary>
		/// Zero or negative values throw before any roller is touched; the value goes to every
		/// existing roller and is kept for rollers added later.
		/// </summary>
		[DefaultValue(10)]
        [XmlAttribute]
        public int TouchScrollFriction
        {
            get { return m_touchScrollFriction; }
            set
            {
                if (value <= 0)
                    throw new ArgumentException("Value must be a positive number.");
                foreach (UIRoller roller in Rollers)
                {
                    roller.TouchScrollFriction = value;
                }
                m_touchScrollFriction = value;
            }
        }

        /// <summary>
        /// Acts only on an actual change; titles change roller height, so the panel is rearranged.
        /// </summary>
        [XmlAttribute]
		public bool ShowRollerTitles
		{
			get { return m_bShowRollerTitle; }
			set
			{
				if (m_bShowRollerTitle != value)
				{
					m_bShowRollerTitle = value;
					if (IsValid)
					{
						foreach (UIRoller roller in Rollers)
						{
							roller.ShowRollerTitles = m_bShowRollerTitle;
						}
						Rearrange();
					}
				}
			}
		}

		/// <summary>
		/// Written only when true, matching the false default of the field.
		/// </summary>
		protected virtual bool ShouldSerializeShowRollerTitles()
		{
			return m_bShowRollerTitle;
		}

		/// <summary>
		/// Transparent marks "not set": the getter then falls back to the first roller's title
		/// template, or to the current theme when there are no rollers. The setter turns an empty
		/// Color into Transparent, so that also clears the override.
		/// </summary>
		[XmlAttribute]
		public Color TitleBackColor
		{
            get
            {
                if (m_titleBackColor != Color.Transparent)
                    return m_titleBackColor;
                return IsValid ? Rollers[0].TitleTemplate.BackColor : UIThemeManager.CurrentTheme.m_roller.TitleBackColor;
            }
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;
				if (m_titleBackColor != value)
				{
					m_titleBackColor = value;
					if (IsValid)
					{
						foreach (UIRoller roller in Rollers)
						{
							roller.TitleTemplate.BackColor = m_titleBackColor;
						}
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Written only when explicitly set and different from the theme's title back color.
		/// </summary>
		protected virtual bool ShouldSerializeTitleBackColor()
		{
			return m_titleBackColor != Color.Transparent && m_titleBackColor != UIThemeManager.CurrentTheme.m_roller.TitleBackColor;
		}
	
		/// <summary>
		/// Same unset-sentinel pattern as TitleBackColor, with the theme's TitleColor as fallback.
		/// </summary>
		[XmlAttribute]
		public Color TitleForeColor
		{
            get
            {
                if (m_titleForeColor != Color.Transparent)
                    return m_titleForeColor;
                return IsValid ? Rollers[0].TitleTemplate.ForeColor : UIThemeManager.CurrentTheme.m_roller.TitleColor;
            }
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;
				if (m_titleForeColor != value)
				{
					m_titleForeColor = value;
					if (IsValid)
					{
						foreach (UIRoller roller in Rollers)
						{
							roller.TitleTemplate.ForeColor = m_titleForeColor;
						}
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Written only when explicitly set and different from the theme's title color.
		/// </summary>
		protected virtual bool ShouldSerializeTitleForeColor()
		{
			return m_titleForeColor != Color.Transparent && m_titleForeColor != UIThemeManager.CurrentTheme.m_roller.TitleColor;
		}

		/// <summary>
		/// A null m_titleFont means "not set". Setting a font, null included, pushes it to every
		/// roller's title template; rollers are resized and rearranged only when titles are shown,
		/// since otherwise the title does not affect size.
		/// </summary>
		[XmlAttribute]
		public Font TitleFont
		{
            get { return m_titleFont != null ? m_titleFont : (IsValid ? Rollers[0].TitleTemplate.Font : UIThemeManager.CurrentTheme.m_roller.Title); }
			set
			{
				if (m_titleFont != value)
				{
					m_titleFont = value;
					if (IsValid)
					{
						foreach (UIRoller roller in Rollers)
						{
							roller.TitleTemplate.Font = m_titleFont;
							if(m_bShowRollerTitle) roller.RecalculateSize(true);
						}
						if (m_bShowRollerTitle) Rearrange();
					}
				}
			}
		}

		/// <summary>
		/// Written only for an explicit font that is not the theme's title font instance.
		/// </summary>
		protected virtual bool ShouldSerializeTitleFont()
		{
			return m_titleFont != null && m_titleFont != UIThemeManager.CurrentTheme.m_roller.Title;
		}


        /// <summary>
        /// Backed by the lazily created m_selection. The setter compares through the getter first,
        /// which guarantees m_selection exists before its Font is assigned.
        /// </summary>
        [XmlAttribute]
        public Font SelectedFont
        {
            get {
            	if (m_selection == null)
            		m_selection = new UIText();
            	return m_selection.Font;
            }
            set
            {
                if (SelectedFont != value)
                {
					m_selection.Font = value;
                    if (IsValid)
                    {
						foreach(UIRoller roller in Rollers)
							roller.SelectedDataTemplate.Font = m_selection.Font;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Written only when a selection font has actually been set.
        /// </summary>
        protected virtual bool ShouldSerializeSelectedFont()
        {
            return m_selection != null && m_selection.Font != null;
        }

        /// <summary>
        /// Goes through the setter so rollers also receive the cleared font; nothing is done if no
        /// selection text was ever created.
        /// </summary>
        public virtual void ResetSelectedFont()
        {
        	if (m_selection != null)
            	SelectedFont = null;
        }

        /// <summary>
        /// Same lazy creation as SelectedFont; an empty Color becomes Transparent before
        /// comparison.
        /// </summary>
        [XmlAttribute]
        public Color SelectedForeColor
        {
            get {
            	if (m_selection == null)
            		m_selection = new UIText();
            	return m_selection.ForeColor; 
            }
            set
            {
                if (value.IsEmpty)
                    value = Color.Transparent;
                if (SelectedForeColor != value)
                {
                    m_selection.ForeColor = value;
                    if (IsValid)
                    {
						foreach(UIRoller roller in Rollers)
							roller.SelectedDataTemplate.ForeColor = m_selection.ForeColor;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Calls the getter, so it creates m_selection as a side effect.
        /// </summary>
        protected virtual bool ShouldSerializeSelectedForeColor()
        {
            return SelectedForeColor != Color.Transparent;
        }

		/// <summary>
		/// The value always reaches the base. Rollers receive it only when HasFlags returns false
		/// for the StyleInitialized and StyleApplying mask and the collection exists.
		/// </summary>
		[DefaultValue(Alignment.TopLeft)]
        public override Alignment TextAlignment
        {
            get { return base.TextAlignment; }
            set
            {
                base.TextAlignment = value;
                if (!HasFlags(ElementInternalFlags.StyleInitialized | ElementInternalFlags.StyleApplying) && m_rollers != null)
                    foreach (UIRoller roller in m_rollers)
                        roller.TextAlignment = value;
            }
        }

		#endregion


		/// <summary>
		/// The panel's ForeColor is remembered so OnRollerAdded can apply it to the data template
		/// of rollers added later.
		/// </summary>
		protected override void OnForeColorChanged()
		{
			Rollers.ResetForeColor();
            m_rollerForeColor = ForeColor;
		}

		/// <summary>
		/// Each roller's template font and auto cell size are reset so they are measured again. The
		/// flags are set before the base call so the pending rearrange is already recorded while
		/// the base processes the change.
		/// </summary>
		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			foreach (UIRoller r in Rollers)
			{
				r.m_templates.ResetFont();
				r.ResetAutoCellSize(false);
			}
			SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds, true);
			base.OnFontChanged(fontOwner, font);
			Rearrange();
		}

		/// <summary>
		/// Default size is taken from the theme's roller background image.
		/// </summary>
		protected internal override Size DefaultSize
		{
			get{
                return UIThemeManager.CurrentTheme.RollerBkgnd.Size;
			}
		}

		public void StopScroll()
		{
			if(m_rollers != null)
				foreach (UIRoller roller in m_rollers)
					roller.StopScroll();
		}

		/// <summary>
		/// Ignored while Rearrange runs, because Rearrange itself calls Resize; otherwise the
		/// rearrange is marked pending and runs at once when rollers exist.
		/// </summary>
		protected override void OnResize(Size newCtrlSize)
		{
			if (!HasFlags(ElementInternalFlags.IsRearranging))
			{
				SetFlags(ElementInternalFlags.RearrangePanel, true);
				if (IsValid)
					Rearrange();
			}
		}

		/// <summary>
		/// A roller with zero rows is always marked as layout-updated; others only when the panel
		/// itself is. Roller widths plus borders and padding are compared with the panel width, for
		/// example rollers of 80 and 90 with BorderOffset 1 and Padding.Horizontal 4 give 176, and
		/// a Width of 170 forces a rearrange.
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			if (m_rollers != null)
			{
				int width = 0;
				bool layoutUpdated = HasFlags(ElementInternalFlags.LayoutUpdated);
				foreach (UIRoller roller in m_rollers)
				{
					if (roller.m_rows == 0)
						roller.SetFlags(ElementInternalFlags.LayoutUpdated, true);
					else
						if (layoutUpdated)
							roller.SetFlags(ElementInternalFlags.LayoutUpdated, true);

					roller.ApplyLayoutChanges();
					width += roller.Width;
				}
				// The panel flag is cleared only after it has been passed to every roller.
				SetFlags(ElementInternalFlags.LayoutUpdated, false);
				width += 2 * BorderOffset + Padding.Horizontal;
				if (width != Width)
					SetFlags(ElementInternalFlags.RearrangePanel, true);
				if (HasFlags(ElementInternalFlags.RearrangePanel))
					Rearrange();
			}
		}

		/// <summary>
		/// Raised only from OnSelectedIndexChanged, when the sending roller is the only one
		/// scrolling.
		/// </summary>
		public event EventHandler SelectionChanged;
		protected virtual void OnSelectionChanged(EventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}
		public event EventHandler SelectedIndexChanged;
		/// <summary>
		/// Nothing is raised before the style is initialized or while bSelChangeLocked blocks
		/// re-entry. SelectedIndexChanged keeps the roller as sender. A UIListView sender with a
		/// negative SelectedIndex stops before SelectionChanged. Any exception inside the locked
		/// block is caught, so the lock is always released.
		/// </summary>
		protected virtual void OnSelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
		{
			if (!HasFlags(ElementInternalFlags.StyleInitialized) || bSelChangeLocked)
				return;
			
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(sender, e);
			if (sender is UIListView && ((UIListView)sender).SelectedIndex < 0)
				return;
			bSelChangeLocked = true;
			try
			{
				if (this.IsOnlyActiveRoller(sender))
					OnSelectionChanged(e);

			}catch(Exception){}		

			bSelChangeLocked = false;
		}

		public event SelectedIndexChangingEventHandler SelectedIndexChanging;
		protected virtual void OnSelectedIndexChanging(object sender, SelectedIndexChangingEventArgs e)
		{
			if (SelectedIndexChanging != null)
				SelectedIndexChanging(sender, e);
		}

		/// <summary>
		/// True when sender is a roller and no other roller is scrolling. With rollers A and B and
		/// sender A, A scrolling alone gives true, and so does no roller scrolling. A second
		/// scrolling roller makes cntactives++ &gt; 0 hold and gives false.
		/// </summary>
		internal bool IsOnlyActiveRoller(object sender)
		{
			if (sender is UIRoller)
			{
				int cntactives = 0;
				foreach (UIRoller roller in Rollers)
					if (roller.IsScrolling)
						if (cntactives++ > 0 || roller != sender)
							return false;
				return true;
			}
			return false;
		}


		#region Background Style

		/// <summary>
		/// First read builds a brush from the theme image and assigns it through the setter, so the
		/// change handler is attached. The setter unhooks the old brush, marks the new one as
		/// sharing its image, hooks it and copies it into every roller's NormalBackground.
		/// </summary>
		[XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush RollerBackground
		{
			get
			{
				if (m_rollerBackground == null)
				{
					UIBrush up = new UIBrush();
                    UIThemeManager.CurrentTheme.RollerBkgnd.SetBrushImage(up, true);
					RollerBackground = up;
				}
				return m_rollerBackground; 
			}
			set
			{
				if(m_rollerBackground != value)
				{
					if (m_rollerBackground != null)
					{
						if (m_rollerBackground.HasPropertyChangedEvent)
						{
							m_rollerBackground.PropertyChanged -= new UIBrushEventHandler(OnRollerBackgroundChanged);
						}
					}
					m_rollerBackground = value;
					if (m_rollerBackground != null)
					{
						m_rollerBackground.SharedImage = true;
						m_rollerBackground.PropertyChanged += new UIBrushEventHandler(OnRollerBackgroundChanged);
						if (m_rollers != null && m_rollers.Count > 0)
						{
							OnRollerBackgroundChanged(this, new UIBrushEventArgs(BrushProperty.All));
						}
						for (int i = 0; i < Rollers.Count; i++)
						{
							this.Rollers[i].NormalBackground.Copy(m_rollerBackground);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Copies the brush only into rollers whose base appearance brush differs. A layout change
		/// is assumed for an image brush or when any copied roller's border thickness differs; then
		/// auto-size is invalidated and the panel rearranged, otherwise it is only repainted.
		/// </summary>
		protected virtual void OnRollerBackgroundChanged(Object sender, UIBrushEventArgs e)
		{
			if(IsValid)
			{
				int borderThick = m_rollerBackground.BorderThickness;
				bool sizeChange = UIBrush.IsImageBrush(m_rollerBackground);
				foreach (UIRoller roller in Rollers)
				{
					if (!m_rollerBackground.Equals(UIAppearance.GetBrush(roller.m_baseAppearance)))
					{
						if (roller.NormalBackground.BorderThickness != borderThick)
							sizeChange = true;
						roller.NormalBackground.Copy(m_rollerBackground);
					}
				}
				if (sizeChange)
				{
					SetAutoSizeInvalid();
					Rearrange();
				}
				else
					Invalidate();
			}
		}


		#endregion

		/// <summary>
		/// There is no equality check, so every assignment resizes all rollers and rearranges.
		/// </summary>
		[XmlAttribute]
		public Size CellMinimumSize
		{
			get { return m_cellMinimumSize; }
			set
			{
				m_cellMinimumSize = value;
				if (IsValid)
				{
					foreach (UIRoller roller in Rollers)
					{
						Size size = roller.CellSize;
						roller.CellMinimumSize = m_cellMinimumSize;
						roller.RecalculateSize(true);
					}
					Rearrange();
				}
			}
		}

		/// <summary>
		/// Compared with the DPI-scaled default cell size.
		/// </summary>
		protected virtual bool ShouldSerializeCellMinimumSize()
		{
			return m_cellMinimumSize != Constants.DPIScaleSize(UIBaseListView.DefaultMinCellSize);
		}

		/// <summary>
		/// Does nothing while already rearranging or while layout is suspended; IsRearranging also
		/// stops OnResize from starting a nested pass. Auto-size measures against a 1000 by 1000
		/// constraint, otherwise against the current size.
		/// </summary>
		internal void Rearrange()
		{
			if (!HasFlags(ElementInternalFlags.IsRearranging) && !IsLayoutSuspended)
			{
				SetFlags(ElementInternalFlags.IsRearranging, true);
				try
				{
					int height;
					if (m_layout.VerticalAlignment != VAlignment.Stretch)
						height = this.m_layout.Height;
					else
						height = this.Height;
					ValidateRollerBitmap(height);

					Size constraint;
					if (AutoSize)
					{
						constraint = new Size(1000, 1000);
					}
					else
					{
						constraint = Size;
					}
					// how much space we really need for this control?
					using (Graphics gx = ElementContainer.CreateGraphics())
					{
						Size size = MeasureBoundingSize(gx, constraint);
				        
						Resize(size);
					}
				}
				catch (Exception) { }
				// Clearing both flags after the try means they are reset even when measuring or
				// resizing throws.
				SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.IsRearranging, false);
			}
		}

		/// <summary>
		/// Places each roller at its desired size left to right, suspending its redraw while it
		/// moves and then restoring the earlier state. Desired widths of 60 and 80 put the rollers
		/// at X 0 and 60 and return a width of 140, with the height taken from the first roller.
		/// </summary>
		protected override Size OnCalculateDesiredContentSize()
		{
			if (m_rollers != null && m_rollers.Count > 0)
			{
				Point rollerPos = Point.Empty;
				foreach (UIRoller roller in m_rollers)
				{
					bool suspened = roller.SuspendedRedraw;
					roller.SuspendedRedraw = true;
					Size rollerSize = roller.DesiredSize;
					roller.SetRollerPosition(rollerPos, rollerSize);
					rollerPos.X += rollerSize.Width;
					roller.SuspendedRedraw = suspened;
				}

				return new Size(rollerPos.X, m_rollers[0].Height);
			}
			return Size.Empty;
		}


		/// <summary>
		/// Per-roller width plan. For example, an optimal cell width of 50, minimum cell width 40,
		/// padding 4 and border offset 1 give an extra 6, so newWidth is 56 and minWidth 46;
		/// newWidth is never left below minWidth.
		/// </summary>
		private struct RollerSizes 
		{
			public UIRoller e;
			public int minWidth;
			public int newWidth;
			

			public RollerSizes(UIRoller r)
			{
				int extraSpace = r.Padding.Horizontal + 2*r.BorderOffset;
				this.e = r;
				this.newWidth = r.GetOptimalCellSize().Width + extraSpace;
				this.minWidth = r.CellMinimumSize.Width + extraSpace;
				if (this.newWidth < this.minWidth)
					this.newWidth = this.minWidth;
			}
		}

		/// <summary>
		/// First pins rollers that cannot grow to their minimum and sums all widths into width and
		/// minimums into minW. If the total is positive and below availableWidth, every width is
		/// scaled up, and the rounding remainder is taken from the widest or given to the narrowest
		/// roller found, so the total equals availableWidth exactly. Example: 100 and 50 in 300
		/// become 200 and 100.
		/// </summary>
		float CalculateScale(ref RollerSizes[] sizes, int availableWidth, ref int width, ref int minW)
		{
			int smallSize = 0, fixedSize=0, bigRolerNum = 0;
			minW = width = 0;
			for (int i = 0 ; i < sizes.Length; i++)
			{
				RollerSizes rs = sizes[i];
				minW += rs.minWidth;
				if (rs.newWidth > rs.minWidth)
				{
					smallSize += rs.newWidth;
                    bigRolerNum++;
				}
				else
				{
					sizes[i].newWidth = rs.minWidth;
					rs.newWidth = rs.minWidth;
					fixedSize += rs.minWidth;
				}
				width += rs.newWidth;
			}
			if (width < availableWidth && width > 0)
			{
				float scale = (float)availableWidth /(float)width;
				int maxindex = 0, minindex = 0;
				width = 0;
				for (int i = 0 ; i < sizes.Length; i++)
				{
					float scaledWidth = sizes[i].newWidth*scale;
					int roundedWidth = sizes[i].newWidth = (int)(scaledWidth + 0.5);
					if(roundedWidth > sizes[maxindex].newWidth)
						maxindex = i;
					if(roundedWidth < sizes[minindex].newWidth)
						minindex = i;
					width += roundedWidth;
				}
				if (width > availableWidth)
					sizes[maxindex].newWidth -= (width - availableWidth);
				else if (width < availableWidth)
					sizes[minindex].newWidth += (availableWidth - width);
				width = availableWidth;
				return 1;
			}
			else if (bigRolerNum == 1)
			{
				smallSize = availableWidth - fixedSize;
				return 1;
			}
			else if (smallSize == 0)
				return 1;
			else if (availableWidth > width)
				return (float)availableWidth/(float)width;
			else
				return (float)(availableWidth - fixedSize)/(float)smallSize;
		}

		/// <summary>
		/// Without rollers, auto-size yields an empty size and fixed size yields availableSize.
		/// Auto-size uses the desired content size. Otherwise only visible rollers are planned, and
		/// the sizes array is trimmed to their count.
		/// </summary>
		protected internal override Size MeasureContentSize(Graphics gx, Size availableSize)
		{
			if(IsValid == false){
				return AutoSize? Size.Empty : availableSize;
			}

			SetFlags(ElementInternalFlags.RearrangePanel, false);
			if (AutoSize)
			{
				return OnCalculateDesiredContentSize();
			}
			
			Point rollerPos = Point.Empty;
			Size returnSize = Size.Empty;
			int minW=0, width=0, RollerCnt = Rollers.Count;
			int availableWidth = availableSize.Width;
			returnSize = availableSize;

			RollerSizes[] sizes= new RollerSizes[RollerCnt];
			
			RollerCnt = 0;

			for (int i = 0; i < Rollers.Count; i++)
			{
				UIRoller r = Rollers[i];
				if (r.ElementIsVisible)
					sizes[RollerCnt++] = new RollerSizes(r);
			}
			ArrayEx.Resize<RollerSizes>(ref sizes, RollerCnt);

			float scale = CalculateScale(ref sizes, availableWidth, ref width, ref minW);
			if (width > 0)
			{
				// Shrinking applies only when the planned total overflows and there are at least
				// two rollers. Each flexible roller is scaled and floored at its minimum, and the
				// last roller gets whatever width remains. Hitting a floor recomputes the scale,
				// and a scale other than 1 restarts the walk.
				if (width != availableWidth && RollerCnt != 1)
				{
					bool menu = true;
					while (menu)
					{
						// Remaining width for the last roller, for example 200 minus earlier
						// widths 70 and 60 leaves 70.
						int addValue = availableWidth;
						menu = false;
						if (width > availableWidth)
						{
							for (int i = 0; i < RollerCnt; i++)
							{
								RollerSizes rs = sizes[i];
								if (i == RollerCnt - 1)
								{
									sizes[i].newWidth = addValue;
									if (addValue < rs.minWidth)
									{
										sizes[i].newWidth = rs.minWidth;
										scale = CalculateScale(ref sizes, availableWidth, ref width, ref minW);
										if (scale != 1)
										{
											menu = true;
											break;
										}
									}
								}
								else
								{
									if (rs.newWidth > rs.minWidth)
									{
										sizes[i].newWidth = (int)(rs.newWidth * scale);
										if (sizes[i].newWidth < rs.minWidth)
										{
											sizes[i].newWidth = rs.minWidth;
											scale = CalculateScale(ref sizes, availableWidth, ref width, ref minW);
											if (scale != 1)
											{
												menu = true;
												break;
											}
										}
									}
								}
								addValue -= sizes[i].newWidth;
							}
						}
					}
				}
				// SetCtrlWidth may adjust the requested width, so each next roller starts at the
				// previous roller's actual right edge.
				width = 0;
				for (int i = 0; i < RollerCnt; i++)
				{
					RollerSizes rs = sizes[i];
					UIRoller r = rs.e;
					Size rollerSize = r.SetCtrlWidth(rs.newWidth);
					r.SetRollerPosition(rollerPos, rollerSize);
					Rectangle rBounds = r.Bounds;
					rollerPos.X += rBounds.Right - rollerPos.X;
					width = rollerPos.X;
				}    
			}
			else
				width = 0;
			// Width is always the full available width, and height is the first roller's height
			// whether or not it is visible.
			returnSize.Width = availableWidth;
			returnSize.Height = Rollers[0].Height;
			
			return returnSize;
		}

		/// <summary>
		/// After scaling, layout is marked changed and auto-size invalid so the next measure starts
		/// fresh.
		/// </summary>
		internal override void Scale(SizeF includedFactor, SizeF excludedFactor)
		{
			base.Scale (includedFactor, excludedFactor);
			if (null != m_rollers)
				m_rollers.Scale(includedFactor, excludedFactor);
			SetFlags(ElementInternalFlags.LayoutChangeMask, true);
			SetFlags(ElementInternalFlags.ValidAutoSize, false);
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement (factor, specified);
		}

		/// <summary>
		/// Rollers share the panel's container control and take the panel as their parent.
		/// </summary>
		internal override void SetContainer(UIElementControl control, UIControl parent)
		{
			base.SetContainer (control, parent);
			if (m_rollers != null)
				for (int i = 0; i < m_rollers.Count; i++)
					m_rollers[i].SetContainer(control, this);
		}

		#region Drawing

		/// <summary>
		/// When the clip lies strictly inside the content rectangle, a single solid roller covering
		/// it can paint alone, skipping the panel's own background pass.
		/// </summary>
		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			if (m_rollers != null)
			{
				Rectangle clip = e.Clip.Rectangle;
				Rectangle cr = ContentRectangle;
				Rectangle graphicClipBounds = Rectangle.Round(e.Graphics.ClipBounds);
				if (!graphicClipBounds.IsEmpty)
					clip.Intersect(graphicClipBounds);
				cr.Offset(pos.X, pos.Y);
				if (cr.Contains(clip) && cr != clip)
				{
					Point location = pos;

					UIElement backgroundElement = FullBkgndElement(ref clip, ref location);
					if (backgroundElement != null && backgroundElement != this)
					{
						backgroundElement.DrawElement(e, location);
						return;
					}
				}
			}
			base.DrawElement(e, pos);
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			if (m_rollers != null)
				m_rollers.Draw(e, rect);
		}

		/// <summary>
		/// Returns the first roller that contains the clip, as judged by ContainClip, which may
		/// adjust clip and position, only if that roller has a solid fill. A containing roller
		/// without solid fill ends the search with null.
		/// </summary>
		private UIElement FullBkgndElement(ref Rectangle clip, ref Point location)
		{
			if (m_rollers != null)
			{
				Point cc = ContentLocation;
				cc.Offset(location.X, location.Y);
				foreach (UIRoller e in m_rollers)
					if (!e.m_isDisposed && e.ContainClip(ref clip, ref cc))
						if (e.ActualDrawObjects.HasSolidFill)
						{
							location = cc;
							return e;
						}
						else return null;
			}
			return null;
		}
	
		#endregion

		/// <summary>
		/// The point is moved into the panel's frame by subtracting the parent's container
		/// location. A roller hit there becomes the active roller, takes focus and gets the event
		/// retargeted to it; a miss clears the active roller and focuses the panel.
		/// </summary>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			if (m_rollers != null)
			{
				Point p = e.Location;
				if (m_parent != null)
				{
					Point offset = m_parent.ElementToContainer().Location;
					p.Offset(-offset.X, -offset.Y);
				}
				m_activeRoller = GetElementAtPoint(p, GetElementAtPointSkip.Disabled) as UIRoller;

				if (m_activeRoller != null)
				{
					m_activeRoller.Focus();
					e.Set(m_activeRoller, true);
					m_activeRoller.ProcessMouseDown(e);
					return;
				}
			}
			m_activeRoller = null;
			ElementContainer.SetFocusedElement(this);
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Moves go to the roller captured at mouse-down, if any.
		/// </summary>
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if (m_activeRoller != null)
				m_activeRoller.OnMouseMove(e);
			else
				base.OnMouseMove(e);
		}

		/// <summary>
		/// The capture ends on mouse-up whether a roller handled it or not.
		/// </summary>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (m_activeRoller != null)
				m_activeRoller.OnMouseUp(e);
			else
				base.OnMouseUp(e);
			m_activeRoller = null;
		}

		UIRoller m_activeRoller;

		/// <summary>
		/// m_bBindingContextChanging blocks a nested call while the base and the rollers are being
		/// notified.
		/// </summary>
		protected internal override void OnBindingContextChanged(EventArgs e)
		{
			if(m_bBindingContextChanging)
				return;
			m_bBindingContextChanging = true;
			base.OnBindingContextChanged(e);
			UIRollerCollection rollers = this.Rollers;
			if (rollers != null)
			{
				for (int i = 0; i < rollers.Count; i++)
				{
					UIControl ui = rollers[i];
					if (ui != null)
						ui.OnParentBindingContextChanged(e);
				}
			}
			m_bBindingContextChanging = false;
		}

		bool m_bBindingContextChanging;

		/// <summary>
		/// Unhandled Left moves focus one roller back; Right and Tab move it one roller forward,
		/// without wrapping. If focus is not on a roller, Left is ignored and Right or Tab focus
		/// the first roller. With three rollers and focus on the last, Right gives index 3 and the
		/// key stays unhandled.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			if (IsValid)
			{
				if (!e.Handled && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Tab))
				{
					UIElement el = ElementContainer.FocusedElement;
					int direction = (e.KeyCode == Keys.Left) ? -1 : 1;
					int i = 0;
					for (i = 0; i < m_rollers.Count; i++)
					{
						if (m_rollers[i] == el)
							break;
					}
					if (i == m_rollers.Count)
					{
						if (direction < 0)
							return;
						else
							i = 0;
					}
					else
						i = i + direction;
					if (i >= 0 && i < m_rollers.Count)
					{
						m_rollers[i].Focus();
						e.Handled = true;
					}
				}
			}
		}

		public override bool SelectNextControl(UIElement ctl, bool forward, bool tabStopOnly,
			bool nested, bool wrap, bool allowOutsideControls)
		{
			return base.SelectNextControl(ctl, forward, tabStopOnly, nested, wrap, allowOutsideControls);
		}

        #region Theme

		
		/// <summary>
		/// Rollers receive the theme after the panel applies it.
		/// </summary>
		internal override void OnSetTheme(UITheme theme)
		{
			base.OnSetTheme (theme);
			foreach (UIRoller r in Rollers)
				r.OnSetTheme(theme);
		}

        internal override void ResetChildrenDrawObject(Internals.DrawObjects.Flags flags)
        {
            foreach (UIRoller r in Rollers)
                r.ResetActualDrawObjects(flags);
        }

        /// <summary>
        /// Assigning TextAlignment through the property also reaches the rollers unless a style is
        /// being initialized or applied.
        /// </summary>
        internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
        {
            UIText text = p.Text;
            text.Font = style.Theme.m_roller.Text;
            text.ForeColor = Color.DimGray;
            TextAlignment = Alignment.TopLeft;
        }

        #endregion

		/// <summary>
		/// The panel positions rollers itself, so each new roller is pinned top-left. It then
		/// receives the panel's friction, title settings, alignment, selection style, fore color
		/// and background, has its own Font cleared, and has its selection events forwarded. If the
		/// panel is already scaled and the roller is not, the roller is scaled to match.
		/// </summary>
		protected internal virtual void OnRollerAdded(UIElementEventArgs e)
		{
			UIRoller roller = null;
			if(e.Element is UIRoller)
			{
				// Only the IsScaled bit of this mask is tested below.
				ElementInternalFlags commonFlags = GetFlags(ElementInternalFlags.Hidden | ElementInternalFlags.Disabled | ElementInternalFlags.IsScaled | ElementInternalFlags.HideInPanel | ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden);
				roller = e.Element as UIRoller;
				roller.HorizontalAlignment = HAlignment.Left;
				roller.VerticalAlignment = VAlignment.Top;
				roller.TouchScrollFriction = m_touchScrollFriction;
				roller.ShowRollerTitles = ShowRollerTitles;
				roller.TextAlignment = this.TextAlignment;
				UILabel l = roller.TitleTemplate;
				if (m_titleFont != null)
					l.Font = m_titleFont;
				if (this.m_selection != null)
				{
					if (this.m_selection.ForeColor != Color.Transparent)
						if(!this.m_selection.ForeColor.IsEmpty)
							roller.SelectedDataTemplate.ForeColor = this.m_selection.ForeColor;
					if (this.m_selection.Font != null)
						roller.SelectedDataTemplate.Font = this.m_selection.Font;
				}
                // An alpha of zero counts as unset, so any fully transparent color is not applied.
                if (m_rollerForeColor.A != 0)
                    roller.DataTemplate.ForeColor = m_rollerForeColor;
				if (m_titleForeColor.A != 0)
					l.ForeColor = m_titleForeColor;
				if (m_titleBackColor.A != 0)
					l.BackColor = m_titleBackColor;
				// The panel's minimum applies only when it differs from the default and the roller
				// still has the default.
				if (m_cellMinimumSize != UIBaseListView.DefaultMinCellSize && roller.CellMinimumSize == UIBaseListView.DefaultMinCellSize)
					roller.CellMinimumSize = m_cellMinimumSize;
				roller.Font = null;
				roller.AutoSize = this.AutoSize;
                if (m_rollerBackground != null && !m_rollerBackground.Equals(UIAppearance.GetBrush(roller.m_baseAppearance)))
                    roller.NormalBackground.Copy(m_rollerBackground);
				roller.SelectedIndexChanged += new SelectedIndexChangedEventHandler(OnSelectedIndexChanged);
				roller.SelectedIndexChanging += new SelectedIndexChangingEventHandler(OnSelectedIndexChanging);
				if((commonFlags & ElementInternalFlags.IsScaled) != 0 && !roller.HasFlags(ElementInternalFlags.IsScaled))
					roller.Scale(Constants.ScaleFactor);
			}
			// Layout is marked changed for any added element, roller or not.
			SetFlags(ElementInternalFlags.LayoutChangeMask, true);
			if (!IsLayoutSuspended)
				Rearrange();
		}

		/// <summary>
		/// Freshly built delegates unsubscribe because delegate removal matches on target and
		/// method.
		/// </summary>
		protected internal virtual void OnRollerRemoved(UIElementEventArgs e)
		{
			UIRoller roller = null;
			if (e.Element != null && e.Element is UIRoller)
			{
				roller = e.Element as UIRoller;
				roller.SelectedIndexChanged -= new SelectedIndexChangedEventHandler(OnSelectedIndexChanged);
				roller.SelectedIndexChanging -= new SelectedIndexChangingEventHandler(OnSelectedIndexChanging);

			}
			SetFlags(ElementInternalFlags.LayoutChangeMask, true);
			if (!IsLayoutSuspended)
				Rearrange();
		}
		private bool m_bShowRollerTitle;
		private UIText m_selection;
		private Font m_titleFont;
		/// <summary>
		/// Re-entry guard for OnSelectedIndexChanged.
		/// </summary>
		private bool bSelChangeLocked;
		private UIRollerCollection m_rollers;
		private int m_touchScrollFriction = 10;
		/// <summary>
		/// Transparent in these color fields means "no panel override".
		/// </summary>
		private Color m_titleBackColor = Color.Transparent;
		private Color m_titleForeColor = Color.Transparent;
		private Color m_rollerForeColor = Color.Transparent;

		#region Rollers

		/// <summary>
		/// Created on first access, so callers never get null; members that must not create it read
		/// m_rollers directly.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIRollerCollection Rollers{
			get{
				if(m_rollers == null)
					m_rollers = new UIRollerCollection(this);
				return m_rollers;
			}
		}

		/// <summary>
		/// The point is moved into content coordinates and rollers are tested from the highest
		/// index down. With no roller hit, the search climbs past elements flagged TransparentMouse
		/// and can end at null.
		/// </summary>
		public override UIElement GetElementAtPoint(Point p, GetElementAtPointSkip skipValue)
		{
			if (!Skip(p, skipValue))
			{
				if (m_rollers != null)
				{
					int nCnt;
					if ((nCnt = m_rollers.Count) > 0)
					{
						Rectangle bounds = Bounds;
						Point pt = ContentLocation;
						p.Offset(-(bounds.X + pt.X), -(bounds.Y + pt.Y));
						for (int i = nCnt - 1; i >= 0; i--)
						{
							UIElement r;
							r = m_rollers[i];
							if ((r = r.GetElementAtPoint(p, skipValue)) != null)
								return r;
						}
					}
				}
				UIElement ele = this;
				while (ele != null && (ele.m_privateFlags & ElementInternalFlags.TransparentMouse) != 0)
					ele = ele.m_parent;
				return ele;
			}
			return null;
		}

		protected virtual bool ShouldSerializeRollers()
		{
			return true;
		}

		#endregion
		/// <summary>
		/// True only with at least one roller, and never creates the collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsValid
		{
			get { return m_rollers != null && m_rollers.Count > 0; }
		}

		private Renvaren.UIElements.Themes.RollerBkgnd m_customRollerBkg;

		/// <summary>
		/// Focus given to the panel is passed on to the first roller.
		/// </summary>
		protected internal override void OnGotFocus()
		{
			base.OnGotFocus();
			if (IsValid)
				m_rollers[0].Focus();
		}

		UIBrush m_rollerBackground;

		#region UIRollerCollection

		/// <summary>
		/// Add, insert and remove notifications are forwarded to the owning panel's roller hooks.
		/// </summary>
		public class UIRollerCollection:UIBaseElementCollection
		{
			public UIRollerCollection(UIRollerPanel owner) : base(owner){}

            public int Add(UIRoller value)
            {
                return List.Add(value);
            }

			/// <summary>
			/// An empty cellSize keeps the roller's current cell size; the title is always
			/// assigned.
			/// </summary>
			public int Add(UIRoller value, Size cellSize, string title)
			{
				if (!cellSize.IsEmpty)
					value.CellSize = cellSize;
				value.Title = title;
				return List.Add(value);
			}

            public void Insert(int index, UIRoller value)
            {
                List.Insert(index, value);
            }
            
            public void Remove(UIRoller value)
            {
                List.Remove(value);
            }
            
			/// <summary>
			/// Out-of-range reads return null and out-of-range writes are ignored.
			/// </summary>
			public UIRoller this[int index]{
				get{ 
                    if (index >= 0 && index < List.Count) 
                        return (UIRoller) InnerList[index];
                    return null;
				}
				set
				{
					if (index >= 0 && index < List.Count)
                        List[index] = value;
				}
			}
			internal override void OnElementAdded(UIElement e, int index)
			{
				(m_owner as UIRollerPanel).OnRollerAdded(new UIElementEventArgs(e));
			}
			internal override void OnElementRemoved(UIElement e, int index)
			{
				(m_owner as UIRollerPanel).OnRollerRemoved(new UIElementEventArgs(e));
			}
		}
		#endregion
		/// <summary>
		/// Starts at the unscaled default cell size.
		/// </summary>
		Size m_cellMinimumSize = UIBaseListView.DefaultMinCellSize;


	}
}
