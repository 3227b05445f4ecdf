using System.Drawing;
using Renvaren.Controls;
using Renvaren.Controls.Impl;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.AdvancedList;
using Resco.Effects;

namespace Renvaren.UIElements
{
    using Renvaren.Controls.OutlookControls;
    using Renvaren.Drawing.Layouts;

    #region UIBarButtonCollection & UIBarButton
	/// <summary>
	/// Determines the checked state for radio button behavior.  
	/// </summary>
	public enum SelectionMode {
		/// <summary>
		/// Ungrouping - no checked groups.
		/// </summary>
		None,         
		/// <summary>
		/// Radio button behavior. UIBarButton can only have one selected 
		/// map in its group so toggling one button off will turn another button on instead.
		/// </summary>
		Simple,       
		/// <summary>
		/// Check button bahavior.  Allows toggling of the buttons in the group even when they're off 
		/// (selected state) state.
		/// </summary>
		SimpleCheck
	}
	#endregion

	#region UIBarSwitch
	/// <summary>
	/// Determines the source from which an image is loaded.
	/// </summary>
	public enum ImageSourceType
	{
		/// <summary>
		/// Takes the image from the Image property and automatically changes the stored Filename to <see cref="Image.Tag"/> when the StoreImageSizePosition gets called.
		/// <seealso cref="Resco.UIElements.UIBarButton.Image"/>
		/// <seealso cref="Resco.UIElements.UIBarToolbar.Image"/>
		/// </summary>
		Image,
		/// <summary>
		/// Means that this UIBarButton, UIBarEmptyItem or UIBarSwitch will load the image from a Stream itself when the StoreImageSizePosition method gets called.
		/// <seealso cref="Resco.UIElements.UIBarButton.StreamImage"/>
		/// <seealso cref="Resco.UIElements.UIBarToolbar.StreamImage"/>
		/// </summary>
		Stream,
		/// <summary>
		/// Means that this UIBarButton, UIBarEmptyItem or UIBarSwitch will load the image from a ByteArray itself when the StoreImageSizePosition method gets called.
		/// </summary>
		ByteArray,
		/// <summary>
		/// Means that this UIBarButton, UIBarEmptyItem or UIBarSwitch will load the image from a File at the stored path itself when the StoreImageSizePosition method gets called.
		/// <seealso cref="Resco.UIElements.UIBarButton.FilePathImage"/>
		/// <seealso cref="Resco.UIElements.UIBarToolbar.FilePathImage"/>
		/// </summary>
		FilePath,
		/// <summary>
		/// The byte array of the image is BASE64 coded.
		/// </summary>
		Base64
	}

	/// <summary>
	/// Determines the way the ScrollToolbar is able to scroll.
	/// </summary>
	public enum ToolbarScrollMode
	{
		/// <summary>
		/// Only whole steps ( = ItemSize) possible
		/// </summary>
		Default = 0,
		/// <summary>
		/// Panoramatic view, arbitrary offsets possible
		/// </summary>
		Panoramatic,
	}
	#endregion
}
