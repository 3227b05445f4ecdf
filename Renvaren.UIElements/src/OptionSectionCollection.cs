/*
 * Keeps an ordered list of option sections for a UIOptionView, linking each inserted section back
 * to this collection and reporting additions and removals to the view. Indexers return null or do
 * nothing for an unknown position or name instead of throwing. Reading and writing go through
 * UIReader and UIWriter, with one "Section" element per entry.
 */
namespace Renvaren.UIElements
{
	using System;
	using System.Collections;

	public class OptionSectionCollection : CollectionBase, IUISerializable
	{
		internal UIOptionView m_owner;

		public OptionSectionCollection(UIOptionView owner)
		{
			m_owner = owner;
		}

		public UIOptionView Owner
		{
			get { return m_owner; }
		}

		/// <summary>
		/// Swaps the view without raising any events, then re-links every item of each section to
		/// that section's Items collection.
		/// </summary>
		internal void SetOwner(UIOptionView owner)
		{
			m_owner = owner;

			foreach (OptionSection section in this)
			{
				foreach (OptionItem item in section.Items)
				{
					item.SetParentCollection(section.Items);
				}
			}
		}

		public int Add(OptionSection value)
		{
			return List.Add(value);
		}
		public void AddRange(OptionSection[] values)
		{
			foreach (OptionSection value in values)
				Add(value);
		}
		public void Insert(int index, OptionSection value)
		{
			List.Insert(index, value);
		}
		public void Remove(OptionSection value)
		{
			List.Remove(value);
		}
		public bool Contains(OptionSection value)
		{
			return List.Contains(value);
		}
		public int IndexOf(OptionSection value)
		{
			return List.IndexOf(value);
		}

		public OptionSection this[int index]
		{
			get
			{
				// An out-of-range index, such as -1 or 3 with three sections, yields null rather
				// than an exception.
				if (index < 0 || index >= List.Count)
					return null;

				return (OptionSection)InnerList[index];
			}
			set
			{
				if (index < 0 || index >= List.Count)
					return;

				List[index] = value;
			}
		}
		public OptionSection this[string name]
		{
			get
			{
				for (int i = 0; i < Count; i++)
				{
					OptionSection section = InnerList[i] as OptionSection;
					// Names are compared ordinally and case-sensitively, so with duplicate names
					// the first section wins.
					if (section != null && string.Equals(section.Name, name))
						return section;
				}

				return null;
			}
			set
			{
				for (int i = 0; i < Count; i++)
				{
					OptionSection section = InnerList[i] as OptionSection;
					if (section != null && string.Equals(section.Name, name))
					{
						List[i] = value;
						return;
					}
				}
			}
		}

		public OptionLabel FindItem(string name)
		{
			for (int i = 0; i < Count; i++)
			{
				// Sections are searched in order, so an item name present in two sections resolves
				// to the one in the earlier section.
				OptionLabel item = this[i].Items[name];
				if (item != null)
					return item;
			}

			return null;
		}

		#region CollectionBase Members

		protected override void OnInsertComplete(int index, object value)
		{
			OptionSection section = (OptionSection)value;
			if (section != null)
			{
				section.SetOwner(this);
				if (m_owner != null)
					m_owner.OnSectionAdded(new UIOptionSectionEventArgs(section));
			}

			base.OnInsertComplete(index, value);
		}
		protected override void OnRemoveComplete(int index, object value)
		{
			OptionSection section = (OptionSection)value;
			if (section != null)
			{
				// The view is told before the section is detached, so the section is still linked
				// to this collection while handlers run.
				if (m_owner != null)
					m_owner.OnSectionRemoved(new UIOptionSectionEventArgs(section));

				section.SetOwner(null);
			}

			base.OnRemoveComplete(index, value);
		}
		protected override void OnClear()
		{
			// This runs before the list is emptied, so every section can still be read here and
			// each gets the same removal notice and detachment as a single Remove.
			for (int i = 0; i < Count; i++)
				OnRemoveComplete(i, this[i]);

			base.OnClear();
		}
		#endregion

		#region IUISerializable Members

		public void ReadXml(UIReader reader)
		{
			reader.ReadCollection(this, "Section", null);
		}
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteCollection(this, name, "Section", false);
		}
		#endregion
	}
}
