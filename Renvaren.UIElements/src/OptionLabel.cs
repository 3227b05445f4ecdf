using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents UIOptionView row
	/// </summary>
	public class OptionLabel : OptionItem
	{
		/// <summary>
		/// Row style, only changed through OptionLabelType so AutoHeight rows get remeasured.
		/// </summary>
		internal OptionLabelType m_optionRowType;
		internal Bitmap m_icon;
		/// <summary>
		/// Stored as short, so ImageIndex values outside the short range wrap when cast. -1 means
		/// no image.
		/// </summary>
		internal short m_imageIndex = -1;
		internal short m_labelWidth;
		internal short m_labelHeight;
		internal short m_textHeight;
		/// <summary>
		/// May be null; Label reads it back as an empty string.
		/// </summary>
		private string m_subTitle;


		/// <summary>
		/// Constructs new instance of the OptionLabel class.
		/// </summary>
		public OptionLabel() : base(null)
		{
			m_optionRowType = OptionLabelType.Default;
		}
		/// <summary>
		/// Constructs new instance of the OptionLabel class.
		/// </summary>
		/// <param name="title">Row title</param>
		public OptionLabel(string title) : base(title)
		{
			m_optionRowType = OptionLabelType.Default;
		}
		/// <summary>
		/// Constructs new instance of the OptionLabel class.
		/// </summary>
		/// <param name="type">Row type</param>
		/// <param name="title">Row title</param>
		/// <param name="subtitle">Row subtitle</param>
		public OptionLabel(OptionLabelType type, string title, string subtitle)
			: base(title)
		{
			m_optionRowType = type;
			this.m_subTitle = subtitle;
		}
		/// <summary>
		/// Gets or sets optional label type
		/// </summary>
		/// <value>Row type, default OptionRowType.Default</value>

		[XmlAttribute]
		public OptionLabelType OptionLabelType
		{
			get { return this.m_optionRowType; }
			set
			{
				if (this.m_optionRowType != value)
				{
					this.m_optionRowType = value;

					// Any change to what is shown goes through this same rule: an AutoHeight row
					// is remeasured, any other row is only repainted.
					if ((m_flags & InternalOptionItemFlags.AutoHeight) != InternalOptionItemFlags.None)
					{
						this.RefreshAutoHeight();
					}
					else
					{
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Only a non-default type is written out, matching the Default set by the one- and
		/// zero-argument constructors.
		/// </summary>
		protected virtual bool ShouldSerializeOptionLabelType()
		{
			return (this.m_optionRowType != OptionLabelType.Default);
		}
		public virtual void ResetOptionLabelType()
		{
			this.OptionLabelType = OptionLabelType.Default;
		}

		/// <summary>
		/// Indicates whether row has associated an icon
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasIcon
		{
			// An icon with zero width counts as no icon, so callers can skip space for it.
			get { return this.m_icon != null && this.m_icon.Width > 0; }
		}

		/// <summary>
		/// Image index to ImageStorage, default -1
		/// </summary>
		[System.ComponentModel.DefaultValue(-1)]
		[XmlAttribute]
		public int ImageIndex
		{
			get { return this.m_imageIndex; }
			set
			{
				// Compares against the stored short, so a value that wraps to the current index is
				// ignored.
				if (ImageIndex != value)
				{
					this.m_imageIndex = (short)value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets associated icon with this row
		/// </summary>
		public Bitmap Icon
		{
			get { return this.m_icon; }
			set
			{
				if (this.m_icon != value)
				{
					this.m_icon = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeIcon()
		{
			return (this.m_icon != null);
		}
		public virtual void ResetIcon()
		{
			this.Icon = null;
		}

		/// <summary>
		/// Gets or sets secondary text of this row.
		/// </summary>
		[XmlAttribute]
		[DefaultValue("")]
		public string Label
		{
			// Never returns null, which keeps the DefaultValue("") check working when nothing was
			// set.
			get { return (null != this.m_subTitle) ? this.m_subTitle : string.Empty; }
			set
			{
				// A change from null to "" still counts as a change and triggers a refresh.
				if (this.m_subTitle != value)
				{
					this.m_subTitle = value;

					if ((m_flags & InternalOptionItemFlags.AutoHeight) != InternalOptionItemFlags.None)
					{
						this.RefreshAutoHeight();
					}
					else
					{
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Serialization purposes only, shouldn't be used from design surface.
		/// </summary>
		[XmlIgnore]
		[Obsolete(@"Use property ""Label"" instead of ""SubTitle""", false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SubTitle
		{
			get { return Label; }
			set { Label = value; }
		}

		/// <summary>
		/// Gets or sets whether label will wrap the text to multiple lines
		/// </summary>
		[XmlAttribute]
		[DefaultValue(false)]
		public bool WrapText
		{
			get { return (m_flags & (InternalOptionItemFlags.IsWrappingText)) != InternalOptionItemFlags.None; }
			set
			{
				if (WrapText != value)
				{
					if (value)
						m_flags |= InternalOptionItemFlags.IsWrappingText;
					else
						m_flags &= ~(InternalOptionItemFlags.IsWrappingText);

					if ((m_flags & InternalOptionItemFlags.AutoHeight) != InternalOptionItemFlags.None)
					{
						this.RefreshAutoHeight();
					}
					else
					{
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether label will wrap the text to multiple lines
		/// </summary>
		[XmlAttribute]
		[DefaultValue(false)]
		public bool WrapLabel
		{
			get { return (m_flags & (InternalOptionItemFlags.IsWrappingLabel)) != InternalOptionItemFlags.None; }
			set
			{
				if (WrapLabel != value)
				{
					if (value)
						m_flags |= InternalOptionItemFlags.IsWrappingLabel;
					else
						m_flags &= ~(InternalOptionItemFlags.IsWrappingLabel);

					if ((m_flags & InternalOptionItemFlags.AutoHeight) != InternalOptionItemFlags.None)
					{
						this.RefreshAutoHeight();
					}
					else
					{
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether row's height will be dynamically calculated
		/// </summary>
		[XmlAttribute]
		[DefaultValue(false)]
		public bool AutoHeight
		{
			get { return (m_flags & (InternalOptionItemFlags.AutoHeight)) != InternalOptionItemFlags.None; }
			set
			{
				if (AutoHeight != value)
				{
					if (value)
						m_flags |= InternalOptionItemFlags.AutoHeight;
					else
						m_flags &= ~(InternalOptionItemFlags.AutoHeight);

					// Runs on both turning on and off, so the row height is recalculated or
					// restored right away.
					RefreshAutoHeight();
				}
			}
		}

		/// <summary>
		/// Gets or sets height of the row. Setting it turns off AutoHeight.
		/// </summary>
		[System.ComponentModel.DefaultValue(-1)]
		[XmlAttribute]
		public int Height
		{
			// Returns -1 unless a positive custom height was set, even though m_height keeps the
			// last value.
			get { return ((m_flags & (InternalOptionItemFlags.HasCustomHeight)) != InternalOptionItemFlags.None) ? m_height : -1; }
			set
			{
				if (this.m_height != value)
				{
					m_height = value;
					// Any explicit height switches off AutoHeight; zero or a negative value also
					// drops the custom height, going back to the default.
					m_flags &= ~(InternalOptionItemFlags.HasCustomHeight | InternalOptionItemFlags.AutoHeight);

					if (m_height > 0)
						m_flags |= InternalOptionItemFlags.HasCustomHeight;

					UpdateViewlayout();
				}
			}
		}
		

		/// <summary>
		/// Raises the ItemChanging event.
		/// </summary>
		/// <param name="e">A UIOptionItemChangingEventArgs that contains the event data.</param>
		protected virtual void OnItemChanging(UIOptionItemChangingEventArgs e)
		{
			if (null != ParentCollection && null != ParentCollection.Owner)
				ParentCollection.Owner.OnItemChanging(e);
		}

		/// <summary>
		/// Raises the ItemChanged event.
		/// </summary>
		/// <param name="e">A EventArgs that contains the event data.</param>
		protected virtual void OnItemChanged(UIOptionActionEventArgs e)
		{
			if (null != ParentCollection && null != ParentCollection.Owner)
				ParentCollection.Owner.OnItemChanged(e);
		}

		/// <summary>
		/// Shared instance with no title; changing it affects every user of Empty.
		/// </summary>
		public static readonly OptionLabel Empty = new OptionLabel(null);
	}
}
