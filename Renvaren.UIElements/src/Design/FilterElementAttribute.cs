/*
 * Attribute for classes or properties that carries a single type-name string. The name is set only
 * through a constructor and is exposed read-only, and the shared Default instance holds an empty
 * name.
 */
using System;

namespace Renvaren.UIElements.Design
{
	/// <include file='Doc/FilterElementAttribute.doc.xml' path='//Class[@name="FilterElementAttribute"]/doc/*'/>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
	public class FilterElementAttribute : Attribute
	{
		private string m_typeName;

		/// <include file='Doc/FilterElementAttribute.doc.xml' path='//Constructor[@name="Default"]/doc/*'/>
		public FilterElementAttribute()
		{
			// The parameterless form stores an empty string rather than null, so Default.TypeName
			// is never null.
			m_typeName = string.Empty;
		}

		/// <include file='Doc/FilterElementAttribute.doc.xml' path='//Constructor[@name="AttributeClass"]/doc/*'/>
		public FilterElementAttribute(string typeName)
		{
			m_typeName = typeName;
		}
		
		/// <include file='Doc/FilterElementAttribute.doc.xml' path='//Property[@name="TypeName"]/doc/*'/>
		public string TypeName
		{
			get { return m_typeName; }
		}

		/// <include file='Doc/FilterElementAttribute.doc.xml' path='//Field[@name="DefaultAttribute"]/doc/*'/>
		public static readonly FilterElementAttribute Default = new FilterElementAttribute();
	}
}
