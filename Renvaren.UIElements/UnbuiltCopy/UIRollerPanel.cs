/*
 * A panel control that lays out a row of UIRoller children side by side and pushes panel-wide
 * settings down to them: title and selection styles, scroll friction, text alignment, background
 * brush and minimum cell size. Each setting is kept in a field, applied to the existing rollers
 * when set (once IsValid) and applied to each later roller in OnRollerAdded, which the nested
 * collection calls on insertion. Layout runs through Rearrange, which is guarded by the
 * IsRearranging flag and measures through MeasureContentSize. That method either uses each
 * roller's desired size (AutoSize) or splits the available width with CalculateScale while
 * respecting each roller's minimum. Mouse-down captures the roller under the pointer until
 * mouse-up, and roller selection events are relayed, with SelectionChanged raised only when no
 * other roller is scrolling.
 */
using Renvaren.Controls.CommonControls;
using Renvaren.Drawing;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Fonts;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Internals.DrawObjects;
using Renvaren.UIElements.Themes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace Renvaren.UIElements
{
	public class UIRollerPanel : UIControl
	{
		/// <summary>
		/// The setter rejects zero and negative values before anything is stored. It then pushes
		/// the value to every current roller, and OnRollerAdded gives the stored value to rollers
		/// added later.
		/// </summary>
		[DefaultValue(10)]
		[XmlAttribute]
		public int TouchScrollFriction
		{
			get { return touchScrollFriction; }
			set
			{
				if (value <= 0)
				{
					throw new ArgumentException("Value must be a positive number.");
				}

				// Reading Rollers creates an empty collection when none exists, so before the
				// first roller is added this loop does nothing.
				foreach (UIRoller roller in Rollers)
					roller.TouchScrollFriction = value;

				touchScrollFriction = value;
			}
		}

		/// <summary>
		/// While there are no rollers the value is only stored. Once rollers exist, a change is
		/// forwarded to each of them and the panel is rearranged.
		/// </summary>
		[XmlAttribute]
		public bool ShowRollerTitles
		{
			get
			{
				return m_bShowRollerTitle;
			}
			set
			{
				if (m_bShowRollerTitle != value)
				{
					m_bShowRollerTitle = value;
					if (IsValid)
					{
						foreach (UIRoller roller in Rollers)
							roller.ShowRollerTitles = m_bShowRollerTitle;
						Rearrange();
					}
				}
			}
		}
		/// <summary>
		/// Only true is serialized, so the false default is omitted.
		/// </summary>
		protected virtual bool ShouldSerializeShowRollerTitles()
		{
			return m_bShowRollerTitle;
		}

		[XmlAttribute]
		public Color TitleBackColor
		{
			// Transparent in the field means "not set". The getter then falls back to the first
			// roller's title template and, with no rollers, to the current theme's roller title
			// color.
			get
			{
				if (titleBackColor != Color.Transparent)
					return titleBackColor;
				if (IsValid)
					return Rollers[0].TitleTemplate.BackColor;
				return UIThemeManager.CurrentTheme.m_roller.TitleBackColor;
			}
			set
			{
				// Color.Empty is folded into Transparent so that both mean "unset" and bring back
				// the fallback chain in the getter.
				if (value.IsEmpty)
					value = Color.Transparent;

				if (titleBackColor != value)
				{
					titleBackColor = value;
					if (IsValid)
					{
						foreach (UIRoller roller in Rollers)
							roller.TitleTemplate.BackColor = titleBackColor;
						Invalidate();
					}
				}
			}
		}
		/// <summary>
		/// Serialized only when explicitly set and different from the current theme's value, so a
		/// color equal to the theme default is not written out.
		/// </summary>
		protected virtual bool ShouldSerializeTitleBackColor()
		{
			return titleBackColor != Color.Transparent 
				&& titleBackColor != UIThemeManager.CurrentTheme.m_roller.TitleBackColor;
		}

		[XmlAttribute]
		public Color TitleForeColor
		{
			get
			{
				// Uses the same fallback order as TitleBackColor: explicit field, then first
				// roller's template, then theme.
				if (titleForeColor != Color.Transparent)
					return titleForeColor;
				if (IsValid)
					return Rollers[0].TitleTemplate.ForeColor;
				return UIThemeManager.CurrentTheme.m_roller.TitleColor;
			}
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;

				if (titleForeColor != value)
				{
					titleForeColor = value;
					if (IsValid)
					{
						foreach (UIRoller roller in Rollers)
							roller.TitleTemplate.ForeColor = titleForeColor;
						Invalidate();
					}
				}
			}
		}
		protected virtual bool ShouldSerializeTitleForeColor()
		{
			return titleForeColor != Color.Transparent 
				&& titleForeColor != UIThemeManager.CurrentTheme.m_roller.TitleColor;
		}

		/// <summary>
		/// A null field means "not set", and the getter falls back to the first roller and then to
		/// the theme font.
		/// </summary>
		[XmlAttribute]
		public Font TitleFont
		{
			get
			{
				if (titleFont != null)
					return titleFont;
				if (IsValid)
					return Rollers[0].TitleTemplate.Font;
				return UIThemeManager.CurrentTheme.m_roller.Title;
			}
			set
			{
				if (titleFont != value)
				{
					titleFont = value;
					if (IsValid)
					{
						foreach (UIRoller roller in Rollers)
						{
							roller.TitleTemplate.Font = titleFont;
							// Roller sizes are recalculated, and the panel rearranged, only while
							// titles are shown. With titles hidden only the template font changes.
							if (m_bShowRollerTitle)
								roller.RecalculateSize(true);
						}
						if (m_bShowRollerTitle)
							Rearrange();
					}
				}
			}
		}
		protected virtual bool ShouldSerializeTitleFont()
		{
			return titleFont != null 
				&& titleFont != UIThemeManager.CurrentTheme.m_roller.Title;
		}

		[XmlAttribute]
		public Color SelectedForeColor
		{
			// The selection UIText is created on first read, so both this getter and SelectedFont
			// never return through a null holder.
			get
			{
				if (selection == null)
					selection = new UIText();
				return selection.ForeColor;
			}
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;

				// Comparing through the property getter creates the selection holder if needed, so
				// the assignment below always has an object to write to.
				if (SelectedForeColor != value)
				{
					selection.ForeColor = value;
					if (IsValid)
					{
						foreach (UIRoller roller in Rollers)
							roller.SelectedDataTemplate.ForeColor = selection.ForeColor;
						Invalidate();
					}
				}
			}
		}
		/// <summary>
		/// Serialized whenever the stored color is not Transparent, so the result depends on the
		/// color a freshly created UIText reports.
		/// </summary>
		protected virtual bool ShouldSerializeSelectedForeColor()
		{
			return SelectedForeColor != Color.Transparent;
		}

		[XmlAttribute]
		public Font SelectedFont
		{
			get
			{
				if (selection == null)
					selection = new UIText();
				return selection.Font;
			}
			set
			{
				if (SelectedFont != value)
				{
					selection.Font = value;
					if (IsValid)
					{
						foreach (UIRoller roller in Rollers)
							roller.SelectedDataTemplate.Font = selection.Font;
						Invalidate();
					}
				}
			}
		}
		protected virtual bool ShouldSerializeSelectedFont()
		{
			// Unlike the getter, this check does not create the holder, so serialization never
			// creates it.
			return selection != null && selection.Font != null;
		}
		/// <summary>
		/// Goes through the property, so clearing the font also pushes null into every roller's
		/// selected-data template. Nothing happens when no selection style was ever created.
		/// </summary>
		public virtual void ResetSelectedFont()
		{
			if (selection != null)
				SelectedFont = null;
		}

		[DefaultValue(Alignment.MiddleLeft)]
		public override Alignment TextAlignment
		{
			get
			{
				return base.TextAlignment;
			}
			set
			{
				base.TextAlignment = value;
				// Forwarding to rollers is skipped while HasFlags reports the style flags, and it
				// uses the field so that no collection is created. Rollers added later copy the
				// alignment in OnRollerAdded.
				if (!HasFlags(ElementInternalFlags.StyleInitialized | ElementInternalFlags.StyleApplying)
					&& m_rollers != null)
				{
					foreach (UIRoller roller in m_rollers)
						roller.TextAlignment = value;
				}
			}
		}
		/// <summary>
		/// Rollers are reset so they stop using their own fore color. The panel color is remembered
		/// so that OnRollerAdded can give it to new rollers' data templates when its alpha is
		/// non-zero.
		/// </summary>
		protected override void OnForeColorChanged()
		{
			Rollers.ResetForeColor();
			rollerForeColor = ForeColor;
		}
		/// <summary>
		/// Each roller drops its template fonts and auto cell size first. The panel is then flagged
		/// for rearrangement and bounds recalculation before the base handler runs, and Rearrange
		/// finally relays out with the new font.
		/// </summary>
		internal protected override void OnFontChanged(UIElement fontOwner, Font font)
		{
			foreach (UIRoller roller in Rollers)
			{
				roller.m_templates.ResetFont();
				roller.ResetAutoCellSize(false);
			}
			SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds);
			base.OnFontChanged(fontOwner, font);
			Rearrange();
		}

		internal protected override Size DefaultSize
		{
			get { return UIThemeManager.CurrentTheme.RollerBkgnd.Size; }
		}

		public void StopScroll()
		{
			if (m_rollers != null)
			{
				foreach (UIRoller roller in m_rollers)
					roller.StopScroll();
			}
		}
		/// <summary>
		/// Rearrange calls Resize while IsRearranging is set, so ignoring that case here stops the
		/// panel's own resize from scheduling another rearrangement inside the one in progress.
		/// </summary>
		protected override void OnResize(Size newCtrlSize)
		{
			if (!HasFlags(ElementInternalFlags.IsRearranging))
			{
				SetFlags(ElementInternalFlags.RearrangePanel);
				if (IsValid)
					Rearrange();
			}
		}
		/// <summary>
		/// Rollers with zero rows, or all rollers when the panel carries LayoutUpdated, are flagged
		/// and processed, and their widths are summed. Border and padding are then added. Example:
		/// three 60-pixel rollers, BorderOffset 1 and horizontal padding 4 give 180 + 2 + 4 = 186.
		/// When this differs from Width, a rearrangement is scheduled.
		/// </summary>
		internal protected override void OnLayoutUpdated()
		{
			if (m_rollers != null)
			{
				int nWidth = 0;
				bool bForceLayout = HasFlags(ElementInternalFlags.LayoutUpdated);
				foreach (UIRoller roller in m_rollers)
				{
					if (roller.m_rows == 0)
						roller.SetFlags(ElementInternalFlags.LayoutUpdated);
					else if (bForceLayout)
						roller.SetFlags(ElementInternalFlags.LayoutUpdated);
					if (roller.LayoutRecalculationNeeded)
						roller.ProcessLayoutUpdate();
					nWidth += roller.Width;
				}
				ResetFlags(ElementInternalFlags.LayoutUpdated);

				nWidth += BorderOffset * 2 + Padding.Horizontal;
				if (nWidth != Width)
					SetFlags(ElementInternalFlags.RearrangePanel);
				if (HasFlags(ElementInternalFlags.RearrangePanel))
					Rearrange();
			}
		}

		#region Selection changed

		/// <summary>
		/// The accessors are synchronized on the instance, so concurrent subscribe and unsubscribe
		/// calls do not interleave on the delegate field.
		/// </summary>
		public event EventHandler SelectionChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SelectionChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SelectionChangedHandler -= value;
			}
		}

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			if (m_SelectionChangedHandler != null)
			{
				m_SelectionChangedHandler(this, e);
			}
		}
		
		public event EventHandler SelectedIndexChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SelectedIndexChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SelectedIndexChangedHandler -= value;
			}
		}

		protected virtual void OnSelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
		{
			// Nothing is relayed until the StyleInitialized flag is set, or while a
			// SelectionChanged dispatch is already running.
			if (!HasFlags(ElementInternalFlags.StyleInitialized) || bSelChangeLocked)
				return;
			if (m_SelectedIndexChangedHandler != null)
				m_SelectedIndexChangedHandler(sender, e);
			// A list view reporting a negative index, meaning no selection, still reaches
			// SelectedIndexChanged subscribers but does not raise SelectionChanged.
			if (sender is UIListView && ((UIListView)sender).SelectedIndex < 0)
			{
				return;
			}
			// The lock stops handlers that change a roller's selection from raising
			// SelectionChanged again. Any exception from those handlers is caught and discarded,
			// so the lock is always cleared afterwards.
			bSelChangeLocked = true;
			try
			{
				if (IsOnlyActiveRoller(sender))
				{
					OnSelectionChanged(e);
				}
			}
			catch (Exception)
			{

			}
			bSelChangeLocked = false;
		}

		public event SelectedIndexChangingEventHandler SelectedIndexChanging
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SelectedIndexChangingHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SelectedIndexChangingHandler -= value;
			}
		}

		/// <summary>
		/// Relayed without the style-initialization or lock checks used for SelectedIndexChanged.
		/// The sender stays the roller.
		/// </summary>
		protected virtual void OnSelectedIndexChanging(object sender, SelectedIndexChangingEventArgs e)
		{
			if (m_SelectedIndexChangingHandler != null)
				m_SelectedIndexChangingHandler(sender, e);
		}

		#endregion

		/// <summary>
		/// Returns false for a sender that is not a roller. The counter only advances for scrolling
		/// rollers, so the result is true when no roller scrolls, or when exactly one scrolls and
		/// it is the sender. Example: rollers A and B, with only A scrolling. Sender A gives true,
		/// and sender B gives false.
		/// </summary>
		internal bool IsOnlyActiveRoller(object sender)
		{
			if (sender is UIRoller)
			{
				int nCount = 0;
				foreach (UIRoller roller in Rollers)
				{
					if (roller.IsScrolling && (nCount++ > 0 || roller != sender))
						return false;
				}
				return true;
			}
			return false;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[XmlIgnore]
		public UIBrush RollerBackground
		{
			// The default brush is built from the theme's roller background image. It is assigned
			// through the setter so that the event hookup and the copy to rollers run as well.
			get
			{
				if (m_rollerBackground == null)
				{
					UIBrush brush = new UIBrush();
					UIThemeManager.CurrentTheme.RollerBkgnd.SetBrushImage(brush, true);
					RollerBackground = brush;
				}
				return m_rollerBackground;
			}
			set
			{
				if (m_rollerBackground != value)
				{
				    // The handler is detached from the old brush before it is replaced, so that
				    // brush no longer drives this panel. Assigning null only detaches it.
				    if (m_rollerBackground != null && m_rollerBackground.HasPropertyChangedEvent)
                        m_rollerBackground.PropertyChanged -= OnRollerBackgroundChanged;

					m_rollerBackground = value;
					if (m_rollerBackground != null)
					{
						m_rollerBackground.SharedImage = true;

                        m_rollerBackground.PropertyChanged += OnRollerBackgroundChanged;
                        // The change handler is invoked directly so existing rollers get the new
                        // brush together with the relayout or repaint decision. The loop that
                        // follows then copies the brush into every roller, whereas the handler
                        // skips rollers whose base brush is already equal.
                        if (m_rollers != null && m_rollers.Count > 0)
                            OnRollerBackgroundChanged(this, new UIBrushEventArgs(BrushProperty.All));

						for (int i = 0; i < Rollers.Count; i++)
							Rollers[i].NormalBackground.Copy(m_rollerBackground);
					}
				}
			}
		}
		
		/// <summary>
		/// Image brushes, or a border thickness that differs from a roller's current one, are
		/// handled as layout changes: auto size is invalidated and the panel is rearranged. Any
		/// other change only repaints. Example: rollers with border 1 and a new brush with border 2
		/// trigger Rearrange.
		/// </summary>
		protected virtual void OnRollerBackgroundChanged(object sender, UIBrushEventArgs e)
		{
			if (IsValid)
			{
				int nBorderThickness = m_rollerBackground.BorderThickness;
				bool bInvalidate = UIBrush.IsImageBrush(m_rollerBackground);

				foreach (UIRoller r in Rollers)
				{
					UIBrush brush = UIAppearance.GetBrush(r.m_baseAppearance);
					if (!m_rollerBackground.Equals(brush))
					{
						if (r.NormalBackground.BorderThickness != nBorderThickness)
							bInvalidate = true;
						r.NormalBackground.Copy(m_rollerBackground);
					}
				}
				if (bInvalidate)
				{
					SetAutoSizeInvalid();
					Rearrange();
					return;
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Every roller gets the new minimum and recalculates its size before the panel rearranges
		/// once. With no rollers the value is only stored for OnRollerAdded.
		/// </summary>
		[XmlAttribute]
		public Size CellMinimumSize
		{
			get { return cellMinimumSize; }
			set
			{
				cellMinimumSize = value;
				if (IsValid)
				{
					foreach (UIRoller roller in Rollers)
					{
						Size sz = roller.CellSize;
						roller.CellMinimumSize = cellMinimumSize;
						roller.RecalculateSize(true);
					}
					Rearrange();
				}
			}
		}
		protected virtual bool ShouldSerializeCellMinimumSize()
		{
			// Compared against the DPI-scaled default, while the field starts from the unscaled
			// default.
			return cellMinimumSize != Constants.DPIScaleSize(UIBaseListView.DefaultMinCellSize);
		}

		internal void Rearrange()
		{
			// Skipped during a rearrangement already in progress and while layout is suspended. In
			// those cases the RearrangePanel flag stays set, so OnLayoutResumed or a later call
			// can act on it.
			if (!HasFlags(ElementInternalFlags.IsRearranging) && !IsLayoutSuspended)
			{
				SetFlags(ElementInternalFlags.IsRearranging);
				try
				{
					int rollerHeight = (m_layout.VerticalAlignment != VAlignment.Stretch ? m_layout.Height : Height);
					ValidateRollerBitmap(rollerHeight);

					Size size;
					// In AutoSize mode a 1000 by 1000 bound is offered, so that MeasureContentSize
					// returns the rollers' desired size instead of the current size.
					if (AutoSize)
						size = new Size(1000, 1000);
					else
						size = Size;

					// The measured bounding size is applied through Resize. OnResize ignores it
					// because IsRearranging is set.
					using (Graphics gx = ElementContainer.CreateGraphics())
					{
						Size boundSize = MeasureBoundingSize(gx, size);
						Resize(boundSize);
					}
				}
				catch (Exception)
				{ }
				// Exceptions from measuring are discarded, so both flags are always cleared once a
				// rearrangement has started.
				ResetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.IsRearranging);
			}
		}
		private void ValidateRollerBitmap(int height)
		{

		}

		/// <summary>
		/// Places every roller, visible or not, left to right at its desired size. Redraw is
		/// suspended during each placement and its earlier state restored. Example: desired widths
		/// 50 and 70 put the rollers at x = 0 and x = 50, and the result is 120 wide and as tall as
		/// the first roller.
		/// </summary>
		protected override Size OnCalculateDesiredContentSize()
		{
			if (m_rollers != null && m_rollers.Count > 0)
			{
				Point ucRollerPos = Point.Empty;
				foreach (UIRoller roller in m_rollers)
				{
					bool bSuspendSaved = roller.SuspendedRedraw;
					roller.SuspendedRedraw = true;
					Size sz = roller.DesiredSize;
					roller.SetRollerPosition(ucRollerPos, sz);
					ucRollerPos.X += sz.Width;
					roller.SuspendedRedraw = bSuspendSaved;
				}
				return new Size(ucRollerPos.X, m_rollers[0].Height);
			}
			else
			{
				return Size.Empty;
			}
		}

		/// <summary>
		/// Rollers already at or below their minimum are pinned to it and counted as fixed, and the
		/// others count as resizable. width receives the sum of the resulting widths and minW the
		/// sum of the minimums. The array is modified in place.
		/// </summary>
		private float CalculateScale(ref RollerSizes[] sizes, int availableWidth, ref int width, ref int minW)
		{
			int resizableWidth = 0, nonResizableWidth = 0, resizable = 0;
			minW = width = 0;
			int i, newAvailableWidth, minVal;
			for (i = 0; i < sizes.Length; i++)
			{
				RollerSizes rolleri = sizes[i];
				minW += rolleri.minWidth;
				if (rolleri.newWidth > rolleri.minWidth)
				{
					resizableWidth += rolleri.newWidth;
					resizable++;
				}
				else
				{
					sizes[i].newWidth = rolleri.minWidth;
					rolleri.newWidth = rolleri.minWidth;
					nonResizableWidth += rolleri.minWidth;
				}
				width += rolleri.newWidth;
			}
			// When the rollers are narrower than the available width, every width is stretched by
			// the same ratio with rounding. Any rounding difference goes to the widest roller
			// (excess) or the narrowest one (shortfall), and 1 is returned. Example: 30, 30 and 30
			// in 100 scale to 33 each, which totals 99, so the first roller gets 34.
			if (width < availableWidth && width > 0)
			{
				float scale = (float)availableWidth /(float) width;
				int maxI = 0, minI = 0, val;
				width = 0;
				for (i = 0; i < sizes.Length; i++)
				{
					newAvailableWidth = sizes[i].newWidth;
					newAvailableWidth = (int)(newAvailableWidth * scale+ 0.5);
					sizes[i].newWidth = val = newAvailableWidth;
					if (val > sizes[maxI].newWidth)
						maxI = i;
					if (val < sizes[minI].newWidth)
						minI = i;
					width += val;
				}
                if (width > availableWidth)
                    sizes[maxI].newWidth -= (width - availableWidth);
                else if (width < availableWidth)
                    sizes[minI].newWidth += (availableWidth - width);
                width = availableWidth;

				return 1.0f;
			}
			if (resizable == 1)
			{
				resizableWidth = availableWidth - nonResizableWidth;
				return 1.0f;
			}
			if (resizableWidth == 0)
			{
				return 1.0f;
			}
			// The final return is the shrink factor for resizable rollers. Example: one fixed
			// roller at 50, resizable rollers at 100 and 150, and 250 available give (250 - 50) /
			// 250 = 0.8.
			if (availableWidth > width)
			{
				return (float)availableWidth / width;
			}
			else
			{
				return (float)(availableWidth - nonResizableWidth) / resizableWidth;
			}
		}
		
		/// <summary>
		/// Without rollers, AutoSize returns an empty size and otherwise the offered size. AutoSize
		/// with rollers returns the desired content size. Otherwise only visible rollers are sized,
		/// and the collected array is trimmed to their count.
		/// </summary>
		internal protected override Size MeasureContentSize(Graphics gx, Size availableSize)
		{
			if (!IsValid)
				return AutoSize ? Size.Empty : availableSize;

			ResetFlags(ElementInternalFlags.RearrangePanel);

			if (AutoSize)
				return OnCalculateDesiredContentSize();

			Point ucRollerPos = Point.Empty;
			Size ucSize = Size.Empty;
			int width = 0, minW = 0;
			int rollerCount = Rollers.Count;
			int availableWidth = availableSize.Width;
			ucSize = availableSize;

			RollerSizes[] sizes = new RollerSizes[rollerCount];
			rollerCount = 0;
			int i;
			for (i = 0; i < Rollers.Count; i++)
			{
				if (Rollers[i].ElementIsVisible)
					sizes[rollerCount++] = new RollerSizes(Rollers[i]);
			}
            ArrayEx.Resize(ref sizes, rollerCount);

			float scale = CalculateScale(ref sizes, availableWidth, ref width, ref minW);

			// The loop below only changes widths when the total exceeds the available width. A
			// shortfall was already spread out by CalculateScale.
			if (width > 0)
			{
				if (width != availableWidth && rollerCount != 1)
				{
					bool repeat = true;
					while (repeat)
					{
						int newWidth = availableWidth;
						repeat = false;
						if (width > availableWidth)
						{
							// newWidth tracks the width still left after each earlier roller, so
							// the last roller gets the remainder. A roller pushed below its
							// minimum is clamped, the scale is recomputed, and the pass restarts
							// when the new scale is not 1. Example: 250 available, fixed 50,
							// resizable 100 and 150 with scale 0.8: 50, then 80, then the last
							// gets 250 - 50 - 80 = 120.
							for (int j = 0; j < rollerCount; newWidth -= sizes[j].newWidth, j++)
							{
								RollerSizes rollerj = sizes[j];
								if (j == rollerCount - 1)
								{
									sizes[j].newWidth = newWidth;
									if (newWidth < rollerj.minWidth)
									{
										sizes[j].newWidth = rollerj.minWidth;
										scale = CalculateScale(ref sizes, availableWidth, ref width, ref minW);
										if (scale != 1.0)
											repeat = true;
										break;
									}
								}
								else
								{
									if (rollerj.newWidth > rollerj.minWidth)
									{
										sizes[j].newWidth = (int)(rollerj.newWidth * scale);
										if (sizes[j].newWidth < rollerj.minWidth)
										{
											sizes[j].newWidth = rollerj.minWidth;
											scale = CalculateScale(ref sizes, availableWidth, ref width, ref minW);
											if (scale != 1.0)
											{
												repeat = true;
												break;
											}
										}
									}
								}
							}
						}
					}
				}
				// Rollers are placed left to right, and each next position is the previous
				// roller's right edge after SetCtrlWidth has applied its new width.
				width = 0;
				for (int j = 0; j < rollerCount; j++)
				{
					RollerSizes re = sizes[j];
					UIRoller roller = re.e;
					Size sz = roller.SetCtrlWidth(re.newWidth);
					roller.SetRollerPosition(ucRollerPos, sz);
					Rectangle rc = roller.Bounds;
					ucRollerPos.X += rc.Right - ucRollerPos.X;
					width = ucRollerPos.X;
				}
			}
			else
				width = 0;
			// The width reported is always the available width, and the height is that of the
			// first roller in the collection, whether or not it is visible.
			ucSize.Width = availableWidth;
			ucSize.Height = Rollers[0].Height;
			return ucSize;
		}
		
		#region UIRollerCollection Collection
		
		/// <summary>
		/// Adding or removing an element notifies the owning panel, which applies its shared
		/// settings and hooks or unhooks the roller's selection events.
		/// </summary>
		public class UIRollerCollection : UIBaseElementCollection
		{
			public UIRollerCollection(UIRollerPanel owner)
				: base(owner)
			{
			}

			public int Add(UIRoller value)
			{
				return List.Add(value);
			}
			
			/// <summary>
			/// An empty cellSize leaves the roller's own cell size. The title is always assigned,
			/// null included.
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
			/// Out-of-range reads return null and out-of-range writes are ignored instead of
			/// throwing.
			/// </summary>
			public UIRoller this[int index]
			{
				get 
				{
					if (index >= 0 && index < List.Count)
						return (UIRoller)InnerList[index];
					return null;
				}
				set
				{
					if (index >= 0 && index < List.Count)
						List[index] = value;
				}
			}

			internal override void OnElementAdded(int index, UIElement e)
			{
				((UIRollerPanel)m_owner).OnRollerAdded(new UIElementEventArgs(e));
			}

			internal override void OnElementRemoved(int index, UIElement e)
			{
				((UIRollerPanel)m_owner).OnRollerRemoved(new UIElementEventArgs(e));
			}
		}
		#endregion
		
		/// <summary>
		/// Both widths include the roller's horizontal padding and twice its border offset, and
		/// newWidth is never below minWidth. Example: optimal cell 60, minimum cell 40, padding 4,
		/// border 1 give newWidth 66 and minWidth 46.
		/// </summary>
		private struct RollerSizes
		{
			public UIRoller e;
			public int minWidth;
			public int newWidth;
			public RollerSizes(UIRoller r)
			{
				int nSum = r.Padding.Horizontal + 2*r.BorderOffset;
				this.e = r;
				this.newWidth = e.GetOptimalCellSize().Width + nSum;
				minWidth = e.CellMinimumSize.Width + nSum;
				if (newWidth < minWidth)
					newWidth = minWidth;
			}
		}

		/// <summary>
		/// True when at least one roller exists. It guards every access to the first roller in this
		/// class.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsValid
		{
			get { return m_rollers != null && m_rollers.Count > 0; }
		}

		/// <summary>
		/// Focus given to the panel is passed on to the first roller.
		/// </summary>
		protected internal override void OnGotFocus()
		{
			base.OnGotFocus();
			if (IsValid)
				m_rollers[0].Focus();
		}

        private bool m_bShowRollerTitle;
		/// <summary>
		/// Selected-text style shared by all rollers. It is created on first access of
		/// SelectedForeColor or SelectedFont.
		/// </summary>
		private UIText selection;
		private Font titleFont;
		private EventHandler m_SelectionChangedHandler;
		/// <summary>
		/// Set while SelectionChanged is being dispatched, to block re-entrant dispatch.
		/// </summary>
		private bool bSelChangeLocked;
		private EventHandler m_SelectedIndexChangedHandler;
		private SelectedIndexChangingEventHandler m_SelectedIndexChangingHandler;

		private UIElements.Themes.RollerBkgnd m_customRollerBkg;
        UIBrush m_rollerBackground = null;
		/// <summary>
		/// Roller that received mouse-down. It gets mouse-move and mouse-up until release.
		/// </summary>
		private UIRoller m_activeRoller;
		private bool m_bBindingContextChanging;
		private UIRollerCollection m_rollers;
		private int touchScrollFriction = 10;
		/// <summary>
		/// Transparent marks both title colors as not set, and OnRollerAdded only applies them when
		/// alpha is non-zero.
		/// </summary>
		private Color titleBackColor = Color.Transparent;
		private Color titleForeColor = Color.Transparent;
		/// <summary>
		/// Last panel ForeColor, given to data templates of rollers added later.
		/// </summary>
		private Color rollerForeColor = Color.Transparent;
		private Size cellMinimumSize = UIBaseListView.DefaultMinCellSize;

		public UIRollerPanel()
		{
			// OnAutoSizeChanged is called here so the layout rules match the flags. No rollers
			// exist yet, so only m_layoutRules is updated.
			SetFlags(ElementInternalFlags.ClipContent | ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ClipRoundedBounds);
            OnAutoSizeChanged();
		}

		/// <internalonly/>
		protected override void Dispose(bool disposing)
		{
			// The panel is marked disposed before teardown. With disposing set, the brush handler
			// is detached and the title font is disposed. The rollers are then disposed and the
			// collection dropped, the selection style is released, and the custom background is
			// disposed.
			m_isDisposed = true;
			if (disposing)
			{
                if (m_rollerBackground != null && m_rollerBackground.HasPropertyChangedEvent)
                    m_rollerBackground.PropertyChanged -= OnRollerBackgroundChanged;

				if (titleFont != null)
				{
					titleFont.Dispose();
					titleFont = null;
				}

				if (m_rollers != null)
				{
					m_rollers.DisposeAndClear();
					m_rollers = null;
				}

                if (selection != null)
                {
                    selection = null;
                }

				if (m_customRollerBkg != null)
				{
					m_customRollerBkg.Dispose();
					m_customRollerBkg = null;
				}
			}
			base.Dispose(disposing);
		}
		
		public override LayoutBehaviorRules LayoutBehavior
		{
			get
			{
				// The rules are rebuilt on each read, which also overwrites the field. AutoSize
				// removes every behavior bit.
				m_layoutRules = LayoutBehaviorRules.HAlignmentBehavior | LayoutBehaviorRules.VAlignmentBehavior | LayoutBehaviorRules.SizeCalculation;
				if (AutoSize)
					m_layoutRules &= ~LayoutBehaviorRules.AllBehaviors;
				return m_layoutRules;
			}
		}

		protected override void OnAutoSizeChanged()
		{
			// Turning AutoSize on clears each roller's cached auto cell size so it is measured
			// again. Every roller receives the same AutoSize value. A rearrangement follows in
			// AutoSize mode or when one is pending.
			m_layoutRules = LayoutBehavior;
			if (IsValid)
			{
                bool autoVals = AutoSize;
				foreach (UIRoller r in Rollers)
				{
					if (autoVals)
						r.m_AutoCellSize = Size.Empty;
				    r.AutoSize = autoVals;
				}

				if (AutoSize || HasFlags(ElementInternalFlags.RearrangePanel))
					Rearrange();
			}
		}

		protected internal override void OnLayoutResumed()
		{
			// Rollers resume first, then the panel itself. A rearrangement left pending while
			// layout was suspended runs last.
			if(m_rollers != null)
			{
				for (int i = 0; i < m_rollers.Count; i++)
					m_rollers[i].OnLayoutResumed();
			}
			base.OnLayoutResumed();
			if ((m_privateFlags & ElementInternalFlags.RearrangePanel) != 0)
				Rearrange();
		}

		/// <summary>
		/// Determines the default font for the specific element that has not been 
		/// affected by any <see cref="UIFont"/> inherited or assigned properties.
		/// </summary>
		/// <param name="p">UIElementsAppearance where default appearance will be created</param>
		/// <param name="style">Style currently being applyed.</param>
		internal override void SetDefaultAppearance(UIElementAppearance p, UIElements.Themes.UIStyle style)
		{
			// TextAlignment is set through the override above, so whether rollers receive it
			// depends on the style flags at that moment.
			UIText t = p.Text;
			t.Font = style.Theme.m_roller.Text;
			t.ForeColor = Color.DimGray;
			TextAlignment = Alignment.MiddleLeft;
		}

		protected internal virtual void OnRollerAdded(UIElementEventArgs e)
		{
			UIRoller roller = null;
			if (e.Element is UIRoller)
			{
				// Only the IsScaled bit of these saved panel flags is used, to scale a roller
				// added after the panel was scaled.
				ElementInternalFlags nSaveFlags = GetFlags(ElementInternalFlags.Hidden | ElementInternalFlags.Disabled | ElementInternalFlags.IsScaled | ElementInternalFlags.HideInPanel | ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden);
				roller = e.Element as UIRoller;
				// Alignment is forced to top-left because the panel sets each roller's position
				// itself during measurement.
				roller.HorizontalAlignment = HAlignment.Left;
				roller.VerticalAlignment = VAlignment.Top;
				roller.TouchScrollFriction = touchScrollFriction;
				roller.ShowRollerTitles = ShowRollerTitles;

				roller.TextAlignment = TextAlignment;

				UILabel t = roller.TitleTemplate;
				if (titleFont != null)
					t.Font = titleFont;

                // Panel settings are applied only when they were actually set. Null fonts, and
                // Transparent or zero-alpha colors, leave the roller's template as it is.
                if (selection != null)
                {
                    if (selection.ForeColor != Color.Transparent)
                        if (!selection.ForeColor.IsEmpty)
                            roller.SelectedDataTemplate.ForeColor = selection.ForeColor;
                    if (selection.Font != null)
                        roller.SelectedDataTemplate.Font = selection.Font;
                }
                if (rollerForeColor.A != 0)
                    roller.DataTemplate.ForeColor = rollerForeColor;

				if (titleForeColor.A != 0)
					t.ForeColor = titleForeColor;
				if (titleBackColor.A != 0)
					t.BackColor = titleBackColor;

				// The panel minimum is applied only when it differs from the default and the
				// roller still has the default, so a roller's own minimum is kept.
				if (cellMinimumSize != UIBaseListView.DefaultMinCellSize
					&& roller.CellMinimumSize == UIBaseListView.DefaultMinCellSize)
					roller.CellMinimumSize = cellMinimumSize;

				roller.Font = null;
				roller.AutoSize = AutoSize;
				
				// The panel brush is copied only when it differs from the roller's base-appearance
				// brush.
				if (m_rollerBackground != null)
				{
					UIBrush brush = UIAppearance.GetBrush(roller.m_baseAppearance);
					if (!m_rollerBackground.Equals(brush))
						roller.NormalBackground.Copy(m_rollerBackground);
				}
				roller.SelectedIndexChanged += OnSelectedIndexChanged;
				roller.SelectedIndexChanging += OnSelectedIndexChanging;

				if ((nSaveFlags & ElementInternalFlags.IsScaled) != 0 && !roller.HasFlags(ElementInternalFlags.IsScaled))
					roller.Scale(Constants.ScaleFactor);
			}
			// Layout is marked changed and rearranged even when the added element is not a roller.
			SetFlags(ElementInternalFlags.LayoutChangeMask);
			if (!IsLayoutSuspended)
				Rearrange();
		}

		/// <summary>
		/// Detaches the relay handlers so a removed roller no longer raises the panel's selection
		/// events, then relays out the remaining rollers.
		/// </summary>
		protected internal virtual void OnRollerRemoved(UIElementEventArgs e)
		{
			UIRoller roller = null;
			if (e.Element != null && e.Element is UIRoller)
			{
				roller = e.Element as UIRoller;
				roller.SelectedIndexChanged -= OnSelectedIndexChanged;
				roller.SelectedIndexChanging -= OnSelectedIndexChanging;
			}
			SetFlags(ElementInternalFlags.LayoutChangeMask);
			if (!IsLayoutSuspended)
				Rearrange();
		}

		#region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIRollerCollection Rollers
		{
			// Created on first read, so this property never returns null.
			get
			{
				if (m_rollers == null)
					m_rollers = new UIRollerCollection(this);
				return m_rollers;
			}
		}

		/// <summary>
		/// The point is moved into content coordinates and rollers are tested from last to first.
		/// Without a hit the panel itself is returned, or its nearest ancestor without
		/// TransparentMouse. Returns null when Skip excludes the point.
		/// </summary>
		public override UIElement GetElementAtPoint(Point p, GetElementAtPointSkip skipValue)
		{
			if (!Skip(p, skipValue))
			{
				UIElement t;
				if (m_rollers != null)
				{
					int n = m_rollers.Count;
					if (n > 0)
					{
						Rectangle rc = Bounds;
						Point pt = ContentLocation;
						p.Offset(-(rc.X + pt.X), -(rc.Y + pt.Y));
						for (int i = n - 1; i >= 0; i--)
						{
							t = m_rollers[i];
							if ((t = t.GetElementAtPoint(p, skipValue)) != null)
								return t;
						}
					}
				}
				t = this;
				while (t != null && (t.m_privateFlags & ElementInternalFlags.TransparentMouse) != 0)
				{
					t = t.m_parent;
				}
				return t;
			}
			return null;
		}
		#endregion
		
		#region Serialization

		protected virtual bool ShouldSerializeRollers()
		{
			return true;
		}
		
		#endregion

		/// <summary>
		/// Rollers are scaled along with the panel. Layout is then flagged as changed and the valid
		/// auto size cleared, so the next rearrangement measures again.
		/// </summary>
		internal override void Scale(SizeF includedFactor, SizeF excludedFactor)
		{
			base.Scale(includedFactor, excludedFactor);
			if (m_rollers != null)
				m_rollers.Scale(includedFactor, excludedFactor);
			SetFlags(ElementInternalFlags.LayoutChangeMask);
			ResetFlags(ElementInternalFlags.ValidAutoSize);
		}
		
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
		}

		
		/// <summary>
		/// Each roller gets the same container with this panel as its parent.
		/// </summary>
		internal override void SetContainer(UIElementControl control, UIControl parent)
		{
			base.SetContainer(control, parent);
			if (m_rollers != null)
			{
				for (int i = 0; i < m_rollers.Count; i++)
					m_rollers[i].SetContainer(control, this);
			}
		}

		/// <summary>
		/// When the clip area lies strictly inside the content rectangle and a roller with a solid
		/// fill covers it, only that roller is drawn, at the location FullBkgndElement returned,
		/// and the panel background is skipped.
		/// </summary>
		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			if (m_rollers != null)
			{
				Rectangle r = e.Clip.Rectangle;
				Rectangle cr = ContentRectangle;
				Rectangle gClip = Rectangle.Round(e.Graphics.ClipBounds);
				if (!gClip.IsEmpty)
					r.Intersect(gClip);
				cr.Offset(pos.X, pos.Y);

				if (cr.Contains(r) && cr != r)
				{
					Point location = pos;
					UIElement ele = FullBkgndElement(ref r, ref location);
					if (ele != null && ele != this)
					{
						ele.DrawElement(e, location);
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
		/// The first roller whose ContainClip succeeds decides the result. It is returned only when
		/// its draw objects have a solid fill, and otherwise null stops the search.
		/// </summary>
		private UIElement FullBkgndElement(ref Rectangle clip, ref Point location)
		{
			if (m_rollers != null)
			{
				Point loc = ContentLocation;
				loc.Offset(location.X, location.Y);
				foreach (UIRoller child in m_rollers)
				{
					if (!child.m_isDisposed && child.ContainClip(ref clip, ref loc))
					{
						if (child.ActualDrawObjects.HasSolidFill)
						{
							location = loc;
							return child;
						}
						return null;
					}
				}
			}
			return null;
		}

		#region Mouse Events

		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			if (m_rollers != null)
			{
				// The event location is shifted by the parent's container location before hit
				// testing, and disabled elements are skipped.
				Point location = e.Location;
				if (m_parent != null)
				{
					Point p = m_parent.ElementToContainer().Location;
					location.Offset(-p.X, -p.Y);
				}
				// The cast yields null when the hit element is not a roller itself, and the panel
				// then handles the press and takes focus.
				m_activeRoller = GetElementAtPoint(location, GetElementAtPointSkip.Disabled) as UIRoller;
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
		/// Move and up events go to the roller captured on mouse-down, and mouse-up releases the
		/// capture.
		/// </summary>
		internal protected override void OnMouseMove(UIMouseEventArgs e)
		{
			if (m_activeRoller != null)
				m_activeRoller.OnMouseMove(e);
			else
				base.OnMouseMove(e);
		}

		internal protected override void OnMouseUp(UIMouseEventArgs e)
		{
			if (m_activeRoller != null)
				m_activeRoller.OnMouseUp(e);
			else
				base.OnMouseUp(e);
			m_activeRoller = null;
		}
		#endregion

		internal protected override void OnBindingContextChanged(EventArgs e)
		{
			// The flag blocks re-entry while the change is propagated to the base class and to
			// every roller.
			if (m_bBindingContextChanging)
				return;

			m_bBindingContextChanging = true;
			base.OnBindingContextChanged(e);

			UIRollerCollection rColl = this.Rollers;
			if (rColl != null)
			{
				for (int i = 0; i < rColl.Count; i++)
				{
					UIControl c = rColl[i] as UIControl;
					if (c != null)
						c.OnParentBindingContextChanged(e);
				}
			}

			m_bBindingContextChanging = false;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Left and Right move focus to the neighbouring roller, and Tab moves like Right.
			// Example with three rollers: Right on the second focuses the third, while Right on
			// the third falls outside the range and leaves the key unhandled. When focus is not on
			// a roller, Left is ignored and Right or Tab focuses the first roller.
			if (IsValid && !e.Handled && ((e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Right) || (e.KeyCode == Keys.Tab)))
			{
				UIElement focusedEle = ElementContainer.FocusedElement;
				int shift = (e.KeyCode == Keys.Left) ? -1 : 1;
				int focusedIdx = 0;
				for (focusedIdx = 0; focusedIdx < m_rollers.Count; ++focusedIdx)
				{
					if (m_rollers[focusedIdx] == focusedEle)
						break;
				}

				// if not UIRoller, try to select left/right from this UIRollerPanel control
				if (focusedIdx == m_rollers.Count)
				{
					if (shift < 0)
						return;

					focusedIdx = 0;
				}
				else 
				{
					focusedIdx += shift;
				}

				if (focusedIdx >= 0 && focusedIdx < m_rollers.Count)
				{
					m_rollers[focusedIdx].Focus();
					e.Handled = true;
				}
			}
		}

		public override bool SelectNextControl(UIElement ctl, bool forward, bool tabStopOnly, bool nested, bool wrap, bool allowOutsideControls)
		{
			return base.SelectNextControl(ctl, forward, tabStopOnly, nested, wrap, allowOutsideControls);
		}
		
		/// <summary>
		/// The theme is applied to the panel first and then to every roller.
		/// </summary>
		internal override void OnSetTheme(UIElements.Themes.UITheme theme)
		{
			base.OnSetTheme(theme);
			foreach (UIRoller roller in this.Rollers)
				roller.OnSetTheme(theme);
		}
		
		/// <summary>
		/// Only the rollers' draw objects are reset here.
		/// </summary>
		internal override void ResetChildrenDrawObject(Flags flags)
		{
			foreach (UIRoller roller in this.Rollers)
				roller.ResetActualDrawObjects(flags);
		}
	}
}
