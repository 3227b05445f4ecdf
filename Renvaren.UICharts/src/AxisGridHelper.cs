/*
 * Works out where a chart axis's grid lines fall and what their labels say, then draws those
 * labels along a horizontal or vertical axis. The constructor widens the axis grid spacing until
 * one step spans at least 10 pixels, places the first grid just before the visible start, fills
 * m_gridHelper with one GridHelper per grid value and calls InitLabels to format and measure the
 * texts. The two draw methods then read each helper's pixel Position, skip helpers outside the
 * given edges and draw every gridStep-th label, followed by level labels (vertical only) and the
 * cross-line value highlight. m_firstGrid, m_gridStep and m_firstGridIdx carry the constructor's
 * results into the drawing.
 */
using System;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	internal class AxisGridHelper
	{
		/// <summary>
		/// Grid values in ascending order; starts empty and is resized to the number of grids the
		/// constructor computes.
		/// </summary>
		internal GridHelper[] m_gridHelper = new GridHelper[0];
		internal double m_firstGrid;
		internal double m_gridStep;
		internal string m_actualLabelFormat;
		internal Series m_series;
		internal System.Drawing.Font m_labelFont;
		/// <summary>
		/// Index of the first helper, counted in steps from the axis total-range minimum; the draw
		/// methods test it modulo the label step, so which grids get labels depends on that index
		/// rather than on which helper is first visible.
		/// </summary>
		internal int m_firstGridIdx;
		/// <summary>
		/// Pixel distance between neighbouring grids: the step times the axis scale, truncated to
		/// int. When it is 0 the draw methods only compute the label position.
		/// </summary>
		internal int m_gridWidth;
		internal int m_labelFontH;
		/// <summary>
		/// Width of the widest label for a value axis, or the font height for an argument axis; 0
		/// when labels are hidden.
		/// </summary>
		internal int m_labelSize;
		/// <summary>
		/// 0 leaves grid values as stepped, 1 re-aligns each value to years and 2 to months through
		/// ValidateGrid.
		/// </summary>
		private short m_bValidateDate;
		private UIAxis m_axis;

		public AxisGridHelper(System.Drawing.Graphics g, UIAxis axis, int m_chartPixelSize)
		{
			ScaleType scaleType = axis.ScaleType;
			ValueRange pixelRange = axis.VisibleRange;
			ValueRange totalRange = axis.TotalRange;
			double frameStart = pixelRange.m_min;
			double valuePerPixel = axis.Scale;
			double actualSpacing = axis.ActualGridSpacing; 

			m_axis = axis;
			m_series = axis.m_series;
			m_actualLabelFormat = axis.LabelFormat;
			m_gridStep = actualSpacing;
			// Doubling keeps grids at least 10 pixels apart: step 1 at scale 3 gives 3, then 6,
			// then 12 pixels, so the step ends at 4 and m_gridWidth at 12.
			if (valuePerPixel > 0 && (m_gridStep * valuePerPixel < 10))
			{
				while ((int)(m_gridStep * valuePerPixel) < 10)
					m_gridStep *= 2;
			}
			m_gridWidth = (int)(valuePerPixel * m_gridStep);
			
			if (scaleType == ScaleType.DateTime)
			{
				// A week step aligns the first grid by the axis start weekday; other date steps
				// are rounded down to a multiple of the step and, for year- and month-sized steps,
				// snapped to calendar boundaries.
				if (m_gridStep == Helper.s_WeekInSeconds)
					m_firstGrid = Helper.AlignByWeeks(axis.DateTimeOptions.StartWeekDay, frameStart);
				else
				{
					long startGrid = (long)(frameStart / m_gridStep);
					m_firstGrid = (double)startGrid * m_gridStep;
					if (m_gridStep >= 31557600) // validate years 
					{						
						m_bValidateDate = 1;
						m_firstGrid = Helper.AlignByYears(m_firstGrid);
					}
					else if (m_gridStep >= 2628000) // validate months 
					{
						m_bValidateDate = 2;
						m_firstGrid = Helper.AlignByMonths(m_firstGrid);
					}
				}
			}
			else
			{
				// When the visible range spans zero, grids lie on whole multiples of the step so
				// that zero is a grid line, with one grid beyond each end. For range -25 to 35
				// with step 10, the indices run from -3 to 4, giving 8 grids from -30 to 40.
				if (pixelRange.m_min < 0 && pixelRange.m_max > 0)
				{
					int startGridIdx = (int)(pixelRange.m_min / m_gridStep);
					int endGridIdx = (int)(pixelRange.m_max/ m_gridStep);

					if ((startGridIdx * m_gridStep) > pixelRange.m_min)
						--startGridIdx;
					if ((endGridIdx * m_gridStep) < pixelRange.m_max)
						++endGridIdx;
					int numGrids = 1 - startGridIdx + endGridIdx;
					if (m_gridHelper.Length != numGrids)
						ArrayEx.Resize(ref m_gridHelper, numGrids);

					for (int gridIdx = startGridIdx, gridPosIdx = 0; gridIdx <= endGridIdx; ++gridIdx, ++gridPosIdx)
					{
						m_gridHelper[gridPosIdx] = new GridHelper(axis,  m_gridStep * gridIdx);
					}

					// This branch returns here, so the first-grid adjustment and the grid count
					// below apply only to ranges that do not cross zero.
					m_firstGrid = startGridIdx * m_gridStep;
					m_firstGridIdx = (int)((m_firstGrid - totalRange.Min) / actualSpacing);
					InitLabels(g, axis);
					return;
				}
				double startGrid = (long)(frameStart / m_gridStep);
				m_firstGrid = startGrid * m_gridStep;
			}
			// Leaves m_firstGrid as the last grid strictly before the visible start: frameStart 25
			// with step 10 keeps 20, while frameStart -25 truncates to -20 and then steps back to
			// -30.
			if (m_firstGrid >= frameStart)
				m_firstGrid = m_firstGrid - m_gridStep;
			else if (m_gridStep > 0)
			{
				while ((m_firstGrid + m_gridStep) < frameStart)
					m_firstGrid += m_gridStep;
			}

			// Re-aligning after the step back keeps year and month grids on calendar boundaries.
			if (m_bValidateDate > 0)
				m_firstGrid = ValidateGrid(m_firstGrid);
			// Enough grids to cover the chart size plus spares for the grid before the start and
			// partial steps at the ends: 400 pixels at 12 pixels per step gives 33 + 3 = 36.
			int gridNum = (int)(m_chartPixelSize / (m_gridStep * valuePerPixel)) + 3;
			if (gridNum < 0)
				gridNum = 0;
			if (m_gridHelper.Length != gridNum)
				ArrayEx.Resize(ref m_gridHelper, gridNum);

			double frameVisibleStart = totalRange.Min;
			double frameVisibleEnd = totalRange.m_max;
			if (axis.RangeMode != RangeMode.FixedRange)
				frameVisibleEnd *= 1000;
			// For a string scale the first grid may not lie below the total-range minimum.
			if (axis.ScaleType == ScaleType.String && m_firstGrid < frameVisibleStart)
				m_firstGrid = frameVisibleStart;
			double currentGrid = m_firstGrid;
			for (int i = 0; i < gridNum; ++i)
			{
				m_gridHelper[i] = new GridHelper(axis, currentGrid);
				currentGrid += this.m_gridStep;
				// Each step adds a fixed amount, so year and month grids are re-aligned one by
				// one, not only once.
				if (m_bValidateDate > 0)
					currentGrid = ValidateGrid(currentGrid);
			}
			m_firstGridIdx = (int)((m_firstGrid - frameVisibleStart) / m_gridStep);
			InitLabels(g, axis);
		}

		/// <summary>
		/// Formats each helper's label, then sets m_labelSize; when labels are off or the axis is
		/// hidden it only records the font and sets m_labelSize to 0.
		/// </summary>
		void InitLabels(System.Drawing.Graphics g, UIAxis axis)
		{
			AxisLabels labels = axis.Labels;
			AxisLabelDisplay display = labels.DisplayType;
			m_labelFont = labels.Font;
			m_labelFontH = axis.Labels.FontHeight;			
			if (display == AxisLabelDisplay.None || m_axis.m_displayType == AxisDisplay.Hidden)
			{
				m_labelSize = 0;
				return;
			}
			
			ValueRange pixelRange = axis.TotalRange;
			double actualSpacing = axis.ActualGridSpacing;
			int gridNum = m_gridHelper.Length;
			// On date axes where three grid spacings span under a day but the total range exceeds
			// a day, labels show the time, except where a new day begins, which shows the date.
			// Grids at 22:00, 23:00, 00:00 and 01:00 give time, time, date, time, because the day
			// counter starts at the first grid's day.
			if (axis.ScaleType == ScaleType.DateTime && 3.0 * (double)actualSpacing < 86400.0 && ((double)pixelRange.Range > 86400L))
			{
				string time = m_actualLabelFormat.Contains("ss") ? "HH:mm:ss" : "HH:mm";
				uint currentTime = (uint)(m_gridHelper[0].Value / 86400);
				// The replacement stays in m_actualLabelFormat, so later ValueToString and
				// GridIndexToString calls format with the date pattern.
				m_actualLabelFormat = "dd.MM.yyyy";
				for (int j = 0; j < gridNum; ++j)
				{
					uint timeVal = (uint)(m_gridHelper[j].Value / 86400);
					if (timeVal == currentTime)
						m_gridHelper[j].SetText(g, m_series, m_labelFont, time);
					else
					{
						currentTime = timeVal;
						m_gridHelper[j].SetText(g, m_series, m_labelFont, m_actualLabelFormat);
					}
				}
			}
			else
			{
				for (int j = gridNum - 1; j >= 0; --j)
					m_gridHelper[j].SetText(g, m_series, m_labelFont, m_actualLabelFormat);
			}
			// A value axis needs room for its widest label; an argument axis needs only one line
			// of text height.
			if (!m_axis.IsArgumentAxis)
			{
				for (int j = gridNum - 1; j >= 0; --j)
				{
					int tmpLabel = m_gridHelper[j].LabelSize.Width;
					if (m_labelSize < tmpLabel)
						m_labelSize = tmpLabel;
				}
			}
			else
			{			
				m_labelSize = labels.FontHeight;
			}
		}

		/// <summary>
		/// Snaps a value to years or months according to m_bValidateDate; otherwise the value
		/// passes through.
		/// </summary>
		double ValidateGrid(double currentGrid)
		{
			if (m_bValidateDate == 1)
				return Helper.AlignByYears(currentGrid);
			else if (m_bValidateDate == 2)
				return Helper.AlignByMonths(currentGrid);
			return currentGrid;
		}

		/// <summary>
		/// Formats one value as grid labels are formatted: through the series text when the series
		/// holds data, else with the numeric format.
		/// </summary>
		public string ValueToString(double value)
		{
			if (m_bValidateDate > 0)
				value = ValidateGrid(value);

			if (m_series != null && m_series.m_count > 0)
				return m_series.GetText(value, m_actualLabelFormat);
			else
				return value.ToString(m_actualLabelFormat);
		}

		/// <summary>
		/// Formats the grid idx steps after m_firstGrid without using a helper, so idx may lie past
		/// the filled array.
		/// </summary>
		public string GridIndexToString(int idx)
		{
			double val = m_firstGrid + m_gridStep * idx;
			if (m_bValidateDate > 0)
				val = ValidateGrid(val);

			if (m_series != null && m_series.m_count > 0)
				return m_series.GetText(val, m_actualLabelFormat);
			else
				return val.ToString(m_actualLabelFormat);
		}

		/// <summary>
		/// Works out the label row's y from the display type, draws the labels between left and
		/// right, then the cross-line highlight, and returns that y.
		/// </summary>
		public int DrawHorizontalAxisLabels(System.Drawing.Graphics g, int labelPosY, int top, int bottom, int left, int right, int ticksSize)
		{
			AxisLabels labels = m_axis.Labels;
			AxisLabelDisplay displayType = labels.DisplayType;
			if (displayType == AxisLabelDisplay.None)
				return labelPosY;

			if ((displayType & AxisLabelDisplay.NextToAxis) != 0)
			{
				// Next to the axis, labels go above it, leaving room for ticks, label height and
				// distance, when the axis is at or above the top edge; otherwise below it.
				if (labelPosY <= top)
					labelPosY = labelPosY - (ticksSize + m_labelSize + labels.m_distanceFromAxis);
				else
					labelPosY = labelPosY + (ticksSize + labels.m_distanceFromAxis);
			}
			else if ((displayType & AxisLabelDisplay.NearChartSide) != 0)
			{
				labelPosY = bottom + labels.m_distanceFromAxis;
				if (m_axis.m_axisPosition >= bottom)
					labelPosY += ticksSize;
			}
			else if ((displayType & AxisLabelDisplay.FatherChartSide) != 0)
			{
				labelPosY = top - (m_labelSize + labels.m_distanceFromAxis);
				if (m_axis.m_axisPosition <= top)
					labelPosY -= ticksSize;
			}

			if (m_gridWidth > 0 && m_gridHelper.Length > 0)
			{
				UIChart chart = m_axis.m_chart;
				System.Drawing.SolidBrush foreBrush = labels.m_foreBrush != null ? labels.m_foreBrush : chart.ActualDrawObjects.ForeBrush;
				AxisLabelPosition position = labels.Position;
				int gridNum = m_gridHelper.Length;
				int i = 0, nextLabelPos = 0, gridStep;
				int tickSizeHalf = this.m_labelFontH / 2;
				int bw = (position == AxisLabelPosition.BetweenTickmarks) ? m_gridWidth : 0;
			
				// Widths are rounded up: 30.2 becomes 31 while 30.0 stays 30. The wider of the
				// first and the one-past-last grid label stands for every label's width.
				int labelWidth = (int)(g.MeasureString(GridIndexToString(0), m_labelFont).Width + 0.999);
				int labelWidth2 = (int)(g.MeasureString(GridIndexToString(m_gridHelper.Length), m_labelFont).Width + 0.999);
				if (labelWidth2 > labelWidth)
					labelWidth = labelWidth2;
				gridStep = labels.Step;
				// Raises the label step when labels would crowd: width 40 and grid width 12 at
				// step 1 gives 12 < 45, so the step becomes 81 / 12 = 6 and labels fall 72 pixels
				// apart.
				if (gridStep * m_gridWidth < (labelWidth + 5))
					gridStep = (2 * labelWidth + 1) / m_gridWidth;
				int tmpLabel, relativeIdx = m_firstGridIdx;
			
				// Skips grids whose label would end at or left of the left edge: a LeftTop label
				// is centred on its grid, a default label starts at it, and a BetweenTickmarks
				// label is judged by its cell's right end. relativeIdx advances with i to keep the
				// label cadence.
				while (i < gridNum)
				{
					tmpLabel = m_gridHelper[i].LabelSize.Width;
					nextLabelPos = m_gridHelper[i].Position;

					if (position == AxisLabelPosition.LeftTop)
					{
						if ((nextLabelPos + tmpLabel / 2) > left)
							break;
					}
					else if (position == AxisLabelPosition.BetweenTickmarks)
					{
						if (nextLabelPos + bw > left)
							break;
					}
					else if ((nextLabelPos + tmpLabel) > left)
						break;
					++i; ++relativeIdx;
				}
				if (position == AxisLabelPosition.LeftTop)
				{					
					// LeftTop labels are centred on their grid; drawing stops once a label's left
					// edge passes right.
					for (; i < gridNum; ++i, ++relativeIdx)
					{
						if (relativeIdx % gridStep == 0)
						{						
							nextLabelPos = m_gridHelper[i].Position;
							if ((nextLabelPos -= m_gridHelper[i].LabelSize.Width / 2) > right)
								break;
							g.DrawString(m_gridHelper[i].Label, m_labelFont, foreBrush, nextLabelPos, labelPosY);
						}
					}
				}
				else if (position == AxisLabelPosition.BetweenTickmarks)
				{
					// Each label is centred in the cell after its grid: position 100, cell 12 and
					// width 30 give x 91.
					for (; i < gridNum; ++i, ++relativeIdx)
					{
						if (relativeIdx % gridStep == 0)
						{
							nextLabelPos = m_gridHelper[i].Position;
							if ((nextLabelPos += (bw - m_gridHelper[i].LabelSize.Width) / 2) > right)
								break;
							g.DrawString(m_gridHelper[i].Label, m_labelFont, foreBrush, nextLabelPos, labelPosY);
						}
					}
				}
				else
				{
					// Default labels start at their grid position; drawing stops at the first grid
					// past right.
					for (; i < gridNum && (nextLabelPos = m_gridHelper[i].Position) <= right; ++i, ++relativeIdx)
					{
						if (relativeIdx % gridStep == 0)
							g.DrawString(m_gridHelper[i].Label, m_labelFont, foreBrush, nextLabelPos, labelPosY);
					}
				}

				//draw levels
				LevelCollection levels = this.m_axis.m_levels;
				if (levels != null)
				{
					bool showLevels = levels.Visible;
				}

				//draw value highlight
				int valuePos = m_axis.CrossValueHighlightPos();
				// A negative position means no highlight. The text is centred on the position and
				// raised by the vertical padding, but held at the chart's bottom or top edge when
				// the labels lie beyond it.
				if (valuePos >= 0)
				{
					CrossLines crossLines = chart.CrossLines;
					string crossValue = this.ValueToString(m_axis.CrossLineValue);
					System.Drawing.SizeF textSize = g.MeasureString(crossValue, m_labelFont);
					System.Drawing.Color backColor = labels.HighlightBackColor;
					System.Drawing.Color fillColor = labels.HighlightForeColor;
	
					int textWidth = (int)(textSize.Width + 0.999);
					valuePos -= (textWidth / 2);
					int textY = labelPosY - labels.m_highlightTextVPadding;
					if ((labelPosY >= bottom) && (textY < bottom))
						textY = bottom;
					if ((labelPosY <= top) && (textY > top))
						textY = top;

					// A back color with zero alpha that is not Color.Transparent takes the
					// cross-line color; a fill color like that draws with the label brush.
					if (labels.HighlightBackColor != System.Drawing.Color.Transparent)
					{
						using (System.Drawing.SolidBrush backColorBrush = new System.Drawing.SolidBrush(backColor.A == 0 ? crossLines.Color : backColor))
							g.FillRectangle(backColorBrush, new System.Drawing.Rectangle(valuePos - labels.m_highlightTextHPadding, textY, textWidth + 2 * labels.m_highlightTextHPadding, (int)(textSize.Height + 0.999) + 2 * labels.m_highlightTextVPadding));
					}
					if (fillColor != System.Drawing.Color.Transparent)
					{
						if (fillColor.A == 0)
							g.DrawString(crossValue, m_labelFont, foreBrush, valuePos, labelPosY);
						else
						{
							using (System.Drawing.SolidBrush fillColorBrush = new System.Drawing.SolidBrush(fillColor))
								g.DrawString(crossValue, m_labelFont, fillColorBrush, valuePos, labelPosY);
						}
					}
				}
			
			}
			return labelPosY;
		}

		/// <summary>
		/// Places the label column beside the axis from the display type, draws grid labels between
		/// top and bottom, then visible level labels and the cross-line highlight, and returns the
		/// column's x.
		/// </summary>
		public int DrawVerticalAxisLabels(System.Drawing.Graphics g, int curPosition, int left, int right, int top, int bottom, int ticksSize, System.Drawing.StringAlignment alignment)
		{
			int valuePos;
			AxisLabels labels = m_axis.Labels;
			AxisLabelDisplay displayType = labels.DisplayType;

			if (displayType == AxisLabelDisplay.None)
				return curPosition;
			if ((displayType & AxisLabelDisplay.NextToAxis) != 0)
			{
				if (curPosition <= left)
					curPosition = left - (ticksSize + m_labelSize + labels.m_distanceFromAxis);
				else if (curPosition >= right)
					curPosition = right + (ticksSize + labels.m_distanceFromAxis);
				else
					curPosition = curPosition + (ticksSize + labels.m_distanceFromAxis);
			}
			else if ((displayType & AxisLabelDisplay.FatherChartSide) != 0)
			{
				curPosition = right + labels.m_distanceFromAxis;
				if (m_axis.m_axisPosition >= right)
					curPosition += ticksSize;
			}
			else if ((displayType & AxisLabelDisplay.NearChartSide) != 0)
			{
				curPosition = left - (m_labelSize + labels.m_distanceFromAxis);
				if (m_axis.m_axisPosition <= left)
					curPosition -= ticksSize;
			}
			if (m_gridWidth > 0 && m_gridHelper.Length > 0)
			{
				AxisLabelPosition position = labels.Position;
				int gridNum = m_gridHelper.Length;
				int i = 0, nextLabelPos = 0;
				int tickSizeHalf = this.m_labelFontH / 2;
				int fontOffset = 0;

				int relativeIdx = m_firstGridIdx;
				int gridStep = labels.Step;

				// Widening the band by half a font height keeps labels of grids just outside top
				// or bottom whose text still reaches into it.
				top -= tickSizeHalf;
				bottom = bottom + tickSizeHalf;

				// fontOffset moves each label rectangle up from its grid: by half a line to centre
				// it for LeftTop, to the middle of the cell for BetweenTickmarks, and by almost a
				// full line otherwise.
				if (position == AxisLabelPosition.LeftTop)
					fontOffset = tickSizeHalf;
				else if (position == AxisLabelPosition.BetweenTickmarks)
					fontOffset = (m_gridWidth - m_labelFontH) / 2 + tickSizeHalf - this.m_labelFontH / 8;
				else
					fontOffset = m_labelFontH - this.m_labelFontH / 8;
				// The same crowding rule as horizontal labels, with half a font height as the
				// minimum gap: font height 14 and grid width 3 give 3 < 7, so the step becomes 15
				// / 3 = 5.
				if (gridStep * m_gridWidth < tickSizeHalf)
					gridStep = (2 * tickSizeHalf + 1) / m_gridWidth;
				// Grid positions fall as i rises, so grids below the bottom edge come first and
				// are skipped.
				while (i < gridNum && (nextLabelPos = m_gridHelper[i].Position) > bottom)
				{
					++i;
					++relativeIdx;
				}

				using (System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoWrap | System.Drawing.StringFormatFlags.NoClip))
				{
					System.Drawing.Rectangle rect = new System.Drawing.Rectangle(curPosition, nextLabelPos, m_labelSize, m_labelFontH);
					
					UIChart chart = m_axis.m_chart;
					System.Drawing.SolidBrush foreBrush = labels.m_foreBrush != null ? labels.m_foreBrush : chart.ActualDrawObjects.ForeBrush;
					
					format.Alignment = alignment;
				
					while (i < gridNum && (nextLabelPos = m_gridHelper[i].Position) >= top)
					{
						if (relativeIdx % gridStep == 0)
						{
							rect.Y = nextLabelPos - fontOffset;
							g.DrawString(m_gridHelper[i].Label, m_labelFont, foreBrush, rect, format);
						}
						++i;
						++relativeIdx;
					}
				
					//draw levels
					LevelCollection levels = this.m_axis.m_levels;
					// Levels outside the visible range are skipped; the rest are drawn at their
					// own pixel position in their own color, in the grid label column.
					if (levels != null && levels.Visible)
					{
						ValueRange totalRange = m_axis.VisibleRange;
						foreach (Level item in levels)
						{
							double value = item.Value;
							if (totalRange.m_min > value || totalRange.m_max < value)
								continue;
							string label = this.ValueToString(value);
							nextLabelPos = m_axis.ValueToPixelPosition(value);
							rect.Y = nextLabelPos - fontOffset;
							using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(item.Color))
							{
								g.DrawString(label, m_labelFont, brush, rect, format);
							}
						}
					}

					//draw value highlight
					valuePos = m_axis.CrossValueHighlightPos();
					if (valuePos >= 0)
					{
						CrossLines crossLines = chart.CrossLines;
						string crossValue = this.ValueToString(m_axis.CrossLineValue);
						System.Drawing.SizeF textSize = g.MeasureString(crossValue, m_labelFont);
						System.Drawing.Color backColor = labels.HighlightBackColor;
						System.Drawing.Color fillColor = labels.HighlightForeColor;

						// The highlight box starts at the label column minus padding, clamped to
						// the chart's right or left edge when labels lie beyond it; only in
						// between does it get padding on both sides.
						int textX = curPosition - labels.m_highlightTextHPadding;
						int textWidth = m_labelSize;
						valuePos -= m_labelFontH / 2;
						if ((curPosition >= right) && (textX < right))
							textX = right;
						else if ((curPosition <= left) && (textX > left))
							textX = left;
						else
							textWidth += 2 * labels.m_highlightTextHPadding;
						if (backColor != System.Drawing.Color.Transparent)
						{
							using (System.Drawing.SolidBrush backColorBrush = new System.Drawing.SolidBrush(backColor.A == 0 ? crossLines.LinePen.Color : backColor))
								g.FillRectangle(backColorBrush, new System.Drawing.Rectangle(textX, valuePos - labels.m_highlightTextVPadding, textWidth, (int)(textSize.Height + 0.999) + 2 * labels.m_highlightTextVPadding));
						}
						if (fillColor != System.Drawing.Color.Transparent)
						{
							if (fillColor.A == 0)
								g.DrawString(crossValue, m_labelFont, foreBrush, new System.Drawing.Rectangle(curPosition, valuePos, m_labelSize, m_labelFontH), format);
							else
							{
								using (System.Drawing.SolidBrush fillColorBrush = new System.Drawing.SolidBrush(fillColor))
									g.DrawString(crossValue, m_labelFont, fillColorBrush, new System.Drawing.Rectangle(curPosition, valuePos, m_labelSize, m_labelFontH), format);
							}
						}
					}
					
				}				
			}
			return curPosition;
		}
	}

	/// <summary>
	/// One grid value with its formatted label and measured size.
	/// </summary>
	internal struct GridHelper
	{
		public double Value;
		public string Label;
		public System.Drawing.Size LabelSize;
		public int Position
		{ 
			get 
			{
				// Computed from the axis's current m_A and m_B at each read, rounded by adding 0.5
				// before truncation.
				return (int)(m_axis.m_A + this.Value * m_axis.m_B + 0.5);
			}
		}

		private UIAxis m_axis;

		public void SetText(System.Drawing.Graphics g, Series series, System.Drawing.Font font, string format)
		{
			// Without series data the value is formatted directly with the format argument.
			Label = (series != null && series.m_count > 0) ? series.GetText(Value, format) : Value.ToString(format);
			System.Drawing.SizeF labelSize = g.MeasureString(Label, font);
			// Both dimensions are rounded up to whole pixels with +0.999.
			LabelSize = new System.Drawing.Size((int)(labelSize.Width + 0.999), (int)(labelSize.Height + 0.999));
		}

		public GridHelper(UIAxis axis, double value)
		{
			Value = value;
			m_axis = axis;
			Label = null;
			LabelSize = System.Drawing.Size.Empty;
		}
	}
}
