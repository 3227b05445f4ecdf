/*
 * Holds the option rows of one section and keeps each row's back-reference and the owning view in
 * step with membership. Inserts and removals go through CollectionBase, whose completion hooks set
 * or clear the row's parent collection. They then report the change to the UIOptionView reached
 * through the section, its section collection and that collection's owner. Any link in that chain
 * may be null, in which case no event is raised.
 */
namespace Renvaren.UIElements
{
	using System;
	using System.Collections;
	using System.Xml.Serialization;

	///<exclude/>
	public class OptionItemCollection : CollectionBase, IUISerializable 
	{
		internal OptionSection m_section;
		///<exclude/>
		public OptionItemCollection(OptionSection owner) 
		{
			m_section = owner;
		}
		///<exclude/>
		public OptionSectionCollection Sections 
		{
			get
			{
				if (m_section == null)
					return null;
				return m_section.Owner;
			}
		}
		///<exclude/>
		public UIOptionView Owner
		{
			get
			{
				if (m_section == null || m_section.Owner == null)
					return null;
				return m_section.Owner.m_owner;
			}
		}

		///<exclude/>
		public int Add(OptionLabel value) 
		{
			return List.Add(value);
		}
		///<exclude/>
		public void AddRange(OptionLabel[] values)
		{
			foreach (OptionLabel value in values)
				Add(value);
		}
		///<exclude/>
		public void Insert(int index, OptionLabel value) 
		{
			List.Insert(index, value);
		}	
		///<exclude/>
		public void Remove(OptionLabel value)
		{
			List.Remove(value);
		}
		///<exclude/>
		public bool Contains(OptionLabel value)
		{
			return List.Contains(value);
		}	
		///<exclude/>
		public int IndexOf(OptionLabel value) 
		{
			return List.IndexOf(value);
		}
		///<exclude/>
		public OptionLabel this[int index] 
		{
			get
			{
				// Out-of-range reads return OptionLabel.Empty instead of throwing, and the setter
				// below ignores out-of-range writes.
				if (index < 0 || index >= List.Count)
					return OptionLabel.Empty;
				return (OptionLabel)(InnerList[index]);
			}
			set 
			{
				if (index >= 0 && index < List.Count)
					List[index] = value;
			}
		}
		///<exclude/>
		public OptionLabel this[string name]
		{
			get
			{
				// Linear, case-sensitive search: the first row with a matching Name wins, and the
				// setter changes nothing when no row matches.
				for ( int index = 0; index < Count; index++ )
				{
					OptionLabel label = InnerList[index] as OptionLabel;
					if (label != null && string.Equals(label.Name, name)) 
						return label;
				}
				return null;
			}
			set
			{
				for ( int index = 0; index < Count; index++ )
				{
					OptionLabel label = InnerList[index] as OptionLabel;
					if (label != null && string.Equals(label.Name, name))
					{
						this.List[index] = value;
						return;
					}
				}
			}
		}
		///<exclude/>
		protected override void OnInsertComplete(int index, Object value) 
		{
			OptionLabel label = (OptionLabel)value;
			if (label != null)
			{
				// The parent link is set before OnItemAdded here and cleared only after
				// OnItemRemoved, so both handlers see the row attached.
				label.SetParentCollection(this);
				if (this.Owner != null)
					this.Owner.OnItemAdded(new UIOptionItemEventArgs(label, this.Sections));
			}
			base.OnInsertComplete(index, value);
		}
		///<exclude/>
		protected override void OnRemoveComplete(int index, Object value) 
		{
			OptionLabel label = (OptionLabel)value;
			if (label != null)
			{
				if (this.Owner != null)
					this.Owner.OnItemRemoved(new UIOptionItemEventArgs(label, this.Sections));
				label.SetParentCollection(null);
			}
			base.OnRemoveComplete(index, value);
		}

		///<exclude/>
		protected override void OnClear()
		{
			// CollectionBase.Clear does not call OnRemoveComplete per item, so each row is
			// detached and reported here before the list is emptied.
			for (int i = 0; i < this.Count; i++)
				this.OnRemoveComplete(i, this[i]);
			base.OnClear();
		}
		#region IUISerializable Members
		///<exclude/>
		public void ReadXml(UIReader reader)
		{
			// Child elements are read and written under the element name OptionItem.
			reader.ReadCollection(this, "OptionItem", null);
		}
		///<exclude/>
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteCollection(this, name, "OptionItem", false);
		}
		#endregion
	}
}
