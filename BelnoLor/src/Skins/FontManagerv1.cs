/*
 * Hands out Fonts by size and weight from ten cached instantiators, one for each FontTypeSizeE
 * value handled. The face name lives in the static field of ClassFontInstantiator, so setting
 * FontCommon here changes it for every manager and every instantiator. Each instantiator then
 * builds its new Font on its next GetFont call.
 */
using System;
using System.Drawing;

namespace BelnoLor.Skins
{
	/// <summary>
	/// This class is responsible in generating the appropriate fonts depending on the 
	/// select font from the ini file.
	/// </summary>
	public class FontManagerv1 : IFontManager
	{
		private IClassFontInstantiator cFontPt9 = new ClassFontInstantiator(9, FontStyle.Regular);
		private IClassFontInstantiator cFontPt9Bold = new ClassFontInstantiator(9, FontStyle.Bold);
		private IClassFontInstantiator cFontPt10 = new ClassFontInstantiator(10, FontStyle.Regular);
		private IClassFontInstantiator cFontPt10Bold = new ClassFontInstantiator(10, FontStyle.Bold);
		private IClassFontInstantiator cFontPt11 = new ClassFontInstantiator(11, FontStyle.Regular);
		private IClassFontInstantiator cFontPt11Bold = new ClassFontInstantiator(11, FontStyle.Bold);
		private IClassFontInstantiator cFontPt13 = new ClassFontInstantiator(13, FontStyle.Regular);
		private IClassFontInstantiator cFontPt13Bold = new ClassFontInstantiator(13, FontStyle.Bold);
		private IClassFontInstantiator cFontPt20 = new ClassFontInstantiator(20, FontStyle.Regular);
		private IClassFontInstantiator cFontPt20Bold = new ClassFontInstantiator(20, FontStyle.Bold);

		#region Resource List

		public Font GetFont(FontTypeSizeE f)
		{
			IClassFontInstantiator cF;
			bool fontReplace = false;
			FontTypeSizeE fPrime = f;

			// Any face other than Arial loses bold: bold requests are sent to the regular
			// instantiator of the same size. For example, with FontCommon set to Gulim, Pt11Bold
			// maps to Pt11 and returns Gulim at 13 pt, regular.
			if (FontCommon != "Arial")
			{
				fontReplace = true;
			}
			if (fontReplace)
			{
				switch (f)
				{
					case FontTypeSizeE.Pt9Bold: fPrime = FontTypeSizeE.Pt9; break;
					case FontTypeSizeE.Pt10Bold: fPrime = FontTypeSizeE.Pt10; break;
					case FontTypeSizeE.Pt11Bold: fPrime = FontTypeSizeE.Pt11; break;
					case FontTypeSizeE.Pt13Bold: fPrime = FontTypeSizeE.Pt13; break;
					case FontTypeSizeE.Pt20Bold: fPrime = FontTypeSizeE.Pt20; break;
					default: break;
				}
			}



			cF = null;
			switch (fPrime)
			{
				case FontTypeSizeE.Pt9: cF = cFontPt9; break;
				case FontTypeSizeE.Pt9Bold: cF = cFontPt9Bold; break;
				case FontTypeSizeE.Pt10: cF = cFontPt10; break;
				case FontTypeSizeE.Pt10Bold: cF = cFontPt10Bold; break;
				case FontTypeSizeE.Pt11: cF = cFontPt11; break;
				case FontTypeSizeE.Pt11Bold: cF = cFontPt11Bold; break;
				case FontTypeSizeE.Pt13: cF = cFontPt13; break;
				case FontTypeSizeE.Pt13Bold: cF = cFontPt13Bold; break;
				case FontTypeSizeE.Pt20: cF = cFontPt20; break;
				case FontTypeSizeE.Pt20Bold: cF = cFontPt20Bold; break;
				// Enum values not listed above throw instead of leaving cF null.
				default: throw new Exception("Font not Supported");
			}

			return cF.GetFont();
		}

		#endregion

		#region Get Set
		public string FontCommon
		{
			get { return ClassFontInstantiator.FontCommon; }
			// The setter does not check the name, so an unsupported name only throws on the next
			// GetFont that has to build a new Font.
			set { ClassFontInstantiator.FontCommon = value; }
		}
		#endregion
	}
}
