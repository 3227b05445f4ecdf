using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Controls;
using Menu = System.Windows.Forms.Menu;


namespace Renvaren.UIElements
{
    ///<summary>
    /// Base class for form panels.
    /// </summary>
    [DesignTimeVisible(false)]
    public abstract class UIBaseForm : UIGridPanel
	{
        ///<summary> 
        /// Form buttons bar.
        /// </summary>
        public class UIFormButtons : UIUniformGrid
		{
            // fields
            const int FormButtonCount = 4;

			UIBaseForm m_owner;
			/// <summary>
			/// Indexed by (int)FormButtonsType, so the enum values must stay within 0..3.
			/// </summary>
			UIButton[] m_buttons = new UIButton[FormButtonCount];
			/// <summary>
			/// A height of 0 makes buttons stretch vertically; a set height anchors them to the
			/// bottom of the bar.
			/// </summary>
			Size m_buttonSize = new Size(65, 0);

            //methods
            ///<summary>
            /// UIFormButtons constructor.
            /// </summary>
            ///<param name="owner"> Sets owner of parent form.</param>
            public UIFormButtons(UIBaseForm owner)
			{
				m_owner = owner;
				Rows = 1;
				Name = "FormButtons";
				SetFlags(ElementInternalFlags.TransparentMouse, true);
			}
            ///<summary>
            /// Called when scaling on buttom bar is made.
            /// </summary>
            ///<param name="factor"> Size of the scaling factor, in proportion to the current size.</param>
            ///<param name="specified">The bounds of the control to use when defining the scale of the control.</param>
			protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
			{
				base.ScaleElement(factor, specified);
			}
            ///<summary>
            /// Sets button with certain id.
            /// </summary>
            ///<param name="id"> Identification of button.</param>
            public UIButton Button(FormButtonsType id)
			{
				// Buttons are created once and hidden, and only AddButton adds them to the bar and
				// shows them.
				if(m_buttons[ (int) id ] == null)
				{
					UIButton btn = new UIButton();
					btn.Visible = false;
					btn.Name = id.ToString();
					if(m_buttonSize.Height == 0)
						btn.Layout = new ElementLayout(HAlignment.Center, VAlignment.Stretch, Thickness.Empty, m_buttonSize);
					else
						btn.Layout = new ElementLayout(HAlignment.Center, VAlignment.Bottom, Thickness.Empty, m_buttonSize);
					btn.Click += new UIMouseEventHandler(OnButtonPressed);
					m_buttons[ (int) id ] = btn;
				}

				return m_buttons[ (int) id ];
			}
            ///<summary>
            /// Dynamically adds button to buttom bar.
            /// </summary>
            ///<param name="id"> Identification of button.</param>
            ///<param name="text">Text displayed in button.</param>
            ///<param name="hAlignment"> Sets horizontal allignment of button in buttom bar.</param>
			public UIButton AddButton(FormButtonsType id, string text, HAlignment hAlignment)
			{
				UIButton btn = Button(id);
				this.Children.Add(btn);
				if(hAlignment != btn.HorizontalAlignment)
				{
					if(m_buttonSize.Height == 0)
						btn.Layout = new ElementLayout(hAlignment, VAlignment.Stretch, Thickness.Empty, m_buttonSize);
					else
						btn.Layout = new ElementLayout(hAlignment, VAlignment.Bottom, Thickness.Empty, m_buttonSize);
				}
				// Text that is already set is kept, so a caption set before the add is not
				// overwritten.
				if(string.IsNullOrEmpty(btn.Text))
					btn.Text = text;
				//!!! nechcem to prepisovat nastavenim btn.Text = text;
				btn.Visible = true;

				return btn;
			}
            ///<summary>
            /// Removes all buttons from button bar panel.
            /// </summary>
			public void RemoveButtons()
			{
				Children.Clear();
			}
            ///<summary>
            /// Scales each button in bar to certain width.
            /// </summary>
            ///<param name="value"> New width of buttons.</param>
			public int ButtonWidth
			{
				get { return m_buttonSize.Width; }
				set
				{
					if(m_buttonSize.Width != value)
					{
						m_buttonSize = new Size(value, m_buttonSize.Height);
						for(int i = 0; i < FormButtonCount; i++)
						{
							if(m_buttons[i] != null)
								m_buttons[i].Size = m_buttonSize;
						}
						m_owner.OnButtonBarChanged();
					}
				}
			}
            ///<summary>
            /// Sets new size of buttons.
            /// </summary>
			public Size ButtonSize
			{
				get { return m_buttonSize; }
				set
				{
					if(m_buttonSize != value)
					{
						m_buttonSize = value;
						for(int i = 0; i < FormButtonCount; i++)
						{
							if(m_buttons[i] != null)
								m_buttons[i].Size = m_buttonSize;
						}
						m_owner.OnButtonBarChanged();
					}
				}
			}
            ///<summary>
            /// Called whenever some button is pressed.
            /// </summary>
            ///<param name="sender">Sender of event.</param>
            ///<param name="e"> UIMouseEventsArgs containing data relative to button press.</param>
			private void OnButtonPressed(object sender, UIMouseEventArgs e)
			{
				// Slots 0..3 map to OK, Cancel, Custom1 and Custom2 in that order.
				if(sender == m_buttons[3])
				{
					m_owner.OnButtonPressed(new FormButtonPressedEventArgs(FormButtonsType.ButtonCustom2));
					return;
				}
				if(sender == m_buttons[2])
				{
					m_owner.OnButtonPressed(new FormButtonPressedEventArgs(FormButtonsType.ButtonCustom1));
					return;
				}

				if(sender == m_buttons[0])
				{
					m_owner.OnButtonPressed(new FormButtonPressedEventArgs(FormButtonsType.ButtonOK));	//OK
					return;
				}
				if(sender == m_buttons[1])
				{
					m_owner.OnButtonPressed(new FormButtonPressedEventArgs(FormButtonsType.ButtonCancel));//Cancel
					return;
				}
			}
		}



		private UILabel m_title;
		private UIFormButtons m_buttonBar;
		internal bool IsInitialized = false;
       
        ///<summary>
        /// Abstract method that creates panel's content element. Content element should be placed between UILabale titleBar and UIFormButtons panel bottom.
        /// </summary>
		protected abstract UIControl CreateContentElement();

        /// <summary>
        /// Rows of the form's grid, in the order the constructor adds them.
        /// </summary>
        internal enum PanelRows
        {
            RowTitle,
            RowContent,
            RowFooter,
        }

        UIControl m_contentElement;

		protected Size m_minFormSize = Size.Empty;

		public UIBaseForm()
		{
			// Row order matches PanelRows: title (20 px), content (auto, takes the rest), footer
			// (30 px); a single auto column spans the width.
			Rows.Add(new GridLinePosition(20));
			Rows.Add(new GridLinePosition(0));
			Rows.Add(new GridLinePosition(30));
			Columns.Add(new GridLinePosition(0));
		}
        ///<summary>
        /// UILabel for title.
        /// </summary>
		public UILabel Title 
		{
			get
			{
				if(m_title == null)
				{

					m_title = new UILabel();
					m_title.Name = "Title";
					m_title.AutoSize = false;
					m_title.Layout = ElementLayout.Empty;
					m_title.Padding = new Thickness(5,5,5,0);
					m_title.Font = UIThemeManager.CurrentTheme.m_fonts.Title;
					m_title.ForeColor = Color.DarkGray;
					m_title.ForeShadow = Color.White;
					m_title.TextAlignment = Alignment.MiddleCenter;
				}
				return m_title;
			}
		}


		protected override Size OnCalculateDesiredContentSize()
		{
			#region minFormSize

			// Computed once after initialization and cached; it is found again only if the width
			// is still 0.
			if(m_minFormSize.Width == 0 && IsInitialized)
			{
				int btnCount = m_buttonBar.Children.Count;
				int minWidth = ( m_buttonBar.ButtonWidth + Constants.DPIScaleX(5)) * btnCount;
				
				m_minFormSize = ContentElement.DesiredSize;

				m_minFormSize.Width += Constants.DPIScaleX(10);
				// A hidden title or footer row still reserves its label or bar padding.
				m_minFormSize.Height += Rows[(int)PanelRows.RowTitle].Visible ? (int)Rows[(int)PanelRows.RowTitle].Value : m_title.Padding.Top;
				m_minFormSize.Height += Rows[(int)PanelRows.RowFooter].Visible ? (int)Rows[(int)PanelRows.RowFooter].Value : m_buttonBar.Padding.Bottom;

				if(m_minFormSize.Width < minWidth)
					m_minFormSize.Width = minWidth;
			}
			#endregion
			return m_minFormSize;
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// The form scales only once; later scale calls are ignored.
			if(!IsScaled)
				base.ScaleElement(factor, specified);
		}

        ///<summary>
        /// Button bar.
        /// </summary>
		public UIFormButtons ButtonBar 
		{
			get
			{
				if(m_buttonBar == null)
				{
					m_buttonBar = new UIFormButtons(this);
					m_buttonBar.Layout = ElementLayout.Empty;
					m_buttonBar.Padding = new Thickness(5);
				}
			
				return m_buttonBar;
			}
		}

        /// <summary>
        /// Holds the content element.
        /// Content element should be between title bar and form buttons.
        /// </summary>
		public UIControl ContentElement
		{
			get
			{
				if(m_contentElement == null)
					m_contentElement = CreateContentElement();

				return m_contentElement;
			}
		}
	
		#region virtual methods

		/// <summary>
		/// Hides the form.
		/// </summary>
		public void CloseForm()
		{
			if( IsContainersPanel ) 
				ElementContainer.Visible = false;
			else 
				Visible = false;
		}


        /// <summary>
        /// Initializes form structure.
        /// </summary>
        /// <param name="parent">Parent of created form</param>
        /// <param name="desiredSize">Created form size</param>
		public void InitializeComponent(UIControl parent, Size desiredSize)
		{
			SetContainer(parent.ElementContainer, parent);

			InitializeComponent(desiredSize);
		}

        /// <summary>
        /// Initializes form structure.
        /// </summary>
        /// <param name="desiredSize">Created form size</param>
		public void InitializeComponent(Size desiredSize)
		{
			Renvaren.UIElements.Controls.UIElementControl cont = ElementContainer;
			if(IsInitialized || cont == null)
				return;

			UIFormButtons btnBar = ButtonBar;
			
			IsInitialized = true;
			cont.Hide();
			cont.m_bSuspendLayout++;

			Children.Add(Title);
			Title.GridLocation = new GridLocation(0, (int)PanelRows.RowTitle, 1, 1);

			Children.Add(ContentElement);
			ContentElement.GridLocation = new GridLocation(0, (int)PanelRows.RowContent, 1, 1);
			
			OnInitializeComponent();

			if(btnBar != null)
			{
				Children.Add(btnBar);
				btnBar.GridLocation = new GridLocation(0, (int)PanelRows.RowFooter, 1, 1);

				OnInitializeButtonBar(btnBar);
				if(btnBar.Children.Count > 0)
				{
					btnBar.Columns = btnBar.Children.Count;
					btnBar.SetFlags(ElementInternalFlags.RearrangePanel, true);
				}

				OnButtonBarChanged();
			}
			Rows[(int)PanelRows.RowTitle].Value = Title.FontHeight + Title.Padding.Vertical;
			Size btnSize = btnBar.ButtonSize;
			if(btnSize.Height > 0)
				Rows[(int)PanelRows.RowFooter].Value = btnBar.ButtonSize.Height + btnBar.Padding.Vertical;
			cont.m_bSuspendLayout--;
			if(cont.m_bSuspendLayout == 0)
				UpdateLayout();
			
			Rearrange(false);
			Size = desiredSize.IsEmpty ? DesiredSize : desiredSize;

			cont.Show();
			if(ContentElement.IsFocusable)
				ContentElement.Focus();
		}

		///<summary>
		/// Called whenever the Visible property changes.
		/// </summary>
		///<param name="e">EventArgs containing Visible value.</param>
		protected internal override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			if(Visible && ContentElement.IsFocusable)
				ContentElement.Focus();
		}

        ///<summary>
        /// Called in InitializeComponent.
        /// </summary>
        ///<param name="parent">Button bar panel.</param>
		protected virtual void OnInitializeButtonBar(UIFormButtons parent)
		{
		}

		///<summary>
		/// Called whenever button bar is changed.
		/// </summary>
		protected virtual void OnButtonBarChanged()
		{
			// An empty bar hides the footer row, so the content row takes its height.
			if(ButtonBar.Children.Count == 0)
			{
				// hide button bar
				ShowRow((int)PanelRows.RowFooter, false);
				return;
			}

			ShowRow((int)PanelRows.RowFooter, true);
		}

		protected virtual void OnInitializeComponent()
		{
		}

		///<summary>
		///Shows title bar.
		/// </summary>
		///<param name="bShow"> Sets wether the title bar should be shown.</param>
		public void ShowTitleBar(bool bShow)
		{
			ShowRow((int)PanelRows.RowTitle, bShow);
		}

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			// A form drawn before explicit initialization initializes itself at its current size.
			if(Children.Count == 0)
				InitializeComponent(Size);
			base.DrawElement (e, pos);
		}

		public event FormButtonPressedHandler ButtonPressed;
		protected virtual void OnButtonPressed(FormButtonPressedEventArgs e)
		{
			if(ButtonPressed != null)
				ButtonPressed(this, e);

			// Every button press closes the form after the handlers run, whatever button it is.
			CloseForm();
		}
		#endregion

		internal override void SetDefaultAppearance (UIElementAppearance p, Themes.UIStyle style)
		{
			style.DefaultColors.DefaultWindowAppearance(p, 1, false);
			p.m_brush.BackColor = style.DefaultColors.Popup;
		}
	}
}
