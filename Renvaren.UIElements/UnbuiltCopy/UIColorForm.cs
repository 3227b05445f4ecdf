/*
 * Implements a color-picking form: its content element is a color list, and an optional strip of
 * recently chosen colors sits above it. Changes in the list go to OnColorChanged, which raises
 * ColorChanged. Picks made by mouse or Return are added to the history and may close the form,
 * depending on CloseAction. The history store is static, so every UIColorHistory instance shares
 * the same recent colors. Clicking a history box reselects that color in the list through
 * SelectColor, which leads back into the same change path.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Themes;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	#region UIColorForm
	///<summary>
	///Represents a form for picking a color, with a history of recently selected colors.
	///</summary>
	[DesignTimeVisible(false)]
	public class UIColorForm : UIBaseForm
	{
		#region fields
		/// <summary>
		/// Created lazily by ColorHistoryElement. SetListLayout and AddToHistory read this field
		/// directly, so they rely on that getter having run first; OnInitializeComponent calls it
		/// before SetListLayout.
		/// </summary>
		private UIColorHistory	m_colorHistory;

		private ColorFormClose	m_close;
		private bool			m_enableColorHistory			= true;
		#endregion

		#region constructors
		public UIColorForm()
		{
		}
		#endregion

		#region handling UIElements
		/// <summary>
		/// The history strip is given the list's grid cell. SetListLayout then keeps the two apart
		/// by giving the list a top margin equal to the strip's height when the strip is shown.
		/// </summary>
		protected override void OnInitializeComponent()
		{
			UIColorHistory history = ColorHistoryElement;

			ShowTitleBar(false);

			ColorListElement.AnimationDelay = 0;
			this.Children.Add(history);

			history.GridLocation = this.ColorListElement.GridLocation;

			SetListLayout();
		}

		/// <summary>
		/// CloseByClosingForm adds no buttons. CloseByOKCancel adds OK and Cancel.
		/// CloseBySelectionAndCloseButton adds one centered Cancel-type button labelled Close. Any
		/// other value adds nothing.
		/// </summary>
		protected override void OnInitializeButtonBar(UIFormButtons buttonNar)
		{
			if(m_close != ColorFormClose.CloseByClosingForm)
				if(m_close == ColorFormClose.CloseByOKCancel)
				{
					buttonNar.AddButton(FormButtonsType.ButtonOK, "OK", HAlignment.Left);
					buttonNar.AddButton(FormButtonsType.ButtonCancel, "Cancel", HAlignment.Right);
				}
				else
					if(m_close == ColorFormClose.CloseBySelectionAndCloseButton)
						buttonNar.AddButton(FormButtonsType.ButtonCancel, "Close", HAlignment.Center);
		}
		#endregion

		#region methods

		/// <summary>
		/// Builds the children first if the form has none yet. If it still has no children, it
		/// scans ColorList.DefaultColors using Color equality, which also compares whether the
		/// colors are named, so Color.Red does not match FromArgb(255, 255, 0, 0). If nothing
		/// matches, it returns ColorObject.Empty.
		/// </summary>
		public ColorObject ColorToObject(Color value)
		{
			if(Children.Count == 0)
				InitializeComponent(Size.Empty);
			
			if(Children.Count > 0)
			{
				return ColorListElement.ColorToObject(value);
			}
			else
			{
				ColorList colors = ColorList.DefaultColors;
				for(int i = 0; i < colors.Count; i++)
				{
					if(colors[i].Color == value)
						return colors[i];
				}
			}
			return ColorObject.Empty;
		}

		#endregion

		#region internal methods
		private void SetListLayout()
		{
			if(this.Children.Count > 0)
			{
				int listHeight = ColorListElement.Height + ColorListElement.Margin.Vertical;
				int y = 0;

				if(listHeight == 0)
					listHeight = 150;

				if(ShowColorHistory)
				{
					int boxSize = ColorHistoryElement.BoxSize.Height;
					// Example: with the default padding of 5 and a box height of 25, the list gets
					// a top margin of 30, which leaves room for the strip.
					y = Padding.Top + boxSize;

					// position
					this.m_colorHistory.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, Thickness.Empty, new Size(0, boxSize));

					this.m_colorHistory.Visible = true;
				}
				else
					this.m_colorHistory.Visible = false;

				this.ColorListElement.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, new Thickness(0, y, 0, 0), Size.Empty);
			}
		}
		#endregion

		#region properties
		public bool	EnableColorHistory
		{
			// Re-layout happens only when the value actually changes. AddToHistory relies on this.
			set
			{
				if(m_enableColorHistory != value)
				{
					m_enableColorHistory = value;
					SetListLayout();
					this.Invalidate();
				}
			}
			get{return m_enableColorHistory;}
		}

		public ColorFormClose CloseAction
		{
			set{m_close = value;}
			get{return this.m_close;}
		}

		protected override Size OnCalculateDesiredContentSize()
		{
			// The result is computed once and cached while m_minFormSize.Width is still zero.
			// Example: 3 buttons of width 75 with bottom padding 5 give 225 + 5*4 = 245. That
			// exceeds 150 + 2*5 = 160, so the width becomes 245.
			if(m_minFormSize.Width == 0 && IsInitialized)
			{
				int bottom = ButtonBar.Padding.Bottom;
				int buttonCount = ButtonBar.Children.Count;
				int buttonBarWidth = (ButtonBar.ButtonWidth * buttonCount) + 
					(bottom * (buttonCount + 1));

				m_minFormSize = new Size(150, 250); 

				m_minFormSize.Width += 2 * bottom;
				// Each of rows 0 and 2 adds its own height if visible; otherwise the title's top
				// padding or the button bar's bottom padding is added instead.
				m_minFormSize.Height += Rows[0].Visible ? (int)Rows[0].Value : this.Title.Padding.Top;
				m_minFormSize.Height += Rows[2].Visible ? (int)Rows[2].Value : ButtonBar.Padding.Bottom;

				if(m_minFormSize.Width < buttonBarWidth)
					m_minFormSize.Width = buttonBarWidth;
			}
			return m_minFormSize;
		}


		public UIColorHistory ColorHistoryElement
		{
			get
			{ 
				if (m_colorHistory == null)
				{
					// The default strip height of 25 matches the initial box size.
					m_colorHistory = new UIColorHistory(this);
					// layout
					m_colorHistory.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, Thickness.Empty, new Size(0, 25));
				}
				return this.m_colorHistory;
			}
		}

		public UIColorList ColorListElement
		{
			get{return (UIColorList)this.ContentElement;}
		}

		/// <summary>
		/// ColorListElement casts ContentElement to UIColorList, so the content must be the list
		/// created here. Its selection event is wired to OnColorChanged.
		/// </summary>
		protected override UIControl CreateContentElement()
		{
			UIColorList colorList = new UIColorList();
			colorList.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Center, Thickness.Empty, new Size(0, 150));
			colorList.Name = "ColorList";
			colorList.SelectedIndexChanged += new SelectedIndexChangedEventHandler(OnColorChanged);
			return colorList;
		}

		public Size HistoryColorBoxSize
		{
			set
			{
				ColorHistoryElement.BoxSize = value;
			}
			get{return ColorHistoryElement.BoxSize;}
		}

		public void InitColorPicker(ColorList colors, ColorPickerMode mode)
		{
			// The list's items are copied one by one into a List<object>, and that list becomes
			// the DataSource.
			System.Collections.Generic.List<object> colorCol = new System.Collections.Generic.List<object>();
			foreach(ColorObject item in colors)
			{
				colorCol.Add(item);
			}
			UIColorList list = ColorListElement;
			list.ColorMode = mode;
			list.DataSource = colorCol;
			list.ResetAutoCellSize(true);
		}

		public bool ShowColorHistory
		{
			// Stays false until at least one color has been recorded, even if history is enabled.
			get{return m_enableColorHistory && ColorHistoryElement.ColorCount > 0;}
		}
		#endregion

		#region layout functions
		private Rectangle GetContainerBounds(ElementLayout layout)
		{
			// With a parent, bounds are computed from the parent's content size. Without one, they
			// are computed from this form's content rectangle and then shifted to that rectangle's
			// location.
			if(Parent != null)
				return layout.GetBounds(Parent.ContentSize);
			Rectangle r = this.ContentRectangle;
			Rectangle res;
			res = layout.GetBounds(r.Size);
			Point p = r.Location;
			res.Offset(p.X, r.Location.Y);
			return res;
		}
		#endregion

		#region events
		public event SelectedIndexChangedEventHandler ColorChanged;

		protected virtual void OnColorChanged(object sender, SelectedIndexChangedEventArgs e)
		{
			// ColorChanged fires for every change. History and closing happen only for Mouse or
			// Return picks. Colors with zero alpha, such as Transparent, are not recorded.
			if(ColorChanged != null)
				ColorChanged(this, e);

			if(e.ChangeAction == ChangeAction.Mouse || e.ChangeAction == ChangeAction.Return)
			{
				Color c = ColorListElement.SelectedColor;
				if(c.A != 0)
					AddToHistory(c);

				if(m_close == ColorFormClose.CloseByClosingForm || m_close == ColorFormClose.CloseBySelectionAndCloseButton)
					this.CloseForm();
			}
		}

		protected void AddToHistory(Color col)
		{
			ColorHistoryElement.AddToHistory(col);

			// On the first recorded color, the field is cleared and the property is set back to
			// true. Because the setter only acts on a change, this forces SetListLayout to show
			// the strip and push the list down.
			if(m_colorHistory.ColorCount == 1 && m_enableColorHistory)
			{
				m_enableColorHistory = false;
				EnableColorHistory = true;
				ColorHistoryElement.Invalidate();
			}
		}

		/// <summary>
		/// m_selectionAction is set only for the duration of SelectColor, so the list's change
		/// event carries the given action. If the index did not move, OnColorChanged is called
		/// directly, so reselecting the current color still records it and may close the form.
		/// </summary>
		private void SelectColor(Color col, ChangeAction action)
		{
			UIColorList list = ColorListElement;
			int idx = list.SelectedIndex;
			list.m_selectionAction = action;
			list.SelectColor(col, true, 0);
			list.m_selectionAction = ChangeAction.None;
			if(idx == list.SelectedIndex && idx >= 0)
				this.OnColorChanged(list, new SelectedIndexChangedEventArgs(idx, idx, action));
		}

		protected override void OnButtonPressed(FormButtonPressedEventArgs e)
		{
			FormButtonsType type = e.ButtonsType;

			base.OnButtonPressed (e);
		}
		#endregion

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			base.SetDefaultAppearance (p, style);

			// padding
			Padding = new Thickness(5);
		}

		#region UIColorHistory
		public class UIColorHistory : UIControl
		{
			/// <summary>
			/// Static field, shared by all instances. It is created on first add with an argument
			/// of 10.
			/// </summary>
			private static ColorHistory m_colorHistory;
			private UIColorForm			m_colorForm;

			private Pen				m_borderPen;
			private Pen				m_whitePen;
			private int				HISTORY_COLORS_MARGIN_W			= 5;
			private Size			m_historyBoxSize				= new Size(25, 25);

			public UIColorHistory(UIColorForm colorForm) : base()
			{
				m_colorForm = colorForm;
				IsFocusable = false;
			}

			protected override void Dispose(bool disposing)
			{
				base.Dispose (disposing);

				if(m_whitePen != null)
					m_whitePen.Dispose();

				if(m_borderPen != null)
					m_borderPen.Dispose();

				m_whitePen = null;
				m_borderPen = null;
			}

			public void	AddToHistory(Color col)
			{
				if(m_colorHistory == null)
					m_colorHistory = new ColorHistory(10);

				m_colorHistory.Add(col, true);
				Invalidate();
			}

			public Size	BoxSize
			{
				set{m_historyBoxSize = value;}
				get{return m_historyBoxSize;}
			}

			public int	ColorCount
			{
				get
				{
					if(m_colorHistory != null)
						return m_colorHistory.Count;
					return 0;
				}
			}

			protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
			{
				base.ScaleElement (factor, specified);

				if(specified != BoundsSpecified.None)
				{				
					// Values are truncated after scaling. Example: a factor of 1.5 turns a margin
					// of 5 into 7 and a box width of 25 into 37.
					HISTORY_COLORS_MARGIN_W = (int)(HISTORY_COLORS_MARGIN_W * factor.Width);
					
					m_historyBoxSize = new Size((int)(m_historyBoxSize.Width * factor.Width),
												(int)(m_historyBoxSize.Height * factor.Height));
				}
			}

			protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
			{
				Graphics g = e.Graphics;

				if(m_borderPen == null)
					m_borderPen = new Pen(Color.FromArgb(60, 60, 60));

				if(m_whitePen == null)
					m_whitePen = new Pen(Color.White);

				int boxWidth = m_historyBoxSize.Width;
				int boxHeight = rect.Height - 1;
			
				int x = rect.Left;
				int y = rect.Top;

				// draw history colors
				for(int i = m_colorHistory.Count - 1; i >= 0; i--)
				{
					if((x + boxWidth) <= rect.Right)
					{
						Brush brush = new SolidBrush(m_colorHistory.Get(i));
						Rectangle r = new Rectangle(x, y, boxWidth, boxHeight);
						g.DrawRectangle(m_borderPen, r);
						r.Inflate(-1, -1);
						g.FillRectangle(brush, r);
						g.DrawRectangle(m_whitePen, r);
						brush.Dispose();
						brush = null;

						// move...
						x += boxWidth + HISTORY_COLORS_MARGIN_W;
					}
				}
			}

			protected override void OnMouseDown(UIMouseEventArgs e)
			{
				if(!e.MouseInElement(this))
					return;

				if(this.m_colorForm != null)
				{
					Point p = e.Location;
					int boxWidth = m_historyBoxSize.Width + HISTORY_COLORS_MARGIN_W;
					int xPos = p.X;

					// The stride is box width plus margin. Example: box 25 and margin 5 give a
					// stride of 30. X = 65 gives slot 2 with a remainder of 5; since 5 is below
					// the content height, it counts as a hit.
					int idx = xPos / boxWidth;
					int boxHeight = ContentSize.Height;

					if((xPos % boxWidth) < boxHeight)
					{
						// Mirrors the paint order, where the leftmost slot holds the highest
						// index.
						idx = m_colorHistory.Count - 1 - idx;
						if(idx >= 0 && idx < m_colorHistory.Count)
						{
							Color col = m_colorHistory.Get(idx);
							if(!col.IsEmpty)
								m_colorForm.SelectColor(col, ChangeAction.Mouse);
						}
					}
				}
				else
					base.OnMouseDown (e);
			}
		}
		#endregion
	}
	#endregion
}
