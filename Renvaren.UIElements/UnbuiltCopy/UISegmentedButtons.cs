/*
 * A button bar whose items act as radio buttons, as check boxes, or in a mode handled by the base
 * class, chosen with ButtonMode. Checking follows the press sequence reported through
 * OnItemChecked. MouseDown saves the previous state and checks the pressed item at once, Canceled
 * restores the saved state, and MouseUp keeps the result, toggles it, or defers to the base. Every
 * Check change reaches ItemCheckChanged through OnItemPropertyChanged.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	public class UISegmentedButtons : UIBaseButtonBar
	{
		ButtonMode m_buttonMode = ButtonMode.SegmentedRadioButton;
		UIBarItem m_oldCheckedItem;
		/// <summary>
		/// Saved check state of the pressed item in non-radio modes. It is static, so all instances
		/// share it.
		/// </summary>
		internal static bool m_bOldCheck;

		public UISegmentedButtons()
			: base()
		{
		}

		[XmlAttribute]
		[DefaultValue(ButtonMode.SegmentedRadioButton)]
		public ButtonMode ButtonMode
		{
			get 
			{
				return m_buttonMode; 
			}
			set
			{
				// Switching to any mode other than SegmentedCheckBox unchecks every item.
				if (m_buttonMode != value)
				{
					m_buttonMode = value;
					if (value != ButtonMode.SegmentedCheckBox)
					{
						foreach (UIBarItem item in Items)
							item.Check = false;
					}
				}
			}
		}

		internal override void OnItemPropertyChanged(UIBarItem item, BarItemPropertyName name)
		{
			if (name == BarItemPropertyName.Check)
				OnItemCheckChanged(new UIBaseButtonBar.UIBarItemEventArgs(item));

			base.OnItemPropertyChanged(item, name);
		}

		internal override void OnItemChecked(int itemIndex, CheckAction action)
		{
			// Indices out of range, including negative ones, are ignored.
			if (itemIndex < 0 || itemIndex >= Items.Count)
				return;

			UIBarItem chItem = Items[itemIndex];
			switch (action)
			{
				case CheckAction.Canceled:
					// Radio mode re-checks only the item that was checked before the press; if
					// there was none, all items end up unchecked.
					if (m_buttonMode == ButtonMode.SegmentedRadioButton)
					{
						foreach (UIBarItem item in Items)
							item.Check = (item == m_oldCheckedItem);
					}
					else
						chItem.Check = m_bOldCheck;
					break;

				case CheckAction.MouseDown:
					m_oldCheckedItem = null;

					// Only the first checked item is remembered and unchecked before the pressed
					// item is checked, so the press shows at once.
					if (m_buttonMode == ButtonMode.SegmentedRadioButton)
					{
						foreach (UIBarItem item in Items)
						{
							if (item.Check)
							{
								m_oldCheckedItem = item;
								item.Check = false;
								break;
							}
						}
					}
					else
						m_bOldCheck = chItem.Check;

					chItem.Check = true;

					break;

				case CheckAction.MouseUp:
					// Radio mode keeps the result of the press. Check box mode sets the opposite
					// of the state saved at press, so a press and release toggles: a saved false
					// becomes true.
					if (m_buttonMode == ButtonMode.SegmentedRadioButton)
						return;

					if (m_buttonMode == ButtonMode.SegmentedCheckBox)
						chItem.Check = !m_bOldCheck;
					else
                        base.OnItemChecked(itemIndex, action);
					break;
			}
		}


		public event UIBarItemEventHandler ItemCheckChanged;
		protected internal virtual void OnItemCheckChanged(UIBarItemEventArgs e)
		{
			if (ItemCheckChanged != null)
				ItemCheckChanged(this, e);
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			Colors colors = style.DefaultColors;
			colors.DefaultControlAppearance(p, 1, true);
			m_textAlignment = Alignment.Center;

			// style is reassigned to the ItemTemplate substyle. When that substyle exists, its
			// text is centered and it gets default button colors.
			if ((style = style.AddElementStyle("ItemTemplate")) != null)
			{
				UIElementAppearance pp = style.UIBaseAppearance;
				style.m_textAlignment = Alignment.Center;
				colors.DefaultButtonAppearance(pp, 0);
			}
		}
	}
}
