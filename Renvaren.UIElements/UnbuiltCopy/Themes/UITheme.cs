/*
 * Holds one UI theme: a table of named styles, default colors, fonts, roller style and corner
 * radius, plus lazily loaded state icons for check boxes, radio buttons and switches. Controls
 * reach their style through ApplyStyle, GetStyle or GetOrCreateStyle, which key the style table by
 * the element's StyleName when it has one and otherwise by its full type name, and add an empty
 * UIStyle when the key is missing. A table of property names maps each name to a setter or getter
 * delegate that tests the target's type and assigns or returns one property. ReadXml and WriteXml
 * load and save the whole theme, and Clear and Dispose dispose every style and drop the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Xml;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Themes
{
	public class UITheme: IDisposable, IUISerializable
	{
		/// <summary>
		/// Created on the first read of DefaultStyledProperty and then shared by every UITheme
		/// instance.
		/// </summary>
		static private UIStyledProperty m_defaultStyledProperty = null;
		public	static UIStyledProperty  DefaultStyledProperty
		{
			get 
			{
				if(m_defaultStyledProperty == null)
					m_defaultStyledProperty = new UISDefaultStyledProperty();
				return m_defaultStyledProperty;
			}
		}

		/// <summary>
		/// Keys are style names: an IStyleElement's StyleName, a Type.ToString() full name, or the
		/// prefixed or Type-attribute names that ReadXml builds.
		/// </summary>
		private Dictionary<object, UIStyle> m_styles = new Dictionary<object, UIStyle>();
		public   Dictionary<object, UIStyle> Styles
		{
			get{ return m_styles; }
		}

		/// <summary>
		/// Built on the first read of StyledProperties by calling the virtual
		/// InitializeStyledProperties, so a subclass override can add or replace entries at that
		/// moment.
		/// </summary>
		private Hashtable  m_styledProperties;
		public IDictionary StyledProperties
		{
			get 
			{ 
				if (m_styledProperties == null )
				{
					m_styledProperties = new Hashtable();
					InitializeStyledProperties(m_styledProperties);
				}
				return m_styledProperties; 
			}
		}

		/// <summary>
		/// Assigned by every constructor, replaced by a DefaultColors element in ReadXml, and
		/// written by WriteXml only when it differs from Colors.Default.
		/// </summary>
		internal  Colors		m_colors;
		internal  UIResources   m_images;
		internal  UIRollerStyle m_roller	 = UIRollerStyle.Empty;
		internal  Fonts			m_fonts		 = Fonts.Default;
		/// <summary>
		/// Stays -1 unless the constructor that takes a corner radius is used.
		/// </summary>
		protected int			m_defaultCornerRadius = -1;
		/// <summary>
		/// Read from the ScaleBorders attribute in ReadXml, where any nonzero number means true,
		/// and written back as "1" or "0".
		/// </summary>
		private   bool			m_bScaleBorders = true;	

		/// <summary>
		/// Each array has four slots indexed by (int)CheckBoxType. The switch array repeats
		/// SwitchOff and SwitchOn in its last two slots, and the radio array repeats RadioBoxOn in
		/// its last slot, so those states share one image.
		/// </summary>
		readonly static ResourceImagesName[] m_checkBoxnames = new ResourceImagesName[4] {ResourceImagesName.CheckBoxOn, ResourceImagesName.CheckBoxOff, ResourceImagesName.CheckBoxDisabled, ResourceImagesName.CheckBoxIndeterminated};
		readonly static ResourceImagesName[] m_switchOffnames = new ResourceImagesName[4] {ResourceImagesName.SwitchOn, ResourceImagesName.SwitchOff, ResourceImagesName.SwitchOff, ResourceImagesName.SwitchOn};
		readonly static ResourceImagesName[] m_radioButtonnames = new ResourceImagesName[4] {ResourceImagesName.RadioBoxOn, ResourceImagesName.RadioBoxOff, ResourceImagesName.RadioBoxDisabled, ResourceImagesName.RadioBoxOn};
		/// <summary>
		/// Per-kind cache of four state bitmaps. Each slot is loaded from
		/// UIThemeManager.ResourceImages on its first request, and Reset empties the slots so that
		/// the next request loads them again.
		/// </summary>
		internal class BitmalArray 
		{
			ResourceImagesName[] m_names;
			public Bitmap[] StateIcons = new Bitmap[4];
			public BitmalArray(ResourceImagesName[] names){ m_names = names; }
			/// <summary>
			/// (int)type must be 0 to 3, or the array access throws IndexOutOfRangeException. A
			/// null result from LoadImage is stored as null, so that slot is tried again on the
			/// next call.
			/// </summary>
			public Bitmap StateIcon(CheckBoxType type)
			{
				if (StateIcons[(int)type] == null)
					StateIcons[(int)type] = UIThemeManager.ResourceImages.LoadImage(m_names[(int)type]);
				return StateIcons[(int)type];
			}
			/// <summary>
			/// Compares references, not pixels, so a bitmap loaded separately from the same
			/// resource returns false. It also loads the slot if it is still empty.
			/// </summary>
			public bool Equals(Bitmap bmp, CheckBoxType type)
			{
				return (bmp == StateIcon(type));
			}
			/// <summary>
			/// Fills a new array with the same Bitmap references, loading any empty slots first.
			/// The result is a different array from StateIcons, so LoadStateIconIfThemeSource never
			/// matches it by reference.
			/// </summary>
			public Bitmap[] Clone()
			{
				Bitmap[] res = new Bitmap[4];
				for (CheckBoxType i = CheckBoxType.Checked; (int)i < 4; i++)
					res[(int)i] = StateIcon(i);
				return res;
			}
			/// <summary>
			/// Only drops the references; the bitmaps themselves are not disposed here.
			/// </summary>
			public void Reset()
			{
				for (int i = 0; i < StateIcons.Length; i++)
					StateIcons[i] = null;
			}
		};

		/// <summary>
		/// One cache per control kind and per theme instance, filled on demand and cleared by
		/// ResetResourceImages.
		/// </summary>
		internal  BitmalArray	 CheckBoxBitmaps	 = new BitmalArray(m_checkBoxnames);
		internal  BitmalArray	 RadioButtonBitmaps	 = new BitmalArray(m_radioButtonnames);
		internal  BitmalArray	 SwitchButtonBitmaps = new BitmalArray(m_switchOffnames);
		
		public UITheme()
		{
			m_colors			= Colors.Default;
		}

		/// <summary>
		/// The second color passed to Colors is transparent, and the corner radius stays at -1.
		/// </summary>
		public UITheme(System.Drawing.Color baseColor)
		{
			m_colors			= new Colors(baseColor, System.Drawing.Color.Transparent);		
		}

		public UITheme(System.Drawing.Color baseColor, int roundedCornerRadius)
		{
			m_defaultCornerRadius = roundedCornerRadius;
			m_colors			  = new Colors(baseColor, System.Drawing.Color.Transparent);
		}

		/// <summary>
		/// Virtual, so subclasses can release more resources; the base version only runs Clear.
		/// </summary>
		public virtual void Dispose()
		{
			Clear();
		}

		/// <summary>
		/// Skips the work when Clear has already set the style table to null.
		/// </summary>
		internal void ResetScaleFlags()
		{
			if (m_styles != null)
			{
				foreach (UIStyle style in m_styles.Values)
				{
					style.ResetScaleFlags();
				}
			}
		}

		/// <summary>
		/// Disposes each style, then empties the table and sets it to null. SetImageStack(null)
		/// then disposes the held image stack. After this call, Save returns without writing and
		/// ResetScaleFlags does nothing.
		/// </summary>
		public void Clear()
		{
			if (m_styles != null)
			{
				foreach (UIStyle style in m_styles.Values)
				{
					style.Dispose();
				}
				m_styles.Clear();
				m_styles = null;
			}
			SetImageStack(null);
		}

		public int		DefaultCornerRadius
		{
			get{ return m_defaultCornerRadius; }
		}

		internal Fonts  DefaultFonts
		{
			get
			{
				return m_fonts;
			}
			set
			{
				// A null value falls back to Fonts.Default, so this setter never stores null.
				m_fonts = value != null ? value : Fonts.Default;
			}
		}

		internal Colors	 DefaultColors
		{
			get
			{
				return m_colors;
			}
			set
			{
				// A null value falls back to Colors.Default, so this setter never stores null.
				m_colors = value != null ? value : Colors.Default;
			}
		}

		/// <summary>
		/// The theme owns the stored UIResources. It disposes the previous stack before replacing
		/// it, and Clear passes null to dispose the current one.
		/// </summary>
		internal void SetImageStack(UIResources images)
		{
			if (m_images != null)
				m_images.Dispose();
			m_images = images;
		}
		/// <summary>
		/// Builds a root-relative XML path; for example "Dark" becomes "\Dark.xml". Subclasses can
		/// override it to change where Save writes.
		/// </summary>
		protected virtual string GetPath (string name)
		{
			return "\\"+name+".xml";
		}

		/// <summary>
		/// A name that starts with a backslash is used as a full path, and any other name goes
		/// through GetPath. An empty name throws at name[0]. Nothing is written once Clear has run.
		/// </summary>
		public void 	  Save(string name)
		{
			if (m_styles == null) return;
			
			if (name[0] != '\\')
				name = GetPath(name);

			UIWriter.Save(this, name);
		}

		/// <summary>
		/// Two kinds of entries are built. SetValueHandler entries push a value onto the target,
		/// and GetValueHandler entries, created with a null second argument, return a sub-object of
		/// the target so that it can be styled in turn. The Hashtable indexer overwrites, so a key
		/// assigned twice keeps its last handler.
		/// </summary>
		protected virtual void InitializeStyledProperties(IDictionary properties)
		{
			properties["Height"					 ] = new UIStyledProperty(new SetValueHandler(OnSetHeight));
			properties["ColorBoxSize"			 ] = new UIStyledProperty(new SetValueHandler(OnSetColorBoxSize));
			properties["ColorBoxLayout"			 ] = new UIStyledProperty(new SetValueHandler(OnSetColorBoxLayout));
			properties["LabelLayout"			] = new UIStyledProperty(new SetValueHandler(OnSetColorLabelLayout));
			properties["TriangleColor"			 ] = new UIStyledProperty(new SetValueHandler(OnSetTriangleColor));
			properties["ScrollSize"				 ] = new UIStyledProperty(new SetValueHandler(OnSetScrollSize));
			properties["CellPadding"			 ] = new UIStyledProperty(new SetValueHandler(OnSetCellPadding));
			properties["DefaultValueColor"		 ] = new UIStyledProperty(new SetValueHandler(OnSetDefaultValueColor));
			properties["SundayColor"			 ] = new UIStyledProperty(new SetValueHandler(OnSundayColor));
			properties["SaturdayColor"			 ] = new UIStyledProperty(new SetValueHandler(OnSaturdayColor));
			properties["TitleBackColor"			 ] = new UIStyledProperty(new SetValueHandler(OnTitleBackColor));
			properties["TitleForeColor"			 ] = new UIStyledProperty(new SetValueHandler(OnTitleForeColor));
			properties["TitleFont"				 ] = new UIStyledProperty(new SetValueHandler(OnTitleFont));
			properties["RollerBackground"		 ] = new UIStyledProperty(new SetValueHandler(OnRollerBackground));
			properties["ProgressBackground"		 ] = new UIStyledProperty(new SetValueHandler(OnProgressBackground));
			properties["ProgressFill"			 ] = new UIStyledProperty(new SetValueHandler(OnProgressFill));

			// From here on, entries mix getters (nested elements and templates) with setters for
			// brushes, colors and fonts.
			properties["ItemTemplate"			 ] = new UIStyledProperty(new GetValueHandler(OnGetItemTemplate), null);
			properties["UpButton"				 ] = new UIStyledProperty(new GetValueHandler(OnGetUpButton), null);
			properties["DownButton"				 ] = new UIStyledProperty(new GetValueHandler(OnGetDownButton), null);
			properties["Thumb"					 ] = new UIStyledProperty(new GetValueHandler(OnGetThumb), null);
			properties["HighTrackHighlight"		 ] = new UIStyledProperty(new SetValueHandler(OnSetHighTrackHighlight)); 
			properties["LowTrackHighlight"		 ] = new UIStyledProperty(new SetValueHandler(OnSetLowTrackHighlight)); 
			properties["SelectedIndicator"		 ] = new UIStyledProperty(new SetValueHandler(OnSetSelectedIndicator));
			properties["UnselectedIndicator"	 ] = new UIStyledProperty(new SetValueHandler(OnSetUnselectedIndicator));
			properties["ArrowElement"			 ] = new UIStyledProperty(new GetValueHandler(OnGetArrowElement), null);
			properties["ContentElement"			 ] = new UIStyledProperty(new GetValueHandler(OnGetContentElement), null);
			properties["DropDownContent"		 ] = new UIStyledProperty(new GetValueHandler(OnGetDropDownContent), null);
			properties["ListView"				 ] = new UIStyledProperty(new GetValueHandler(OnGetListView), null);
			properties["SelectedBackColor"		 ] = new UIStyledProperty(new SetValueHandler(OnSelectedBackColor));
			properties["SelectedFont"			 ] = new UIStyledProperty(new SetValueHandler(OnSelectedFont));
			properties["SelectedForeColor"		 ] = new UIStyledProperty(new SetValueHandler(OnSelectedForeColor));
			properties["LabelText"				 ] = new UIStyledProperty(new SetValueHandler(OnSetLabelText));
			properties["Title"					 ] = new UIStyledProperty(new GetValueHandler(OnGetTitle), null);
			properties["ColorListElement"		 ] = new UIStyledProperty(new GetValueHandler(OnColorListElement), null);
			properties["DataTemplate"			 ] = new UIStyledProperty(new GetValueHandler(OnGetDataTemplate), null);
			properties["SelectedDataTemplate"	 ] = new UIStyledProperty(new GetValueHandler(OnGetSelectedDataTemplate), null);
			properties["HeaderTemplate"			 ] = new UIStyledProperty(new GetValueHandler(OnGetHeaderTemplate), null);
			properties["FooterTemplate"			 ] = new UIStyledProperty(new GetValueHandler(OnGetFooterTemplate), null);
			properties["AlternateDataTemplate"	 ] = new UIStyledProperty(new GetValueHandler(OnGetAlternateDataTemplate), null);
			properties["ItemLineThickness"		 ] = new UIStyledProperty(new SetValueHandler(OnSetItemLineThickness));
			properties["ItemLineColor"			 ] = new UIStyledProperty(new SetValueHandler(OnSetItemLineColor));
			properties["RowTemplate"			 ] = new UIStyledProperty(new GetValueHandler(OnGetRowTemplate), null);
			properties["HeaderTemplate"			 ] = new UIStyledProperty(new GetValueHandler(OnGetHeaderTemplate), null);
			properties["SelectedRowTemplate"	 ] = new UIStyledProperty(new GetValueHandler(OnGetSelectedRowTemplate), null);
			properties["PlusButton"				 ] = new UIStyledProperty(new GetValueHandler(OnGetPlusButton), null);
			properties["MinusButton"			 ] = new UIStyledProperty(new GetValueHandler(OnGetMinusButton), null);
		}
		#region OnStyledPropertyHandlers
		/// <summary>
		/// Each handler acts only when the target has one of the listed runtime types and ignores
		/// any other target. The casts on value throw InvalidCastException when the style gives a
		/// value of a different type.
		/// </summary>
		static private void OnSetHeight(object obj, object value)
		{
			if (obj is UIBaseComboBox)
				((UIBaseComboBox)obj).Height  = (int)value;
		}
		static private void OnSetColorBoxSize(object obj, object value)
		{
			if (obj is UIColorList)
				((UIColorList)obj).ColorBoxSize = (Size)value;
			if (obj is UIColorRoller)
				((UIColorRoller)obj).ColorBoxSize = (Size)value;
			else if (obj is Templates.UIColorItem)
				((Templates.UIColorItem)obj).ColorBoxSize = (Size)value;
		}
		static private void OnSetColorBoxLayout(object obj, object value)
		{
			if (obj is Templates.UIColorItem)
				((Templates.UIColorItem)obj).ColorBoxLayout = (ElementLayout)value;
		}
		static private void OnSetColorLabelLayout(object obj, object value)
		{
			if (obj is Templates.UIColorItem)
				((Templates.UIColorItem)obj).LabelLayout = (ElementLayout)value;
		}
		/// <summary>
		/// The first matching type test wins: a UIBaseComboBox is tested before its nested
		/// UIArrowElement.
		/// </summary>
		static private void OnSetTriangleColor(object obj, object value)
		{
			if (obj is UIBaseComboBox)
				((UIBaseComboBox)obj).TriangleColor = (Color)value;
			else if (obj is UIBaseComboBox.UIArrowElement)
				((UIBaseComboBox.UIArrowElement)obj).TriangleColor = (Color)value;

		}
		static private void OnSetScrollSize(object obj, object value)
		{
			if (obj is UIBaseScroller)
				((UIBaseScroller)obj).ScrollSize = (int)value;
		}
		static private void OnSetCellPadding(object obj, object value)
		{
			if (obj is UIListView)
				((UIListView)obj).CellPadding = (Thickness)value;
		}
		/// <summary>
		/// Copies the brush into the indicator's existing SelectedIndicator instead of replacing
		/// the object. Values that are not a UIBrush are ignored.
		/// </summary>
		static private void OnSetSelectedIndicator(object obj, object value)
		{
			if (obj is UIPageIndicator)
			{
				if (value is UIBrush)
				{
					UIBrush brush = (UIBrush)value;
					((UIPageIndicator)obj).SelectedIndicator.Copy(brush);
				}
			}
		}

		/// <summary>
		/// Same rule as the selected indicator: a UIBrush value is copied into the existing
		/// UnselectedIndicator, and other values are ignored.
		/// </summary>
		static private void OnSetUnselectedIndicator(object obj, object value)
		{
			if (obj is UIPageIndicator)
			{
				if (value is UIBrush)
				{
					UIBrush brush = (UIBrush)value;
					((UIPageIndicator)obj).UnselectedIndicator.Copy(brush);
				}
			}
		}

		/// <summary>
		/// In this else-if chain only the first matching type receives the color.
		/// </summary>
		static private void OnSetDefaultValueColor(object obj, object value)
		{
			if (obj is UIDateTimeValueRoller)
				((UIDateTimeValueRoller)obj).DefaultValueColor = (Color)value;
			else if (obj is UIDateTimeLabel)
				((UIDateTimeLabel)obj).DefaultValueColor = (Color)value;
			else if (obj is UIDateTimeRoller)
				((UIDateTimeRoller)obj).DefaultValueColor = (Color)value;
		}
		static private void OnSelectedForeColor(object obj, object value)
		{
			if (obj is UIRollerPanel)
				((UIRollerPanel)obj).SelectedForeColor = (Color)value;
			else if (obj is UIListView)
				((UIListView)obj).SelectedForeColor = (Color)value;
		}
		static private void OnSelectedFont(object obj, object value)
		{
			if (obj is UIListView)
				((UIListView)obj).SelectedFont = (Font)value;
		}
		static private void OnSelectedBackColor(object obj, object value)
		{
			if (obj is UIListView)
				((UIListView)obj).SelectedBackColor = (Color)value;
		}
		static private void OnTitleBackColor(object obj, object value)
		{
			if (obj is UIRollerPanel)
				((UIRollerPanel)obj).TitleBackColor = (Color)value;
		}
		static private void OnTitleForeColor(object obj, object value)
		{
			if (obj is UIRollerPanel)
				((UIRollerPanel)obj).TitleForeColor = (Color)value;
		}
		static private void OnTitleFont(object obj, object value)
		{
			if (obj is UIRollerPanel)
				((UIRollerPanel)obj).TitleFont = (Font)value;
		}
		/// <summary>
		/// A Color value sets the background color and a GradientColor value sets its gradient. Any
		/// other value type is ignored rather than cast.
		/// </summary>
		static private void OnProgressBackground(object obj, object value)
		{
			if (obj is UIProgressBar)
			{
				if (value is Color)
					((UIProgressBar)obj).ProgressBackground.BackColor = (Color)value;
				else if (value is GradientColor)
					((UIProgressBar)obj).ProgressBackground.Gradient = (GradientColor)value;
			}
		}
		/// <summary>
		/// Like ProgressBackground, but a UIBrush value is also accepted and copied into the
		/// existing fill.
		/// </summary>
		static private void OnProgressFill(object obj, object value)
		{
			if (obj is UIProgressBar)
			{
				if (value is Color)
					((UIProgressBar)obj).ProgressFill.BackColor = (Color)value;
				else if (value is GradientColor)
					((UIProgressBar)obj).ProgressFill.Gradient = (GradientColor)value;
				else if (value is UIBrush)
					((UIProgressBar)obj).ProgressFill.Copy((UIBrush)value);				
			}
		}
		/// <summary>
		/// Assigns the value to RollerBackground directly instead of calling Copy, and casts
		/// without a type test, so a value that is not a UIBrush throws.
		/// </summary>
		static private void OnRollerBackground(object obj, object value)
		{
			if (obj is UIRollerPanel)
				((UIRollerPanel)obj).RollerBackground = (UIBrush)value;
		}
		/// <summary>
		/// Covers four date and time types; only the first matching type in this order is set.
		/// </summary>
		static private void OnSaturdayColor(object obj, object value)
		{
			if (obj is UIDateTimeValueRoller)
				((UIDateTimeValueRoller)obj).SaturdayColor = (Color)value;
			else if (obj is UIDateTimeLabel)
				((UIDateTimeLabel)obj).SaturdayColor = (Color)value;
			else if (obj is UIDateTimeRoller)
				((UIDateTimeRoller)obj).SaturdayColor = (Color)value;
			else if (obj is UIDateTimePicker)
				((UIDateTimePicker)obj).SaturdayColor = (Color)value;
		}
		static private void OnSundayColor(object obj, object value)
		{
			if (obj is UIDateTimeValueRoller)
				((UIDateTimeValueRoller)obj).SundayColor = (Color)value;
			else if (obj is UIDateTimeLabel)
				((UIDateTimeLabel)obj).SundayColor = (Color)value;
			else if (obj is UIDateTimeRoller)
				((UIDateTimeRoller)obj).SundayColor = (Color)value;
			else if (obj is UIDateTimePicker)
				((UIDateTimePicker)obj).SundayColor = (Color)value;
		}
		/// <summary>
		/// Getter handlers return the nested part so that its own style can be applied to it, and
		/// return null for targets of other types.
		/// </summary>
		static private object OnGetUpButton(object obj)
		{
			if (obj is UIScrollBar)
				return (((UIScrollBar)obj).UpButton);
			return null;
		}
		static private object OnGetDownButton(object obj)
		{
			if (obj is UIScrollBar)
				return (((UIScrollBar)obj).DownButton);
			return null;
		}
		static private object OnGetThumb(object obj)
		{
			if (obj is UIScrollIndicator)
				return (((UIScrollIndicator)obj).Thumb);
			return null;
		}
		/// <summary>
		/// Copies the brush into the existing HighTrackHighlight. The cast throws if the value is
		/// not a UIBrush.
		/// </summary>
		static private void OnSetHighTrackHighlight(object obj, object value)
		{
			if (obj is UIScrollBar)
				((UIScrollBar)obj).HighTrackHighlight.Copy((UIBrush)value);
		}
		static private void OnSetLowTrackHighlight(object obj, object value)
		{
			if (obj is UIScrollBar)
				((UIScrollBar)obj).LowTrackHighlight.Copy((UIBrush)value);
		}
		static private object OnGetItemTemplate(object obj)
		{
			if (obj is UIBaseButtonBar)
				return ((UIBaseButtonBar)obj).ItemTemplate;
			return null;
		}
		/// <summary>
		/// Uses as plus a null check, which has the same effect as the is-then-cast pattern in the
		/// other handlers.
		/// </summary>
		static private object OnGetDataTemplate(object obj)
		{
			UIBaseListView uIBaseListView = obj as UIBaseListView;
			if (uIBaseListView != null) 
				return uIBaseListView.DataTemplate;
			return null;
		}
		static private object OnGetFooterTemplate(object obj)
		{
			UIBaseListView uIBaseListView = obj as UIBaseListView;
			if (uIBaseListView != null) 
				return uIBaseListView.FooterTemplate;
			return null;
		}
		static private object OnGetArrowElement(object obj)
		{
			if (obj is UIBaseComboBox)
				return ((UIBaseComboBox)obj).ArrowElement;
			return null;
		}
		static private object OnGetContentElement(object obj)
		{
			if (obj is UIBaseComboBox)
				return ((UIBaseComboBox)obj).ContentElement;
			return null;
		}
		static private object OnGetDropDownContent(object obj)
		{
			if (obj is UIBaseComboBox)
				return ((UIBaseComboBox)obj).DropDownContent;
			return null;
		}
		static private object OnGetListView(object obj)
		{
			if (obj is UIComboBox)
				return ((UIComboBox)obj).ListView;
			return null;
		}
		static private object OnGetAlternateDataTemplate(object obj)
		{
			UIBaseListView uIBaseListView = obj as UIBaseListView;
			if (uIBaseListView != null) 
				return uIBaseListView.AlternateDataTemplate;
			return null;
		}
		static private void OnSetItemLineThickness(object obj, object value)
		{
			if (obj is UIListView)
				((UIListView)obj).ItemLineThickness = (int)value;
		}
		static private void OnSetItemLineColor(object obj, object value)
		{
			if (obj is UIListView)
				((UIListView)obj).ItemLineColor = (Color)value;
		}
		static private object OnGetSelectedDataTemplate(object obj)
		{
			UIBaseListView uIBaseListView = obj as UIBaseListView;
			if (uIBaseListView != null) 
				return uIBaseListView.SelectedDataTemplate;
			return null;
		}
		/// <summary>
		/// Serves the HeaderTemplate key for both list views and option views. UIBaseListView is
		/// tested first.
		/// </summary>
		static private object OnGetHeaderTemplate(object obj)
		{
			if (obj is UIBaseListView)
				return ((UIBaseListView)obj).HeaderTemplate;
			else if (obj is UIOptionView)
				return ((UIOptionView)obj).HeaderTemplate;
			return null;
		}
		static private object OnGetRowTemplate(object obj)
		{
			if (obj is UIOptionView)
				return ((UIOptionView)obj).RowTemplate;
			return null;
		}
		static private object OnGetSelectedRowTemplate(object obj)
		{
			if (obj is UIOptionView)
				return ((UIOptionView)obj).SelectedRowTemplate;
			return null;
		}
		static private object OnColorListElement(object obj)
		{
			if (obj is UIColorForm)
				return ((UIColorForm)obj).ColorListElement;
			return null;
		}
		/// <summary>
		/// The same Title key returns TitleTemplate for a UIRoller and Title for a UIDateTimeForm.
		/// </summary>
		static private object OnGetTitle(object obj)
		{
			if (obj is UIRoller)
				return ((UIRoller)obj).TitleTemplate;
			else if (obj is UIDateTimeForm)
				return ((UIDateTimeForm)obj).Title;
			return null;
		}
		/// <summary>
		/// Passes the UIText to SetStyleLabelText on the row instead of assigning a property.
		/// </summary>
		static private  void OnSetLabelText(object obj, object value)
		{
			if (obj is UIOptionRow)
				((UIOptionRow)obj).SetStyleLabelText((UIText)value);
		}

		static private object OnGetPlusButton(object obj)
		{
			if (obj is UINumericUpDown)
				return ((UINumericUpDown)obj).PlusButton;
			return null;
		}
		static private object OnGetMinusButton(object obj)
		{
			if (obj is UINumericUpDown)
				return ((UINumericUpDown)obj).MinusButton;
			return null;
		}

		#endregion
		/// <returns>Created themeable object</returns>
		public IThemeable CreateStyle(Type type)
		{
			// Keyed by the type's full name. An existing style returns the object it holds.
			// Otherwise the type is built through its parameterless constructor, public or not,
			// and only an IThemeable result is stored in a new UIStyle. A missing constructor, a
			// constructor that throws, or a result that is not IThemeable returns null and adds
			// nothing to the table.
			string elementName = type.ToString();
			// Element name is not empty and is not added yet
			if (!string.IsNullOrEmpty(elementName))
			{
				UIStyle style = null;
				// A style added by ApplyStyle, GetStyle or ReadXml may have no theme object, in
				// which case this returns null.
				if (m_styles.TryGetValue(elementName, out style))
					return style.m_themeObject as IThemeable;

				object objectComp = null;
				try
				{
					ConstructorInfo constrInfo = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
					if (constrInfo != null)
						objectComp = constrInfo.Invoke(new object[] { });
				}
				catch (Exception)
				{
					objectComp = null;
				}
				IThemeable themeComponent = objectComp as IThemeable;
				if (themeComponent != null)
				{
					style = new UIStyle(this);
					style.m_themeObject = themeComponent;
					m_styles.Add(elementName, style);
					return themeComponent;
				}
			}
			return null;
		}

		/// <summary>
		/// A null component returns null. Otherwise the key is the component's StyleName when that
		/// is non-empty, or else its full type name.
		/// </summary>
		public UIStyle ApplyStyle(object component)
		{
			if (component != null) 
			{
				IStyleElement styleElement = component as IStyleElement;
				if (styleElement != null && !string.IsNullOrEmpty(styleElement.StyleName))
					return ApplyStyle(component, styleElement.StyleName);
				else
					return ApplyStyle(component, component.GetType().ToString());
			}
			return null;
		}


		/// <summary>
		/// A missing key gets a new empty style, which is stored before it is applied. The style is
		/// returned so that callers can keep using it.
		/// </summary>
		public UIStyle ApplyStyle(object component, object styleName)
		{
			UIStyle style = null;
			if (!m_styles.TryGetValue(styleName, out style))
			{
				style = new UIStyle(this);
				m_styles.Add(styleName, style);
			}
			style.ApplyStyle(component);
			return style;
		}

		/// <summary>
		/// Builds a temporary instance only so that GetStyle can choose the key, since that
		/// instance may set its own StyleName. GetStyle creates an empty style on a miss, and the
		/// instance is then disposed if it is IDisposable. Returns null when the type has no
		/// parameterless constructor or that constructor throws.
		/// </summary>
		public UIStyle GetOrCreateStyle(Type type)
		{
			UIStyle style = null;
			string elementName = type.ToString();
			if (m_styles.TryGetValue(elementName, out style))
				return style;
			object objectComp = null;
			try
			{
				ConstructorInfo constrInfo = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (constrInfo != null)
					objectComp = constrInfo.Invoke(new object[] { });
			}
			catch (Exception)
			{
				return null;
			}
			if (objectComp != null)
			{
				style = GetStyle(objectComp);
				if (objectComp is IDisposable)
					((IDisposable)objectComp).Dispose();
				return style;
			}
			return null;
		}

		/// <summary>
		/// A null styleName lets the component's own StyleName or type name choose the key, and a
		/// non-null styleName is used as the key directly.
		/// </summary>
		internal UIStyle GetOrCreateStyle(object component, object styleName)
		{
			UIStyle style;
			if (styleName == null)
				style = GetStyle(component);
			else
				style = GetStyle(component, styleName);
			if (style == null)
			{
				style = new UIStyle(this);
				m_styles.Add(styleName, style);
			}

			return style;
		}

		/// <summary>
		/// Same key choice as ApplyStyle(object), but the style is only looked up or created and is
		/// not applied to the component.
		/// </summary>
		public UIStyle GetStyle(object component)
		{
			if (component != null) 
			{
				IStyleElement styleElement = component as IStyleElement;
				if (styleElement != null && !string.IsNullOrEmpty(styleElement.StyleName))
					return GetStyle(component,styleElement.StyleName);
				else
					return GetStyle(component, component.GetType().ToString());
				
			}
			return null;
		}

		/// <summary>
		/// Lookup only, and nothing is added on a miss, which returns null. The component must not
		/// be null, because GetType would throw.
		/// </summary>
		internal UIStyle FindStyle(object component)
		{
			UIStyle style=null;
			IStyleElement styleElement = component as IStyleElement;
			string elementName;
			
			if (styleElement != null && !string.IsNullOrEmpty(styleElement.StyleName))
				elementName = styleElement.StyleName;
			else
				elementName = component.GetType().ToString();
			
			if (!m_styles.TryGetValue(elementName, out style))
				return null;

			return style;
		}

		/// <summary>
		/// The result depends only on styleName. A missing name gets a new empty style that is
		/// stored and returned.
		/// </summary>
		public UIStyle GetStyle(object component, object styleName)
		{
			UIStyle style = null;
			if (!m_styles.TryGetValue(styleName, out style))
			{
				style = new UIStyle(this);
				m_styles.Add(styleName, style);
			}
			return style;
		}

		/// <summary>
		/// Reads the theme's ScaleBorders attribute first and hands the flag to the reader, then
		/// walks the child nodes until an EndElement at this level. An Element or Chart child is
		/// stored under its Type attribute, or else under a namespace prefix plus its Name. For
		/// example, Name="UIListView" with no Type gives the key "Renvaren.UIElements.UIListView".
		/// A non-numeric ScaleBorders value makes Convert.ToInt32 throw.
		/// </summary>
		public void ReadXml(UIReader reader)
		{
			Dictionary<object, UIStyle> styles= this.Styles;
			string scaleBorders = reader["ScaleBorders"];
			if (scaleBorders != null)
			{
				m_bScaleBorders = Convert.ToInt32(scaleBorders) != 0 ? true : false;
				reader.m_bScaleBorders = m_bScaleBorders;	
			}
			while(reader.Read())
			{
				if(reader.NodeType == XmlNodeType.Element)
				{
					if (reader.Name == "Element")
					{
						string elementName = reader.GetAttribute("Name");
						if (elementName != null)
						{
							string TypeName = reader.GetAttribute("Type");

							UIStyle oldStyle;
							UIStyle style = new UIStyle(this);
							
							if (!string.IsNullOrEmpty(TypeName))
								elementName = TypeName;
							
							// The previous style is fetched before the new one is read, so that it
							// can be disposed once it has been replaced.
							styles.TryGetValue(string.IsNullOrEmpty(TypeName) ? "Renvaren.UIElements." + elementName : elementName, out oldStyle);

							style.ReadXml(reader);
							
							if (string.IsNullOrEmpty(TypeName))
								styles["Renvaren.UIElements." + elementName] = style;
							else
								styles[TypeName] = style;

							// Disposing the old style only after its replacement is stored means
							// the table never holds a disposed style.
							if (oldStyle != null)
								oldStyle.Dispose();
						}
					}
					else if (reader.Name == "Chart")
					{
						string chartName = reader.GetAttribute("Name");
						if (chartName != null)
						{
							string TypeName = reader.GetAttribute("Type");

							UIStyle oldStyle;
							UIStyle style = new UIStyle(this);

							if (!string.IsNullOrEmpty(TypeName))
								chartName = TypeName;

							// Chart elements follow the same rules as Element, with the
							// "Renvaren.UICharts." prefix instead.
							styles.TryGetValue(string.IsNullOrEmpty(TypeName) ? "Renvaren.UICharts." + chartName : chartName, out oldStyle);

							style.ReadXml(reader);

							if (string.IsNullOrEmpty(TypeName))
								styles["Renvaren.UICharts." + chartName] = style;
							else
								styles[TypeName] = style;
							if (oldStyle != null)
								oldStyle.Dispose();
						}
					}
					else if(reader.Name == "DefaultColors")
						m_colors= new Colors(reader);
					else if (reader.Name == "DefaultFonts")
						m_fonts= new Fonts(reader);
					else if(reader.Name == "RollerStyle")
						m_roller.ReadXml(reader);
					else if(reader.Name == "Defines")
					{
						// ReadDefines reads until the next EndElement. An empty Defines element
						// has no end tag of its own, so calling it would consume the nodes that
						// follow.
						if(!reader.IsEmptyElement)
							ReadDefines(reader);
					}
					else if (reader.Name == "ImageManager")
					{
						if (!reader.IsEmptyElement)
						{
							// Cached state icons and the roller background are dropped first, so
							// later requests load from the newly read images.
							ResetResourceImages();
							Renvaren.UIElements.Resources.ElementImageManager.ImageManager.ReadXml(reader);
						}
					}
				}
				else if (reader.NodeType == XmlNodeType.EndElement)
				{
					// The first EndElement reached in this loop is taken as the closing tag of the
					// theme.
					break;
				}
			}
		}


		/// <summary>
		/// Each named child is parsed by its tag and pushed into the reader with AddObjectToStack
		/// under its Name. Brushes, gradients, texts, element styles and colors are handled, and
		/// other tags are not stored. Returns at the first EndElement.
		/// </summary>
		private void ReadDefines(UIReader reader)
		{
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
					{
						string elementName = reader.Name;
						string name= reader["Name"];
						// This break leaves the outer switch, so a child with no Name is skipped
						// without being stored.
						if (string.IsNullOrEmpty(name))
							break;
						
						switch (elementName)
						{
							case "Brush":
								UIBrush brush = new UIBrush();
								brush.ReadXml(reader);
								reader.AddObjectToStack(name, brush);
								break;
							case "Gradient":
								GradientColor gc = UIBrush.ReadGradient(reader);
								reader.AddObjectToStack(name, gc);
								break;
							case "Text":
								UIText text = new UIText(reader);
								reader.AddObjectToStack(name, text);
								break;
							case "Element":
								UIStyle style = new UIStyle(this);
								style.ReadXml(reader);
								reader.AddObjectToStack(name, style);
								break;
							case "Color":
								// The color comes from the Value attribute and is converted by
								// reader.ToColor.
								reader.AddObjectToStack(name, reader.ToColor(reader["Value"]));
									break;
						}
						break;
					}
					case XmlNodeType.EndElement:
						return;
				}
			}
		}

		/// <summary>
		/// Temporarily sets the writer's unscale factors to 96 divided by the current DPI and
		/// declares DPI "96,96". At 192 DPI, for example, both factors become 0.5. The old factors
		/// are restored at the end. Colors, fonts and roller style are written only when they
		/// differ from their defaults.
		/// </summary>
		public void WriteXml(UIWriter writer, string elementName)
		{
			float oldXUnscale = writer.X_DPIUnscale;
			float oldYUnscale = writer.Y_DPIUnscale;
			Size dpi = GraphicsEx.CurrentDpi;
			writer.X_DPIUnscale = 96.0f / dpi.Width;
			writer.Y_DPIUnscale = 96.0f / dpi.Height;
			
			writer.WriteStartElement("Theme");
			writer.WriteAttributeString(this.GetType());
			writer.WriteAttributeString("DPI", "96,96");
			writer.WriteAttributeString("ScaleBorders", this.m_bScaleBorders ? "1" : "0");
			
			if (m_colors != Colors.Default)
				m_colors.WriteXml(writer, "DefaultColors");
			if (m_fonts != Fonts.Default)
				m_fonts.WriteXml(writer, "DefaultFonts");
			if (m_roller != UIRollerStyle.Empty)
				m_roller.WriteXml(writer, "RollerStyle");

			foreach (KeyValuePair<object, UIStyle> pair in m_styles)
			{
				// The key's ToString() becomes the name passed to each style's WriteXml.
				string name = pair.Key.ToString();
				UIStyle style = pair.Value;
				style.WriteXml(writer, name);
			}
			// Image manager data is written inside the Theme element, after all styles, matching
			// the ImageManager branch in ReadXml.
			Renvaren.UIElements.Resources.ElementImageManager.ImageManager.WriteXml(writer);
			writer.WriteEndElement();
			writer.X_DPIUnscale = oldXUnscale;
			writer.Y_DPIUnscale = oldYUnscale;
		}

		
		/// <summary>
		/// Clears the lazy roller background and all three icon caches, so each is rebuilt from the
		/// current resources on its next use.
		/// </summary>
		internal void ResetResourceImages()
		{
			m_rollerBkgnd = null;
			CheckBoxBitmaps.Reset();
			RadioButtonBitmaps.Reset();
			SwitchButtonBitmaps.Reset();
		}

		/// <summary>
		/// Picks the icon cache by element type. The first match wins in the order switch, check
		/// box, radio button, and other element types get null.
		/// </summary>
		internal BitmalArray StateIcons(UIElement element)
		{
			if (element is UISwitchButton)
				return SwitchButtonBitmaps;
			if (element is UICheckBox)
				return CheckBoxBitmaps;
			if (element is UIRadioButton)
				return RadioButtonBitmaps;
			return null;
		}

		/// <summary>
		/// Returns a theme icon only when bmps is this theme's own cache array, compared by
		/// reference, which means the element still uses the theme's icons. Arrays returned by
		/// CloneStateIcons or set by the element never match, so those give null.
		/// </summary>
		internal Bitmap LoadStateIconIfThemeSource(Bitmap[] bmps, UIElement element, CheckBoxType type)
		{
			if (element is UISwitchButton)
			{
				if (SwitchButtonBitmaps.StateIcons == bmps)
					return SwitchButtonBitmaps.StateIcon(type);
			} 
			else if (element is UICheckBox)
			{
				if (CheckBoxBitmaps.StateIcons == bmps)
					return CheckBoxBitmaps.StateIcon(type);
			} 
			else if (element is UIRadioButton)
			{
				if (RadioButtonBitmaps.StateIcons == bmps)
					return RadioButtonBitmaps.StateIcon(type);
			}
			return null;
		}
		/// <summary>
		/// Returns false when bmp is null or the element type has no icon cache. Otherwise the
		/// comparison is by reference.
		/// </summary>
		internal bool StateIconsEqual(Bitmap bmp, UIElement element, CheckBoxType type)
		{
			if (bmp != null)
			{
				BitmalArray bmpArray = StateIcons(element);
				if (bmpArray != null)
					return bmpArray.Equals(bmp, type);
			}
			return false;
		}

		/// <summary>
		/// Loads the slot on first use. Returns null for element types that have no icon cache.
		/// </summary>
		internal Bitmap GetStateIcons(UIElement element, CheckBoxType type)
		{
			BitmalArray bmpArray = StateIcons(element);
			if (bmpArray != null)
				return bmpArray.StateIcon(type);
			return null;
		}

		/// <summary>
		/// Returns a new array holding the same bitmaps, or null for element types that have no
		/// cache.
		/// </summary>
		internal Bitmap[] CloneStateIcons(UIElement element)
		{
			BitmalArray bmpArray = StateIcons(element);
			if (bmpArray != null)
				return bmpArray.Clone();
			return null;
		}

		/// <summary>
		/// Asks UIThemeManager.ResourceImages on every call. Nothing is cached here, unlike the
		/// state icon caches.
		/// </summary>
		internal Bitmap LoadImage(ResourceImagesName name)
		{
			Bitmap image = null;
			if (image == null)
				image = UIThemeManager.ResourceImages.LoadImage(name);
			return image;
		}

		/// <summary>
		/// Built on first read through CreateRollerBkgnd(-1) and cleared by ResetResourceImages.
		/// </summary>
		RollerBkgnd m_rollerBkgnd;
		internal RollerBkgnd RollerBkgnd
		{
			get
			{
				if (m_rollerBkgnd == null)
					m_rollerBkgnd = CreateRollerBkgnd(-1);
				return m_rollerBkgnd;
			}
		}
		/// <summary>
		/// A positive h builds a new background of that height from m_roller. Zero or a negative
		/// value, such as the -1 passed by the RollerBkgnd property, asks
		/// UIThemeManager.ResourceImages.GetRollerBkgnd instead.
		/// </summary>
		internal RollerBkgnd CreateRollerBkgnd(int h)
		{
			Bitmap image = null;
			if (h > 0)
				return new RollerBkgnd(h, m_roller);
			if (image != null)
				return new RollerBkgnd(image);
			return UIThemeManager.ResourceImages.GetRollerBkgnd(m_roller);
		}
	}
}
