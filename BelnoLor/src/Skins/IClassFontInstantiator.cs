/*
 * Declares an internal contract for objects that supply a System.Drawing.Font.
 */
using System.Drawing;
using Sigma.Controller;

namespace BelnoLor.Skins
{
	internal interface IClassFontInstantiator
	{
		Font GetFont();
	}
}
