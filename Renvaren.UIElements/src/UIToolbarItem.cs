/*
 * Defines a toolbar item and the event data its bar gets on property changes. UIBarItem keeps its
 * check, enabled and visible states as bits in m_flags, plus its text and a lazily created set of
 * per-state icons. Each setter acts only on a real change and then reports it to the
 * UIBaseButtonBar given through SetParent, if there is one. ReadXml and WriteXml keep flags and
 * text as attributes and icons as child content. ShouldSerialize and Reset pairs, found by the
 * designer through their names, decide what design-time code gets written.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
	#region BarItemPropertyChangedEventArgs
	/// <summary>
	/// Cancelable event data naming the changed item and which of its properties changed.
	/// </summary>
	public class BarItemPropertyChangedEventArgs : CancelEventArgs
	{
		private BarItemPropertyName m_name;
		private UIBarItem m_item;

		public BarItemPropertyChangedEventArgs(UIBarItem item, BarItemPropertyName name)
			: base()
		{
			m_name = name;
			m_item = item;
		}
		#region Properties
		public BarItemPropertyName PropertyName
		{
			get
			{
				return m_name;
			}
		}
		public UIBarItem Item
		{
			get
			{
				return m_item;
			}
		}
		#endregion
	}
	#endregion

	[DesignTimeVisible(false)]
	public class UIBarItem : System.ComponentModel.Component, IUISerializable
	{
		#region fields
		/// <summary>
		/// The bits Checked, Disabled and Hidden back the Check, Enabled and Visible properties.
		/// </summary>
		internal UIBarItemFlags m_flags;
		internal int m_position;
		internal int m_size;
		
		#region state images
		private string m_text = string.Empty;
		internal UIStateIcons m_stateImages;
		
		#endregion
		
		private UIBaseButtonBar m_parent;
		
		#endregion

		#region internal methods

		internal UIBarItem(UIReader reader)
		{
			ReadXml(reader);
		}

		#endregion

		#region Constructors and stuff

		public UIBarItem()
		{
		}
		#endregion

		#region internal properties
		/// <summary>
		/// Right edge along the bar; position 10 and size 24 give 34.
		/// </summary>
		internal int Right
		{
			get
			{
				return m_position + m_size;
			}
		}
		#endregion

		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Check
		{
			get
			{
				return ((m_flags & UIBarItemFlags.Checked) != 0);
			}
			set
			{
				// The state is known to differ here, so flipping the bit sets it to value.
				if (this.Check != value)
				{
					if ((m_flags & UIBarItemFlags.Checked) != 0)
						m_flags &= ~UIBarItemFlags.Checked;
					else
						m_flags |= UIBarItemFlags.Checked;
				
					if (m_parent != null)
						m_parent.OnItemPropertyChanged(this, BarItemPropertyName.Check);
				}
			}
		}
		
		public bool Enabled
		{
			get
			{
				return ((m_flags & UIBarItemFlags.Disabled) == 0);
			}
			set
			{
				if (this.Enabled != value)
				{
					// Enabled is the inverse of the Disabled bit, so setting it true clears that
					// bit.
					if ((m_flags & UIBarItemFlags.Disabled) == 0)
						m_flags |= UIBarItemFlags.Disabled;
					else
						m_flags &= ~UIBarItemFlags.Disabled;
				
					if (m_parent != null)
						m_parent.OnItemPropertyChanged(this, BarItemPropertyName.Enabled);
				}
			}
		}
		
		public bool Visible
		{
			get
			{
				return ((m_flags & UIBarItemFlags.Hidden) == 0);
			}
			set
			{
				if (this.Visible != value)
				{
					if ((m_flags & UIBarItemFlags.Hidden) == 0)
						m_flags |= UIBarItemFlags.Hidden;
					else
						m_flags &= ~UIBarItemFlags.Hidden;
				
					if (m_parent != null)
						m_parent.OnItemPropertyChanged(this, BarItemPropertyName.Visible);
				}
			}
		}
		
		[DefaultValue("")]
		public virtual string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				// Equal or doubly null text returns early with no notice. Otherwise the parent is
				// told before TextChanged subscribers.
				if (m_text == null && value == null)
					return;
				if (m_text != null && value != null && string.Compare(m_text, value) == 0)
					return;
				m_text = value;
				if (m_parent != null)
					m_parent.OnItemPropertyChanged(this, BarItemPropertyName.Text);
				OnTextChanged(EventArgs.Empty);
			}
		}
		private UIStateIcons StateImages
		{
			get
			{
				if (m_stateImages == null)
					m_stateImages = new UIStateIcons();
				return m_stateImages;
			}
		}
		/// <summary>
		/// Passes OnImagePropertyChanged so that later edits to the returned icon notify the
		/// parent.
		/// </summary>
		private UIIcon GetUIIcon(ElementState state)
		{
			if (m_stateImages == null)
				m_stateImages = new UIStateIcons();

			return m_stateImages.GetValidStateIcon(state, new EventHandler(OnImagePropertyChanged));
		}

		/// <summary>
		/// The getter never creates icons; the setter creates them and relies on the icon's handler
		/// to notify the parent.
		/// </summary>
		public Image Image
		{
			get
			{
				if (m_stateImages == null)
					return null;
				return m_stateImages.GetStateImage(ElementState.Normal);
			}
			set
			{
				if (this.Image != value)
				{
					this.GetUIIcon(ElementState.Normal).Image = value;
				}
			}
		}

		protected virtual bool ShouldSerializeImage()
		{
			if (m_stateImages == null)
				return false;
			return m_stateImages.ShouldSerializeImage(ElementState.Normal);
		}
		public virtual void ResetImage()
		{
			if (m_stateImages != null)
				m_stateImages.ResetImage(ElementState.Normal);
		}
		public Color ImageTransparentColor
		{
			get
			{
				if (m_stateImages == null)
					return Color.Transparent;
				return m_stateImages.ImageTransparentColor;
			}
			set
			{
				if (value != this.ImageTransparentColor)
				{
					this.StateImages.ImageTransparentColor = value;
					if (this.m_parent != null)
						this.m_parent.OnItemPropertyChanged(this, BarItemPropertyName.ImageTransparentColor);
				}
			}
		}

		public Renvaren.Controls.ImageListEx ImageList
		{
			get
			{
				if (m_stateImages == null)
					return null;
				return m_stateImages.ImageList;
			}
			set
			{
				if (this.ImageList != value)
				{
					this.StateImages.ImageList = value;
					if (this.m_parent != null)
						this.m_parent.OnItemPropertyChanged(this, BarItemPropertyName.ImageList);
				}
			}
		}

		protected virtual bool ShouldSerializeImageList()
		{
			return this.ImageList != null && this.ImageList.Images.Count > 0;
		}

		/// <summary>
		/// Goes through the ImageList setter, so the parent hears of the change.
		/// </summary>
		public virtual void ResetImageList()
		{
			if (m_stateImages != null)
				this.ImageList = null;
		}
		/// <summary>
		/// Returns -1 while no icons exist.
		/// </summary>
		public int ImageIndex
		{
			get
			{
				if (this.m_stateImages == null)
					return -1;
				return m_stateImages.GetImageIndex(ElementState.Normal);
			}
			set
			{
				if (this.ImageIndex != value)
				{
					this.GetUIIcon(ElementState.Normal).ImageIndex = value;
				}
			}
		}
		[XmlIgnore()]
		public StateIcon StateIcon
		{
			get
			{
				if (this.m_stateImages == null)
					return StateIcon.None;
				return m_stateImages.GetStateIcon(ElementState.Normal);
			}
			set
			{
				if (this.StateIcon != value)
				{
					this.GetUIIcon(ElementState.Normal).StateIcon = value;
				}
			}
		}
		/// <summary>
		/// Reading this creates the icon set, so WriteXml afterwards includes icons.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIIcon DisabledImage
		{
			get
			{
				return this.GetUIIcon(ElementState.Disabled);
			}
		}
		protected virtual bool ShouldSerializeDisabledImage()
		{
			if (this.m_stateImages == null)
				return false;
			return this.m_stateImages.ShouldSerializeIcon(ElementState.Disabled);
		}

		public void ResetDisabledImage()
		{
			if (m_stateImages != null)
				this.m_stateImages.ResetIcon(ElementState.Disabled, new EventHandler(OnImagePropertyChanged));
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIIcon PressedImage
		{
			get
			{
				return this.GetUIIcon(ElementState.Pressed);
			}
		}
		protected virtual bool ShouldSerializePressedImage()
		{
			if (this.m_stateImages == null)
				return false;
			return this.m_stateImages.ShouldSerializeIcon(ElementState.Pressed);
		}

		public void ResetPressedImage()
		{
			if (m_stateImages != null)
				this.m_stateImages.ResetIcon(ElementState.Pressed, new EventHandler(OnImagePropertyChanged));
		}
		#endregion

		#region Internal Methods
		internal void SetParent(UIBaseButtonBar p)
		{
			this.m_parent = p;
		}
		internal void OnImagePropertyChanged(object sender, EventArgs args)
		{
			if (this.m_parent != null)
				this.m_parent.OnItemPropertyChanged(this, BarItemPropertyName.StateImage);
		}
		#endregion

		#region Events
		public event EventHandler TextChanged;

		protected virtual void OnTextChanged(EventArgs e)
		{
			if (this.TextChanged != null)
				this.TextChanged(this, e);
		}

		#endregion

		#region IUISerializable Members

		/// <summary>
		/// Existing icons are disposed first, so a read replaces them rather than merging. Flags
		/// must be a decimal unsigned integer or Convert.ToUInt32 throws. Reading stops at the
		/// first end element met.
		/// </summary>
		public void ReadXml(UIReader reader)
		{
			// Captured before the attribute walk moves the reader off the element.
			bool isEmptyElement = reader.IsEmptyElement;

			if (m_stateImages != null)
			{
				m_stateImages.Dispose();
				m_stateImages = null;
			}

			while (reader.MoveToNextAttribute()) // Read the attributes.
			{
				switch (reader.Name)
				{
					case "Flags":
						m_flags = (UIBarItemFlags)Convert.ToUInt32(reader.Value);
						break;
					case "Text":
						m_text = reader.Value;
						break;
				}
			}
			if (!isEmptyElement)
			{
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (reader.Name.CompareTo("Icons") == 0)
						{
							m_stateImages = new UIStateIcons(reader);
						}
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
						break;

				}
			}
		}
		
		/// <summary>
		/// Writes flags only when they are nonzero and text only when it is not empty, so an item
		/// left at its defaults gives a bare element.
		/// </summary>
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if (m_flags != 0)
				writer.WriteAttributeString("Flags", ((uint)m_flags).ToString());
			if (m_text != string.Empty)
				writer.WriteAttributeString("Text", m_text);
			
			if (m_stateImages != null)
				m_stateImages.WriteXml(writer, null);
			
			writer.WriteEndElement();
		}
		#endregion
	}
}
