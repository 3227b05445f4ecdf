/*
 * Contract that takes a write-only common font setting and returns fonts by FontTypeSizeE.
 */
using System.Drawing;

namespace BelnoLor.Skins
{
    public interface IFontManager
	{
		string FontCommon { set; }

		Font GetFont(FontTypeSizeE f);
	}
}
