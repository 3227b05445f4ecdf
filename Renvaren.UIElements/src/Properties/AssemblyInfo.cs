using System.Runtime.CompilerServices;

// The charts (Renvaren.UICharts) derive their elements from this library's elements and override its internal
// members (DefaultFlags, SetDefaultAppearance, ElementInternalFlags).
[assembly: InternalsVisibleTo("Renvaren.UICharts")]
