// Stand-in: the type converter named by Style's [TypeConverter] attribute; a Style is shown in
// property grids as an object whose properties can be expanded.
namespace Renvaren.Controls.SmartGrid
{
	using System.ComponentModel;

	public class StyleConverter : ExpandableObjectConverter
	{
	}
}
