// Stand-in for CustomPropertyDescriptor, which neither copy of the library holds: written from
// its caller (PropertyCacheCollection wraps every property descriptor of a type in one before it
// sorts the properties into XML attributes and elements).
using System;

namespace System.ComponentModel
{
	/// <summary>
	/// Property descriptor that stands for another one and hands every call on to it.
	/// </summary>
	internal class CustomPropertyDescriptor : PropertyDescriptor
	{
		private PropertyDescriptor m_descriptor;

		public CustomPropertyDescriptor(PropertyDescriptor descriptor)
			: base(descriptor)
		{
			m_descriptor = descriptor;
		}

		public override Type ComponentType
		{
			get { return m_descriptor.ComponentType; }
		}

		public override bool IsReadOnly
		{
			get { return m_descriptor.IsReadOnly; }
		}

		public override Type PropertyType
		{
			get { return m_descriptor.PropertyType; }
		}

		public override bool CanResetValue(object component)
		{
			return m_descriptor.CanResetValue(component);
		}

		public override object GetValue(object component)
		{
			return m_descriptor.GetValue(component);
		}

		public override void ResetValue(object component)
		{
			m_descriptor.ResetValue(component);
		}

		public override void SetValue(object component, object value)
		{
			m_descriptor.SetValue(component, value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return m_descriptor.ShouldSerializeValue(component);
		}
	}
}
