/*
 * StyleValues keeps a theme's style properties as an ordered list of name/value entries, searched
 * one by one by name. Set either updates the first matching entry or appends a new one, and it
 * pulls m_lastDecodedIndex back so the changed entry counts as not yet decoded. WriteXml writes
 * only the entries not flagged as known properties. Through the non-generic dictionary interfaces
 * only adding and indexing work, and the other members throw NotSupportedException.
 */
using System;

namespace Renvaren.UIElements.Themes
{
	public class StyleValues : System.IDisposable, System.Collections.IDictionary, IUISerializable
	{
		#region Constructor
		/// <summary>
		/// Entries stay in insertion order and names are not unique. Add does not check for
		/// duplicates, and lookups return the first match.
		/// </summary>
		internal System.Collections.Generic.List<StyleValue> m_styleValues = new System.Collections.Generic.List<StyleValue>();
		internal InternalStyleFlags m_flags;
		internal object m_themeObject;
		/// <summary>
		/// Entries at or after this index are treated as not yet decoded.
		/// </summary>
		protected int m_lastDecodedIndex;

		public virtual void Dispose()
		{
		}

		/// <summary>
		/// Appends even if the name already exists, and Get and Set then keep finding the earlier
		/// entry.
		/// </summary>
		public void Add(string propertyName, object value)
		{
			m_styleValues.Add(new StyleValue(propertyName, value));
		}


		#endregion

		
		/// <summary>
		/// Decode all properties that are not decoded yet 
		/// </summary>
		/// <param name="dstObject">destination object</param>
		internal void DecodeProperties(object dstObject)
		{
			for(int i = m_styleValues.Count - 1; i >= 0; i--) 
			{
				StyleValue sv = (StyleValue)m_styleValues[i];
			}
		}

		public virtual object Get(string propertyName)
		{
			for(int i= 0; i<m_styleValues.Count; i++)
			{
				StyleValue sv = (StyleValue)m_styleValues[i];
				// Culture-sensitive and case-sensitive comparison, where 0 means the names match.
				if(string.Compare(propertyName, sv.Name)==0)
					return sv.Value;
			}
			return null;
		}


		/// <summary>
		/// Get the property value. If no value is found, default value is returned.
		/// </summary>
		/// <param name="propertyName">Name of the property to get</param>
		/// <param name="defObject">object to be returned if no value for property is found</param>
		/// <returns>Property value</returns>
		public object Get(string propertyName, object defObject)
		{
			for(int i= 0; i<m_styleValues.Count; i++)
			{
				StyleValue sv = (StyleValue)m_styleValues[i];
				if(string.Compare(propertyName, sv.Name)==0)
					return sv.Value;
			}
			return defObject;
		}

		/// <summary>
		/// Set property value.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <param name="value">Property value</param>
		/// <returns>Property value</returns>
		public object Set(string propertyName, object value)
		{
			for(int i= 0; i<m_styleValues.Count; i++)
			{
				StyleValue sv = (StyleValue)m_styleValues[i];
				if(string.Compare(propertyName, sv.Name)==0)
				{
					// If entry 3 changes while the index is 5, the index drops to 3, so that entry
					// and the ones after it are decoded again.
					if(this.m_lastDecodedIndex > i) // undecode this definition
						m_lastDecodedIndex = i;
					sv.Value = value;
					return sv.Value;
				}
			}
			// A name with no match is appended at the end.
			m_styleValues.Add(new StyleValue(propertyName, value));
			return value;
		}


			
#region Copy

		/// <summary>
		/// Replaces this instance's entries with the source's, in the same order, then clears the
		/// flags and the decode position so that every entry counts as undecoded.
		/// </summary>
		internal virtual void Copy(StyleValues src)
		{
			m_styleValues.Clear();
			for(int i = 0; i < src.m_styleValues.Count; i++)
				m_styleValues.Add(src.m_styleValues[i]);

			m_flags = InternalStyleFlags.Empty;
			this.m_lastDecodedIndex = 0;
		}
#endregion

		protected int m_level;

#region Serialization
		public virtual void ReadXml(UIReader reader)
		{			
		}

		public virtual void WriteXml(UIWriter writer, string name)
		{
			int l = m_styleValues.Count;
			if(l == 0)
				return;
			for(int i = 0; i < l; i++)
			{
				StyleValue item = (StyleValue)m_styleValues[i];
				// Null entries and known properties are skipped, and each entry is written under
				// its own name.
				if(item != null && !item.KnownProperty)
				{
					item.WriteXml(writer, item.Name);
				}
			}
		}
#endregion		

#region IDictionary Members

		public object this[string propertyName]
		{
			get
			{
				return Get(propertyName);
			}
			set
			{
				Set(propertyName, value);
			}
		}

		/// <summary>
		/// Falls back to object equality, so two sets with the same values are not equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return base.Equals (obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		#endregion

#region IDictionary Members

		/// <summary>
		/// Non-string keys are converted with Convert.ToString before they are added.
		/// </summary>
		void System.Collections.IDictionary.Add(object key, object value)
		{
			this.Add(Convert.ToString(key), value);
		}

		/// <summary>
		/// All the remaining dictionary, collection and enumeration members throw
		/// NotSupportedException, so this type cannot be cleared, searched, counted or enumerated
		/// through these interfaces.
		/// </summary>
		void System.Collections.IDictionary.Clear()
		{
			throw new System.NotSupportedException();
		}

		bool System.Collections.IDictionary.Contains(object key)
		{
			throw new System.NotSupportedException();
		}

		System.Collections.IDictionaryEnumerator System.Collections.IDictionary.GetEnumerator()
		{
			throw new System.NotSupportedException();
		}

		bool System.Collections.IDictionary.IsFixedSize
		{
			get { throw new System.NotSupportedException(); }
		}

		bool System.Collections.IDictionary.IsReadOnly
		{
			get { throw new System.NotSupportedException (); }
		}

		System.Collections.ICollection System.Collections.IDictionary.Keys
		{
			get { throw new System.NotSupportedException (); }
		}

		void System.Collections.IDictionary.Remove(object key)
		{
			throw new System.NotSupportedException ();
		}

		System.Collections.ICollection System.Collections.IDictionary.Values
		{
			get { throw new System.NotSupportedException (); }
		}

		object System.Collections.IDictionary.this[object key]
		{
			get
			{
				return this[Convert.ToString(key)];
			}
			set
			{
				this[Convert.ToString(key)] = value;
			}
		}


		#endregion

		#region ICollection Members

		void System.Collections.ICollection.CopyTo(System.Array array, int index)
		{
			throw new System.NotSupportedException ();
		}

		int System.Collections.ICollection.Count
		{
			get { throw new System.NotSupportedException (); }
		}

		bool System.Collections.ICollection.IsSynchronized
		{
			get { throw new System.NotSupportedException (); }
		}

		object System.Collections.ICollection.SyncRoot
		{
			get { throw new System.NotSupportedException (); }
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			throw new System.NotSupportedException ();
		}
		#endregion
	}
}
