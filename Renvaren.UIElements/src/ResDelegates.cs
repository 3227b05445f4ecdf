/*
 * Declares the event-handler delegates that the element library raises, each pairing a sender with
 * a specific argument type. It also declares the small contracts that elements implement for data
 * binding, copying, date editing, value conversion, text and image drawing, and XML persistence.
 * Most delegates follow the (sender, args) shape, but the two paint handlers also pass a
 * rectangle. Two internal string conversion delegates live in the System.ComponentModel namespace.
 */
using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	public delegate void BarItemPropertyChangedEventHandler(object sender, BarItemPropertyChangedEventArgs e);

	/// <summary>
	/// Internal callback for XML property decoding. It receives a property name, its string value,
	/// a caller-supplied userParam, and bIsAttribute, which tells attribute values apart from other
	/// values, and it reports its outcome as a bool.
	/// </summary>
	internal delegate bool DecodeXmlPropertyDelegate(string name, string value, object userParam, bool bIsAttribute);

	public delegate void ElementBindingCompleteEventHandler(object sender, ElementBindingCompleteEventArgs e);

	public delegate void FormButtonPressedHandler(object sender, FormButtonPressedEventArgs e);

	public delegate void SelectTemplateEventHandler(object sender, SelectTemplateEventArgs e);

	public delegate void SelectedIndexChangedEventHandler(object sender, SelectedIndexChangedEventArgs e);

	public delegate void SelectedIndexChangingEventHandler(object sender, SelectedIndexChangingEventArgs e);

	public delegate void UIBrushEventHandler(object sender, UIBrushEventArgs e);

	public delegate void UIContextMenuPopupEventHandler(object sender, UIContextMenuPopupEventArgs e);

	public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

	public delegate void UIInkBoxContentsChangedEventHandler(object sender, UIInkBoxContentsChangedEventArgs args);

	public delegate void UIInvalidateEventHandler(object sender, UIInvalidateEventArgs e);

	public delegate void UIListViewTemplateActionEventHandler(object sender, UIListViewTemplateActionEventArgs e);

	public delegate void UIMouseEventHandler(object sender, UIMouseEventArgs e);

	public delegate void UIOptionActionEventArgsHandler(object sender, UIOptionActionEventArgs e);

	public delegate void UIOptionItemChangingEventHandler(object sender, UIOptionItemChangingEventArgs e);

	public delegate void UIOptionItemEventHandler(object sender, UIOptionItemEventArgs e);

	public delegate void UIOptionSectionEventHandler(object sender, UIOptionSectionEventArgs e);

	public delegate void UIOptionViewSelectionEventHandler(object sender, UIOptionViewSelectionEventArgs e);

	/// <summary>
	/// The paint delegates take the drawing rectangle as a separate argument, unlike the other
	/// handlers; this one also carries the row and column of the cell being painted.
	/// </summary>
	public delegate void UIPaintCellEventHandler(object sender, UIPaintEventArgs e, int row, int col, Rectangle rect);

	public delegate void UIPaintEventHandler(object sender, UIPaintEventArgs e, Rectangle rect);

	public delegate void UIScrollEventHandler(object sender, UIScrollEventArgs e);

	public delegate void UIScrollPositionChangedEventHandler(object sender, UIScrollPositionChangedEvent e);

	public delegate void UIScrollPropertyChangedEventHandler(object sender, UIScrollPropertyChangedEvent e);

	public delegate void UISpinChangedEventHandler(object sender, UISpinChangedEventArgs e);

	public delegate void UITemplateActionEventHandler(object sender, UITemplateActionEventArgs e);

	public delegate void UITextBoxButtonEventHandler(object sender, UITextBoxButtonEventArgs e);

	public delegate void UITextEventHandler(object sender, UITextEventArgs e);

	/// <summary>
	/// Defines an element that supports data binding.
	/// </summary>
	public interface IBindableElement : System.ComponentModel.IComponent, IDisposable
	{
		/// <summary>
		/// The interface inherits IComponent and IDisposable, so every bindable element also
		/// exposes Site and the Disposed event and must implement Dispose.
		/// </summary>
		System.Windows.Forms.BindingContext BindingContext { get; set; }
		ElementBindingsCollection DataBindings { get; }
	}

	/// <summary>
	/// Defines an object that can copy the content of another object.
	/// </summary>
	public interface ICopyable
	{
		/// <summary>
		/// The source is typed as object, so each implementation decides which source types it
		/// accepts.
		/// </summary>
		void Copy(object srcObject);
	}

	/// <summary>
	/// Defines an element that edits a date and time value.
	/// </summary>
	public interface IDateTimeElement
	{
		string CustomFormat { get; set; }
		DateTime Value { get; set; }
		/// <summary>
		/// Format uses the Windows Forms picker enum, and DateTimeFormatInfo carries the
		/// culture-specific names and patterns next to CustomFormat.
		/// </summary>
		System.Windows.Forms.DateTimePickerFormat Format { get; set; }
		System.Globalization.DateTimeFormatInfo DateTimeFormatInfo { get; set; }
		event EventHandler ValueChanged;
	}

	internal interface IDrawText
	{
		/// <summary>
		/// Implementations receive a ready SolidBrush for the text colour together with the target
		/// rectangle.
		/// </summary>
		void DrawText(SolidBrush brush, string text, Rectangle rect);
	}

	/// <summary>
	/// Converts values between a data source and a bound element.
	/// </summary>
	public interface IElementBindingValueConverter
	{
		/// <summary>
		/// Format and Parse share one signature (value, target type, optional parameter and
		/// culture), so a single converter serves both directions of a binding.
		/// </summary>
		object Format(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
		object Parse(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
	}

	internal interface IImagePrimitives
	{
		Graphics Graphics { get; }
		void DrawImage(Image img, Rectangle destRect, Rectangle srcRect);
	}

	/// <summary>
	/// Defines an object that can be read from and written to XML.
	/// </summary>
	public interface IUISerializable
	{
		void ReadXml(UIReader reader);
		/// <summary>
		/// WriteXml is given the name to write the object under, while ReadXml receives only the
		/// reader.
		/// </summary>
		void WriteXml(UIWriter writer, string name);
	}
}

namespace System.ComponentModel
{
	/// <summary>
	/// String conversion delegates, one for each direction, declared in System.ComponentModel
	/// rather than in the library's own namespace.
	/// </summary>
	internal delegate string ObjectToStringDelegate(object obj);

	internal delegate object StringToObjectDelegate(string str);
}
