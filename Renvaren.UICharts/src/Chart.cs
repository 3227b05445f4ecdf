namespace Renvaren.UICharts
{
	/// <summary>
	/// Time spans in seconds used for date-time axis units; month, quarter and year match
	/// <see cref="DateTimeMeasurementUnit"/>.
	/// </summary>
	internal static class Chart
	{
		internal const int SecondsPerMinute = 60;
		internal const int SecondsPer15Minutes = 15 * SecondsPerMinute;
		internal const int SecondsPerHour = 60 * SecondsPerMinute;
		internal const int SecondsPer4Hours = 4 * SecondsPerHour;
		internal const int SecondsPer6Hours = 6 * SecondsPerHour;
		internal const int SecondsPerDay = 24 * SecondsPerHour;
		internal const int SecondsPerWeek = 7 * SecondsPerDay;
		internal const int SecondsPerMonth = (int)DateTimeMeasurementUnit.Month;
		internal const int SecondsPer3Monthes = (int)DateTimeMeasurementUnit.Quarter;
		internal const int SecondsPerYear = (int)DateTimeMeasurementUnit.Year;
	}
}
