/*
 * Shows a date-time picker's value as a label and, when the picker's drop-down style is DropDown,
 * lets the user edit it one segment at a time. TextParse splits the current format pattern into
 * TextPart segments, each measured with the label's font. Selection (arrow keys, mouse
 * hit-testing, GoToEditMode), stepping (DateIncDec), digit typing (OnKeyPress through SetKeyDate)
 * and AM/PM switching all act on m_TextParts through the index m_TextSelected. Every edit writes a
 * new DateTime back to the picker's Value. Brushes for Saturday, Sunday, the "actual" value and
 * the selection highlight are cached and released in Dispose.
 */
namespace Renvaren.UIElements
{
	using System;
using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Xml.Serialization;

	/// <summary>
	/// This class represents DateTimeLabel control on the UIDateTimeCombo control.
	/// </summary>
	public class UIDateTimeLabel:UILabel
	{
		#region Fields

		/// <summary>
		/// Owning picker. When it is null the label falls back to the plain UILabel text, and every
		/// editing path returns early.
		/// </summary>
		private UIDateTimePicker m_dateTimeComboBox;
		/// <summary>
		/// A weekend or default-value color left as Transparent or empty gets no brush, so that
		/// text is drawn with the normal fore brush.
		/// </summary>
		private Color m_saturdayColor = Color.Transparent;
		private Color m_sundayColor = Color.Transparent;
		private Color m_defaultValueColor = Color.Transparent; 
		private SolidBrush m_saturdayBrush;
		private SolidBrush m_sundayBrush;
		private SolidBrush m_actualBrush;
		/// <summary>
		/// Index into m_TextParts of the highlighted segment, or -1 for none. While the picker
		/// shows no value, 0 means the whole blank field is selected.
		/// </summary>
		private int m_TextSelected = -1;
		/// <summary>
		/// Chooses which cached brush OnPaint uses for unselected text.
		/// </summary>
		private SpecialDayType m_type;
		private List<TextPart> m_TextParts;
		private Color m_selectedForeColor;
		private Color m_selectedBackColor;
		/// <summary>
		/// Both selection brushes are created lazily in DrawEditableText and dropped by the color
		/// setters, so they always match the current colors.
		/// </summary>
		private SolidBrush m_selectedBackBrush;
		private SolidBrush m_selectedForeBrush;
		private bool m_doParse=true;
		#endregion

		#region Constructors

		/// <summary>
		/// Construct an instance of the DateTimeLabel
		/// </summary>
		/// <param name="ctrl">The parent control (UIDateTimeCtrl control).</param>
		public UIDateTimeLabel(UIDateTimePicker ctrl)
		{
			m_dateTimeComboBox = ctrl;
			m_TextParts = new List<TextPart>();
			m_selectedForeColor = Themes.UIThemeManager.CurrentTheme.DefaultColors.HighlightText;
			m_selectedBackColor = Themes.UIThemeManager.CurrentTheme.DefaultColors.Highlight;
			SetFlags(ElementInternalFlags.IsFocusable, ElementInternalFlags.IsFocusable | ElementInternalFlags.TransparentMouse);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the text associated with this control.
		/// </summary>
		[XmlAttribute()]
		public override string Text 
		{
			get 
			{
				if (m_dateTimeComboBox==null)
				{
					return base.Text;
				}
				return m_dateTimeComboBox.Text;
			}
			set 
			{
				// The day type is worked out from the picker's current value before the new text
				// is passed on. Saturday and Sunday always win. On a weekday an Actual type is
				// kept and any other type becomes Normal.
				if (m_dateTimeComboBox!=null)
				{
					m_doParse=true;
					DateTime date = m_dateTimeComboBox.Value;
					if (date.DayOfWeek==DayOfWeek.Saturday) 
					{
						m_type = SpecialDayType.Saturday;
					}
					else if (m_dateTimeComboBox.Value.DayOfWeek==DayOfWeek.Sunday) 
					{
						m_type = SpecialDayType.Sunday;
					}
					else
					{
						if(m_type != UIElements.SpecialDayType.Actual)
							m_type = SpecialDayType.Normal;
					}
					m_displayText = null;
					m_dateTimeComboBox.Text = value;
				}
				else
				{
					base.Text = value;
				}
			}
		}
		/// <summary>
		/// Repaints only when a selection actually existed, which avoids needless redraws.
		/// </summary>
		public new void CancelSelection()
		{
			if(m_TextSelected!=-1)
			{
				m_TextSelected=-1;
				Invalidate();
			}
		}
		/// <summary>
		/// Forces the next paint to rebuild the segments. The selection is reset only while the
		/// picker shows no value; otherwise the index is kept as it is.
		/// </summary>
		public void OnFormatChanged()
		{
			m_doParse=true;
			if(m_dateTimeComboBox!=null && m_dateTimeComboBox.IsNone)
			m_TextSelected=-1;
		}
		/// <summary>
		/// Gets or sets the selected back color.
		/// </summary>
		public Color SelectedBackColor
		{
			get { return m_selectedBackColor; }
			set 
			{ 
				// An empty color falls back to the theme's highlight color, so the getter never
				// returns an empty color.
				if (value.IsEmpty) 
				{
					value = Themes.UIThemeManager.CurrentTheme.DefaultColors.Highlight;
				}
				if (value != m_selectedBackColor) 
				{
					// Invalidate cached selected background brush
					if(m_selectedBackBrush!=null)
					{
						// The brush is disposed and nulled rather than rebuilt here;
						// DrawEditableText recreates it from the new color on the next paint.
						m_selectedBackBrush.Dispose();
						m_selectedBackBrush=null;
					}
					m_selectedBackColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected color.
		/// </summary>
		public Color SelectedForeColor
		{
			get { return m_selectedForeColor; }
			set 
			{ 
				if (value.IsEmpty) 
				{
					value = Themes.UIThemeManager.CurrentTheme.DefaultColors.HighlightText;
				}
				if (value != m_selectedForeColor) 
				{
					// Invalidate cached selected foreground brush
					if(m_selectedForeBrush!=null)
					{
						m_selectedForeBrush.Dispose();
						m_selectedForeBrush=null;
					}
					m_selectedForeColor = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Segment editing is allowed only when the picker uses the DropDown style. Mouse, key and
		/// key-press handling all check this first.
		/// </summary>
		private bool AllowLabelEdit
		{
			get
			{
				return m_dateTimeComboBox!=null && m_dateTimeComboBox.DropDownStyle==UIComboBoxStyle.DropDown;
			}
		}
		/// <summary>
		/// Gets or sets the type of the day (for storing the type of the date for drawing).
		/// </summary>
		internal SpecialDayType SpecialDayType
		{
			get
			{
				return m_type;
			}
			set
			{
				m_type=value;
			}
		}
		/// <summary>
		/// Specifies the color of the value in label, that equals the actual value of the picker
		/// </summary>
		public Color DefaultValueColor
		{
			get 
			{
				return m_defaultValueColor;
			}

			// Unlike the weekend colors, this setter has no change check, so it disposes and
			// rebuilds the brush on every assignment.
			set 
			{
				m_defaultValueColor = value;
				if (m_actualBrush != null) 
				{
					m_actualBrush.Dispose();
				}
				m_actualBrush = m_defaultValueColor.IsEmpty || m_defaultValueColor == Color.Transparent ? null : new SolidBrush(m_defaultValueColor);
			}
		}
		/// <summary>
		/// Specifies the color of the saturday.
		/// </summary>
		public Color SaturdayColor 
		{
			get 
			{
				return m_saturdayColor;
			}

			set 
			{
				// The brush is rebuilt only when the color changes. Transparent or empty leaves no
				// brush, so Saturdays are then drawn in the normal color.
				if (value != m_saturdayColor) 
				{
					m_saturdayColor = value;
					if (m_saturdayBrush != null) 
					{
						m_saturdayBrush.Dispose();
					}
					m_saturdayBrush = m_saturdayColor.IsEmpty || m_saturdayColor == Color.Transparent ? null : new SolidBrush(m_saturdayColor);
				}
			}
		}

		/// <summary>
		/// Specifies the color of the sunday.
		/// </summary>
		public Color SundayColor 
		{
			get 
			{
				return m_sundayColor;
			}

			set 
			{
				if (value != m_sundayColor) 
				{
					m_sundayColor = value;
					if (m_sundayBrush != null) 
					{
						m_sundayBrush.Dispose();
					}
					m_sundayBrush = m_sundayColor.IsEmpty || m_sundayColor == Color.Transparent ? null : new SolidBrush(m_sundayColor);
				}
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Start label edit mode.
		/// </summary>
		public void GoToEditMode()
		{
			if (m_dateTimeComboBox==null)
				return;
			// With no value shown there are no segments to walk, so index 0 marks the blank field
			// as selected.
			if(m_dateTimeComboBox.IsNone)
			{
				m_TextSelected = 0;
				Invalidate();
				return;
			}
			ValidateYear();
			m_TextSelected=-1;
			// Moves to the first editable segment. For "dd.MM.yyyy" the parts are "dd", ".", "MM",
			// ".", "yyyy", so index 0 is chosen. If no part is editable the index ends at -1.
			do
			{
				m_TextSelected++;
				if(m_TextSelected>=m_TextParts.Count)
				{
					m_TextSelected=-1;
					break;
				}
			}while(!m_TextParts[m_TextSelected].IsEditable);
			Invalidate();
		}
		/// <summary>
		/// Offset of the segment row inside the content rectangle, computed in the last paint.
		/// OnMouseDown reuses it for hit-testing, so clicks are tested against what was last drawn.
		/// </summary>
		private Point m_textStartPos=Point.Empty;
		/// <summary>
		/// Lays the segments out side by side from one start point. Selected text gets the
		/// highlight fill and highlight fore brush. Other text uses the special-day brush when one
		/// is given, else the label's fore brush.
		/// </summary>
		private void DrawEditableText(Graphics m_graphics, Rectangle rect, Brush brush)
		{
			int left = rect.Left;
			int height = rect.Height;
			int top = rect.Top;
			if(m_selectedBackBrush==null)
				m_selectedBackBrush = new SolidBrush(SelectedBackColor);
			if(m_selectedForeBrush==null)
				m_selectedForeBrush = new SolidBrush(SelectedForeColor);
			if(m_TextParts.Count>0)
			{
				Renvaren.Drawing.Alignment i = TextAlignment;
				m_textStartPos=Point.Empty;
				// Vertical placement uses the first segment's height. Horizontal placement uses
				// the summed segment widths: centered text in a 100-pixel rectangle with segments
				// totalling 60 pixels starts at X = 20. Left alignments keep X at 0.
				if(i==Renvaren.Drawing.Alignment.MiddleLeft || i==Renvaren.Drawing.Alignment.MiddleCenter || i==Renvaren.Drawing.Alignment.MiddleRight)
				{
					m_textStartPos.Y = (height-m_TextParts[0].Size.Height)/2;
					if(i==Renvaren.Drawing.Alignment.MiddleCenter)
						m_textStartPos.X = (rect.Width-CalculateTextLenght())/2;
					else if(i==Renvaren.Drawing.Alignment.MiddleRight)
						m_textStartPos.X=rect.Width-CalculateTextLenght();
				}	
				else if(i==Renvaren.Drawing.Alignment.BottomLeft || i==Renvaren.Drawing.Alignment.BottomCenter || i==Renvaren.Drawing.Alignment.BottomRight)
				{
					m_textStartPos.Y = height-m_TextParts[0].Size.Height;
					if(i==Renvaren.Drawing.Alignment.BottomCenter)
						m_textStartPos.X = (rect.Width-CalculateTextLenght())/2;
					else if(i==Renvaren.Drawing.Alignment.BottomRight)
						m_textStartPos.X=rect.Width-CalculateTextLenght();
				}
				else if(i==Renvaren.Drawing.Alignment.TopCenter)
					m_textStartPos.X = (rect.Width-CalculateTextLenght())/2;
				else if(i==Renvaren.Drawing.Alignment.TopRight)
					m_textStartPos.X=rect.Width-CalculateTextLenght();
				left+=m_textStartPos.X;
				top+=m_textStartPos.Y;
				SolidBrush br = DrawForeBrush;
				Font drawFont = DrawFont;
				foreach(TextPart p in m_TextParts)
				{
					// TextPart does not override equality, so IndexOf finds this exact instance's
					// position.
					if(m_TextSelected==m_TextParts.IndexOf(p))
					{
						m_graphics.FillRectangle(m_selectedBackBrush, left, top, p.Size.Width, p.Size.Height);
						// When the label is not enabled and visible, the selected segment is drawn
						// with the normal fore brush on top of the highlight fill.
						Renvaren.Drawing.GraphicsEx.DrawStringEx(m_graphics, p.Text, drawFont, IsEnabledVisible ? m_selectedForeBrush : br, (float)left, (float)top);
					}
					else
						Renvaren.Drawing.GraphicsEx.DrawStringEx(m_graphics, p.Text, drawFont, brush != null ? brush : br, (float)left, (float)top);
					left+=p.Size.Width;
				}
			}
		}
		/// <summary>
		/// Total width of all segments, used to right-align or center the row.
		/// </summary>
		private int CalculateTextLenght()
		{
			int i=0;
			foreach(TextPart p in m_TextParts)
			{
				i+=p.Size.Width;
			}
			return i;
		}
		/// <summary>
		/// Called by framework when element is being drawn.
		/// </summary>
		/// <param name="e">Paint event's arguments.</param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			// Display text is read before the reparse below; an empty text paints nothing and
			// skips the reparse too.
			String text = DisplayText;
			if (String.IsNullOrEmpty(text)) 
			{
				return;
			}
			Brush brush = null;
			// The brush is picked before the Text assignment below, which may reclassify the day.
			// Such a change therefore shows on the following paint.
			if (m_type != SpecialDayType.Normal) 
			{
				if (m_type == SpecialDayType.Actual) 
				{
					brush = m_actualBrush;
				} 
				else 
				{
					if (m_type == SpecialDayType.Saturday) 
					{
						brush = m_saturdayBrush;
					} 
					else if (m_type == SpecialDayType.Sunday) 
					{
						brush = m_sundayBrush;
					}
				}
			}
			if(m_doParse && m_dateTimeComboBox!=null)
			{
				// Rebuilds m_TextParts from the picker's value. SuspendedRedraw is set around
				// assigning the result to Text.
				SuspendedRedraw = true;
				Text=TextParse(e.Graphics, m_dateTimeComboBox.Value);
				SuspendedRedraw = false;
			}
			// Segments are drawn only in DropDown style with a value present; otherwise the whole
			// text is drawn in one piece.
			if(m_dateTimeComboBox!=null && m_dateTimeComboBox.DropDownStyle==UIComboBoxStyle.DropDown && !m_dateTimeComboBox.IsNone)
			{
				DrawEditableText(e.Graphics, rect, brush);
				return;
			}
			DrawString(e.Graphics, text, rect, brush);
		}
		/// <summary>
		/// Year digit the next typed digit replaces: 0 is thousands and 3 is units. -1 means no
		/// year digit has been typed since the last non-year keystroke.
		/// </summary>
		private int m_lastYearDigit=-1;
		/// <summary>
		/// Called by framework when the element is pressed by pen.
		/// </summary>
		/// <param name="e">Mouse event's arguments.</param>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(m_dateTimeComboBox==null || m_dateTimeComboBox.IsNone || !AllowLabelEdit)
				return;
			Rectangle rect = ContentRectangle;
			Size s = rect.Size;
			int left=rect.Left+m_textStartPos.X;
			int top = rect.Top+m_textStartPos.Y;
			int oldSelected = m_TextSelected;
			ValidateYear();
			Point contentPos = e.ContentLocation;
			foreach(TextPart p in m_TextParts)
			{
				// Each hit box spans a segment's width and the full content height. A click on a
				// separator or outside the row falls through to CancelSelection.
				rect=new Rectangle(left, top, p.Size.Width, s.Height);
				if(rect.Contains(contentPos.X, contentPos.Y) && p.IsEditable)
				{
					m_TextSelected = m_TextParts.IndexOf(p);
					if(oldSelected!=m_TextSelected)
						Invalidate();
					return;
				}
				left+=p.Size.Width;
			}
			CancelSelection();
		}
		private bool AMPMSelected
		{
			get
			{
				if(m_TextSelected<0)
					return false;
				// A segment whose format contains 't' holds the AM/PM designator.
				return m_TextParts[m_TextSelected].Format.IndexOf('t')>=0;
			}
		}
		/// <summary>
		///  Called by framework when the user is pressing a key.
		/// </summary>
		/// <param name="e">Key event's arguments.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled || !AllowLabelEdit) 
				return;
			if(m_dateTimeComboBox!=null)
			{
				switch(e.KeyCode) 
				{
					case Keys.A:
						if(AMPMSelected)
							DateAMPM(false);
						break;
					case Keys.P:
						if(AMPMSelected)
							DateAMPM(true);
						break;
					case Keys.Up:
						// With no value and the blank field selected, Up or Down switches the
						// value on instead of stepping it.
						if(m_dateTimeComboBox.IsNone && m_TextSelected==0)
						{
							m_dateTimeComboBox.IsNone=false;
							Invalidate();
						}
						else
						{
							if(m_TextSelected==-1)
							{
								// With no segment selected, Up and Down go to SelectNextControl
								// instead, with false for Up and true for Down.
								SelectNextControl(false);
							}
							else
								DateIncDec(1);
						}
						break;
					case Keys.Down:
						if(m_dateTimeComboBox.IsNone && m_TextSelected==0)
						{
							m_dateTimeComboBox.IsNone=false;
							Invalidate();
						}
						else
						{
							if(m_TextSelected==-1)
							{
								SelectNextControl(true);
							}
							else
								DateIncDec(-1);
						}
						break;
					case Keys.Left:
						SelectPrevious();
						break;
					case Keys.Right:
						SelectNext();
						break;
				}
			}
			// The key is reported handled only while a segment stays selected, so keys pressed
			// with no selection pass on to other handlers.
			e.Handled = m_TextSelected<0 ? false:true;
		}
		
		/// <summary>
		/// Called by framework when the user is pressing a key.
		/// </summary>
		/// <param name="e">Key press event's arguments.</param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress (e);
			if (e.Handled || !AllowLabelEdit) 
				return;
			if(m_TextSelected<0 || m_TextSelected>=m_TextParts.Count)
				return;
			// vAmPm holds the typed digit (0 to 9), v the year digit position (-1 when the segment
			// is not a year) and val the field's current value.
			int val=0, v=-1, vAmPm=0;
			string value = Convert.ToString(m_dateTimeComboBox.Value);
			if (e.KeyChar >= '0' && e.KeyChar <= '9') 
			{
				vAmPm = e.KeyChar - '0';
				e.Handled=true;
			}
			else
				return;
			TextPart p = m_TextParts[m_TextSelected];
			DateTime current = m_dateTimeComboBox.Value;
			int yearFormat=0;
			m_displayText = null;
			// Checks go in this order with case-sensitive letters, so "mm" is minutes and "MM" is
			// months. A name format such as "ddd" or "MMM" also edits the number.
			if(p.Format.IndexOf("h")>=0 || p.Format.IndexOf("H")>=0)
			{
				val = current.Hour;
			}
			else if(p.Format.IndexOf("m")>=0)
			{
				val = current.Minute;
			}
			else if(p.Format.IndexOf("d")>=0)
			{
				val = current.Day;
			}
			else if(p.Format.IndexOf("M")>=0)
			{
				val = current.Month;
			}
			else if(p.Format.IndexOf("y")>=0)
			{
				// A two-digit year format starts at the tens digit, any other at the thousands
				// digit. Each keypress advances the position, wrapping back to the start after the
				// units digit.
				yearFormat=p.Format.Length;
				if(m_lastYearDigit<0)
					v = yearFormat==2 ? 2:0;
				else
					v = m_lastYearDigit+1;
				if(v>3)
					v = yearFormat==2 ? 2:0;
				val = current.Year;
			}
			else if(p.Format.IndexOf("s")>=0)
				val = current.Second;
			int isAmPm=0;
			// Stored on every digit keystroke, so typing into a non-year segment resets the year
			// position to -1.
			m_lastYearDigit=v;
			foreach(TextPart part in m_TextParts)
			{
				// When any segment shows AM/PM, the hour is converted to 12-hour form. For 15:00,
				// val becomes 3 and isAmPm becomes 2.
				if(part.Format.IndexOf("t")>=0 && (p.Format.IndexOf("h")>=0 || p.Format.IndexOf("H")>=0))
				{
					if(val<12)
						isAmPm=1;
					else
					{
						val-=12;
						isAmPm=2;
					}
				}
			}
			if(v>=0)
			{
				// Replaces one year digit in place. From 2024, typing 1 at position 0 gives 1024,
				// 3 at position 1 gives 2324, 5 at position 2 gives 2054, and 7 at position 3
				// gives 2027.
				if(v==0)
				{
					int i=val/1000;
					int j = val-i*1000;
					val=1000*vAmPm + j;
				}
				else if(v==1)
				{
					int i=val/1000;
					int m = val/100;
					val=i*1000+(100*vAmPm)+(val-m*100);
				}
				else if(v==2)
				{
					int i=val/100;
					int n = val/10;
					val=i*100+(10*vAmPm)+(val-n*10);
				}
				else if(v==3)
					val=val/10*10+vAmPm;
                
			}
			else
				val= val*10+vAmPm;
			// Other fields shift the digit in from the right: minute 5 then 3 gives 53. An invalid
			// result makes SetKeyDate throw, so the leading digit is dropped and it retries. For
			// minute 45 then 3, 453 fails and 53 is used.
			try
			{
				current=SetKeyDate(p, val, current, isAmPm);
			}
			catch
			{
				try
				{
					string s = val.ToString();
					if(s.Length>1)
						val = Convert.ToInt32(s.Remove(0,1));
					current=SetKeyDate(p, val, current, isAmPm);
				}
				catch
				{
					// Last resort is the typed digit alone: month 12 then 3 gives 123, which
					// fails, and 23, which fails, so March is set. If even this fails the value is
					// left unchanged.
					try
					{
						current=SetKeyDate(p, vAmPm, current, isAmPm);
					}
					catch
					{
						return;
					}
				}
			}
			m_dateTimeComboBox.Value=current;
		}
		private void SelectNext() 
		{
			if (m_dateTimeComboBox==null)
				return;
			if(m_dateTimeComboBox.IsNone)
			{
				// With no value, Left and Right just toggle between the blank field (0) and no
				// selection (-1).
				m_TextSelected=m_TextSelected>=0 ? -1:0;
				Invalidate();
				return;
			}
			ValidateYear();
			// Skips separators and literals. Stepping past the last editable segment leaves no
			// selection, and the next call starts again from the first.
			do
			{
				m_TextSelected++;
				if(m_TextSelected>=m_TextParts.Count)
				{
					m_TextSelected=-1;
					break;
				}
			}while(!m_TextParts[m_TextSelected].IsEditable);
			Invalidate();
		}
		private void SelectPrevious() 
		{
			if (m_dateTimeComboBox==null)
				return;
			if(m_dateTimeComboBox.IsNone)
			{
				m_TextSelected=m_TextSelected>=0 ? -1:0;
				Invalidate();
				return;
			}
			ValidateYear();
			do
			{
				// From no selection this wraps to the last segment; moving before the first leaves
				// no selection.
				if(m_TextSelected<0)
					m_TextSelected=m_TextParts.Count-1;
				else
					m_TextSelected--;
				if(m_TextSelected<0)
				{
					m_TextSelected=-1;
					break;
				}
			}while(!m_TextParts[m_TextSelected].IsEditable);
			Invalidate();
		}
        
		/// <summary>
		/// Steps the selected field by one and wraps within the field without carrying into the
		/// next larger unit. Year is the only field that never wraps.
		/// </summary>
		private void DateIncDec(int direction) 
		{
			if(m_TextSelected<0 || m_TextSelected>=m_TextParts.Count)
				return;
			TextPart p = m_TextParts[m_TextSelected];
			DateTime d = m_dateTimeComboBox.Value;
			string s = d.ToString(GetFormat());
			if(p.Format.IndexOf("h")>=0 || p.Format.IndexOf("H")>=0)
			{
				// In 12-hour display, 11 PM up goes to 00 and 12 AM down goes to 23, both on the
				// same day. Other hour steps use AddHours and can cross midnight.
				if(p.Text=="11" && direction==1 && s.EndsWith(m_dateTimeComboBox.DateTimeFormatInfo.PMDesignator))
					m_dateTimeComboBox.Value=d.AddHours(-23);
				else if(p.Text=="12" && direction==-1 && s.EndsWith(m_dateTimeComboBox.DateTimeFormatInfo.AMDesignator))
					m_dateTimeComboBox.Value=d.AddHours(23);
				else
					m_dateTimeComboBox.Value=d.AddHours(direction);
			}
			else if(p.Format.IndexOf("m")>=0)
			{
				if(p.Text=="59" && direction==1)
					m_dateTimeComboBox.Value=d.AddMinutes(-59);
				else if(p.Text=="00" && direction==-1)
					m_dateTimeComboBox.Value=d.AddMinutes(59);
				else
					m_dateTimeComboBox.Value=d.AddMinutes(direction);
			}
			else if(p.Format.IndexOf("d")>=0)
			{
				// The last day wraps to day 1 within the same month. In February 2024, "29" up
				// adds -28 days and gives the 1st.
				if(p.Text==DateTime.DaysInMonth(d.Year, d.Month).ToString() && direction==1)
					m_dateTimeComboBox.Value=d.AddDays(1-DateTime.DaysInMonth(d.Year, d.Month));
				else if((p.Text=="1" || p.Text=="01") && direction==-1)
					m_dateTimeComboBox.Value=d.AddDays(DateTime.DaysInMonth(d.Year, d.Month)-1);
				else
					m_dateTimeComboBox.Value=d.AddDays(direction);
			}
			else if(p.Format.IndexOf("M")>=0)
			{
				// Compared against the shown text, so a month-name format never matches "12" or
				// "1", and AddMonths then carries into the year.
				if(p.Text=="12" && direction==1)
					m_dateTimeComboBox.Value=d.AddMonths(-11);
				else if((p.Text=="1" || p.Text=="01") && direction==-1)
					m_dateTimeComboBox.Value=d.AddMonths(11);
				else
					m_dateTimeComboBox.Value=d.AddMonths(direction);
			}
			else if(p.Format.IndexOf("y")>=0)
				m_dateTimeComboBox.Value=d.AddYears(direction);
			else if(p.Format.IndexOf("s")>=0)
			{
				if(p.Text=="59" && direction==1)
					m_dateTimeComboBox.Value=d.AddSeconds(-59);
				else if(p.Text=="00" && direction==-1)
					m_dateTimeComboBox.Value=d.AddSeconds(59);
				else
					m_dateTimeComboBox.Value=d.AddSeconds(direction);
			}
			else if(p.Format.IndexOf("t")>=0)
			{
				// The designator segment flips between halves by moving twelve hours.
				if(p.Text==m_dateTimeComboBox.DateTimeFormatInfo.PMDesignator)
					m_dateTimeComboBox.Value=d.AddHours(-12);
				else
					m_dateTimeComboBox.Value=d.AddHours(12);
			}
		}
		private void DateAMPM(bool bPM) 
		{
			if(m_TextSelected<0 || m_TextSelected>=m_TextParts.Count)
				return;
			TextPart p = m_TextParts[m_TextSelected];
			// Returns early when the value is already in the requested half.
			bool isPM = p.Text == m_dateTimeComboBox.DateTimeFormatInfo.PMDesignator;
			if(isPM==bPM)
				return;
			DateTime d = m_dateTimeComboBox.Value;
			string s = d.ToString(GetFormat());
			if(p.Format.IndexOf("t")>=0)
			{
				if(isPM && !bPM)
					m_dateTimeComboBox.Value=d.AddHours(-12);
				else if(!isPM && bPM)
					m_dateTimeComboBox.Value=d.AddHours(12);
			}
		}
		/// <summary>
		/// Builds a copy of the date with one field replaced. This drops milliseconds and Kind, and
		/// out-of-range values make the DateTime constructor throw, which OnKeyPress relies on.
		/// </summary>
		private DateTime SetKeyDate(TextPart p, int v, DateTime date, int isAmPm) 
		{
			if(p.Format.IndexOf("h")>=0 || p.Format.IndexOf("H")>=0)
			{
				switch (isAmPm)
				{
					// For AM, 12 maps to hour 0, and anything above 12 is refused. Without this
					// check, 13 would be taken as 13:00 although AM was shown.
					case 1:
						if(v==12)
							v-=12;
						if (v>12)
						{
							throw new FormatException();
						}
					  break;
					case 2:
						// For PM, 12 stays 12 and other hours move into the afternoon: 1 becomes
						// 13.
						if(v!=12)
							v+=12;
						break;
				}
				return new DateTime(date.Year, date.Month, date.Day, v, date.Minute, date.Second);
			}
			else if(p.Format.IndexOf("m")>=0)
			{
				return new DateTime(date.Year, date.Month, date.Day, date.Hour, v, date.Second);
			}
			else if(p.Format.IndexOf("d")>=0)
			{
				return new DateTime(date.Year, date.Month, v, date.Hour, date.Minute, date.Second);
			}
			else if(p.Format.IndexOf("M")>=0)
			{
				return new DateTime(date.Year, v, date.Day, date.Hour, date.Minute, date.Second);
			}
			else if(p.Format.IndexOf("s")>=0)
			{
				return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, v);
			}
			else if(p.Format.IndexOf("y")>=0)
			{
				return new DateTime(v, date.Month, date.Day, date.Hour, date.Minute, date.Second);
			}
			return date;
		}
		/// <summary>
		/// Long, Short and Time map to the picker culture's patterns. Any other format uses
		/// CustomFormat, with ShortDatePattern when that is null or empty.
		/// </summary>
		private string GetFormat() 
		{
			string format="";
			switch (m_dateTimeComboBox.Format) 
			{
				case DateTimePickerFormat.Long:
					format = m_dateTimeComboBox.DateTimeFormatInfo.LongDatePattern;
					break;
				case DateTimePickerFormat.Short:
					format = m_dateTimeComboBox.DateTimeFormatInfo.ShortDatePattern;
					break;
				case DateTimePickerFormat.Time:
					format = m_dateTimeComboBox.DateTimeFormatInfo.ShortTimePattern;
					break;
				default:
					string custom = m_dateTimeComboBox.CustomFormat;
					if((custom!=null && custom.Length > 0)) 
					{
						format = custom;
					} 
					else 
					{
						format = m_dateTimeComboBox.DateTimeFormatInfo.ShortDatePattern;
					}
					break;
			}
			return format;
		}
		/// <summary>
		/// Groups runs of the same format character into segments, such as "HH", ":", "mm". Text in
		/// single quotes is wrapped in char 255 markers so TextPart treats it as a non-editable
		/// literal. Returns the joined segment texts.
		/// </summary>
		private string TextParse(Graphics gr, DateTime value) 
		{
			m_TextParts.Clear();
			string format = GetFormat();
			// The appended char 255 differs from the last real character, which forces the final
			// run to be flushed; the marker itself is never added.
			format = format+(char)255;
			char last = (char)255;
			string str = "";
			bool delimLit = false;
			foreach(char ch in format)
			{
				if(ch=='\'')
				{
					if(delimLit)
						str = str + (char)255;
					delimLit=!delimLit;
					if(str!=null && str.Length>0)
					{
						m_TextParts.Add(new TextPart(gr, value, str, this.Font));
						str="";
					}
					if(delimLit)
						str = str + (char)255;
					continue;
				}
				if(delimLit) 
				{
					str=str+ch;
					continue;
				}
				if((ch!=last) && str != null && str.Length > 0)
				{
					m_TextParts.Add(new TextPart(gr, value, str, this.Font));
					str="";
				}
				str=str+ch;
				last=ch;
			}
			System.Text.StringBuilder sb  = new System.Text.StringBuilder();
			foreach(TextPart p in m_TextParts) 
			{
				sb.Append(p.Text);
			}
			return sb.ToString();
		}
		/// <summary>
		/// Only acts when m_doParse is false. It re-reads the year segment's text in invariant
		/// month-day-year form and clamps the result to the picker's MinDate and MaxDate years. If
		/// parsing fails it keeps the current year.
		/// </summary>
		private void ValidateYear()
		{
			if(!m_doParse)
			{
				TextPart yearPart=null;
				foreach(TextPart p in m_TextParts)
				{
					if(p.Format.IndexOf("y")>=0)
					{
						yearPart=p;
						break;
					}
				}
				if(yearPart!=null)
				{
					DateTime value = m_dateTimeComboBox.Value;
					int year = value.Year;
					try
					{
						DateTime result=Convert.ToDateTime(value.Month+"-"+value.Day+"-"+yearPart.Text+" "+value.Hour+":"+value.Minute+":"+value.Second, System.Globalization.DateTimeFormatInfo.InvariantInfo);
						year = result.Year;
						if(year<m_dateTimeComboBox.MinDate.Year)
							year = m_dateTimeComboBox.MinDate.Year;
						else if(year>m_dateTimeComboBox.MaxDate.Year)
							year = m_dateTimeComboBox.MaxDate.Year;
					}
					catch
					{
					}
					m_dateTimeComboBox.Value=new DateTime(year, value.Month, value.Day, value.Hour, value.Minute, value.Second);
					m_doParse=true;
					Invalidate();
				}
			}
			m_doParse=true;
		}

		/// <summary>
		/// Sets default appearance.
		/// </summary>
		/// <param name="p">UIElementAppearance.</param>
		internal override void SetDefaultAppearance(UIElementAppearance p, Themes.UIStyle style)
		{
			// Ignores both parameters and sets only the text alignment that DrawEditableText reads
			// when placing segments.
			m_textAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Releases the resources used by the control.
		/// </summary>
		/// <param name="disposing">Set to true if called from the Dispose method. False if called from the finalizer.</param>
		protected override void Dispose(bool disposing) 
		{
			// Frees the five cached brushes before the base class releases its own resources.
			if (disposing) 
			{
				if (m_selectedBackBrush != null) 
				{
					m_selectedBackBrush.Dispose();
					m_selectedBackBrush = null;
				}
				if (m_selectedForeBrush != null) 
				{
					m_selectedForeBrush.Dispose();
					m_selectedForeBrush = null;
				}
				if (m_saturdayBrush != null) 
				{
					m_saturdayBrush.Dispose();
					m_saturdayBrush = null;
				}
				if (m_sundayBrush != null) 
				{
					m_sundayBrush.Dispose();
					m_sundayBrush = null;
				}
				if (m_actualBrush != null) 
				{
					m_actualBrush.Dispose();
					m_actualBrush = null;
				}
			}
			base.Dispose(disposing);
		}
		#endregion
	}
	/// <summary>
	/// One segment of the formatted value: its format, rendered text, measured size and whether it
	/// can be edited. It is only built by TextParse, which never passes an empty format.
	/// </summary>
	internal class TextPart
	{
		public TextPart(Graphics gr, DateTime date, string format, Font f)
		{
			// The order matters here. IsEditable must be set from the raw format before
			// CorrectFormat strips the literal markers, and Text depends on both.
			IsEditable=IsDatePart(format);
			Format=CorrectFormat(format);
			Text=ToString(date, null);
			Size=Renvaren.Drawing.GraphicsEx.MeasureStringEx(gr, Text, f);
		}
		public TextPart(Graphics gr, DateTime date, string format, Font f, System.Globalization.DateTimeFormatInfo fi)
		{
			IsEditable=IsDatePart(format);
			Format=CorrectFormat(format);
			Text=ToString(date, fi);
			Size=Renvaren.Drawing.GraphicsEx.MeasureStringEx(gr, Text, f);
		}
		private string ToString(DateTime date, System.Globalization.DateTimeFormatInfo fi)
		{
			// Separators and literals render as their format text. Editable parts are formatted
			// with the given culture info (current culture when null) and trimmed.
			if(!IsEditable)
				return Format;
			return date.ToString(Format, fi).Trim();
		}
		private bool IsDatePart(string f)
		{
			// A leading char 255 marks a quoted literal, which is never editable even if it
			// contains date letters.
			if(f[0]==(char)255)
				return false;
			if(f.IndexOfAny(dateTimeFormats)>=0)
			{
				return true;
			}
			return false;
		}
		private string CorrectFormat(string f)
		{
			// A lone character such as "d" would be read by .NET as a standard format, so a
			// leading space makes it a custom one. ToString trims the space off again.
			if(f.Length==1 && IsEditable == true)
				return " "+f;
			else if(f[0]==(char)255 && f[f.Length-1]==(char)255)
			{
				string res = f.Substring(1, f.Length-2);
				return res;
			}
			return f;
		}
		public string Format;
		public Size Size;
		public bool IsEditable;
		public string Text;
		
		/// <summary>
		/// Letters that make an unquoted segment editable; a segment like "." or ", " has none of
		/// them.
		/// </summary>
		private static char[] dateTimeFormats = new char[] { 'd', 'M', 'y', 'm', 'h', 'H', 's', 't' };
	}
}
