/*
 * Drop-down color form: a color list fills the content area, and a strip of recently picked colors
 * sits above it in the same grid cell, shown once history is enabled and holds a color. A pick
 * from the list by mouse or Return raises ColorChanged, adds the color to history and, depending
 * on CloseAction, closes the form. A click on a history box goes through SelectColor into the same
 * path. SetListLayout must rerun whenever the strip's visibility may change, because the list's
 * top margin keeps it clear of the strip.
 */
namespace Renvaren.UIElements
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;

	using Renvaren.UIElements.Themes;

	[DesignTimeVisible(false)]
	public class UIColorForm : UIBaseForm
	{
		private ColorFormClose m_close;
		private UIColorHistory m_colorHistory;
		private bool m_enableColorHistory = true;

		public UIColorForm()
		{
		}

		#region OnInitialize
		/// <summary>
		/// The history strip is added as an extra child sharing the list's grid location, and
		/// SetListLayout then offsets the list so the two do not overlap.
		/// </summary>
		protected override void OnInitializeComponent()
		{
			UIColorHistory ch = ColorHistoryElement;

			this.ShowTitleBar(false);
			ColorListElement.AnimationDelay = 0;	//closing animation is not working
			this.Children.Add(ch);
			ch.GridLocation = ColorListElement.GridLocation;
			this.SetListLayout();
		}

		/// <summary>
		/// CloseByDefault gets no buttons here, since in that mode a selection alone closes the
		/// form.
		/// </summary>
		protected override void OnInitializeButtonBar(UIFormButtons buttonNar)
		{
			switch (m_close)
			{
				case ColorFormClose.CloseByOKCancel:
					buttonNar.AddButton(FormButtonsType.ButtonOK, "OK", HAlignment.Left);
					buttonNar.AddButton(FormButtonsType.ButtonCancel, "Cancel", HAlignment.Right);
					break;
				case ColorFormClose.CloseBySelectionAndCloseButton:
					buttonNar.AddButton(FormButtonsType.ButtonCancel, "Close", HAlignment.Center);
					break;
			}
		}
		#endregion

		/// <summary>
		/// Builds the form on first use so the list's lookup can run; if there are still no
		/// children, it searches the default colors by exact Color equality and returns
		/// ColorObject.Empty when nothing matches.
		/// </summary>
		public ColorObject ColorToObject(Color value)
		{
			if (this.Children.Count == 0)
				this.InitializeComponent(Size.Empty);

			if (this.Children.Count > 0)
				return ColorListElement.ColorToObject(value);
			else
			{
				ColorList colors = ColorList.DefaultColors;

				for (int i = 0; i < colors.Count; i++)
				{
					if (colors[i].Color == value)
						return colors[i];
				}
			}
			return ColorObject.Empty;
		}

		private void SetListLayout()
		{
			int colorBoxHeight;

			if (this.Children.Count > 0)
			{
				int totalGridHeight = ColorListElement.Height + ColorListElement.Margin.Vertical;
				int historyBoxH = 0;

				if (totalGridHeight == 0)
					totalGridHeight = 150;

				if (ShowColorHistory)
				{
					colorBoxHeight = ColorHistoryElement.BoxSize.Height;
					// Example: top padding 5 and box height 25 give the list a 30 pixel top
					// margin, placing it just below the strip.
					historyBoxH = this.Padding.Top + colorBoxHeight;
					m_colorHistory.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, Thickness.Empty, new Size(0, colorBoxHeight));
					m_colorHistory.Visible = true;
				}
				else
				{
					m_colorHistory.Visible = false;
				}

				ColorListElement.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch,
					new Thickness(0, historyBoxH, 0, 0), Size.Empty);
			}
		}

		public bool EnableColorHistory
		{
			get
			{
				return m_enableColorHistory;
			}
			set
			{
				// Layout is redone only on a real change, which is why AddToHistory clears the
				// flag first.
				if (m_enableColorHistory != value)
				{
					m_enableColorHistory = value;

					this.SetListLayout();
					this.Invalidate();
				}
			}
		}

		public ColorFormClose CloseAction
		{
			get { return m_close; }
			set { m_close = value; }
		}

		/// <summary>
		/// The minimum size is computed once, after initialization, and reused while m_minFormSize
		/// has a nonzero width.
		/// </summary>
		protected override Size OnCalculateDesiredContentSize()
		{
			if (m_minFormSize.Width == 0)
			{
				if (this.IsInitialized)
				{
					int spaceW, buttonCount, minButtonWidth;
					Thickness buttonsPadding = this.ButtonBar.Padding;
					spaceW = buttonsPadding.Bottom; //spacing between two buttons is equal to bottom padding
					buttonCount = this.ButtonBar.Children.Count;
					// Example: two buttons 60 wide with spacing 5 need 2*60 + 3*5 = 135, below the
					// base width 150 + 2*5 = 160, so 160 is kept.
					minButtonWidth = ButtonBar.ButtonWidth * buttonCount + (buttonCount + 1) * spaceW; //one space on the borders

					m_minFormSize = new Size(150, 250);
					m_minFormSize.Width += 2 * spaceW;
					m_minFormSize.Height += (this.Rows[0].Visible ? (int)this.Rows[0].Value : this.Title.Padding.Top);
					m_minFormSize.Height += (this.Rows[2].Visible ? (int)this.Rows[2].Value : this.ButtonBar.Padding.Bottom);

					if (m_minFormSize.Width < minButtonWidth)
						m_minFormSize.Width = minButtonWidth;
				}
			}
			return m_minFormSize;
		}

		#region ColorForm Elements
		/// <summary>
		/// Created lazily so ShowColorHistory and HistoryColorBoxSize can use it before
		/// OnInitializeComponent adds it to Children.
		/// </summary>
		public UIColorHistory ColorHistoryElement
		{
			get
			{
				if (m_colorHistory == null)
				{
					m_colorHistory = new UIColorHistory(this);
					m_colorHistory.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, Thickness.Empty, new Size(0, 25));
				}
				return m_colorHistory;
			}
		}

		public UIColorList ColorListElement
		{
			get { return (UIColorList)this.ContentElement; }
		}

		protected override UIControl CreateContentElement()
		{
			UIColorList colorList = new UIColorList();
			colorList.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Center, Thickness.Empty, new Size(0, 150));
			colorList.Name = "ColorList";
			colorList.SelectedIndexChanged += new SelectedIndexChangedEventHandler(this.OnColorChanged);
			return colorList;
		}
		#endregion


		public Size HistoryColorBoxSize
		{
			get { return this.ColorHistoryElement.BoxSize; }
			set { this.ColorHistoryElement.BoxSize = value; }
		}
		/// <summary>
		/// The ColorObject entries are copied into a plain object list that becomes the list's data
		/// source, and cell sizes are then recalculated for the new items.
		/// </summary>
		public void InitColorPicker(ColorList colors, ColorPickerMode mode)
		{
			System.Collections.Generic.List<object> objs = new System.Collections.Generic.List<object>();
			foreach (ColorObject clr in colors)
				objs.Add(clr);

			UIColorList list = this.ColorListElement;
			list.ColorMode = mode;
			list.DataSource = objs;
			list.ResetAutoCellSize(true);
		}

		/// <summary>
		/// A history that is enabled but still empty stays hidden.
		/// </summary>
		public bool ShowColorHistory
		{
			get
			{
				return m_enableColorHistory && this.ColorHistoryElement.ColorCount > 0;
			}
		}

		/// <summary>
		/// (Temp) Calculating Bounds points relative to drawing 
		/// Method works only for ContextGroup Container (Parent==Null)
		/// </summary>
		private Rectangle GetContainerBounds(ElementLayout layout)
		{
			if (Parent != null)
				return layout.GetBounds(Parent.ContentSize);
			else
			{
				Rectangle cnt = this.ContentRectangle;
				Rectangle ret = layout.GetBounds(cnt.Size);
				Point corr = cnt.Location;
				ret.Offset(corr.X, cnt.Location.Y);
				return ret;
			}
		}

		/// <summary>
		/// Occurs, when user picks a color..
		/// </summary>
		public event SelectedIndexChangedEventHandler ColorChanged;
		protected virtual void OnColorChanged(object sender, SelectedIndexChangedEventArgs e)
		{
			if (ColorChanged != null)
				ColorChanged(this, e);

			// Only mouse and Return selections commit; other change actions only raise
			// ColorChanged. Colors with zero alpha are kept out of the history.
			if (e.ChangeAction == ChangeAction.Mouse || e.ChangeAction == ChangeAction.Return)
			{
				Color col = ColorListElement.SelectedColor;
				if (col.A != 0)
					this.AddToHistory(col);

				if (this.m_close == ColorFormClose.CloseByDefault ||
					this.m_close == ColorFormClose.CloseBySelectionAndCloseButton)
					this.CloseForm();
			}
		}

		/// <summary>
		/// When the first color arrives the strip must appear; clearing the flag lets the
		/// EnableColorHistory setter see a change and rerun SetListLayout.
		/// </summary>
		protected void AddToHistory(Color col)
		{
			this.ColorHistoryElement.AddToHistory(col);
			if (m_colorHistory.ColorCount == 1 && this.m_enableColorHistory)
			{
				m_enableColorHistory = false; //HACK: invalidate layout
				this.EnableColorHistory = true;
				this.ColorHistoryElement.Invalidate();	
			}
		}

		private void SelectColor(Color col, ChangeAction action)
		{
			UIColorList list = this.ColorListElement;
			int oldIndex = list.SelectedIndex;

			list.m_selectionAction = action;
			list.SelectColor(col, true, 0);
			list.m_selectionAction = ChangeAction.None;
			// When the index did not change, OnColorChanged is called directly with equal old and
			// new indexes, so picking the color that is already selected still commits it.
			if (oldIndex == list.SelectedIndex && oldIndex>=0)
				this.OnColorChanged(list, new SelectedIndexChangedEventArgs(oldIndex, oldIndex, action));
		}

		protected override void OnButtonPressed(FormButtonPressedEventArgs e)
		{
			FormButtonsType buttons = e.ButtonsType;
			base.OnButtonPressed(e);
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			base.SetDefaultAppearance(p, style);
			Padding = new Thickness(5);
		}

		/// <summary>
		/// Paints the shared history as a row of boxes and turns a click on a box into a selection
		/// on the owning form.
		/// </summary>
		public class UIColorHistory : UIControl
		{
			private int HISTORY_COLORS_MARGIN_W = 5;
			private Size m_historyBoxSize = new Size(25, 25);
			 
			/// <summary>
			/// Static, so every history strip in the process shows and extends the same history.
			/// </summary>
			static ColorHistory m_colorHistory;
			private UIColorForm m_colorForm;
			private Pen m_borderPen, m_whitePen;

			public UIColorHistory(UIColorForm colorForm)
			{
				this.m_colorForm = colorForm;
				this.IsFocusable = false;
			}

			protected override void Dispose(bool disposing)
			{
				base.Dispose(disposing);
				if (m_whitePen != null) m_whitePen.Dispose();
				if (m_borderPen != null) m_borderPen.Dispose();
				m_whitePen = null;
				m_borderPen = null;
			}

			public void AddToHistory(Color col)
			{
				if (m_colorHistory == null)
					m_colorHistory = new ColorHistory(10);
				m_colorHistory.Add(col, true);
				this.Invalidate();
			}

			public Size BoxSize
			{
				get { return m_historyBoxSize; }
				set { m_historyBoxSize = value; }
			}

			public int ColorCount
			{
				get
				{
					if (m_colorHistory != null)
						return m_colorHistory.Count;
					else
						return 0;
				}
			}

			/// <summary>
			/// Margin and box size are scaled in place, so each call multiplies the current values;
			/// factor 1.5 turns a 25x25 box and margin 5 into 37x37 and 7, truncated.
			/// </summary>
			protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
			{
				base.ScaleElement(factor, specified);
				if (specified != BoundsSpecified.None)
				{
					HISTORY_COLORS_MARGIN_W = (int)(HISTORY_COLORS_MARGIN_W * factor.Width);
					m_historyBoxSize = new Size((int)(m_historyBoxSize.Width * factor.Width),
						(int)(m_historyBoxSize.Height * factor.Height));
				}
			}

			/// <summary>
			/// Pens are created on first paint and kept until Dispose.
			/// </summary>
			protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
			{
				Graphics g = e.Graphics;
				if (m_borderPen == null)
					m_borderPen = new Pen(Color.FromArgb(60, 60, 60));
				if (m_whitePen == null)
					m_whitePen = new Pen(Color.White);

				int width = m_historyBoxSize.Width;
				int height = rect.Height - 1;
				int currX = rect.Left;
				int currY = rect.Top;
				Rectangle fillRect;
				Brush brush;

				// The newest entry (highest index) is drawn leftmost; a box that would pass the
				// right edge is skipped, and since currX only grows, so is every later one.
				for (int i = m_colorHistory.Count - 1; i >= 0; i--)
				{
					if (currX + width <= rect.Right)
					{
						brush = new SolidBrush(m_colorHistory.Get(i));
						fillRect = new Rectangle(currX, currY, width, height);
						g.DrawRectangle(m_borderPen, fillRect);
						
						fillRect.Inflate(-1,-1);
						g.FillRectangle(brush, fillRect);
						g.DrawRectangle(m_whitePen, fillRect);
						
						brush.Dispose();
						brush = null;

						currX += width + HISTORY_COLORS_MARGIN_W;						
					}
				}
			}

			/// <summary>
			/// Cells repeat every box width plus margin from the left: box 25 and margin 5 give
			/// cells of 30, so x = 65 is cell 2 at offset 5.
			/// </summary>
			protected override void OnMouseDown(UIMouseEventArgs e)
			{
				if (!e.MouseInElement(this))
					return;

				if (this.m_colorForm != null)
				{
					Point p = e.Location;
					int boxWidth = m_historyBoxSize.Width + HISTORY_COLORS_MARGIN_W;
					int pX = p.X;
					int pos = pX / boxWidth;
					int maxHeight = ContentSize.Height;
					Color col;

					if ((pX % boxWidth) >= maxHeight)
						return; //Clicked on MARGIN_W
					else
					{
						// Cell positions are mirrored because painting starts from the newest
						// entry: with 4 colors, cell 0 maps to index 3.
						pos = m_colorHistory.Count - 1 - pos;
						if (pos >= 0 && pos < m_colorHistory.Count)
						{
							col = m_colorHistory.Get(pos);
							if (!col.IsEmpty)
								m_colorForm.SelectColor(col, ChangeAction.Mouse);
						}
					}

				}
				else
					base.OnMouseDown(e);
			}
		}
	}
}
