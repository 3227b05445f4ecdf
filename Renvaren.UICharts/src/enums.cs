using System;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Methods for combining several source values into one point.
	/// </summary>
	public enum AggregateType
	{
		Average,
		Sum,
		Min,
		Max,
		Range
	}
	public enum AxisDisplay
	{
		Hidden,
		OnZeroLevel,
		OnNearSide,
		OnFartherSide,
		// name used by the program: an axis shown with its values, at its default place
		Values = OnNearSide,
	}

	/// <summary>
	/// Bit flags stored together in one uint; new values must use free bits.
	/// </summary>
	[Flags]
	internal enum AxisInternalFlags : uint
	{
		EnableScrolling = 1U,
		EnableZooming = 2,
		IsArgumentAxis = 512,
		IsHorizontal = 1024,
		WorkdaysOnly = 2048,
		ZoomToFit = 4096,
		ShowCrossValue = 65536,
		PreferCrossVal = 131072,
		IsSecondary = 262144,
		NoScroll = EnableScrolling | EnableZooming,
	}
	public enum AxisLabelDisplay
	{
		Invisible = 0x0,
		None = Invisible,
		/// <summary>
		/// Bit 0x10 and higher are display sides; 0 means hidden.
		/// </summary>
		FatherChartSide = 0x10,
		NearChartSide = 0x20,
		NextToAxis = 0x40,
		// names used by the program for the default placement
		Auto = NextToAxis,
		Everywhere = NextToAxis
	}
	public enum AxisLabelPosition
	{
		OnTickmarkCenter = 0x0,
		/// <summary>
		/// The low bits mirror PointLocation: 1 for on tickmark, 2 for between tickmarks.
		/// </summary>
		OnTickmarkBegining = 0x11,
		LeftTop = OnTickmarkBegining,
		BetweenTickmarks = 0x12
	}

	public enum BoundsType
	{
		PointArea,
		ItemArea
	}
	public enum CandlestickType
	{
		/// <summary>
		/// Open, close, high,low value - closed mode drawn with ChartViews.CandlestickView
		/// </summary>
		Candlesticks,
		/// <summary>
		/// Open, close, high,low value - opened mode drawn with ChartViews.CandlestickView
		/// </summary>
		OHLC_Bars,
		/// <summary>
		/// Long line open, close, high,low value, colored by open/close
		/// </summary>
		Line,
		/// <summary>
		/// Step line with open, close, high,low value, colred 
		/// </summary>
		StepLine,
		HeikenAshi
	}

	public enum CrossLinesDisplayType
	{
		Hidden,
		Visible,
		VisibleOnMouseDown,
		// names used by the program: shown at the set positions at all times
		Always = Visible,
		OnPositions = Visible
	}
	public enum CrossLinesType
	{
		HorizontalLine,
		VerticalLine,
		CrossLine,
		// name used by the program
		Vertical = VerticalLine
	}

	/// <summary>
	/// Each value is its length in seconds, which allows the values to be compared and divided.
	/// </summary>
	public enum DateTimeMeasurementUnit : uint
	{
		Undefined = 0,
		/// <summary>
		/// Second
		/// </summary>
		Second = 1,
		/// <summary>
		/// Minute
		/// </summary>
		Minute = 60,
		/// <summary>
		/// Hour
		/// </summary>
		Hour = 60 * 60,
		/// <summary>
		/// Day
		/// </summary>
		Day = 60 * 60 * 24,
		/// <summary>
		/// Week
		/// </summary>
		Week = 60 * 60 * 24 * 7,
		/// <summary>
		/// Month (30 days)
		/// </summary>
		Month = 60 * 60 * 24 * 365 / 12,
		/// <summary>
		/// Quarter (3 months)
		/// </summary>
		Quarter = 7889400,
		/// <summary>
		/// Year
		/// </summary>
		Year = 31557600,
	}

	public enum DisplayType
	{
		Hidden,
		Arguments,
		PrimaryData,
		SecondaryData,
		// name used by the program for the series holding the X points
		Points = Arguments,
	}

	public enum FinancialValueType
	{
		Open,
		Low,
		High,
		Close,
		CloseOpen,
		HighLow,
		Volume
	}
	public enum LabelView
	{
		Default,
		SimpleValue,
		ValueWithLink
	}
	public enum LegendAlign
	{
		OverTheChartControl,
		OverTheChartArea,
		OutOfChartArea
	}
	public enum MarkerType
	{
		Cross,
		Plus,
		Square,
		Diamond,
		Triangle,
		InvertedTriangle,
		Circle
	}

	public enum MarksDisplay
	{
		Hidden,
		MajorOnly,
		MajorAndMinors,
		// names used by the program: none, and the tickmarks' default
		None = Hidden,
		Auto = MajorAndMinors
	}
	public enum MarksType
	{
		Outside,
		Inside,
		Cross
	}

	public enum MouseAction
	{
		None,
		Scrolling,
		Zooming,
		CrossMoving,
		Selecting
	}
	public enum OverhangType
	{
		NoOverhang,
		PercentageOfRange,
		NumberOfUnits,
		FixedValue,
		AlignedToGrid,
		// name used by the program for a small fixed overhang
		Pixels10 = NumberOfUnits
	}

	/// <summary>
	/// The sign gives the sweep direction; code may also use the magnitude as a multiplier.
	/// </summary>
	public enum PieDirection
	{
		Clockwise = -2,
		Anticlockwise = 2
	}
	public enum PieLabelPosition
	{
		Default,
		Outside,
		Inside,
		InsideCentered
	}
	public enum PointDisplayType
	{
		Invisible,
		Hidden = Invisible,
		// name used by the program
		Never = Invisible,
		VisibleForAllPoints,
		VisibleForSelectedPoint
	}

	public enum PointLocation
	{ 
		Default,
		OnTickmark,
		BetweenTickmarks
	}

	/// <summary>
	/// Values combine bits; ViewChange (8) is in every named flag, so any change sets it.
	/// </summary>
	[Flags]
	public enum PropertyChangedFlags : uint
	{
		NoChange = 0,
		ViewChange = 8,
		/// <summary>
		/// 24 is ViewChange plus bit 16.
		/// </summary>
		ViewTypeChange = 24,
		SeriesRoleChange = 536872168U + 64,
		ScaleTypeChange = 536871368U,
		MeasurementUnitChange = 536871304U,
		GridSpaceChange = 8 + 256,
		ScaleChange = 8 + 256 + 512,
		LegendChange = 8 + 1024,
		LabelsChange = 8 + 2048,
		SelectionChange = 8 + 4096,
		LayoutChange = 536871112U + 64,
		SizeChange = 1610613000U,
		All = UInt32.MaxValue
	}
	/// <summary>
	/// The modes share bits: 20 is 4 plus 16, and 36 is 4 plus 32, so both include
	/// AutoRangeWithOverhang.
	/// </summary>
	public enum RangeMode
	{
		FixedRange = 1,
		AutoRange = 2,
		AutoRangeWithOverhang = 4,
		AutoRangeWithZeroAndOverhang = 20,
		AutoRangeWithCenteredZeroAndOverhang = 36,
		// names used by the program: fit to the data with the axis' own overhang, or exactly
		Auto = AutoRangeWithOverhang,
		ViewRange = AutoRangeWithOverhang,
		ExactMinMax = AutoRange
	}

	public enum ScaleType
	{
		Auto,
		Default = Auto,
		String,
		Numeric,
		DateTime
	}

	[Flags]
	internal enum SeriesInternalFlags : uint
	{
		IsSorted = 1,
		IsSortable = 2,
		IsSelectable = 4,
		IsSelected = 8,
		IsEmpty = 16,
		ShowInLegend = 32,
		InternalGroup = 64,
		UseForAxisAutoRange = 128,
		Dataset = 256,
		AllSelected = IsSelectable | IsSelected,
		SortFlags = IsSortable | IsSorted
	}

	public enum StepLineStyle
	{
		Default,
		DotVerticalLines,
		NoVerticalLines
	}

	/// <summary>
	/// Each value is the frame's length in minutes.
	/// </summary>
	public enum TimeFrame
	{
		Undefined = 0,
		Min1 = 1,
		Min5 = 5,
		Min15 = 15,
		Min30 = 30,
		Hour1 = 60,
		Hour4 = 240,
		Day = 60 * 24,
		Week = 60 * 24 * 7
	}

	public enum TitleOrientation
	{
		Vertical,
		Horizontal
	}
	public enum TitlePosition
	{
		AtAxis,
		EndOfAxis
	}

	public enum ViewType
	{
		Empty = 0,
		Line = 1,
		StepLine = 2,
		Column = 3,
		TrendBar = 4,
		StackedBar = 5,
		FullStackedBar = 6,
		Candlesticks = 7,
		FinancialBars = 8,
		FinancialLine = 9,
		HeikenAshi = 10,
		/// <summary>
		/// Takes 11, the value after HeikenAshi.
		/// </summary>
		Custom,
		// name used by the program; drawn by the line view
		Spline = Line
	}
}
