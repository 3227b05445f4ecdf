namespace Renvaren.UIElements
{
	using Renvaren;
	using System.Drawing;
	using Renvaren.Drawing;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using System.ComponentModel;

#if !WindowsCE && !FullFX
#endif
	/// <summary>
	/// UIStackPanel is very similar to the StackPanel from WPF. It stacks other UIElements 
	/// one after another, an orientation can be changed to <b>System.Windows.Forms.Orientation.Vertical</b> or
	/// <b>System.Windows.Forms.Orientation.Horizontal</b>.
	/// </summary>
	public class UIStackPanel : UIPanel
	{
		#region Constructors
		public UIStackPanel()
		{
		}

		public UIStackPanel(UIScrollView src)
			: base(src)
		{
		}
		#endregion

		#region Properties
		[DefaultValue("0,0"), XmlAttribute]
		public Size ChildrenSpacing
		{
			get { return _ChildrenSpacing; }
			set
			{
				if (_ChildrenSpacing != value)
				{
					_ChildrenSpacing = value;
					Rearrange();
				}
			}
		}

		[XmlAttribute]
		public Orientation Orientation
		{
			get { return m_orientation; }
			set
			{
				if (m_orientation == value)
					return;

				SetFlags(ElementInternalFlags.RearrangePanel, true);
				m_orientation = value;
				if (Children.Count > 0)
				{
					foreach (UIElement child in Children)
					{
						SetDefaultChildBehavior(child);
					}
				}
				SilentScrollPositionChange(Point.Empty);

				Rearrange();
			}
		}

		protected virtual bool ShouldSerializeOrientation()
		{
			return m_orientation != Orientation.Vertical;
		}
		#endregion

		#region Overrides
		protected override Size OnRearrange(Size availableSize)
		{
			using (UIGraphics g = CreateGraphicsEx())
			{
				return MeasureContentSize(g.Graphics, availableSize);
			}
		}

		internal override bool ChildPositionChanged(UIElement ctrl)
		{
			Rearrange();
			return true;
		}

		///<summary>Measures content size.</summary>
		///<param name="gx">Graphics.</param>
		///<param name="availableSize">Available size.</param>
		///<returns>Size of the content.</returns>
		protected internal override Size MeasureContentSize(Graphics gx, Size availableSize)
		{			
            bool autoSize = AutoSize;
            if (Children.Count == 0)
            {
                if (autoSize)
                    return Size.Empty;
                Size sz = Size.Empty;
                if (HorizontalAlignment != global::Renvaren.UIElements.HAlignment.Stretch)
                    sz.Width = Size.Width;
                if (VerticalAlignment != global::Renvaren.UIElements.VAlignment.Stretch)
                    sz.Height = Size.Height;
                return sz;
            }

			Size[] sizes = new Size[Children.Count];
			Size s = Size.Empty;
			int i = 0;
			foreach (UIElement child in Children)
			{
				if (child.ElementIsVisible)
				{
					Size cs = child.EstimatedSize(availableSize);
					sizes[i] = cs;
					if (s.Width < cs.Width)
						s.Width = cs.Width;
					if (s.Height < cs.Height)
						s.Height = cs.Height;
				}
				i++;
			}

			if (autoSize && s == Size.Empty)
				return Size.Empty;

			i = 0;
			if (Orientation == Orientation.Vertical)
			{
				int y = 0;				
				int hspace = _ChildrenSpacing.Height;
				int width = AutoSize ? s.Width : availableSize.Width;
				foreach (UIElement child in Children)
				{
					if (sizes[i].Height > 0)
					{						
						child.SetStackPanelPosition(new Rectangle(0, y, width, sizes[i].Height), true);
						y = child.Bounds.Bottom + hspace;
					}
					i++;
				}
				availableSize.Height = y-hspace;
				availableSize.Width = s.Width;
			}
			else // Orientation.Horizontal
			{
				int x = 0;					
				int wspace = _ChildrenSpacing.Width;
				int height = AutoSize ? s.Height : availableSize.Height;
				foreach (UIElement child in Children)
				{
					if (sizes[i].Width > 0)
					{						
						child.SetStackPanelPosition(new Rectangle(x, 0, sizes[i].Width, height), false);
						x = child.Bounds.Right + wspace;
					}
					i++;
				}
				availableSize.Width = x - wspace;
				availableSize.Height = s.Height;
			}

			return availableSize;
		}

		internal override void InitChildLayout(UIElement element)
		{
			element.m_layout = new ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, element.Width, element.Height);
		}

		internal override void SetDefaultChildBehavior(UIElement element)
		{
			if (m_orientation == Orientation.Vertical)
				element.SetLayoutBehavior(LayoutBehaviorRules.SizeToContent | LayoutBehaviorRules.CanResizeHeight | LayoutBehaviorRules.CanMoveX | LayoutBehaviorRules.CanMoveY);
			else
				element.SetLayoutBehavior(LayoutBehaviorRules.SizeToContent | LayoutBehaviorRules.CanResizeHeight | LayoutBehaviorRules.CanResizeWidth | LayoutBehaviorRules.CanMoveY);
		}
		#endregion

		#region Fields
		private Size _ChildrenSpacing = Size.Empty;
		internal Orientation m_orientation = Orientation.Vertical;
		#endregion
	}
}
