using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a OptionItem page that holds sections of OptionItems.
	/// </summary>
	public class OptionPage : OptionBasePage
	{
		private OptionSectionCollection m_sections;//children

		/// <summary>
		/// Constructor.
		/// </summary>
		public OptionPage() : base((string)null) { }
		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="title">Sets the Title</param>
		public OptionPage(string title) : base(title) { }
		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="type">Sets the Type</param>
		/// <param name="title">Sets the Title</param>
		/// <param name="subtitle">Sets the Subtitle</param>
		public OptionPage(OptionLabelType type, string title, string subtitle)
			: base(type, title, subtitle)
		{ }
		internal OptionPage(OptionSectionCollection sections) : base((string)null)
		{
			m_sections = sections;
		}
		/// <summary>
		/// Cleans up all child sections.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; FALSE to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_sections != null)
			{
				// Child sections are disposed from last to first, then the collection is cleared,
				// so no disposed section stays reachable through this page.
				for (int i = m_sections.Count - 1; i >= 0; i--)
					m_sections[i].Dispose();
				m_sections.Clear();
			}
			// m_sections is set to null even when not disposing. A later read of Sections creates
			// a new, empty collection.
			m_sections = null;
			base.Dispose(disposing);
		}
		/// <summary>
		/// Get the sections contained in the OptionPage
		/// </summary>
		/// <remarks>
		/// Call the Add, AddRange, Insert or Remove operations to modify the contents of the collection.
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public OptionSectionCollection Sections
		{
			get
			{
				if (m_sections == null)
					m_sections = new OptionSectionCollection(ParentCollection != null ? ParentCollection.Owner : null);
				return m_sections;
			}
		}
		/// <summary>
		/// Passes the owner of the parent collection to the sections.
		/// </summary>
		protected override void OnParentCollectionChanged(EventArgs e)
		{
			// Reading Sections here creates the collection if needed, so the owner is always
			// passed on to it.
			Sections.SetOwner(ParentCollection != null ? ParentCollection.Owner : null);
			base.OnParentCollectionChanged(e);
		}
	}
}
