/*
 * Holds the appearance settings of a roller: the gray gradient range, frame grays and thickness,
 * whether glass is drawn, paddings, title colors, and the title and text fonts. RollerBkgnd
 * inherits these fields and reads them while drawing. The settings round-trip through XML as
 * attributes of one element. Empty is a shared instance with grays 0 to 239.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;

using Renvaren.Controls.OutlookControls;
using Renvaren.UIElements.Themes;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{		
	class UIRollerStyle : IUISerializable
	{
		public UIRollerStyle(byte start, byte end) 
        {
            this.StartGradientGray = start;
            this.EndGradientGray = end;

            // The two static default fonts are created by the first instance and then shared by
            // every instance built with this constructor.
            if (_RollerTitle == null)
            {
                _RollerTitle = new Font(Fonts.Default.Control.Name, 7, FontStyle.Regular);
            }

            if (_RollerText == null)
            {
                _RollerText = new Font(Fonts.Default.Control.Name, 17, FontStyle.Regular);
            }
            this.m_Title = _RollerTitle;
            this.m_Text = _RollerText;
        }

		/// <summary>
		/// Copies the gradient, frames, glass flag and font references; DefaultHeight, the paddings
		/// and the title colors keep their field defaults.
		/// </summary>
		public UIRollerStyle(UIRollerStyle src) 
        {
			this.StartGradientGray = src.StartGradientGray;
            this.EndGradientGray = src.EndGradientGray;
            this.VFrames = src.VFrames;
            this.HFrames = src.HFrames;
            this.HFrameSize = src.HFrameSize;
            this.HasGlass = src.HasGlass;
            this.m_Title = src.m_Title;
            this.m_Text = src.m_Text;			
		}

        public bool HasGlass = true;
        public int DefaultHeight = 140;
        /// <summary>
        /// StartGradientGray is the gray at the outer rows of a rendered roller, and
        /// EndGradientGray is the gray the arc rises toward in the middle.
        /// </summary>
        public byte StartGradientGray, EndGradientGray;
        /// <summary>
        /// Gray of the vertical frame pixels on each row of the rendered roller.
        /// </summary>
        public byte VFrames;

        /// <summary>
        /// HFrames is the gray of the horizontal frame rows, and HFrameSize is how many rows at the
        /// top and bottom it fills; 0 draws none.
        /// </summary>
        public byte HFrames = 82;
        public byte HFrameSize = 1;
        public byte HPadding = 4;
        public byte VPadding = 10;
        public Color TitleColor = Color.FromArgb(220, 220, 220);
        public Color TitleBackColor = Color.Black;
		protected Font m_Text, m_Title;
		public Font Text
		{
			get {return m_Text;}
		}
		public Font Title
		{
			get {return m_Title;}
		}

		private static Font _RollerTitle;
		private static Font _RollerText;

        #region Serialization
        /// <summary>
        /// Writes one element with every setting as an attribute; colors and fonts go through
        /// TypeConverterEx so that ReadXml can parse them back.
        /// </summary>
        public void WriteXml(UIWriter writer, string name) 
		{
			writer.WriteStartElement(name);

			writer.WriteAttributeString("StartGray", this.StartGradientGray.ToString());
            writer.WriteAttributeString("EndGray", this.EndGradientGray.ToString());
            writer.WriteAttributeString("DefaultHeight", this.DefaultHeight.ToString());
            writer.WriteAttributeString("VFrames", this.VFrames.ToString());
            writer.WriteAttributeString("HFrames", this.HFrames.ToString());
            writer.WriteAttributeString("HFrameSize", this.HFrameSize.ToString());
            writer.WriteAttributeString("HPadding", this.HPadding.ToString());
            writer.WriteAttributeString("VPadding", this.VPadding.ToString());
            writer.WriteAttributeString("TitleColor", System.ComponentModel.TypeConverterEx.ColorToString(this.TitleColor));
            writer.WriteAttributeString("TitleBackColor", System.ComponentModel.TypeConverterEx.ColorToString(this.TitleBackColor));
            writer.WriteAttributeString("Text", System.ComponentModel.TypeConverterEx.FontToString(this.Text));
            writer.WriteAttributeString("Title", System.ComponentModel.TypeConverterEx.FontToString(this.Title));
			writer.WriteEndElement();
		}

		public void ReadXml(UIReader reader)
		{
			// Unknown attribute names are ignored, and missing ones keep their current values.
			// Numbers are parsed with Convert.ToInt32, which throws on non-numeric text, and then
			// cast to byte, keeping the low 8 bits, so "300" becomes 44.
			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "StartGray":
                        this.StartGradientGray = (byte)Convert.ToInt32(reader.Value);
						break;
					case "EndGray":
                        this.EndGradientGray = (byte)Convert.ToInt32(reader.Value);
						break;
                    case "DefaultHeight":
                        this.DefaultHeight = Convert.ToInt32(reader.Value);
                        break;
                    case "VFrames":
                        this.VFrames = (byte)Convert.ToInt32(reader.Value);
						break;
                    case "HFrames":
                        this.HFrames = (byte)Convert.ToInt32(reader.Value);
						break;
                    case "HFrameSize":
                        this.HFrameSize = (byte)Convert.ToInt32(reader.Value);
						break;
                    case "HPadding":
                        this.HPadding = (byte)Convert.ToInt32(reader.Value);
						break;
                    case "VPadding":
                        this.VPadding = (byte)Convert.ToInt32(reader.Value);
						break;
                    case "TitleColor":
                        this.TitleColor = reader.ToColor(reader.Value);
						break;
                    case "TitleBackColor":
                        this.TitleBackColor = reader.ToColor(reader.Value);
						break;
                    case "Text":
                        this.m_Text = System.ComponentModel.TypeConverterEx.ToFont(reader.Value);
                        break;
					case "Title":
                        this.m_Title = System.ComponentModel.TypeConverterEx.ToFont(reader.Value);
						break;
				}
			}
		}
		#endregion Serialization

		public static UIRollerStyle Empty = new UIRollerStyle(0, 239);
	}
}
