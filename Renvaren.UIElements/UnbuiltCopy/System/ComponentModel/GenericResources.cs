using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using Renvaren.Controls;
using Renvaren.Drawing;

namespace System.ComponentModel
{
	//
	// Summary:
	//     Defines identifiers that designers can use to determine what properties of
	//     an object can persist and how.
	public enum DesignerSerializationVisibility
	{
		//
		// Summary:
		//     The code serializer can generate code that allows the value of the object to
		//     be re-created in the InitializeComponents method.
		Content = 0,
		//
		// Summary:
		//     The code serializer ignores the value of the object.
		Hidden = 1,
		//
		// Summary:
		//     The code serializer generates code that creates a new object and resets all public
		//     properties on that object.
		Visible = 2,
	}

	/// <summary>
	/// Converters between an object and its string form, one per direction.
	/// </summary>
	internal delegate string ObjectToStringDelegate(object obj);
	internal delegate object StringToObjectDelegate(string str);
}

namespace Renvaren.UIElements.Effects
{
	/// <summary>
	/// Animation effect that draws a transition from a source bitmap to a destination bitmap.
	/// </summary>
	public interface IAnimationEffect
	{
		/// <param name="g"></param>
		/// <param name="rect"></param>
		/// <param name="src"></param>
		/// <param name="dst"></param>
		/// <returns></returns>
		bool OnInit(Graphics g, Rectangle rect, VirtualBitmap src, VirtualBitmap dst);
		/// <param name="scenePhase"></param>
		/// <returns></returns>
		bool PrepareScene(int scenePhase);
	}

	/// <summary>
	/// Easing curve that maps a time value to an animation progress value.
	/// </summary>
	public interface IEffectMath
	{
		/// <param name="time"></param>
		/// <returns></returns>
		float Function(float time);
	}
}
