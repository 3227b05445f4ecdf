using System;

namespace System.ComponentModel
{
	// Summary:
	//     Specifies the visibility that a property or event has to the design-time
	//     serializer.
	[AttributeUsage(AttributeTargets.Property)]
	public class DesignerSerializationVisibilityAttribute : Attribute
	{
		// Summary:
		//     Represents a DesignerSerializationVisibilityAttribute set to Content.
		public static readonly DesignerSerializationVisibilityAttribute Content;
		//
		// Summary:
		//     Represents a DesignerSerializationVisibilityAttribute set to Default (Visible).
		public static readonly DesignerSerializationVisibilityAttribute Default;
		//
		// Summary:
		//     Represents a DesignerSerializationVisibilityAttribute set to Hidden.
		public static readonly DesignerSerializationVisibilityAttribute Hidden;
		//
		// Summary:
		//     Represents a DesignerSerializationVisibilityAttribute set to Visible.
		public static readonly DesignerSerializationVisibilityAttribute Visible;

		/// <summary>
		/// Default is the same instance as Visible, so the two compare equal by reference as well
		/// as by value.
		/// </summary>
		static DesignerSerializationVisibilityAttribute()
		{
			Content = new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content);
			Hidden = new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden);
			Visible = new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible);
			Default = Visible;
		}

		// Summary:
		//     Initializes a new instance of the System.ComponentModel.DesignerSerializationVisibilityAttribute
		//     class.
		//
		// Parameters:
		//   visibility:
		//     One of the System.ComponentModel.DesignerSerializationVisibility values.
		public DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility visibility)
		{
			m_visibility = visibility;
		}

		public override bool Equals(object o)
		{
			if (o == this)
			{
				return true;
			}

			DesignerSerializationVisibilityAttribute other = o as DesignerSerializationVisibilityAttribute;
			// Two attributes are equal when their visibility matches, regardless of instance.
			return other != null && other.Visibility == m_visibility;
		}

		public override int GetHashCode()
		{
			return m_visibility.GetHashCode();
		}

		// Summary:
		//     Gets a value indicating whether the serializer should serialize the content
		//     of the property.
		//
		// Returns:
		//     One of the System.ComponentModel.DesignerSerializationVisibility values.
		public DesignerSerializationVisibility Visibility
		{
			get { return m_visibility; }
		}

		DesignerSerializationVisibility m_visibility;
	}
}
