// Stand-in for IThemeable, which neither copy of the library holds: written from its callers
// (UITheme.CreateStyle / UIStyle.ApplyStyle copy the theme's shared object onto the component).
namespace Renvaren.UIElements
{
	/// <summary>
	/// An object that is not a UIElement but takes its look from the current theme: the theme
	/// keeps one shared instance per type and copies it onto every new instance.
	/// </summary>
	public interface IThemeable
	{
		/// <summary>Copies the theme's shared object's state into this instance.</summary>
		void Copy(object themeObject);
	}
}
