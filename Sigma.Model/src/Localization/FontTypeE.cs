using Sigma.Model.Data;

namespace Sigma.Model.Localization
{
	/// <summary>
	/// Backed by a byte; NONE is 0 and the implicit values follow the trailing markers.
	/// </summary>
	public enum FontTypeE : byte
	{
		NONE = 0,
		SIMSUN, 		// Chinese classic font
        MSGOTHIC,				// 2 - Japanese classic font
        GULIM,					// 3 - Korean classic font
        MINGLIU,				// 4 - Taiwan classic font
		ARIAL					// each supported language should not use this as default font type!
	};
}
