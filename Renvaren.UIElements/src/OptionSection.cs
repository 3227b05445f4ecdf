namespace Renvaren.UIElements
{
	using System;
	using System.Xml;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Resources;
	///<exclude/>
	public class OptionSection : OptionItem
	{
		private OptionSectionCollection m_section;
		private OptionItemCollection m_items;
		private Renvaren.Drawing.Alignment m_textAlignment = Renvaren.Drawing.Alignment.TopLeft;
		private OptionLabelType m_optionRowType;
		/// <summary>
		/// Starts at 60 unscaled, while ShouldSerializeLabelCellWidth compares against 60 scaled;
		/// on a scaled display the initial value is therefore written out.
		/// </summary>
		internal int m_LabelWidth = 60;
		private int m_spacing;

		///<exclude/>
		public OptionSection() : base(null)
		{
			m_optionRowType = Renvaren.UIElements.OptionLabelType.Default;
		}
		///<exclude/>
		public OptionSection(OptionLabelType type) : base(null)
		{
			m_optionRowType = type;
		}
		///<exclude/>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_items != null)
			{
				// Items are disposed in reverse before clearing, so each removal notification
				// refers to an item already disposed.
				for (int i = m_items.Count - 1; i >= 0; i--)
					m_items[i].Dispose();
				m_items.Clear();
			}
			m_items = null;
			m_section = null;
			base.Dispose(disposing);
		}
		///<exclude/>
		public OptionSection(OptionSectionCollection owner) : base(null) { SetOwner(owner); }
		///<exclude/>
		internal void SetOwner( OptionSectionCollection section ) { m_section = section; }
		///<exclude/>
		public override void Invalidate()
		{
			// Repaint only when attached to an option view; a detached section ignores
			// invalidation.
			if (m_items != null && m_items.Owner != null) 
				m_items.Owner.Invalidate(this);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		///<exclude/>
		public OptionSectionCollection Owner { get { return m_section; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		///<exclude/>
		public OptionItemCollection Items 
		{ 
			get 
			{ 
				// The item collection is created on demand with this section as its owner.
				if (m_items == null)
					m_items = new OptionItemCollection(this);
				return m_items;
			}
		}
		[XmlAttribute]
		[DefaultValue(false)]
		///<exclude/>
		public bool WrapText
		{
			get
			{
				return (ushort)(m_flags & InternalOptionItemFlags.WrapText) != 0;
			}
			set
			{
				if (WrapText != value)
				{
					if (value)
						m_flags |= InternalOptionItemFlags.WrapText;
					else
						m_flags &= ~InternalOptionItemFlags.WrapText;
					// With AutoHeight on, wrapping changes height, so layout is recomputed instead
					// of just repainting.
					if ((ushort)(m_flags & InternalOptionItemFlags.AutoHeight) != 0)
						this.RefreshAutoHeight();
					else
						this.Invalidate();
				}
			}
		}

		[XmlIgnore]
		///<exclude/>
		public virtual Renvaren.Drawing.Alignment TextAlignment
		{
			get { return m_textAlignment; }
			set
			{
				if (m_textAlignment != value)
				{
					m_textAlignment = value;
					this.Invalidate();
				}
			}
		}

		[XmlAttribute]
		///<exclude/>
		public OptionLabelType OptionLabelType
		{
			get { return m_optionRowType; }
			set
			{
				if (m_optionRowType != value)
				{
					m_optionRowType = value;
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// Check OptionLabelType for default value.
		/// </summary>
		protected virtual bool ShouldSerializeOptionLabelType()
		{
			// Default is not written out.
			return !(m_optionRowType == Renvaren.UIElements.OptionLabelType.Default);
		}
		/// <summary>
		/// Restore value.
		/// </summary>
		public virtual void ResetOptionLabelType()
		{
			this.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
		}

		[XmlAttribute]
		///<exclude/>
		public int LabelCellWidth
		{
			get { return m_LabelWidth; }
			set
			{
				if (m_LabelWidth != value)
				{
					m_LabelWidth = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Check LabelCellWidth for default value.
		/// </summary>
		protected bool ShouldSerializeLabelCellWidth()
		{
			return !(m_LabelWidth == Constants.DPIScaleX(60));
		}

		[XmlAttribute]
		[DefaultValue(0)]
		///<exclude/>
		public int Spacing
		{
			get { return m_spacing; }
			set
			{
				if (m_spacing != value)
				{
					m_spacing = value;
					// Spacing affects layout, so the whole view is laid out again instead of just
					// repainting this section.
					if (m_items != null && m_items.Owner != null)
						m_items.Owner.UpdateLayout();
				}
			}
		}

		///<exclude/>
		public event UIOptionActionEventArgsHandler ItemClicked;
		///<exclude/>
		internal void OnItemClick(OptionLabel item)
		{
			// Assumes the section has an owner collection whose owner is passed as sender.
			if (ItemClicked != null)
				ItemClicked(this.m_section.Owner, new UIOptionActionEventArgs(item));
		}
	}
	/// <summary>
	/// Option section event arguments.
	/// </summary>
	/// <example>This example shows how to use the UIOptionSectionEventArgs class from elements collections event.
	/// <code>
	/// void app_Loading(object sender, EventArgs e)
	/// {
	///		foreach (UIElement pnlOploc in Desktop.Children)
	///		{
	///			if (pnlOploc is UIPanel)
	///			{
	///				if (pnlOploc.Name == "p_oploc1")
	///				{
	///					foreach (UIElement oplocContr in (pnlOploc as UIPanel).Children)
	///					{
	///						if (oplocContr is UIOptionView)
	///						{
	///							(oplocContr as UIOptionView).SectionAdded += new UIOptionSectionEventHandler(UIOptionView_SectionAdded);
	///						}
	///					}
	///				}
	///			}
	///		}
	///	}
	///	void UIOptionView_SectionAdded(object sender, UIOptionSectionEventArgs e)
	///	{
	///		int n = (sender as UIOptionView).Sections.Count;
	///		e.OptionSection.LabelCellWidth = 80;
	///	}
	/// </code>
	/// </example>
	public class UIOptionSectionEventArgs
	{
		private OptionSection m_item;

		///<exclude/>
		public UIOptionSectionEventArgs(OptionSection element)
		{
			m_item = element;
		}
		/// <summary>
		/// Occurs when all cells of option items are <see cref="UIOptionView.SectionAdded">added</see> or <see cref="UIOptionView.SectionRemoved">removed</see> to/from collection.
		/// </summary>
		/// <example><inheritdoc cref="Renvaren.UIElements.UIOptionSectionEventArgs"/></example>
		public OptionSection OptionSection { get { return m_item; } }
	}	
}
