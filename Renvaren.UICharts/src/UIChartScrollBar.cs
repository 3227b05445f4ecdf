/*
 * Supports chart axes: scroll bars oriented from their axis, strips shaded over value ranges,
 * level reference lines, label settings and date-time unit and format choices. Strips and levels
 * live in collections owned by a UIAxis. Their draw methods read the axis VisibleRange and map
 * values with ValueToPixelPosition. Property setters report only real changes, passing a
 * PropertyChangedFlags value to the owning axis or invalidating the chart. Level pens fall back
 * from the level to its collection and then to one static default pen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;

namespace Renvaren.UICharts
{
//##################################################################
//#                     UIChartScrollBar
//##################################################################	
	public class UIChartScrollBar : UIScrollBar
	{
		/// <summary>
		/// An argument axis gets a horizontal bar; any other axis gets a vertical one.
		/// </summary>
		public UIChartScrollBar(UIAxis axis) : base(axis.IsArgumentAxis ? Orientation.Horizontal : Orientation.Vertical)
		{
		}
	}

	internal class UIChartPreviewBar : UIChartScrollBar
	{ 
		public UIChartPreviewBar(UIAxis axis) : base(axis)
		{
		}
	}

	/// <summary>
	/// A mutable pair of near and far integer amounts whose Total is their sum; the Add overloads
	/// and SetMinimum change both sides in place.
	/// </summary>
	internal struct Offsets
	{
		public int Near;
		public int Farther;
		/// <summary>
		/// Being a readonly static struct field, calling Add or SetMinimum on Empty itself works on
		/// a copy, so it stays (0, 0).
		/// </summary>
		public static readonly Offsets Empty = new Offsets(0, 0);
		
		public Offsets(int near, int farther)
		{
			this.Near = near;
			this.Farther = farther;
		}
		
		public Offsets(Offsets o)
		{
			this.Near = o.Near;
			this.Farther = o.Farther;
		}
		
		public int Total
		{
			get
			{
				return Near + Farther;
			}
		}
		
		/// <summary>
		/// Clamps each side on its own, so (-2, 5) with SetMinimum(0) becomes (0, 5).
		/// </summary>
		public void SetMinimum(int min)
		{
			if(this.Near < min)
				this.Near = min;
			if(this.Farther < min)
				this.Farther = min;
		}
		
		public void Add(int value)
		{
			this.Near += value;
			this.Farther += value;
		}
		
		public void Add(Offsets value)
		{
			this.Near += value.Near;
			this.Farther += value.Farther;
		}
#region Overrides

		public static bool operator == ( Offsets p1, Offsets p2 )
		{
			return p1.Near == p2.Near && p1.Farther == p2.Farther;
		}

		public static bool operator != ( Offsets p1, Offsets p2 )
		{
			return p1.Near != p2.Near || p1.Farther != p2.Farther;
		}

		/// <summary>
		/// Only a boxed Offsets can match; any other object, null included, gives false.
		/// </summary>
		public override bool Equals( object other )
		{
			return other is Offsets && ( (Offsets) other ).Near == Near && ( (Offsets) other ).Farther == Farther;
		}


		// Returns a hascode for this structure.
		public override int GetHashCode()
		{
			// Shifts Farther up 15 bits and ORs in Near, so (Near 3, Farther 2) hashes to 65536 |
			// 3 = 65539; equal pairs always hash alike.
			return Farther << 15 | Near;
		}
#endregion
	}

	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class Strip : UIBrush
	{
		/// <summary>
		/// The value range the strip covers; DrawHorizontal and DrawVertical skip a strip whose
		/// range is empty or lies outside the axis visible range.
		/// </summary>
		private ValueRange m_range = ValueRange.NULL;
		private bool m_bVisible = true;
	
		public Strip() 
		{

		}
		
		public ValueRange Range
		{
			get 
			{
				return m_range;
			}
			set
			{
				// Raises BrushProperty.All only on a real change, so assigning the same range
				// causes no redraw request.
				if(m_range != value)
				{
					m_range = value;
					base.OnPropertyChanged(BrushProperty.All);
				}
			}
		}
		
		[System.ComponentModel.DefaultValue(true)]
		public bool Visible
		{
			get 
			{
				return m_bVisible;
			}
			set
			{
				if(m_bVisible != value)
				{
					m_bVisible = value;
					base.OnPropertyChanged(BrushProperty.All);
				}
			}
		}
	}

	/// <summary>
	/// Holds the strips of one axis; inserting or removing a strip, or changing Visible,
	/// invalidates the owner's chart.
	/// </summary>
	public class StripCollection : System.Collections.CollectionBase, Renvaren.UIElements.IUISerializable
	{
		internal UIAxis m_owner;
		private bool m_bVisible = true;

		public StripCollection( UIAxis owner ) 
		{
			m_owner = owner;
		}
		internal void Dispose()
		{
			int Count = base.Count;
			// Entries go through InnerList, which bypasses the CollectionBase hooks, so the chart
			// is not invalidated once per strip while disposing.
			for(int i = 0; i < Count; i++)
			{
				Strip st = InnerList[i] as Strip;
				if(st != null)
				{
					// The slot is cleared before the strip is disposed, leaving no disposed strip
					// reachable through the collection.
					InnerList[i] = null;
					st.Dispose();
				}
			}
			base.OnClear();
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool Visible
		{
			get 
			{
				return m_bVisible;
			}
			set
			{
				if(m_bVisible != value)
				{
					m_bVisible = value;
					// Hiding or showing every strip repaints the chart through the owning axis.
					m_owner.m_chart.Invalidate();
				}
			}
		}

		// COLLECTION STUFF //////////////////
		public int GetChildIndex(Strip child)
		{
			return List.IndexOf(child);
		}

		public int IndexOf(Strip value)
		{
			return List.IndexOf(value);			
		}

		public bool Contains(Strip value)
		{
			return List.Contains( value );
		}

		public int Add(Strip value)
		{
			return List.Add( value );
		}

		public void Insert(int index, Strip value)
		{
			List.Insert(index, value);
		}

		public void Remove(Strip value)
		{
			List.Remove(value);
		}

		public Strip this[int index] 
		{
			get
			{
				// An out-of-range index reads as null instead of throwing, and the setter below
				// silently ignores it.
				if(index >= 0 && index < this.List.Count)
					return (Strip) this.InnerList[index];
				return null; 
			}
			set
			{
				if(index >= 0 && index < this.List.Count)
					this.List[index] = value; 
			}
		}

		/// <summary>
		/// The chart is invalidated only when the inserted object is a Strip.
		/// </summary>
		protected override void OnInsertComplete( int index, object value )
		{
			Strip _strip = value as Strip;
			if(_strip != null)
			{
				m_owner.m_chart.Invalidate();
			}
			base.OnInsertComplete(index, value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			Strip _strip = value as Strip;
			if(_strip != null)
			{
				m_owner.m_chart.Invalidate();
			}
			base.OnRemoveComplete(index, value);
		}

		/// <summary>
		/// Draws each visible strip as a full-height band between x1 and x2, clipped to the axis
		/// visible range.
		/// </summary>
		internal void DrawHorizontal(UIPaintEventArgs e, UIAxis axis, 
			int x1, int y1, int x2, int y2) 
		{
			if(!m_bVisible)
				return;

			double amin = axis.VisibleRange.m_min;
			double amax = axis.VisibleRange.m_max;

			double fMin;
			double fMax;
			int ix1;
			int ix2;
			int iLen;

			foreach(Strip _strip in InnerList)
			{
				if(_strip.Visible == false)
					continue;

				fMin = _strip.Range.m_min;
				fMax = _strip.Range.m_max;
				ix1 = x1;
				ix2 = x2;
				// A strip wholly below or above the visible range is skipped.
				if(fMin > amax || fMax < amin)
					continue;
				if(fMax-fMin == 0)	// band with no real relevance to axis
					continue;

				// Only an edge inside the visible range is mapped to pixels; an edge beyond it
				// stays at the plot border, so with a visible range of 0..100 a strip of 20..150
				// runs from the pixel of 20 to x2.
				if(fMin > amin)
				{
					ix1 = axis.ValueToPixelPosition(fMin);
				}
				if(fMax < amax)
				{
					ix2 = axis.ValueToPixelPosition(fMax);
				}

				iLen = ix2 - ix1;
				// Skips bands that map to zero or negative width.
				if(iLen <= 0)
					continue;

                _strip.Draw(e, new Rectangle(ix1, y1, iLen, y2 - y1));
			}
		}

		/// <summary>
		/// Vertical form of DrawHorizontal: bands span x1 to x2 and are clipped vertically.
		/// </summary>
		internal void DrawVertical(UIPaintEventArgs e, UIAxis axis, 
			int x1, int y1, int x2, int y2)
		{
            if (!m_bVisible)
                return;

            double amin = axis.VisibleRange.m_min;
            double amax = axis.VisibleRange.m_max;

            double fMin;
            double fMax;
            int iy1;
            int iy2;
            int iLen;

            foreach (Strip _strip in InnerList)
            {
                if (_strip.Visible == false)
                    continue;

                fMin = _strip.Range.m_min;
                fMax = _strip.Range.m_max;
                iy1 = y1;
                iy2 = y2;
                if (fMin > amax || fMax < amin)
                    continue;
                if (fMax - fMin == 0)	// band with no real relevance to axis
                    continue;

                // The strip minimum sets the bottom edge iy2 and the maximum sets the top edge
                // iy1, so higher values sit higher on screen.
                if (fMin > amin)
                {
                    iy2 = axis.ValueToPixelPosition(fMin);
                }
                if (fMax < amax)
                {
                    iy1 = axis.ValueToPixelPosition(fMax);
                }

                // A positive length needs the pixel of the maximum to be above the pixel of the
                // minimum; any other result skips the strip.
                iLen = iy2 - iy1;
                if (iLen <= 0)
                    continue;

                _strip.Draw(e, new Rectangle(x1, iy1, x2 - x1, iLen));
            }
		}

		/// <summary>
		/// Items are read and written under the "Strips" element by UIReader and UIWriter.
		/// </summary>
		public void ReadXml(UIReader reader)
		{
			reader.ReadCollection(this, "Strips", null);
		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteCollection(this, name, "Strips", true);
		}
	}

	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class Level : IDisposable, IThemeable
	{
		/// <summary>
		/// Set by LevelCollection on insert and cleared on remove; while null, setters raise no
		/// notification and appearance falls back to the shared default pen.
		/// </summary>
		internal LevelCollection m_owner;
		private double m_value;
		/// <summary>
		/// Stays null until a setter or the Pen property needs it; while null, drawing uses the
		/// collection pen.
		/// </summary>
		internal Pen m_pen = null;

		public Level()
		{

		}
		
		public Level(double value)
		{
			m_value = value;
		}

		public Level(double value, Color color)
		{
			m_value = value;
			Pen.Color = color;
		}

		/// <summary>
		/// Disposes only the level's own pen, which makes the level fall back to the collection pen
		/// again.
		/// </summary>
		public void Dispose()
		{
			if(m_pen != null)
			{
				m_pen.Dispose();
				m_pen = null;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.DefaultValue(0)]
		public double Value
		{
			get
			{
				return m_value;
			}
			set
			{
				if(m_value != value)
				{
					m_value = value;
				    // A level outside any collection changes silently; inserting it later raises a
				    // ViewChange through the collection.
				    if(m_owner != null)
				        m_owner.m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Level.Value");
				}
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public Color Color
		{
			get 
			{
				// A missing pen or a fully transparent pen colour means the level shows the owner
				// colour, or the default pen colour when it has no owner.
				if(m_pen == null || m_pen.Color.A <= 0)
				{
				    if(m_owner == null)
				        return LevelCollection.m_defaultPen.Color;
					return m_owner.Color;
				}
				return m_pen.Color;
			}
			set
			{
				// When the level already shows a transparent colour and the new one is transparent
				// too, nothing is stored or raised.
				if(Color.A == 0 && value.A == 0)
					return;

				// Compares against the shown colour, which may be inherited, so setting a level to
				// its owner colour does not create a pen.
				if(this.Color != value)
				{
					Pen.Color = value;
				    if(m_owner != null)
				        m_owner.m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Level.Color");
				}
			}
		}

		[System.ComponentModel.DefaultValue(1)]
		[System.Xml.Serialization.XmlAttribute]
		public int Thickness
		{
			get 
			{
                if (m_pen == null)
                {
                    return m_owner == null ? 1 : m_owner.Thickness;
                }
                // The pen width is a float and is truncated here, so 2.7 reads as 2.
                return (int)m_pen.Width;
			}
			set
			{
				if(this.Thickness != value)
				{
					Pen.Width = value;
				    if(m_owner != null)
				        m_owner.m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Level.Thickness");
				}
			}
		}

		[System.ComponentModel.DefaultValue(DashStyle.Solid)]
		[System.Xml.Serialization.XmlAttribute]
		public DashStyle Style
		{
			get 
			{
			    // Without its own pen a level reports Solid.
			    return m_pen == null ? DashStyle.Solid : m_pen.DashStyle;
			}
			set
			{
				if(Style != value)
				{
					Pen.DashStyle = value;
				    if(m_owner != null)
				        m_owner.m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Level.Style");
				}
			}
		}

		/// <summary>
		/// Created on first use with the colour the level currently shows, so a pen made only for
		/// thickness or style still draws in the owner colour.
		/// </summary>
		internal Pen Pen
        {
            get { return m_pen ?? (m_pen = new Pen(this.Color)); }
        }

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}

		public void Copy(object themeObject)
		{
			Level theme = themeObject as Level;
			if(theme == null)
				return;
		}
	}

	/// <summary>
	/// Holds the levels of one axis plus an optional shared pen; drawing uses each level's own pen
	/// when it has one, otherwise this collection's pen, otherwise m_defaultPen.
	/// </summary>
	public class LevelCollection : System.Collections.CollectionBase, Renvaren.UIElements.IUISerializable
	{
		internal UIAxis m_axis;
		/// <summary>
		/// Created on first change of Color or Thickness; until then Color and Thickness report the
		/// default pen colour and 1.
		/// </summary>
		private Pen m_pen = null;
		private bool m_bVisible = true;

		public LevelCollection( UIAxis owner ) 
		{
			m_axis = owner;
		}

		internal void Dispose()
		{
			int Count = base.Count;
			for(int i = 0; i < Count; i++)
			{
				Level lv = InnerList[i] as Level;
				if(lv != null)
				{
					InnerList[i] = null;
					lv.Dispose();
				}
			}
			// Only the collection's own pen is disposed; the static m_defaultPen is left intact.
			if(m_pen != null)
			{
				m_pen.Dispose();
				m_pen = null;
			}
			base.OnClear();
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool Visible
		{
			get 
			{
				return m_bVisible;
			}
			set
			{
				if(m_bVisible != value)
				{
					m_bVisible = value;
				    m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Visible");
				}
			}
		}

		public Color Color
		{
			get 
			{
				return m_pen == null ? m_defaultPen.Color : m_pen.Color;
			}
			set
			{
				if(this.Color != value)
				{
					this.Pen.Color = value;
				    m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Color");
				}
			}
		}

		[System.ComponentModel.DefaultValue(1)]
		public int Thickness
		{
			get 
			{
				return m_pen == null ? 1 : (int)m_pen.Width;
			}
			set
			{
				if(this.Thickness != value)
				{
					Pen.Width = value;
				    m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Width");
				}
			}
		}

		private Pen Pen
        {
            // A new pen starts with the default colour and width 1, so setting only Thickness
            // keeps the default colour.
            get { return m_pen ?? (m_pen = new Pen(m_defaultPen.Color)); }
        }

		// COLLECTION STUFF //////////////////
		public int GetChildIndex(Level child)
		{
			return List.IndexOf(child);
		}
		public int IndexOf(Level value)
		{
			return List.IndexOf(value);			
		}

		public bool Contains(Level value)
		{
			return List.Contains( value );
		}

		public int Add(Level value)
		{
			return List.Add( value );
		}

		/// <summary>
		/// Wraps the value in a new Level; adding it runs OnInsertComplete like any other insert.
		/// </summary>
		public int Add(double value)
		{
			return List.Add(new Level(value));
		}

		public int Add(double value, Color color)
		{
			return List.Add( new Level(value, color));
		}

		public void Insert(int index, Level value)
		{
			List.Insert(index, value);
		}

		public void Remove(Level value)
		{
			List.Remove(value);
		}

		public Level this[int index] 
		{
			get
			{
				if(index >= 0 && index < this.List.Count)
					return (Level) this.InnerList[index];
				return null; 
			}
			set
			{
				if(index >= 0 && index < this.List.Count)
					this.List[index] = value;
			}
		}

		protected override void OnInsertComplete( int index, object value )
		{
			Level _level = value as Level;
			if(_level != null)
			{
				// Setting the back-reference lets the level's setters notify the axis and its
				// Color and Thickness fall back to this collection.
				_level.m_owner = this;
				m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Add");
			}
			base.OnInsertComplete(index, value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			Level _level = value as Level;
			if(_level != null)
			{
                // A removed level loses its owner, so later changes to it raise nothing and its
                // colour falls back to the default pen.
                _level.m_owner = null;
                m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Remove");
			}
			base.OnRemoveComplete(index, value);
		}

		/// <summary>
		/// Draws vertical lines from y1 to y2 at each level value within the visible range,
		/// inclusive of both bounds.
		/// </summary>
		internal void DrawHorizontal(Graphics g, 
			int x1, int y1, int x2, int y2) 
		{
            if (!m_bVisible)
                return;

            ValueRange av = m_axis.VisibleRange;
            // The collection pen when one exists, otherwise the shared default pen.
            Pen pen = m_pen ?? m_defaultPen;

            int iValue;
            // On a numeric scale whose visible range straddles zero, a zero line is drawn first
            // with the collection pen; for -10..10 it sits at the pixel of 0.
            if (av.m_min < 0 && av.m_max > 0 && m_axis.ScaleType == ScaleType.Numeric)
            {
                iValue = m_axis.ValueToPixelPosition(0);
                g.DrawLine(pen, iValue, y1, iValue, y2);
            }

            double fValue;
            int iCoord;

            // Iterates the axis's m_levels collection rather than InnerList.
            foreach (Level _level in m_axis.m_levels)
            {
                fValue = _level.Value;
                if (av.m_min > fValue || av.m_max < fValue)
                    continue;

                iCoord = m_axis.ValueToPixelPosition(fValue);
                // A level that has its own pen draws with it; one without a pen uses the
                // collection or default pen.
                g.DrawLine(_level.m_pen == null ? pen : _level.m_pen, iCoord, y1, iCoord, y2);
            }
		}

		internal void DrawVertical(Graphics g, 
			int x1, int y1, int x2, int y2) 
		{
            if (!m_bVisible)
                return;

            ValueRange av = m_axis.VisibleRange;
            AxisLabels ll = m_axis.Labels;
            // The same pen choice as DrawHorizontal.
            Pen pen = m_pen ?? m_defaultPen;
            
            int iCount = InnerList.Count;
            double fValue;
            int iCoord;

            if (av.m_min < 0 && av.m_max > 0 && m_axis.ScaleType == ScaleType.Numeric)
            {
                iCoord = m_axis.ValueToPixelPosition(0);
                g.DrawLine(pen, x1, iCoord, x2, iCoord);
            }

            for (int i = 0; i < iCount; i++)
            {
                Level _level = InnerList[i] as Level;
                fValue = _level.Value;
                // Uses strict bounds, so a level equal to the visible minimum or maximum is not
                // drawn here.
                if (av.m_min >= fValue || av.m_max <= fValue)
                    continue;
                iCoord = m_axis.ValueToPixelPosition(fValue);
                g.DrawLine(_level.m_pen == null ? pen : _level.m_pen, x1, iCoord, x2, iCoord);
            }
		}

		/// <summary>
		/// One pen shared by every collection that has no pen of its own and by unowned levels
		/// reading their colour.
		/// </summary>
		static internal Pen m_defaultPen = new Pen(Color.DarkGray);

		public void ReadXml(UIReader reader)
		{
			reader.ReadCollection(this, "Levels", null);
		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteCollection(this, name, "Levels", true);
		}
	}

	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class OptionsBase : IThemeable
	{
		/// <summary>
		/// Internal so DateTimeOptions can turn auto mode off directly, without raising the
		/// AutoUnitMode change.
		/// </summary>
		internal bool m_autoUnitMode = true;

		[System.ComponentModel.DefaultValue(true)]
		[System.Xml.Serialization.XmlAttribute]
		public bool AutoUnitMode
		{
			get 
			{
				return m_autoUnitMode;
			}
			set
			{
				if(m_autoUnitMode != value)
				{
					m_autoUnitMode = value;
					OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "OptionsBase.AutoUnitMode");
				}
			}
		}

		public event ChartPropertyChangedHandler PropertyChanged;

		protected virtual void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			// Raises the event only when there are subscribers.
			if(PropertyChanged != null)
				PropertyChanged(this, new ChartPropertyChangedEventArgs(change, propertyName));
		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}

		public virtual void Copy(object themeObject)
		{
			return;
		}
	}

	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class AxisLabels : BaseLabelObject
	{
        private AxisLabelDisplay m_displayType = AxisLabelDisplay.NextToAxis;
        private UIAxis m_axis;
		private int m_labelStep = 1;
		private AxisLabelPosition m_position;
		private string m_format;

		private Color m_highlightBackColor = Color.Empty;
		private Color m_highlightForeColor = Color.Empty;

        internal int m_distanceFromAxis = 1;
        internal int m_highlightTextHPadding = 2;
		internal int m_highlightTextVPadding = 2;


		internal AxisLabels() : this(null)
		{
		}

		internal AxisLabels(UIAxis axis)
		{
			m_axis = axis;
			// Theme styling is applied only when an axis is given.
			if(m_axis != null)
				UIThemeManager.CurrentTheme.ApplyStyle(this);
		}


		[System.ComponentModel.DefaultValue(AxisLabelDisplay.NextToAxis)]
		[System.Xml.Serialization.XmlAttribute]
		public AxisLabelDisplay DisplayType
		{
			get { return m_displayType; }
			set 
			{ 
				if(m_displayType != value) 
				{
					m_displayType = value;
					base.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Labels.DisplayType");
				} 
			}
		}

		private bool ShouldSerializeDisplayType()
		{
			return m_displayType != AxisLabelDisplay.NextToAxis;
		}

		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.DefaultValue(AxisLabelPosition.OnTickmarkCenter)]
		public AxisLabelPosition Position
		{
			get
			{
				return m_position;
			}
			set
			{
				if(m_position != value)
				{
					m_position = value;
					base.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.Position");
				}
			}
		}

		private bool ShouldSerializePosition()
		{
			return m_position != AxisLabelPosition.OnTickmarkCenter;
		}

		[System.ComponentModel.DefaultValue(1)]
		[System.Xml.Serialization.XmlAttribute]
		public int Step
		{
			get 
			{
                return m_labelStep;
			}
			set
			{
                // Values below 1 are clamped, so 0 or -3 become 1 before the change check.
                if (value < 1)
                    value = 1;

                if(m_labelStep != value)
                {
                    m_labelStep = value;
                    base.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.Step");
                }
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string StringFormat
		{
			get
			{
                return m_format;
			}
            set
            {
                if (m_format != value)
                {
                    m_format = value;
                    base.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.StringFormat");
                }
            }
		}

		private bool ShouldSerializeStringFormat()
		{ 
            // A null or empty format is not serialized.
            return !string.IsNullOrEmpty(m_format); 
		}

		private void ResetStringFormat()
		{
            this.StringFormat = null;
		}

        [System.ComponentModel.DefaultValue(1)]
        [System.Xml.Serialization.XmlAttribute]
        public int DistanceFromAxis
        {
            get
            {
                return m_distanceFromAxis;
            }
            set
            {
                if (m_distanceFromAxis != value)
                {
                    m_distanceFromAxis = value;
                    base.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.DistanceFromAxis");
                }
            }
        }

		[System.Xml.Serialization.XmlAttribute]
		public Color HighlightForeColor
		{
			get
			{
				return m_highlightForeColor;
			}
			set
			{
				if(m_highlightForeColor != value)
				{
					m_highlightForeColor = value;
					// Highlight colours only repaint the axis and raise no property change.
					m_axis.Invalidate();
				}
			}
		}

		private bool ShouldSerializeHighlightForeColor()
		{
			return m_highlightForeColor != Color.Empty;
		}

		[System.Xml.Serialization.XmlAttribute]
		public Color HighlightBackColor
		{
			get
			{
				return m_highlightBackColor;
			}
			set
			{
				if(m_highlightBackColor != value)
				{
					m_highlightBackColor = value;
					m_axis.Invalidate();
				}
			}
		}

		private bool ShouldSerializeHighlightBackColor()
		{
			return m_highlightBackColor != Color.Empty;
		}

		protected override void OnPropertyChanged(PropertyChangedFlags changeType, string propertyName)
		{
			// Forwards changes to the axis when there is one, and does not call the base method.
			if(m_axis != null)
				m_axis.OnPropertyChanged(changeType, propertyName);
		}

		public override void Copy(object themeObject)
		{
			AxisLabels theme = themeObject as AxisLabels;
			if(theme == null)
				return;

			// Fields are assigned directly, bypassing the setters, so copying a theme raises no
			// change notifications.
			m_labelStep = theme.m_labelStep;
			m_format = theme.m_format;
			m_position = theme.m_position;
			m_displayType = theme.m_displayType;
			m_distanceFromAxis = theme.m_distanceFromAxis;
			m_highlightForeColor = theme.m_highlightForeColor;
			m_highlightBackColor= theme.m_highlightBackColor;
			// The brush is copied; the font is shared by reference with the theme object.
			base.Copy(theme);
		}

		internal int FontHeight
		{
			get
			{
				// The height is cached while nonzero; Scale resets it to zero so the next read
				// measures again.
				if(m_fontHeight == 0)
				{
					using(UIGraphics g = m_axis.m_chart.CreateGraphicsEx())
					{
                        // Measures "Qq" to cover both ascenders and descenders, then adds 0.999
                        // before truncating to round up: 13.2 becomes 14, while 13.0 stays 13.
                        m_fontHeight = (int)(g.Graphics.MeasureString("Qq", this.Font).Height + 0.999);
					}
				}
				return m_fontHeight;
			}
		}

		internal override SolidBrush DefaultForeBrush
		{
			get
			{
				// Uses the chart's current fore brush when the axis is attached to a chart,
				// otherwise the static default brush.
				if(m_axis.m_chart != null)
					return m_axis.m_chart.ActualDrawObjects.ForeBrush;
				return m_defaultForeBrush;
			}
		}

		internal override Font DefaultFont
		{
			get
			{
				// Takes the font from the chart's view template when attached, otherwise from the
				// default template.
				if(m_axis.m_chart != null)
					return m_axis.m_chart.ViewTemplate.DefaultAxisFont;
				return ChartTemplate.Default.DefaultAxisFont;
			}
		}

		protected internal virtual void Scale(float fx)
		{
			m_fontHeight = 0;
			// Each value is scaled and truncated: with fx 1.5, a distance of 1 stays 1 and
			// paddings of 2 become 3.
			m_distanceFromAxis = (int) (m_distanceFromAxis * fx);
			m_highlightTextVPadding = (int) (m_highlightTextVPadding * fx);
			m_highlightTextHPadding = (int) (m_highlightTextHPadding * fx);
		}
	}

	public class DateTimeOptions : OptionsBase
	{
		private UIAxis m_axis = null;

		private DateTimeMeasurementUnit m_dateTimeMeasurementUnit = DateTimeMeasurementUnit.Hour;
		private DateTimeMeasurementUnit m_dateTimeGridAlignment = DateTimeMeasurementUnit.Undefined;

		private System.DayOfWeek m_startWeekDay = System.DayOfWeek.Monday;

		internal DateTimeOptions(UIAxis axis)
		{
			m_axis = axis;
		}

		[System.ComponentModel.DefaultValue(DateTimeMeasurementUnit.Hour)]
		[System.Xml.Serialization.XmlAttribute]
		public DateTimeMeasurementUnit MeasurementUnit
		{
			get
			{
				return m_dateTimeMeasurementUnit;
			}
			set
			{
				if(m_dateTimeMeasurementUnit != value)
				{
					// Choosing a unit explicitly switches auto mode off through the field, so only
					// MeasurementUnitChange is raised.
					m_autoUnitMode = false;
					m_dateTimeMeasurementUnit = value;
					OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "DateTimeOptions.MeasurementUnit");
				}
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.DefaultValue(DateTimeMeasurementUnit.Undefined)]
		public DateTimeMeasurementUnit GridSpacing
		{
			get
			{
				return m_dateTimeGridAlignment;
			}
			set
			{
				if(m_dateTimeGridAlignment != value)
				{
					m_dateTimeGridAlignment = value;
					OnPropertyChanged(PropertyChangedFlags.GridSpaceChange, "DateTimeOptions.GridSpacing");
				}
			}
		}

		[System.ComponentModel.DefaultValue(false)]
		[System.Xml.Serialization.XmlAttribute]
		public bool WorkdaysOnly
		{
			get
			{
				// WorkdaysOnly is stored as a flag on the owning axis, not in this object.
				return (m_axis.m_flags & AxisInternalFlags.WorkdaysOnly) == AxisInternalFlags.WorkdaysOnly;
			}
			set
			{
				// A notification is raised only when SetFlag returns true.
				if(m_axis.SetFlag(AxisInternalFlags.WorkdaysOnly, value))
				{
					OnPropertyChanged(PropertyChangedFlags.GridSpaceChange, "DateTimeOptions.WorkdaysOnly");
				}
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.DefaultValue(System.DayOfWeek.Monday)]
		public System.DayOfWeek StartWeekDay
		{
			get { return m_startWeekDay; }
			set
			{
				if(m_startWeekDay != value)
				{
					m_startWeekDay = value;
					OnPropertyChanged(PropertyChangedFlags.GridSpaceChange, "DateTimeOptions.StartWeekDay");
				}
			}
		}

		protected override void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			// Listeners of this object's own event hear the change first; the owning axis is told
			// after them.
			base.OnPropertyChanged (change, propertyName);
			if(m_axis != null)
				m_axis.OnPropertyChanged(change, propertyName);
		}

		/// <summary>
		/// Picks the time unit for axis ticks. With more than ten points the range is divided by
		/// the point count, otherwise by 60, to give the per-tick span; the first unit that
		/// keeps the span under its threshold wins. Each comparison divides by the enum value, so
		/// the enum values must be unit lengths in the same scale as dateRange.
		/// </summary>
		internal double CalculateMeasurementUnits(double dateRange)
		{
			// The stored unit is used only when auto mode is off and a unit other than Undefined
			// is set.
			if(this.AutoUnitMode || m_dateTimeMeasurementUnit == DateTimeMeasurementUnit.Undefined)
			{
				// With 10 or fewer series the range is divided by 60 instead of by the series
				// count; a zero range gives 0 and so picks Second.
				double dTickscount = m_axis.m_series.Count > 10 ? dateRange / m_axis.m_series.Count : dateRange / 60;
				if(dTickscount / (double) DateTimeMeasurementUnit.Second < 60)
					return (double) DateTimeMeasurementUnit.Second;
				if(dTickscount / (double) DateTimeMeasurementUnit.Minute < 60)
					return (double) DateTimeMeasurementUnit.Minute;
				if(dTickscount / (double) DateTimeMeasurementUnit.Hour	< 24)
					return (double) DateTimeMeasurementUnit.Hour	;
				if(dTickscount / (double) DateTimeMeasurementUnit.Day	< 3)
					return (double) DateTimeMeasurementUnit.Day	;
				// 365 / 7 is integer division, so the week threshold is 52.
				if(dTickscount / (double) DateTimeMeasurementUnit.Week	< 365 / 7)
					return (double) DateTimeMeasurementUnit.Week	;
				return (double) DateTimeMeasurementUnit.Year;
			}
			return (double) m_dateTimeMeasurementUnit;
		}

		internal string CalculateFormat(double measurementUnits)
		{
			// Thresholds are tested from the largest unit down, so the first unit the value
			// reaches picks the format.
			if(measurementUnits >= (double) DateTimeMeasurementUnit.Year)
				return "yyyy";
			if(measurementUnits >= (double) DateTimeMeasurementUnit.Month)
				return "MM-yyyy";
			if(measurementUnits >= (double) DateTimeMeasurementUnit.Day)
				return "dd.MM.yy";
			if(measurementUnits >= (double) DateTimeMeasurementUnit.Hour)
				return "dd.MM HH:00";
			// Anything below an hour gets minute precision.
			return "dd.MM HH:mm";
		}

		public override void Copy(object themeObject)
		{
			DateTimeOptions theme = themeObject as DateTimeOptions;
			if(theme == null)
				return;
			// Fields are copied directly without notifications; WorkdaysOnly lives in the axis
			// flags and is not part of this copy.
			m_autoUnitMode = theme.m_autoUnitMode;
			m_dateTimeGridAlignment = theme.m_dateTimeGridAlignment;
			m_dateTimeMeasurementUnit = theme.m_dateTimeMeasurementUnit;
			m_startWeekDay = theme.m_startWeekDay;
		}
	} // end <class DateTimeOptions>
} // end <namespace Renvaren.UICharts>
