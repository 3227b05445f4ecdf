using System;
using System.Xml.Serialization;

using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Design;
using Renvaren.UIElements.Internal;

namespace Renvaren.UIElements
{
	#region ### ANIMATION ENUMS ###
	#region ### ENUM :: ChangeAction ###
	/// <summary>
	/// Type of animation change.
	/// </summary>
	public enum ChangeAction
	{
		/// <summary>
		/// No animation change.
		/// </summary>
		None = 0,
		/// <summary>
		/// Occurred with mouse.
		/// </summary>
		Mouse = 1,
		/// <summary>
		/// Occurred with keyboard.
		/// </summary>
		Key = 2,
		/// <summary>
        /// Return Key.
        /// Deprecated.
		/// </summary>
        Return = 130
	}
	#endregion
	#endregion
}
