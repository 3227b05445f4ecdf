/*
 * Defines how a series' value range is computed, either whole or over an argument range, and how
 * its values are aggregated by AggregateType.
 */
namespace Renvaren.UICharts
{
	internal interface IDataAggregation
	{
		ValueRange CalculateRange(Series source, ValueRange argumentRange, ScaleType argumentScale);
		ValueRange CalculateRange(Series source);
		double[] AggregateValues(Series source, ValueRange argumentRange, ScaleType argumentScale, double pointSize, AggregateType type);
	}
}
