/*
 * Maps column names to zero-based column positions in both directions, built from a property
 * descriptor collection, a string array or the field names of a data record. Each constructor
 * fills a name array for index-to-name lookups and a hashtable for name-to-index lookups, and
 * rejects a repeated name with an ArgumentException that carries the name. GetPropertyDescriptors
 * turns the names into descriptors that read and write a row stored as an IList by position,
 * building them once and caching them, so a row can address list slots by column name. The shared
 * Empty instance has no names and no table and reports zero columns.
 */
using System;
using System.Collections;
using System.Data;
using System.ComponentModel;
namespace Renvaren.Controls.SmartGrid
{
    /// <summary>
    /// Provides access to column-name to column-index mapping.
    /// </summary>
    /// <remarks>
    /// Mapping is used to map column name to a column index.
    /// </remarks>
    public class Mapping
    {

        /// <summary>
        /// Descriptors returned by GetPropertyDescriptors: either the collection passed to the
        /// constructor or a set of RowDescriptor objects built on first request.
        /// </summary>
        private PropertyDescriptorCollection m_cache;
        private string[] m_names;
        /// <summary>
        /// Maps each name to its boxed int position; it stays null only for instances made through
        /// the protected constructor, such as Empty, which makes GetOrdinal return -1.
        /// </summary>
        private Hashtable m_htMap;

        /// <summary>
        /// Empty mapping.
        /// </summary>
        public static Mapping Empty
        {
            get { return Mapping.s_Empty; } 
        }
        /// <summary>
        /// Created once when the type is first used and shared by every caller of Empty.
        /// </summary>
        private static Mapping s_Empty = new Mapping();
        /// <summary>
        /// Creates an empty mapping instance.
        /// </summary>
        protected Mapping()
        {
            this.m_htMap = null;
            this.m_names = null;
        }
        /// <summary>
        /// This mapping adapts the passed collection of descriptors.
        /// </summary>
        /// <param name="pdc">PropertyDescriptorCollection</param>
        internal Mapping(PropertyDescriptorCollection pdc)
        {
            this.m_cache = pdc;
            // Positions follow the collection order, so descriptor i maps to column i.
            int count = m_cache.Count;
            this.m_names = new string[count];
            this.m_htMap = new Hashtable(count);
            for (int i = 0; i < count; i++)
            {
                try
                {
                    this.m_names[i] = this.m_cache[i].Name;
                    this.m_htMap.Add(this.m_names[i], i);
                }
                catch (Exception anException)
                {
                    // Hashtable.Add throws when a name repeats an earlier key, and that exception
                    // is wrapped with the offending name.
                    throw new ArgumentException("Ambigous column name: " + this.m_names[i], anException);
                }
            }
        }
        /// <summary>
        /// Creates a mapping with the specified column names.
        /// </summary>
        /// <param name="names">Column names.</param>
        public Mapping(string[] names)
        {
            this.m_htMap = new Hashtable(names.Length);
            // The caller's array is kept, not copied, so later edits to it change GetName and
            // Names results but not the name-to-index table built below.
            this.m_names = names;
            for (int i = 0; i < this.m_names.Length; i++)
            {
                try
                {
                    this.m_htMap.Add(this.m_names[i], i);
                }
                catch (Exception anException)
                {
                    throw new ArgumentException("Ambiguous column name: " + this.m_names[i], anException);
                }
            }
        }

        /// <summary>
        /// Creates a mapping precomputed from the current data reader field values. 
        /// </summary>
        /// <param name="reader">IDataRecord</param>
        public Mapping(IDataRecord reader)
        {
            // Names are read once here and the reader is not stored, so the mapping does not
            // follow later changes in the reader.
            int count = reader.FieldCount;
            this.m_htMap = new Hashtable(count);
            this.m_names = new string[count];
            for (int i = 0; i < count; i++)
            {
                string name = reader.GetName(i);
                this.m_names[i] = name;
                try
                {
                    this.m_htMap.Add(name, i);
                }
                catch (Exception anException)
                {
                    throw new ArgumentException("Ambigous column name: " + name, anException);
                }
            }
        }
        /// <summary>
        /// Number of columns.
        /// </summary>
        public virtual int FieldCount
        {
            // Instances with no name array, such as Empty, report zero columns.
            get { return (this.m_names == null) ? 0 : this.m_names.Length; }
        }

        /// <summary>
        /// Returns the column index for the specified column name, or -1.
        /// </summary>
        /// <param name="name">Column Name.</param>
        public virtual int GetOrdinal(string name)
        {
            if (this.m_htMap != null)
            {
                // The default Hashtable comparer makes this lookup case-sensitive; an unknown name
                // gives null and therefore -1.
                object o = this.m_htMap[name];
                if (o != null)
                    return (int)o;
            }
            return -1;
        }

        /// <summary>
        /// Returns column name.
        /// </summary>
        /// <param name="i">Column index.</param>
        public virtual string GetName(int i)
        {
            // An index outside 0..FieldCount-1 returns null instead of throwing, unlike the
            // indexer below.
            return (this.m_names == null) || ((i < 0) || (i >= this.m_names.Length)) ? null : this.m_names[i];
        }
        /// <summary>
        /// Returns the column name for the specified index.
        /// </summary>
        /// <param name="i">Column index.</param>
        public virtual string this[int i]
        {
            // No range check here, so an out-of-range index throws IndexOutOfRangeException.
            get { return this.m_names[i]; }
        }
        /// <summary>
        /// Return all column names in mapping.
        /// </summary>
        public virtual string[] Names
        {
            get
            {
                // Returns a copy, so callers cannot change the mapping's names through it, and an
                // empty array when there are no names.
                string[] ans = new string[FieldCount];
                if (m_names != null)
                    this.m_names.CopyTo(ans, 0);
                return ans;
            }
        }
        internal virtual PropertyDescriptorCollection GetPropertyDescriptors()
        {
            // Built on the first call and reused afterwards; for the descriptor-collection
            // constructor the passed collection is returned unchanged.
            if (this.m_cache == null)
            {
                PropertyDescriptor[] aList = new PropertyDescriptor[this.FieldCount];
                for (int i = 0; i < this.FieldCount; i++)
                {
                    // Because names are unique, GetOrdinal returns i here; for names {"Id","Name"}
                    // the descriptor "Name" reads slot 1, so on an object[] {5,"x"} it yields "x".
                    aList[i] = new RowDescriptor(this.m_names[i], GetOrdinal(this.m_names[i]));
                }
                this.m_cache = new PropertyDescriptorCollection(aList);
            }
            return this.m_cache;
        }

        /// <summary>
        /// Treats the component as an IList and reads or writes the slot at a fixed position, so a
        /// list-based row can be accessed by column name.
        /// </summary>
        private class RowDescriptor : PropertyDescriptor
        {

            private int m_ix;

            public RowDescriptor(string name, int ix)
                : base(name, null)
            {
                this.m_ix = ix;
            }

            public override bool CanResetValue(object component)
            {
                // Reset is allowed for any IList component, and ResetValue stores null in the
                // slot.
                return component is IList;
            }

            public override Type ComponentType
            {
                get { return typeof(IList); }
            }

            public override object GetValue(object component)
            {
                // A component that is not an IList throws InvalidCastException at this cast.
                return ((IList)component)[this.m_ix];
            }

            public override bool IsReadOnly
            {
                get { return false; }
            }

            public override Type PropertyType
            {
                get { return typeof(object); }
            }

            public override void ResetValue(object component)
            {
                ((IList)component)[this.m_ix] = null;
            }

            public override void SetValue(object component, object value)
            {
                ((IList)component)[this.m_ix] = value;
            }

            /// <summary>
            /// Values are never reported as needing serialization.
            /// </summary>
            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }
}
