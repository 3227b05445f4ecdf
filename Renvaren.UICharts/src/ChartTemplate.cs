/******************************************************************************

	File:       ChartTemplate.cs
	Comment:    Default chart setup

******************************************************************************/

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using Renvaren.UIElements;

namespace Renvaren.UICharts
{
    // **************************************************************************
    //
    //  class ChartTemplate
    //
    // **************************************************************************
    public class ChartTemplate : CollectionBase, IUISerializable
    {
		/// <summary>
		/// Holds an ordered palette of SeriesColor entries for chart series, plus a default axis
		/// font, value-label font and axis color. The palette lives in the CollectionBase list. The
		/// indexer wraps any index around that list, so a chart with more series than entries
		/// reuses colors from the start. Both font properties return shared static fonts until a
		/// caller assigns its own. The static Default instance comes from the sixteen-color
		/// constructor with a depth of 80.
		/// </summary>
		public static readonly ChartTemplate Default = new ChartTemplate(80);

        /// <summary>
        /// Both shared fonts use the family of the theme's default control font at 7 points; the
        /// value-label font differs only by being bold. Being static, they are shared by every
        /// template, and the property setters never replace them.
        /// </summary>
        internal static readonly Font m_defaultAxisFont = new Font(Renvaren.UIElements.Themes.Fonts.Default.Control.Name, 7, FontStyle.Regular);
        internal static readonly Font m_defaultValueLabelFont = new Font(Renvaren.UIElements.Themes.Fonts.Default.Control.Name, 7, FontStyle.Bold);
        /// <summary>
        /// Null means no override has been assigned, and the getters then fall back to the shared
        /// static fonts.
        /// </summary>
        private Font m_axisFont, m_valueLabelFont;
        private Color m_axisColor = Color.Black;

        // ----------------------------------------------------------------------
        //  public ChartTemplate() { }
        // ----------------------------------------------------------------------
        public ChartTemplate() { }

        /// <summary>
        /// Fills the palette with sixteen predefined colors in a fixed order, each given the same
        /// gradient depth. The order matters because the indexer maps series numbers onto these
        /// positions.
        /// </summary>
        public ChartTemplate(int gradientDepth) 
        {
            var list = this.List;
            list.Add(new SeriesColor(Color.LightSeaGreen, gradientDepth));
            list.Add(new SeriesColor(Color.MediumPurple, gradientDepth));
            list.Add(new SeriesColor(Color.DeepPink, gradientDepth));
            list.Add(new SeriesColor(Color.DarkOrchid, gradientDepth));
            list.Add(new SeriesColor(Color.LightSkyBlue, gradientDepth));
            list.Add(new SeriesColor(Color.Goldenrod, gradientDepth));
            list.Add(new SeriesColor(Color.RoyalBlue, gradientDepth));
            list.Add(new SeriesColor(Color.Tomato, gradientDepth));
            list.Add(new SeriesColor(Color.Violet, gradientDepth));
            list.Add(new SeriesColor(Color.Moccasin, gradientDepth));
            list.Add(new SeriesColor(Color.DarkBlue, gradientDepth));
            list.Add(new SeriesColor(Color.Aquamarine, gradientDepth));
            list.Add(new SeriesColor(Color.Coral, gradientDepth));
            list.Add(new SeriesColor(Color.Goldenrod, gradientDepth));
            list.Add(new SeriesColor(Color.DodgerBlue, gradientDepth));
            list.Add(new SeriesColor(Color.DarkCyan, gradientDepth));
        }

        // ----------------------------------------------------------------------
        //  public SeriesColor this[int index] { get set }
        // ----------------------------------------------------------------------
        public SeriesColor this[int index]
        {
            // The modulo makes the palette cyclic: with the sixteen default entries, index 17
            // gives 17 % 16 = 1, the second color. The getter reads InnerList directly, while the
            // setter goes through List, so only assignment runs the CollectionBase hooks.
            get { return (SeriesColor)InnerList[index % this.Count]; }
            set { List[index % this.Count] = value; }
        }
        public Font DefaultAxisFont
        {
            // Assigning null restores the shared static default font; the value-label font below
            // behaves the same way.
            get { return m_axisFont == null ? m_defaultAxisFont : m_axisFont; }
            set { m_axisFont = value; }
        }
        public Font DefaultValueLabelFont
        {
            get { return m_valueLabelFont == null ? m_defaultValueLabelFont : m_valueLabelFont; }
            set { m_valueLabelFont = value; }
        }
        public Color DefaultAxisColor
        {
            get { return m_axisColor; }
            set { m_axisColor = value; }
        }

        public void WriteXml(UIWriter writer, string name)
        {
            writer.WriteStartElement("ChartTemplate");
            writer.WriteEndElement();
        }
        public void ReadXml(UIReader reader)
        {
        }
        
        // ----------------------------------------------------------------------
        //  public int Add(Color value) { }
        // ----------------------------------------------------------------------
        public int Add(SeriesColor value)
        {
            // Returns the zero-based position of the new entry, as IList.Add reports it.
            return List.Add(value);
        }
        public int Add(Color color)
        {
            // The entry gets whatever defaults the single-color SeriesColor constructor supplies.
            return List.Add(new SeriesColor(color));
        }
        public int Add(Color color, Color selColor, Color color2, Color selColor2)
        {
            // The four colors go to SeriesColor in the order they are received.
            return List.Add(new SeriesColor(color, selColor, color2, selColor2));
        }
        // ----------------------------------------------------------------------
        //  public bool Contains(SeriesColor value) { }
        // ----------------------------------------------------------------------
        public bool Contains(SeriesColor value)
        {
            return List.Contains(value);
        }

        // ----------------------------------------------------------------------
        //  protected override void OnInsertComplete(int index, object value) { }
        // ----------------------------------------------------------------------
        protected override void OnInsertComplete(int index, object value)
        {
            // Only SeriesColor items pass the notification on to the base. Items of other types
            // are still stored in the list, but without that notification.
            if (value is SeriesColor)
                base.OnInsertComplete(index, value);
        }
    }
}
