/*
 * Connects a UIListView to color data and handles color lookups and selection changes for it. A
 * constructor either picks a default data source from the mode or takes a custom ColorList. The
 * lookup methods read items through the CurrencyManager the caller passes in, using the same
 * indices as the view. In ColorSets mode each item is a set, and a color is located by the item
 * index plus its position in that set. The templates built here bind each item's ColorName to
 * Text, and bind either Color or ColorList.
 */
using System;
using System.Collections.Generic;
using Renvaren.UIElements.Templates;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	class ColorInterface
	{
		/// <summary>
		/// Public and mutable. The template factories compare ColorBoxSize against it and apply a
		/// size only when it differs.
		/// </summary>
		public static Size DefaultColorBoxSize = new Size(30, 0);
		internal Size m_colorBoxSize = DefaultColorBoxSize;
		public ColorPickerMode m_colorPickerMode;

		UIListView m_listView;
		bool m_bShowColorName = true;

		public ColorInterface(UIListView view, ColorPickerMode mode, Size colorBox)
		{
			m_listView = view;
			m_colorBoxSize = colorBox;
			m_colorPickerMode = mode;
			// Any mode other than Colors, including UserDefined, gets the shared DefaultColorSets
			// instance.
			m_listView.DataSource = m_colorPickerMode == ColorPickerMode.Colors ? ColorList.DefaultColors : ColorList.DefaultColorSets;
		}

		public ColorInterface(UIListView view, ColorList customData, Size colorBox)
		{
			m_listView = view;
			m_colorBoxSize = colorBox;
			m_colorPickerMode = ColorPickerMode.UserDefined;
			m_listView.DataSource = customData;
		}

		/// <summary>
		/// Linear scan that returns the index of the first matching item. It returns -1, with
		/// indexInSet also -1, when nothing matches or the binding manager is null. It counts up to
		/// the view's DataObjectCount but reads the binding manager's List, so the two must hold
		/// the same number of items, and every item must be a ColorObject or the cast throws.
		/// Example with DefaultColorSets in ColorSets mode: FromArgb(0x26, 0x26, 0x26) returns 0
		/// and sets indexInSet to 1.
		/// </summary>
		public int GetColorIndex(System.Drawing.Color col, ref int indexInSet, CurrencyManager m_bindingManager)
		{
			indexInSet = -1;
			if (m_bindingManager != null)
			{
				if (m_colorPickerMode == ColorPickerMode.ColorSets)
				{
					for (int i = 0; i < m_listView.DataObjectCount; i++)
					{
						ColorObject c = (ColorObject)m_bindingManager.List[i];
						if (c.ColorList != null)
						{
							for (int j = 0; j < c.ColorList.Count; j++)
							{
								if (c.ColorList[j] == col)
								{
									indexInSet = j;
									return i;
								}
							}
						}
					}
				}
				else
				{
					for (int i = 0; i < m_listView.DataObjectCount; i++)
					{
						ColorObject c = (ColorObject)m_bindingManager.List[i];
						if (c.Color == col)
						{
							return i;
						}
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// The position inside a set isn't needed here, so setIndex is discarded.
		/// </summary>
		public ColorObject ColorToObject(CurrencyManager m_bindingManager, System.Drawing.Color value)
		{
			int setIndex = -1;
			int index = GetColorIndex(value, ref setIndex, m_bindingManager);

			if (index >= 0)
			{
				object o = m_bindingManager.List[index];
				return (ColorObject)o;
			}
			return ColorObject.Empty;
		}
		
		public ColorObject GetSelectedColorObject(CurrencyManager m_bindingManager)
		{
			int index = m_listView.SelectedIndex;
			if (index >= 0 && m_bindingManager != null)
			{
				object item = m_bindingManager.List[index];
				if (item is ColorObject)
				{
					return (ColorObject)item;
				}				
			}
			return ColorObject.Empty;
		}

		/// <summary>
		/// In ColorSets mode the color comes from the view's m_selectionInSet. A view that isn't a
		/// UIColorList, or has no selection inside the set, yields Color.Empty.
		/// </summary>
		public System.Drawing.Color GetSelectedColor(CurrencyManager m_bindingManager)
		{
			ColorObject o = GetSelectedColorObject(m_bindingManager);
			if (!o.IsEmpty)
			{
				if (m_colorPickerMode == ColorPickerMode.ColorSets)
				{
					int setIndex = m_listView is UIColorList ? ((UIColorList)m_listView).m_selectionInSet : -1;
					if (setIndex >= 0)
					{
						return o.ColorList[setIndex];
					}
				}
				else
				{
					return o.Color;
				}
			}
			return System.Drawing.Color.Empty;
		}

		/// <summary>
		/// Does nothing when the value is already selected. In ColorSets mode the selected template
		/// first gets the position and color; Select then receives the item index, which is -1 when
		/// the color isn't found.
		/// </summary>
		public void SelectColor(CurrencyManager m_bindingManager, System.Drawing.Color value, bool ensureVisible, int animationDelay)
		{
			if (GetSelectedColor(m_bindingManager) != value)
			{
				int setIndex = -1;  
				int index = GetColorIndex(value, ref setIndex, m_bindingManager);
				if (m_colorPickerMode == ColorPickerMode.ColorSets && m_listView.SelectedDataTemplate is UIColorSet)
				{
					UIColorSet set = (UIColorSet)m_listView.SelectedDataTemplate;
					set.SelectedIndex = setIndex;
					set.Color = value;
				}

				m_listView.Select(index, ensureVisible, animationDelay);
			}
		}

		/// <summary>
		/// setIndex is checked against the bounds of the selected set, so an out-of-range index
		/// leaves the item unchanged.
		/// </summary>
		public void SetSelectionInColorSet(CurrencyManager m_bindingManager, int setIndex)
		{
			ColorObject o = GetSelectedColorObject(m_bindingManager);
			if (!o.IsEmpty && m_colorPickerMode == ColorPickerMode.ColorSets && setIndex >= 0 && setIndex < o.ColorList.Count)
			{
				// ColorObject is a struct, so the modified copy is written back to the list item.
				o.Color = o.ColorList[setIndex];
				m_bindingManager.List[m_listView.SelectedIndex] = o;
			}
		}

		/// <summary>
		/// A change is pushed to every UIColorItem template, after which the automatic cell size is
		/// recomputed and the view repaints.
		/// </summary>
		public bool ShowColorName
		{
			get { return m_bShowColorName; }
			set
			{
				if (m_bShowColorName != value)
				{
					m_bShowColorName = value;
					foreach (UIControl ctl in m_listView.m_templates.List)
					{
						if (ctl is UIColorItem)
						{
							((UIColorItem)ctl).ShowColorName = value;
						}
					}
					m_listView.ResetAutoCellSize(true);
					m_listView.Invalidate();
				}
			}
		}
		
		/// <summary>
		/// Unlike ShowColorName, the cell size is reset only when at least one UIColorItem template
		/// was updated, and no repaint is requested here.
		/// </summary>
		public Size ColorBoxSize
		{
			get { return m_colorBoxSize; }
			set
			{
				if (m_colorBoxSize != value)
				{
					m_colorBoxSize = value;
					bool bUpdateAutoSize = false;
					foreach (UIControl ctl in m_listView.m_templates.List)
					{
						if (ctl is UIColorItem)
						{
							((UIColorItem)ctl).OnColorBoxSizeChanged(value);
							bUpdateAutoSize = true;
						}
					}
					if (bUpdateAutoSize)
					{
						m_listView.ResetAutoCellSize(true);
					}
				}
			}
		}

		/// <summary>
		/// Builds the template for ordinary items. If the view has no data source yet, it also
		/// installs the matching default list, which CreateSelectedDataTemplate doesn't do.
		/// </summary>
		public UIControl CreateDataTemplate()
		{
			UIColorItem i;
			if (m_colorPickerMode == ColorPickerMode.ColorSets)
			{
				i = new UIColorSet();
				i.DataBindings.Add("Text", "ColorName");
				i.DataBindings.Add("ColorList", "ColorList");
				if (m_listView.DataSource == null)
				{
					m_listView.DataSource = ColorList.DefaultColorSets;
				}
			}
			else
			{
				i = new UIColorItem();
				i.DataBindings.Add("Text", "ColorName");
				i.DataBindings.Add("Color", "Color");
				if (m_listView.DataSource == null)
				{
					m_listView.DataSource = ColorList.DefaultColors;
				}
			}
			i.ShowColorName = m_bShowColorName;
			if (ColorBoxSize != DefaultColorBoxSize)
			{
				i.ColorBoxSize = ColorBoxSize;
			}
			return i;
		}

		public UIControl CreateSelectedDataTemplate()
		{
			UIColorItem i;
			if (m_colorPickerMode == ColorPickerMode.ColorSets)
			{
				i = new UIColorSet();
				i.DataBindings.Add("Text", "ColorName");
				i.DataBindings.Add("ColorList", "ColorList");
			}
			else
			{
				i = new UIColorItem();
				i.DataBindings.Add("Text", "ColorName");
				i.DataBindings.Add("Color", "Color");
			}
			i.ShowColorName = m_bShowColorName;
			if (ColorBoxSize != DefaultColorBoxSize)
			{
				i.ColorBoxSize = ColorBoxSize;
			}
			return i;
		}
	}
}
