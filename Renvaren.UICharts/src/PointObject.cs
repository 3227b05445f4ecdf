using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Decoration drawn at the data points of a series (markers, value labels): which points show
	/// it, and how it follows the series colours.
	/// </summary>
	public class PointObject : IThemeable, IUISerializable, ICopyable, IDisposable
	{
		internal Series m_series;
		private PointDisplayType m_displayType = PointDisplayType.VisibleForSelectedPoint;

		public PointObject(Series series)
		{
			m_series = series;
		}

		[XmlAttribute, DefaultValue(PointDisplayType.VisibleForSelectedPoint)]
		public PointDisplayType DisplayType
		{
			get { return m_displayType; }
			set
			{
				if (m_displayType != value)
				{
					m_displayType = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.ViewChange, "DisplayType");
				}
			}
		}

		public virtual void Dispose()
		{
		}

		public virtual void Reset()
		{
			m_displayType = PointDisplayType.VisibleForSelectedPoint;
		}

		protected internal virtual void OnSeriesColorChanged(SeriesColor colors)
		{
		}

		protected internal virtual void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
		}

		public virtual void Copy(object themeObject)
		{
			PointObject src = themeObject as PointObject;
			if (src != null && src != this)
				m_displayType = src.m_displayType;
		}

		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}
	}

	/// <summary>
	/// Value labels at the data points: text font and brush (by default the series colour shifted
	/// by m_foreColorShift), distance from the point, optional box and link line.
	/// </summary>
	public class PointLabelsBase : PointObject
	{
		internal int m_foreColorShift;
		private Font m_font;
		private SolidBrush m_foreBrush;
		private LabelView m_labelView = LabelView.Default;
		private int m_pointDistance = -1;
		private int m_textPadding = 2;
		private Pen m_linePen;
		private UIBrush m_boxBrush;

		public PointLabelsBase(Series series) : base(series)
		{
			OnInitialize();
		}

		internal virtual void OnInitialize()
		{
		}

		/// <summary>Font of the labels; null uses the chart font.</summary>
		[XmlIgnore]
		public Font Font
		{
			get { return m_font; }
		}

		/// <summary>Text brush; null uses the chart's fore colour.</summary>
		[XmlIgnore]
		public SolidBrush ForeBrush
		{
			get { return m_foreBrush; }
		}

		[XmlIgnore]
		public LabelView LabelView
		{
			get { return m_labelView; }
		}

		/// <summary>Distance of the label from its point; by default the view's.</summary>
		[XmlIgnore]
		public int PointDistance
		{
			get { if (m_pointDistance >= 0) return m_pointDistance; return m_series.View.m_defaultPointDistance; }
		}

		[XmlIgnore]
		public int TextPadding
		{
			get { return m_textPadding; }
		}

		/// <summary>Line from the point to its label; null draws none.</summary>
		[XmlIgnore]
		public Pen LinePen
		{
			get { return m_linePen; }
		}

		/// <summary>Box behind the label text; null draws none.</summary>
		[XmlIgnore]
		public UIBrush BoxBrush
		{
			get { return m_boxBrush; }
		}

		protected internal override void OnSeriesColorChanged(SeriesColor colors)
		{
			Color color = m_foreColorShift > 0 ? Helper.GradientColor(colors.Color, -m_foreColorShift) : colors.Color;
			if (m_foreBrush == null)
				m_foreBrush = new SolidBrush(color);
			else
				m_foreBrush.Color = color;
		}

		protected internal override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (m_pointDistance > 0) m_pointDistance = (int)(m_pointDistance * factor.Width);
			m_textPadding = (int)(m_textPadding * factor.Width);
		}

		public override void Dispose()
		{
			if (m_foreBrush != null)
			{
				m_foreBrush.Dispose();
				m_foreBrush = null;
			}
		}
	}
}
