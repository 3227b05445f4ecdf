using System;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design.Serialization;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents an icon used on item.
	/// </summary>
	public class UIIcon : IUISerializable
	{
		private Image m_image;
		private int m_imageIndex;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIIcon"/> class.
		/// </summary>
		public UIIcon()
		{
			m_image = null;
			m_imageIndex = -1;
		}

		internal UIIcon(UIReader reader)
		{
			ReadXml(reader);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIIcon"/> class.
		/// </summary>
		public UIIcon(Image image, int imageIndex)
		{
			m_image = image;
			m_imageIndex = imageIndex;
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Drawing.Image"/> object that is drawn on.
		/// </summary>
		/// <value>
		/// The image.
		/// </value>
		public Image Image
		{
			set
			{
				if(m_image != value)
				{
					m_image = value;
					OnPropertyChanged();
				}
			}
			get
			{
				return m_image;
			}
		}

		protected virtual bool ShouldSerializeImage()
		{
			return Image != null;
		}

		public virtual void ResetImage()
		{
			Image = null;
		}

		/// <summary>
		/// Gets or sets the index of the image.
		/// </summary>
		/// <value>
		/// The index of the image.
		/// </value>
		[DefaultValue (-1)]
		public int ImageIndex
		{
			set
			{
				if(m_imageIndex != value)
				{
					// Values below -1 are clamped here, so the setter cannot produce the negative
					// StateIcon encoding.
					if(value < -1)
						value = -1;
					m_imageIndex = value;
					OnPropertyChanged();
				}
			}
			get
			{
				// The StateIcon encoding shows as -1, so callers see it as having no index.
				if(m_imageIndex < -1)
					return -1;
				return m_imageIndex;
			}
		}

		public StateIcon StateIcon
		{
			set
			{
				// A StateIcon is stored as its negated enum value in the same field as the image
				// index; None maps to -1.
				if(m_imageIndex != -1 * (int)value)
				{
					m_imageIndex = -1 * (int)value;
					if(value == StateIcon.None)
						m_imageIndex = -1;

					OnPropertyChanged();
				}
			}
			get
			{
				if(m_imageIndex >= -1)
					return StateIcon.None;
				return (StateIcon)(-1 * m_imageIndex);
			}
		}


		protected virtual bool ShouldSerializeStateIcon()
		{
			return StateIcon != StateIcon.None;
		}

		public virtual void ResetStateIcon()
		{
			StateIcon = StateIcon.None;
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty
		{
			// Checks the raw field, so an icon holding a StateIcon is not reported as empty.
			get { return m_image == null && m_imageIndex == -1; }
		}

		public event EventHandler PropertyChanged;
		protected virtual void OnPropertyChanged()
		{
			if(this.PropertyChanged != null)
				this.PropertyChanged(this, EventArgs.Empty);
		}

		#region IUISerializable Members

		public void ReadXml(UIReader reader)
		{
			string src = reader["Source"];
			string strIndex = reader["ImageIndex"];
			// An empty or missing attribute means -1; a negative number read here comes back as a
			// StateIcon.
			m_imageIndex = !string.IsNullOrEmpty(strIndex) ? Convert.ToInt32(strIndex) : -1;

			// The image loads later through the reader and is assigned by the property name
			// "Image", which raises PropertyChanged.
			if(src != null)
				reader.RegisterImageLoad(this, "Image", src);

		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteStartElement("Image");
			if(name != null)
				writer.WriteAttributeString("Name", name);

			// The image is written in preference to the index; only one of the two is stored.
			if(m_image != null)
			{
				writer.Write(m_image);
			}
			else if(m_imageIndex != -1)
				writer.WriteAttributeString("ImageIndex", m_imageIndex.ToString());

			writer.WriteEndElement();
		}

		#endregion
	}

}
