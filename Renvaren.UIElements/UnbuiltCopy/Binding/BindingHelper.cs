/*
 * Reads members of binding managers and items through reflection and property descriptors, and
 * finds list positions by value. GetMemberInfo caches a PropertyInfo or MethodInfo per manager
 * type in a two-level table that DataSource and BindType share, so a member that is found is
 * looked up once per type. GetPropertyValue walks a dotted path through an item. FindPropertyValue
 * turns a value back into an index using that walk, the manager's item properties or the list's
 * own search.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Renvaren.UIElements.Binding
{
	/// <summary>
	/// Class contains some usefull reflection functions
	/// </summary>
	internal static class BindingHelper
	{
		/// <summary>
		/// Maps each manager Type to an inner Hashtable of member name to MemberInfo; entries are
		/// added lazily and never removed.
		/// </summary>
		private static Hashtable m_membersInfo = new Hashtable();

		private static MemberInfo GetMemberInfo(BindingManagerBase bmb, string memberName, bool bProperty)
		{
			Type t = bmb.GetType();
			Hashtable table = m_membersInfo[t] as Hashtable;
			if (table == null)
			{
				table = new Hashtable();
				m_membersInfo[t] = table;
			}
			MemberInfo memberInfo = null;
			if (table != null)
			{
				// Names that were not found are not stored, so a missing member is searched for
				// again on every call.
				memberInfo = table[memberName] as MemberInfo;
				if (memberInfo == null)
				{
					if (bProperty)
					{
						// Public and non-public instance members are both searched, so internal
						// properties of the WinForms manager types can be read.
						memberInfo = t.GetProperty(memberName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					} 
					else
					{
						memberInfo = t.GetMethod(memberName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					}
					if (memberInfo != null)
					{
						table[memberName] = memberInfo;
					}
				}
			}
			return memberInfo;
		}

		public static object DataSource(BindingManagerBase bmb)
		{
			if (bmb != null)
			{
				// Returns null when bmb is null or its type has no DataSource property; otherwise
				// the value is read through the cached PropertyInfo.
				PropertyInfo propInfo = GetMemberInfo(bmb, "DataSource", true) as PropertyInfo;
				if (propInfo != null)
				{		
					return propInfo.GetValue(bmb, null);
				}
			}
			return null;
		}

		public static Type BindType(BindingManagerBase bmb)
		{
			if (bmb != null)
			{
				PropertyInfo propInfo = GetMemberInfo(bmb, "BindType", true) as PropertyInfo;
				if (propInfo != null)
				{		
					return (Type) propInfo.GetValue(bmb, null);
				}
			}
			return null;
		}

		public static object GetPropertyValue(BindingManagerBase bindingManager, string dataMember, object o)
		{
			if (o == null || string.IsNullOrEmpty(dataMember))
			{
				return null;
			}
			
			// A path such as "Address.City" becomes ["Address", "City"]; a null item or an empty
			// path returns null before any split.
			string[] props = dataMember.Split(new char[] {'.'});
			return GetPropertyValue(bindingManager, props, o);
		}

		public static object GetPropertyValue(BindingManagerBase bindingManager, string[] propertyPath, object o)
		{
			PropertyDescriptor pd;
			// A one-segment path is first matched, ignoring case, against the manager's item
			// properties, which can hold descriptors that are not plain properties of o; with no
			// match it falls through to the walk below.
			if (propertyPath.Length == 1 && bindingManager != null) // we can bind to PropertyDescriptor instance or field/prperty of the object
			{
				if ((pd = bindingManager.GetItemProperties().Find(propertyPath[0], true)) != null)
				{
					return pd.GetValue(o);
				}
			}
			// Each segment reads a property of the previous result, so ["Address", "City"] reads
			// o.Address and then its City; a null link or an unknown name gives null rather than
			// an exception.
			for (int i = 0; i < propertyPath.Length; i++)
			{
				if (o != null && (pd = TypeDescriptor.GetProperties(o).Find(propertyPath[i], true)) != null)
				{
					o = pd.GetValue(o);
				}
				else
				{
					return null;
				}
			}
			return o;
		}

		/// <summary>
		/// Returns the index of the first list item that matches value, or -1 when value or
		/// bindingManager is null or nothing matches.
		/// </summary>
		public static int FindPropertyValue(CurrencyManager bindingManager, string propName, object value)
		{
			if (value != null && bindingManager != null)
			{
				if (string.IsNullOrEmpty(propName)) // bind to the item itself, not to its property
				{
					// With no property name the items themselves are compared, in list order,
					// using value.Equals.
					IList list = bindingManager.List;
					if (list != null)
					{
						int index = 0;
						foreach (object item in list)
						{
							if (value.Equals(item))
							{
								return index;
							}
							index++;
						}
					}
				}
				else
				{
					PropertyDescriptor pd = bindingManager.GetItemProperties().Find(propName, true);
					if (pd != null)
					{
						// we can bind to a PropertyDescriptor instance
						if (bindingManager.List is IBindingList && ((IBindingList)bindingManager.List).SupportsSearching)
						{
							// The list runs the search itself when it supports searching.
							return ((IBindingList)bindingManager.List).Find(pd, value);
						}
						else
						{
							for (int i = 0; i < bindingManager.List.Count; i++)
							{
								object item = pd.GetValue(bindingManager.List[i]);
								if (value.Equals(item))
								{
									return i;
								}
							}
						}
					}
					else
					{
						// we can bind to field or property of the item
						string[] propertyPath = propName.Split(new char[] { '.' });
						// The name is not a descriptor of the items, so it is treated as a dotted
						// path and resolved per item through GetPropertyValue.
						IList list = bindingManager.List;
						for (int index = 0; index < list.Count; index++)
						{
							object item = GetPropertyValue(bindingManager, propertyPath, list[index]);
							if (value.Equals(item))
							{
								return index;
							}
						}
					}
				}
			}
			return -1;
		}
	}
}
