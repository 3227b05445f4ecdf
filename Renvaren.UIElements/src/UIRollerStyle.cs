/*
 * Holds the look of a roller: two fonts, start and end gray levels of a gradient, frame counts and
 * size, padding, default height and title colors. WriteXml saves every setting as an attribute of
 * one element, and ReadXml sets fields from whichever attributes with matching names it finds. The
 * byte constructor creates the two fonts once, in static fields, and gives the same two to every
 * instance it builds.
 */
using System;
using Renvaren.UIElements.Themes;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	internal class UIRollerStyle : IUISerializable
	{
		/// <summary>
		/// A single shared instance with grays 0 and 239; its fields are public and writable, so
		/// any change to it is seen by all code reading Empty.
		/// </summary>
		public static UIRollerStyle Empty = new UIRollerStyle(0,239);

		private static Font _RollerTitle;
		private static Font _RollerText;

		protected Font m_Text;
		public Font Text {
			get { return m_Text; }
		}

		protected Font m_Title;
		public Font Title {
			get { return m_Title; }
		}
		public bool HasGlass = true;
		public int DefaultHeight = 140;
		public byte StartGradientGray, EndGradientGray;

		public byte HFrames = 82, VFrames;
		public byte HFrameSize = 1;
		public byte HPadding = 4, VPadding = 10;
		public Color TitleColor = Color.FromArgb(0xDC, 0xDC, 0xDC);
		public Color TitleBackColor = Color.Black;
		public UIRollerStyle(byte start, byte end)
		{
			StartGradientGray = start;
			EndGradientGray = end;
			// The title font is 7 points and the text font 17 points, both using the default
			// control font's name.
			if(UIRollerStyle._RollerTitle == null)
				UIRollerStyle._RollerTitle = new Font(Renvaren.UIElements.Themes.Fonts.Default.Control.Name, 7f, FontStyle.Regular);
			if(UIRollerStyle._RollerText == null)
				UIRollerStyle._RollerText = new Font(Renvaren.UIElements.Themes.Fonts.Default.Control.Name, 17f, FontStyle.Regular);
			m_Title = UIRollerStyle._RollerTitle;
			m_Text = UIRollerStyle._RollerText;
		}

		/// <summary>
		/// Fonts are shared by reference, not cloned; DefaultHeight, the paddings and the title
		/// colors are not copied and keep their declared initial values.
		/// </summary>
		public UIRollerStyle(UIRollerStyle src)
		{
			StartGradientGray = src.StartGradientGray;
			EndGradientGray = src.EndGradientGray;
			VFrames = src.VFrames;
			HFrames = src.HFrames;
			HFrameSize = src.HFrameSize;
			HasGlass = src.HasGlass;
			m_Title = src.m_Title;
			m_Text = src.m_Text;
		}

		#region IUISerializable Members
		public void WriteXml(UIWriter writer, string name) 
		{
			writer.WriteStartElement(name);

			writer.WriteAttributeString("StartGray", StartGradientGray.ToString());
			writer.WriteAttributeString("EndGray", EndGradientGray.ToString());
			writer.WriteAttributeString("DefaultHeight", DefaultHeight.ToString());
			writer.WriteAttributeString("VFrames", VFrames.ToString());
			writer.WriteAttributeString("HFrames", HFrames.ToString());
			writer.WriteAttributeString("HFrameSize", HFrameSize.ToString());
			writer.WriteAttributeString("HPadding", HPadding.ToString());
			writer.WriteAttributeString("VPadding", VPadding.ToString());
			writer.WriteAttributeString("TitleColor", TypeConverterEx.ColorToString(TitleColor));
			writer.WriteAttributeString("TitleBackColor", TypeConverterEx.ColorToString(TitleBackColor));
			writer.WriteAttributeString("Text", TypeConverterEx.FontToString(Text));
			writer.WriteAttributeString("Title", TypeConverterEx.FontToString(Title));

			writer.WriteEndElement();
		}

		/// <summary>
		/// Attributes not listed are ignored, and absent ones leave the current value. Numbers go
		/// through Convert.ToInt32, which throws FormatException on non-numeric text; gray, frame
		/// and padding values are then cast to byte, so "10" becomes 10.
		/// </summary>
		public void ReadXml(UIReader reader) 
		{
			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "StartGray": StartGradientGray = (byte)Convert.ToInt32(reader.Value); break;
					case "EndGray": EndGradientGray = (byte)Convert.ToInt32(reader.Value); break;
					case "DefaultHeight": DefaultHeight = Convert.ToInt32(reader.Value); break;
					case "VFrames": VFrames = (byte)Convert.ToInt32(reader.Value); break;
					case "HFrames": HFrames = (byte)Convert.ToInt32(reader.Value); break;
					case "HFrameSize": HFrameSize = (byte)Convert.ToInt32(reader.Value); break;
					case "HPadding": HPadding = (byte)Convert.ToInt32(reader.Value); break;
					case "VPadding": VPadding = (byte)Convert.ToInt32(reader.Value); break;
					case "TitleColor" : TitleColor = reader.ToColor(reader.Value); break;
					case "TitleBackColor" : TitleBackColor = reader.ToColor(reader.Value); break;
					case "Text" : m_Text = TypeConverterEx.ToFont(reader.Value); break;
					case "Title" : m_Title = TypeConverterEx.ToFont(reader.Value); break;
				}
			}
		}

		#endregion
	}
}
