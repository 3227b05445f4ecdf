/*
 * Stores style properties as an ordered list of name and value pairs, searched one by one with
 * case-sensitive string.Compare. Get returns the first entry whose name matches. Add appends
 * without checking, so a duplicate added later is never seen by Get or replaced by Set. Set
 * replaces the first match or appends, and moves m_lastDecodedIndex back to the changed position.
 * Through IDictionary only Add and the indexer work, and both turn keys into strings; every other
 * IDictionary or ICollection member throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;


namespace Renvaren.UIElements.Themes
{
	/// <summary>
	/// This object stores the list of properties for specified UI element.
	/// </summary>
	public class StyleValues:IDisposable, IDictionary, IUISerializable
	{
		internal List<StyleValue> m_styleValues = new List<StyleValue>();
		internal InternalStyleFlags	m_flags = InternalStyleFlags.Empty; // do not initialize again !!!
		internal object m_themeObject = null;
		protected int m_lastDecodedIndex = 0; // last decoded index (the same property multiple times error)
		///////////////////////////////////////////////////////////////////////// Methods //////////

		#region IDisposable Members

		/// <summary>
		/// Releases the resources allocated by this object.
		/// </summary>
		public virtual void Dispose()
		{
		}

		#endregion

		/// <summary>
		/// Adds the property to the collection.
		/// </summary>
		public void Add(string propertyName, object value)
		{
			m_styleValues.Add(new StyleValue(propertyName, value)); 
		}
		
		/// <summary>
		/// Copies all properties to exstinig object overwriting existing values.
		/// </summary>
		internal void DecodeProperties(object dstObject)
		{
			for(int i = m_styleValues.Count - 1; i >= 0; i--)
			{
				StyleValue val = m_styleValues[i];
			}
		}

		/// <summary>
		/// Returns null both for a missing name and for a stored null; the two-argument overload
		/// tells them apart when given a non-null default.
		/// </summary>
		public virtual object Get(string propertyName)
		{
			for(int i = 0; i < m_styleValues.Count; i++)
			{
				StyleValue sv = m_styleValues[i];
				if(string.Compare(propertyName, sv.Name) == 0)
					return sv.Value;
			}
			return null;
		}

		public object Get(string propertyName, object defObject)
		{
			for(int i = 0; i < m_styleValues.Count; i++)
			{
				StyleValue sv = m_styleValues[i];
				if(string.Compare(propertyName, sv.Name) == 0)
					return sv.Value;
			}
			return defObject;
		}

		public object Set(string propertyName, object value)
		{
			for(int i = 0; i < m_styleValues.Count; i++)
			{
				StyleValue sv = m_styleValues[i];
				// Example: entries a, b, c with m_lastDecodedIndex 3. Set on b lowers it to 1, and
				// a later Set on c leaves it at 1, so the earliest changed entry is kept.
				if(string.Compare(propertyName, sv.Name) == 0)
				{
					// already decoded - need to be recalculated
					if(m_lastDecodedIndex > i) // > not >=	
						m_lastDecodedIndex = i;
					sv.Value = value;
					return sv.Value;
				}
			}
			// An unknown name is appended at the end and m_lastDecodedIndex is left as it was.
			m_styleValues.Add(new StyleValue(propertyName, value));
			return value;
		}

		/// <summary>
		/// Shares the source's StyleValue objects rather than cloning them, so a later Set on an
		/// existing name in either collection changes both. Flags and the decoded index restart at
		/// Empty and zero.
		/// </summary>
		internal virtual void Copy(StyleValues src)
		{
			m_styleValues.Clear();
			for(int i = 0; i < src.m_styleValues.Count; i++)
				m_styleValues.Add(src.m_styleValues[i]);
			
			m_flags = InternalStyleFlags.Empty; 
			m_lastDecodedIndex = 0;
		}
		#region IUISerializable Members

		public virtual void ReadXml(UIReader reader) 
		{
		}

		/// <summary>
		/// Writes each entry under its own name, skipping null entries and those marked
		/// KnownProperty; an empty list writes nothing.
		/// </summary>
		public virtual void WriteXml(UIWriter writer, string name) 
		{
			int count = m_styleValues.Count;
			if(count == 0)
				return;

			for(int i = 0; i < count; i++)
			{
				StyleValue sv = m_styleValues[i];
				if(sv != null && !sv.KnownProperty)
					sv.WriteXml(writer, sv.Name);
			}
		}
		#endregion

		#region Public properties
		///////////////////////////////////////////////////////////////////////// Properties //////////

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

		#endregion

		#region Object overrides
		///////////////////////////////////////////////////////////////////////// Object overrides //////////
		public override bool Equals(object obj)
		{
			// Reference identity: two collections holding equal entries still compare unequal.
			return base.Equals (obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		#endregion

		#region Internal
		/// <summary>
		/// Keys are turned into strings with Convert.ToString, so the integer 5 and the string "5"
		/// name the same entry.
		/// </summary>
		void IDictionary.Add(object key, object value)
		{
			Add(Convert.ToString(key), value);
		}

		void IDictionary.Clear()
		{
			throw new NotSupportedException();
		}

		bool IDictionary.Contains(object key)
		{
			throw new NotSupportedException();
		}

		IDictionaryEnumerator IDictionary.GetEnumerator()
		{
			throw new NotSupportedException();
		}

		bool IDictionary.IsFixedSize
		{
			get { throw new NotSupportedException(); }
		}

		bool IDictionary.IsReadOnly
		{
			get { throw new NotSupportedException(); }
		}

		ICollection IDictionary.Keys
		{
			get { throw new NotSupportedException(); }
		}

		void IDictionary.Remove(object key)
		{
			throw new NotSupportedException();
		}

		ICollection IDictionary.Values
		{
			get { throw new NotSupportedException(); }
		}

		object IDictionary.this[object key]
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

		void ICollection.CopyTo(Array array, int index)
		{
			throw new NotSupportedException();
		}

		int ICollection.Count
		{
			get { throw new NotSupportedException(); }
		}

		bool ICollection.IsSynchronized
		{
			get { throw new NotSupportedException(); }
		}

		object ICollection.SyncRoot
		{
			get { throw new NotSupportedException(); }
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			throw new NotSupportedException();
		}
		#endregion
	}

}
