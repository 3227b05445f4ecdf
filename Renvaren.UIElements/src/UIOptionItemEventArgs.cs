/*
 * Carries the row an item event is about and the section collection it belonged to;
 * OptionItemCollection passes a null collection when its section is detached.
 */
namespace Renvaren.UIElements
{
	///<exclude/>
	public class UIOptionItemEventArgs
	{
		private OptionSectionCollection m_section;
		private OptionLabel m_item;
		///<exclude/>
		public UIOptionItemEventArgs(OptionLabel element, OptionSectionCollection section)
		{
			m_item = element;
			m_section = section;
		}
		///<exclude/>
		public OptionLabel Item
		{ get { return m_item; } }
		///<exclude/>
		public OptionSectionCollection Section
		{ get { return m_section; } }
	}
}
