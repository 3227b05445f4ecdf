using System;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Measurement unit and label precision of a numeric axis. The unit is the power of ten that
	/// splits the range into 10 to 100 units, e.g. 85 gives 1 and 0.4 gives 0.01; label formats
	/// show the decimals of the grid spacing.
	/// </summary>
	public class NumericOptions : OptionsBase
	{
		/// <summary>Decimal places of the measurement unit.</summary>
		internal int m_unitPrecision;
		/// <summary>Decimal places shown in labels (those of the grid spacing).</summary>
		internal int m_gridPrecision;

		public NumericOptions()
		{
		}

		internal double CalculateMeasurementUnits(double range)
		{
			double unit = 1;
			if (range > 0 && !double.IsInfinity(range))
				unit = Math.Pow(10, Math.Floor(Math.Log10(range)) - 1);
			m_unitPrecision = GetDecimalPlaces(unit);
			return unit;
		}

		/// <summary>
		/// A fixed range also needs the decimals of its bounds, e.g. 0.5..10 keeps one decimal.
		/// </summary>
		internal double CalculateMeasurementUnits(ValueRange range)
		{
			double unit = CalculateMeasurementUnits(range.Range);
			m_unitPrecision = Math.Max(m_unitPrecision, Math.Max(GetDecimalPlaces(range.m_min), GetDecimalPlaces(range.m_max)));
			return unit;
		}

		/// <summary>Decimal places needed to write the value, e.g. 0.25 gives 2 and 10 gives 0.</summary>
		internal int GetDecimalPlaces(double value)
		{
			value = Math.Abs(value);
			int places = 0;
			while (places < 10 && Math.Abs(value - Math.Round(value)) > 1e-9 * Math.Max(1, value))
			{
				value *= 10;
				places++;
			}
			return places;
		}

		internal string CalculateFormat()
		{
			return m_gridPrecision > 0 ? "F" + m_gridPrecision : "F0";
		}

		public override void Copy(object themeObject)
		{
			NumericOptions theme = themeObject as NumericOptions;
			if (theme == null)
				return;
			m_autoUnitMode = theme.m_autoUnitMode;
		}
	}
}
