using System;

namespace Sigma.Model.Labeling
{
	/*
		 * [Attribute Flag Rule]
		 * 								: 0	: Untested
		 * Unit Test Result META = Pass	: 1 : Untested-		|  Pass	: Pass
		 * Unit Test Result META = Failed			|  Failed	: Failed 
		 * Medium Not Supported						|  -		: INFO
		 * Unit Test Result META = Pass with Mod	|  MPass	: MPass
		 * Unit Test Result META = Failed with Mod	|  MFail	: MFail
	*/
	[Flags]
	public enum LbtAttribFlagE : byte
	{
		/// <summary>
		/// Each flag is its own bit, so values combine; 0 means no flag set.
		/// </summary>
		Untested = 1,
		Pass = 2,
		Failed = 4,
		MPass = 8,
		MFail = 16,
		Info = 32
	};
}
