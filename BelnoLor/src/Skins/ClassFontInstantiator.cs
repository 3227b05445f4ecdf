/*
 * Builds and caches a System.Drawing Font for one fixed size and style, taking the face name from
 * a static field shared by every instance. GetFont rebuilds the Font only when that shared face
 * name differs from the cached Font's name, and adds extra points to the size for some faces.
 */
using System;
using System.Drawing;


namespace BelnoLor.Skins
{
	/// <summary>
	/// Class That Handles the instantiation of font.  
	/// </summary>
	internal class ClassFontInstantiator : IClassFontInstantiator
	{
		private float mFSize;
		private FontStyle mFontStyle;
		private Font mFont;
		private static string mFontCommon = "Arial";
		
		#region Get Set
		public static string FontCommon
		{
			get { return mFontCommon; }
			set { mFontCommon = value; }
		}
		#endregion

		#region Constructor

		public ClassFontInstantiator(float sz, FontStyle fs)
		{
			setFontStyle(sz, fs);
		}

		#endregion

		#region Font Handler
		/// <summary>
		/// For example, Gulim at 9 pt becomes 11 pt. Any name not listed here throws, so FontCommon
		/// must hold one of these five names before a Font is built.
		/// </summary>
		private float fontSizeTransform(float emSize)
		{
			switch (FontCommon)
			{
				case "Arial": emSize += 0; break;
				case "Gulim": emSize += 2; break;
				case "MingLiU": emSize += 3; break;
				case "SimSun": emSize += 3; break;
				case "MS Gothic": emSize += 3; break;
				default: throw new Exception("Font not Supported");
			}
			return emSize;
		}

		private Font processFont(Font f, float emSize, FontStyle fs, string strFontToUse)
		{
			if (f == null)
			{
				emSize = fontSizeTransform(emSize);
				return new Font(strFontToUse, emSize, fs);
			}
			else if (f.Name != strFontToUse)
			{
				emSize = fontSizeTransform(emSize);
				return new Font(strFontToUse, emSize, fs);
			}
			else
			{
				// The names match, so the cached Font is reused. Size and style are only set in
				// the constructor, so they need no check here.
				return f;
			}
		}
		#endregion

		#region Class Method
		private void setFontStyle(float size, FontStyle fs)
		{
			mFSize = size;
			mFontStyle = fs;
		}

		public Font GetFont()
		{
			mFont = processFont(mFont, mFSize, mFontStyle, FontCommon);
			return mFont;
		}
		#endregion


	}
}
