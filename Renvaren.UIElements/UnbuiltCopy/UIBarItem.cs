/*
 * Implements one item of a button bar: it holds state flags, text, the position and size the
 * owning bar assigns, and a set of per-state icons that is created only when first needed. Each
 * setter acts only when the value really changes. It then tells the parent bar (attached through
 * SetParent) which property changed via OnItemPropertyChanged. Edits to the icons reach the parent
 * through OnImagePropertyChanged, and text edits also raise TextChanged. ReadXml and WriteXml
 * store the flags, the text and an "Icons" child element.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using Renvaren.Controls;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents item in the UI toolbar.
	/// </summary>
	[DesignTimeVisible(false)]
	public class UIBarItem : System.ComponentModel.Component, IUISerializable
	{
		/// <summary>
		/// Checked set means checked, but Disabled and Hidden work the other way round, so the None
		/// value gives an unchecked, enabled, visible item.
		/// </summary>
		internal UIBarItemFlags m_flags;
		/// <summary>
		/// Position and size along the bar's main axis; Right and the toolbar's scroll code read
		/// them directly.
		/// </summary>
		internal int m_position;
		internal int m_size;
		/// <summary>
		/// Null means no images are set; the getters return defaults and do not create it.
		/// </summary>
		internal UIStateIcons m_stateImages;
		UIBaseButtonBar m_parent;
		internal UIBarItem(UIReader reader)
		{
			ReadXml(reader);
		}
		/// <summary>
		/// Default constructor.
		/// </summary>
		public UIBarItem()
		{
		}
		#region attributes
		/// <summary>
		/// For internal use only
		/// </summary>
		internal int Right
		{
			get
			{
				// Edge just past the item, e.g. position 40 and size 32 give 72.
				return m_position + m_size;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Check
		{
			get
			{
				return (m_flags & UIBarItemFlags.Checked) != UIBarItemFlags.None;
			}
			set
			{
				if (Check != value)
				{
					// Flipping the bit is enough here because the guard above ensures the new
					// value differs from the current one.
					if ((m_flags & UIBarItemFlags.Checked) != UIBarItemFlags.None)
						m_flags &= ~UIBarItemFlags.Checked;
					else
						m_flags |= UIBarItemFlags.Checked;
					if(m_parent != null)
						m_parent.OnItemPropertyChanged(this, BarItemPropertyName.Check);
				}
			}
		}
		public bool Enabled
		{
			get
			{
				return (m_flags & UIBarItemFlags.Disabled) == UIBarItemFlags.None;
			}
			set
			{
				if(Enabled != value)
				{
					// Setting Enabled to true clears Disabled, and setting it to false sets
					// Disabled.
					if ((m_flags & UIBarItemFlags.Disabled) == UIBarItemFlags.None)
						m_flags |= UIBarItemFlags.Disabled;
					else
						m_flags &= ~UIBarItemFlags.Disabled;
					if(m_parent != null)
						m_parent.OnItemPropertyChanged(this, BarItemPropertyName.Enabled);
				}
			}
		}
		public bool Visible
		{
			get
			{
				return ((m_flags & UIBarItemFlags.Hidden) == UIBarItemFlags.None);
			}
			set
			{
				if(Visible != value)
				{
					if((m_flags & UIBarItemFlags.Hidden) == UIBarItemFlags.None)
						m_flags |= UIBarItemFlags.Hidden;
					else
						m_flags &= ~UIBarItemFlags.Hidden;
					if(m_parent != null)
						m_parent.OnItemPropertyChanged(this, BarItemPropertyName.Visible);
				}
			}
		}

		string m_text = string.Empty;

		[System.ComponentModel.DefaultValue("")]
		public virtual string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				// Null to null is no change, and null to text (or back) counts as a change; two
				// equal non-null strings are compared with string.Compare and are also no change.
				if (m_text == null && value == null)
					return;
				if (m_text != null && value != null && string.Compare(m_text, value) == 0)
					return;
				m_text = value;
				// The parent is notified before TextChanged is raised.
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

		private UIIcon GetUIIcon(ElementState state)
		{
			if (m_stateImages == null)
				m_stateImages = new UIStateIcons();
			// The icon set receives a handler that forwards its changes to the parent as a
			// StateImage change; the icon set is created first if missing.
			return m_stateImages.GetValidStateIcon(state, new EventHandler(OnImagePropertyChanged));
		}
		/// <summary>
		/// Gets or sets the image that is displayed on a control.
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
				// Assigning through GetUIIcon creates the icon set and the Normal icon on first
				// use.
				if (Image != value)
					GetUIIcon(ElementState.Normal).Image = value;
			}
		}
		/// <summary>
		/// Follows the ShouldSerializeX/ResetX designer convention, so the designer writes Image
		/// only when the Normal state has one.
		/// </summary>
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

		/// <summary>
		/// Gets or sets transparency color for the images.
		/// </summary>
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
				if (value != ImageTransparentColor)
				{
					// Goes through StateImages so that the first assignment creates the icon set.
					StateImages.ImageTransparentColor = value;
					if (m_parent != null)
						m_parent.OnItemPropertyChanged(this, BarItemPropertyName.ImageTransparentColor);
				}
			}
		}

		/// <summary>
		/// Gets or sets the image list from which will be image displayed.
		/// </summary>
		public ImageListEx ImageList
		{
			get
			{
				if (m_stateImages == null)
					return null;
				return m_stateImages.ImageList;
			}
			set
			{
				if (ImageList != value)
				{
					StateImages.ImageList = value;
					if (m_parent != null)
						m_parent.OnItemPropertyChanged(this, BarItemPropertyName.ImageList);
				}
			}
		}
		protected virtual bool ShouldSerializeImageList()
		{
			// The list is written only when it holds at least one image.
			return (ImageList != null && ImageList.Images.Count > 0);
		}


		/// <summary>
		/// Resets the normal image to default.
		/// </summary>
		public virtual void ResetImageList()
		{
			if (m_stateImages != null)
			{
				// Assigning through the property setter also notifies the parent.
				ImageList = null;
			}
		}
		/// <summary>
		/// Represents index in image list of the image to draw.
		/// </summary>
		public int ImageIndex
		{
			get
			{
				if (m_stateImages == null)
					return -1;
				return m_stateImages.GetImageIndex(ElementState.Normal);
			}
			set
			{
				if (ImageIndex != value)
					GetUIIcon(ElementState.Normal).ImageIndex = value;
			}
		}
		/// <summary>
		/// Gets or sets the system icon for this item
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public StateIcon StateIcon
		{
			get
			{
				if (m_stateImages == null)
					return StateIcon.None;
				return m_stateImages.GetStateIcon(ElementState.Normal);
			}
			set
			{
				if (StateIcon != value)
					GetUIIcon(ElementState.Normal).StateIcon = value;
			}
		}
		/// <summary>
		/// Gets image which will be drawn to represent item in disbaled state.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIIcon DisabledImage
		{
			get
			{
				// Reading this property creates the icon set and the Disabled icon if they are
				// missing.
				return GetUIIcon(ElementState.Disabled);
			}
		}
		protected virtual bool ShouldSerializeDisabledImage()
		{
			if (m_stateImages == null)
				return false;
			return m_stateImages.ShouldSerializeIcon(ElementState.Disabled);
		}

		public void ResetDisabledImage()
		{
			if (m_stateImages != null)
				m_stateImages.ResetIcon(ElementState.Disabled, new EventHandler(OnImagePropertyChanged));
		}

		/// <summary>
		/// Gets image which will be drawn to represent item in pressed state.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIIcon PressedImage
		{
			get
			{
				return GetUIIcon(ElementState.Pressed);
			}
		}
		protected virtual bool ShouldSerializePressedImage()
		{
			if (m_stateImages == null)
				return false;
			return m_stateImages.ShouldSerializeIcon(ElementState.Pressed);
		}

		public void ResetPressedImage()
		{
			if (m_stateImages != null)
				m_stateImages.ResetIcon(ElementState.Pressed, new EventHandler(OnImagePropertyChanged));
		}

		#endregion
		internal void SetParent(UIBaseButtonBar p)
		{
			m_parent = p;
		}
		/// <summary>
		/// Icon edits arrive here; nothing is forwarded while the item has no parent.
		/// </summary>
		internal void OnImagePropertyChanged(object sender, EventArgs args)
		{
			if (m_parent != null)
			{
				m_parent.OnItemPropertyChanged(this, BarItemPropertyName.StateImage);
			}
		}

		public event EventHandler TextChanged;
		protected virtual void OnTextChanged(EventArgs e)
		{
			if (TextChanged != null)
				TextChanged(this, e);
		}
		#region IUISerializable

		public void ReadXml(UIReader reader) 
		{
			// Read before the attribute loop moves the reader off the element node.
			bool isEmptyElement = reader.IsEmptyElement;
			if (m_stateImages != null)
			{
				// Any existing icons are dropped, so an element without "Icons" leaves the item
				// with no images.
				m_stateImages.Dispose();
				m_stateImages = null;
			}
			while(reader.MoveToNextAttribute()) 
			{
				switch(reader.Name)
				{
					case "Flags":
						// Parsed as unsigned decimal; attributes that are absent leave the current
						// flags and text unchanged, and other attribute names are ignored.
						m_flags = (UIBarItemFlags)Convert.ToUInt32(reader.Value);
						break;
					case "Text":
						m_text = reader.Value;
						break;
				}
			}
			if (!isEmptyElement)
			{
				// Reads child nodes until an end element is reached; only "Icons" elements are
				// used.
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (reader.Name.CompareTo("Icons") == 0)
						{
							m_stateImages = new UIStateIcons(reader);
						}
					}
					else
						if (reader.NodeType == XmlNodeType.EndElement)
							break;
				}
			}
		}

		public void WriteXml(UIWriter writer, string name) 
		{
			writer.WriteStartElement(name);
			// Only the low 8 bits of the flags are written, and the attribute is left out when
			// they are zero; empty text is left out as well.
			if((byte)m_flags != 0)
				writer.WriteAttributeString("Flags", ((uint)(byte)m_flags).ToString());
			if(m_text != string.Empty)
				writer.WriteAttributeString("Text", m_text);
			if (m_stateImages != null)
				m_stateImages.WriteXml(writer, null);
			writer.WriteEndElement();
		}
		#endregion
	}
}
