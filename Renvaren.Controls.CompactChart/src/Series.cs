/*
 * Holds one chart series: display settings, colours, formatting, a value source behind the
 * indexer, and a cache of converted values. Chart code calls CacheValues before drawing and then
 * reads GetCachedValue, Minimum and Maximum. Every property setter raises Changed only when the
 * stored value actually differs. The base class serves index + 1 for 256 entries, while
 * SeriesLabels replaces the source with a string array and uses the Independent display type.
 */
using System;
using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
	public class Series
	{
        #region Default Colors
        private static Color[] DefaultColors = new Color[48];
        /// <summary>
        /// Builds the 48-colour default palette: six channel orders for each of eight intensity
        /// sets. Channel values start at 256 so the shifts stay exact, then are clamped to 255
        /// because Color.FromArgb only accepts 0..255. E.g. i = 0 gives R = 256, B = 256, G = 0, so
        /// Rd = 0, Gd = 256 then 255, and Bd = 0. The six colours are red, yellow, blue, green,
        /// magenta and cyan.
        /// </summary>
        static Series()
        {
            int R, G, B, Rd, Gd, Bd;
            for (int i = 0; i < 8; i ++)
            {
                R = (i & 2) == 2 ? 192 : 256;   // highComp
                B = (i & 4) == 4 ? 192 : 256;   // lowComp
                G = (i & 1) == 1 ? B >> 1 : 0;  // midComp
                Rd = R * (256 - B) >> 8;        // lowComp
                Gd = R * (256 - G) >> 8;        // midComp
                Bd = R * (256 - B + G) >> 8;    // lowComp + midComp
                if (R == 256) R = 255;
                if (Rd == 256) Rd = 255;
                if (Gd == 256) Gd = 255;
                if (Bd == 256) Bd = 255;
                
                DefaultColors[6*i + 0] = Color.FromArgb(R, Bd, Rd);
                DefaultColors[6*i + 1] = Color.FromArgb(Gd, R, Rd);
                DefaultColors[6*i + 2] = Color.FromArgb(Bd, Rd, R);
                DefaultColors[6*i + 3] = Color.FromArgb(Rd, R, Bd);
                DefaultColors[6*i + 4] = Color.FromArgb(R, Rd, Gd);
                DefaultColors[6*i + 5] = Color.FromArgb(Rd, Gd, R);
            }
        }
        internal static int GetDefaultColorLength()
        {
            return DefaultColors.Length;
        }
        /// <summary>
        /// Wraps a non-negative index around the palette, e.g. 50 maps to 2.
        /// </summary>
        internal static System.Drawing.Color GetColor(int index)
        {
            return DefaultColors[index % DefaultColors.Length];
        }
        #endregion

		#region Properties
        private static Series __DefaultSeries = null;
        /// <summary>
        /// Created on first access and shared by every caller afterward; AreaChart falls back to it
        /// when no independent series exists.
        /// </summary>
        public static Series Default
        {
            get { 
                if (__DefaultSeries == null) __DefaultSeries = new Series();
                return __DefaultSeries;
            }
        }
        protected internal CompactChart Parent;

        private SeriesDisplay _displayType = SeriesDisplay.Primary;
        public SeriesDisplay DisplayType
        {
            get { return _displayType; }
            set
            {
                if (_displayType != value)
                {
                    _displayType = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }
        private bool ShouldSerializeDisplayType() // Used in the designer only.
        {
            return _displayType != SeriesDisplay.Primary;
        }
        
        public bool IsSecondary
        {
            get { return _displayType == SeriesDisplay.Secondary; }
        }

        /// <summary>
        /// Position among the visible series. At -1, Color and SelectedColor return their stored
        /// values even when empty.
        /// </summary>
        internal int VisibleIndex = -1;
        private System.Drawing.Color _color = Color.Empty;
        public Color Color
        {
            get { 
                if (_color == Color.Empty && VisibleIndex > -1)
                    return GetColor(VisibleIndex);
                return _color; 
            }
            set
            {
                if (!_color.Equals(value))
                {
                    _color = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }
        private bool ShouldSerializeColor() // Used in the designer only.
        {
            return _color != Color.Empty;
        }

        private System.Drawing.Color _selectedColor = Color.Empty;
        public Color SelectedColor
        {
            get { 
                // The default selected colour comes from the opposite end of the palette:
                // VisibleIndex 0 gives entry 47, 1 gives 46, and 48 wraps back to 47.
                if (_selectedColor == Color.Empty && VisibleIndex > -1)
                    return GetColor(DefaultColors.Length - VisibleIndex % DefaultColors.Length - 1);
                return _selectedColor; 
            }
            set
            {
                if (!_selectedColor.Equals(value))
                {
                    _selectedColor = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }
        private bool ShouldSerializeSelectedColor() // Used in the designer only.
        {
            return _selectedColor != Color.Empty;
        }

        private int _selectedIndex = -1;
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set 
            {
                if (!_selectedIndex.Equals(value))
                {
                    // Accepts -1 through Count - 1. PieChart draws a series whose index is below 0
                    // in its normal colour.
                    if (value < -1 || value >= Count)
                        throw new ArgumentOutOfRangeException("Value must be between -1 and Count.");
                    _selectedIndex = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }

		private string _name = "";
        public string Name
        {
            get { return _name; }
            set 
            {
                // Null is stored as an empty string, so Name is never null.
                if (value == null) value = "";
                if (_name != value)
                {
                    _name = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }
        private bool ShouldSerializeName() // Used in the designer only.
        {
            return _name.Length > 0;
        }
        
        /// <summary>
        /// Only Primary and Secondary series are drawn; any other display type, such as
        /// Independent, counts as hidden.
        /// </summary>
        public bool IsVisible
        {
            get { return _displayType == SeriesDisplay.Primary || _displayType == SeriesDisplay.Secondary; }
        }

        private string _formatString;
        public string FormatString
        {
            get { 
                if (_formatString != null)
                    return _formatString;
                return "{0}"; 
            }
            set 
            {
                // The default pattern is kept as null, so an explicit "{0}" and an unset value
                // behave the same and neither is serialized.
                if ("{0}" == value) value = null;
                if (value != _formatString)
                {
                    _formatString = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }
        private bool ShouldSerializeFormatString() // Used in the designer only.
        {
            return _formatString != null;
        }
        #endregion

        #region Data Model
        protected internal Series() {}
        protected Series(Color color, String name)
        {
            _color = color;
            Name = name;
        }
        protected Series(Color color, Color selectedColor, String name)
        {
            _color = color;
            _selectedColor = selectedColor;
            Name = name;
        }
        
        /// <summary>
        /// Base data source: returns index + 1 for any index, and the setter discards the value.
        /// </summary>
        public virtual object this[int index]
        {
            get { return index + 1; }
            set {}
        }

        public virtual double GetValue(int index)
        {
			object val = this[index];
			if (val == null || val == System.DBNull.Value)
				return Double.NaN;
			return Convert.ToDouble(this[index]);
        }
        public virtual String GetText(int index)
        {
            return String.Format(FormatString, this[index]);
        }

        public virtual int Count
        {
            get {
                return MaxCount;
            }
        }
        #endregion

        #region Data Cache
        private const int MaxCount = 256;
        private int _cacheIndex = 0;
        private double[] _cachedData = null;
        private double _cacheMinimum = 0.0;
        private double _cacheMaximum = 0.0;

        /// <summary>
        /// Fills the cache with length values read from index from onward, flipping negatives when
        /// positive is set, and tracks their range. The array is only reallocated when length
        /// changes. NaN entries never pass either comparison, so they leave Minimum and Maximum
        /// alone; if every value is NaN, these stay at Double.MaxValue and Double.MinValue. A
        /// length of zero or less keeps the previous cache.
        /// </summary>
        internal void CacheValues(int from, int length, bool positive)
        {
            if (length <= 0)
                return;
            if (_cachedData == null || _cachedData.Length != length)
                _cachedData = new double[length];
            _cacheIndex = from;

            _cacheMinimum = Double.MaxValue;
            _cacheMaximum = Double.MinValue;

            double currentValue;
            for (int i = 0; i < length; i ++)
            {
                currentValue = GetValue(from);
                if (positive && currentValue < 0.0)
                    currentValue = -currentValue;
                _cachedData[i] = currentValue;
                if (currentValue < _cacheMinimum)
                    _cacheMinimum = currentValue;
                if (currentValue > _cacheMaximum)
                    _cacheMaximum = currentValue;
                from ++;
            }
        }
        /// <summary>
        /// The index is relative to the from passed to CacheValues, so 0 is the first cached value.
        /// </summary>
        internal double GetCachedValue(int index)
        {
            return _cachedData[index];
        }
        internal double Minimum
        {
            get { return _cacheMinimum; }
        }
        internal double Maximum
        {
            get { return _cacheMaximum; }
        }
        #endregion

        #region Events
        internal event EventHandler Changed;
        protected void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }
        #endregion
    }

    /// <summary>
    /// A series of category labels: its values are positions 1, 2, 3 and so on, and its text comes
    /// from a string array. Each constructor sets the display type to Independent, so it is not
    /// drawn as data.
    /// </summary>
    public class SeriesLabels : Series
    {
        #region Constructors
        public SeriesLabels()
        {
            // Initialize with no text.
            _labels = new string[0];
            _count = 0;
            base.DisplayType = SeriesDisplay.Independent;
        }

        /// <summary>
        /// Keeps the given array itself, so later edits to its elements show in the labels, while
        /// Count is fixed from its length here.
        /// </summary>
        public SeriesLabels(Color color, String name, string[] labels) : base(color, name) 
        {
            // Initialize with color and name.
            _labels = labels;
            _count = labels.Length;
            base.DisplayType = SeriesDisplay.Independent;
        }

        public SeriesLabels(Color color, String name, int count) : base(color, name)
        {
            // Initialize with color, name, and empty texts.
            _labels = new string[count];
            _count = count;
            base.DisplayType = base.DisplayType = SeriesDisplay.Independent;
        }
        #endregion

        #region Lazy Loading
        /// <summary>
        /// Replacing the array also resets Count to the new length and raises Changed.
        /// </summary>
        public string[] Labels
        {
            get { return _labels; }
            set
            {
                _labels = value;
                _count = value.Length;
                OnChanged(EventArgs.Empty);
            }
        }
        #endregion

		#region Overriden Members
        new public SeriesDisplay DisplayType // DisplayType is discouraged for SeriesLabels.
        {
            get { return base.DisplayType; }
            set { base.DisplayType = value; }
        }
        /// <summary>
        /// Returns false so the designer never saves DisplayType for labels.
        /// </summary>
        new private bool ShouldSerializeDisplayType() // Used in the designer only.
        {
            return false; // ignore DisplayType property
        }
        public override int Count
        {
            get {
                return _count;
            }
        }
        public override object this[int index]
        {
            get { return _labels[index]; }
            set 
            {
                // Any value is stored as its string form, and Changed is raised only if the text
                // differs.
                string text = Convert.ToString(value);
                if (_labels[index] != text)
                {
                    _labels[index] = text;
                    OnChanged(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// An index outside the array or a null entry yields empty text.
        /// </summary>
        public override String GetText(int index)
        {
            string text = null;
            try
            {
                text = _labels[index];
            }
            catch (IndexOutOfRangeException) { text = ""; }
            return text == null ? "" : text;
        }
        /// <summary>
        /// Labels are placed by position, e.g. label 0 at value 1.
        /// </summary>
        public override double GetValue(int index)
        {
            return index + 1;
        }
        #endregion

        #region Private Members
        private int _count = 0;
        private string[] _labels;
        #endregion
    }
}
