// Stand-in for SelectedIndexChangedEventArgs / SelectedIndexChangingEventArgs, which neither copy
// of the library holds: written from their callers (lists, rollers, tab and navigation bars).
using System;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Data of the SelectedIndexChanged event: the new and the previous index and what changed it.
	/// </summary>
	public class SelectedIndexChangedEventArgs : EventArgs
	{
		private int m_newIndex;
		private int m_oldIndex;
		private ChangeAction m_action;

		public SelectedIndexChangedEventArgs(int newIndex, int oldIndex, ChangeAction action)
		{
			m_newIndex = newIndex;
			m_oldIndex = oldIndex;
			m_action = action;
		}

		/// <summary>Index selected now.</summary>
		public int NewIndex
		{
			get { return m_newIndex; }
		}

		/// <summary>Index selected before.</summary>
		public int OldIndex
		{
			get { return m_oldIndex; }
		}

		/// <summary>What made the selection change (mouse, keyboard, code).</summary>
		public ChangeAction ChangeAction
		{
			get { return m_action; }
		}
	}

	/// <summary>
	/// Data of the SelectedIndexChanging event; a handler may cancel the change.
	/// </summary>
	public class SelectedIndexChangingEventArgs : CancelEventArgs
	{
		private int m_newIndex;
		private int m_oldIndex;
		private ChangeAction m_action;

		public SelectedIndexChangingEventArgs(int newIndex, int oldIndex, ChangeAction action)
		{
			m_newIndex = newIndex;
			m_oldIndex = oldIndex;
			m_action = action;
		}

		/// <summary>Index about to be selected.</summary>
		public int NewIndex
		{
			get { return m_newIndex; }
		}

		/// <summary>Index selected now.</summary>
		public int OldIndex
		{
			get { return m_oldIndex; }
		}

		/// <summary>What is changing the selection (mouse, keyboard, code).</summary>
		public ChangeAction ChangeAction
		{
			get { return m_action; }
		}
	}
}
