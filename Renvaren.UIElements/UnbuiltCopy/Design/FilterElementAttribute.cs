namespace Renvaren.UIElements.Design
{
	using System;

	/// <summary>
	/// Summary description for FilterElementAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
	public class FilterElementAttribute : Attribute
	{
		/// <summary>
		/// Holds string.Empty for the parameterless form, which Default uses; the other constructor
		/// stores whatever it is given, null included.
		/// </summary>
		private string m_typeName;

		/// <summary>
		/// Empty FilterElementAttribute constructor.
		/// </summary>
		public FilterElementAttribute()
		{
			this.m_typeName = string.Empty;
		}

		/// <summary>
		/// FilterElementAttribute constructor
		/// </summary>
		/// <param name="typeName">type name to filter</param>
		public FilterElementAttribute(string typeName)
		{
			this.m_typeName = typeName;
		}

		/// <summary>
		/// gets Type name 
		/// </summary>
		public string TypeName
		{
			get { return this.m_typeName; }
		}

		/// <summary>
		/// FilterElementAttribute default instance.
		/// </summary>
		public static readonly FilterElementAttribute Default = new FilterElementAttribute();
	}
}
