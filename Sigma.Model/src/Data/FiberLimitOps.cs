using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
	/// <summary>
	/// Constants for the Fiber Standard Limit
	/// </summary>
	public class FiberLimitsConstant
	{
		public const string GB_T_50312_2016_OF_300_CH = "GB_T 50312-2016 OF-300 CH";
		public const string GB_T_50312_2016_OF_500_CH = "GB_T 50312-2016 OF-500 CH";
		public const string GB_T_50312_2016_OF_2000_CH = "GB_T 50312-2016 OF-2000 CH";
	}

	/// <summary>
	/// Singleton class
	/// </summary>
	public class FiberLimitOpsFactory
	{
		private static FiberLimitOps sFiberLimitOps;

		/// <summary>
		/// For multi-threads, you should synchronize this
		/// </summary>
		public static FiberLimitOps DefaultFiberLimitOps
		{
			get
			{
				if (sFiberLimitOps == null)
				{
					sFiberLimitOps = new FiberLimitOps();
				}
				return sFiberLimitOps;
			}
		}
	}

	/// <summary>
	/// Base Class for FiberLimit Settings.
	/// Duplicate this class if you need any other standard.
	/// Use FiberLimitOpsFactory is you would like to obtain a singleton.
	/// You can add a default by changing this class.
	/// </summary>
	public class FiberLimitOps
	{
		/// <summary>
		/// For a particular fiber test limit and probe type set by user,
		/// do changes if required.
		/// </summary>
		/// <param name="fibTestLimit"></param>
		/// <param name="name">the name of the standard</param>
		public void ChangeFiberTestLimit(ref FiberTestLimit fibTestLimit, SYNELOR_ProbeType probeType, string name)
		{
			bool isMMProbe = FiberDictionary.IsMMProbe(probeType);
			// The name is trimmed before matching, so padded names still match the constants.
			switch (StringHelper.SafeTrimmer(name))
			{
					
				case FiberLimitsConstant.GB_T_50312_2016_OF_300_CH:
					// These limits are written to the SM fields for both probe types. Only the
					// values depend on whether the probe is multimode.
					if (isMMProbe)// isMM Probe
					{
						fibTestLimit.linkValidationLimitLambda1SM = 255;
						fibTestLimit.linkValidationLimitLambda2SM = 195;
					}
					else//isSM Probe
					{
						fibTestLimit.linkValidationLimitLambda1SM = 180;
						fibTestLimit.linkValidationLimitLambda2SM = 180;
					}
					break;
				case FiberLimitsConstant.GB_T_50312_2016_OF_500_CH:
					if (isMMProbe)
					{
						fibTestLimit.linkValidationLimitLambda1SM = 325;
						fibTestLimit.linkValidationLimitLambda2SM = 225;
					}
					else
					{
						fibTestLimit.linkValidationLimitLambda1SM = 200;
						fibTestLimit.linkValidationLimitLambda2SM = 200;
					}
					break;
				case FiberLimitsConstant.GB_T_50312_2016_OF_2000_CH:
					if (isMMProbe)
					{
						fibTestLimit.linkValidationLimitLambda1SM = 850;
						fibTestLimit.linkValidationLimitLambda2SM = 450;
					}
					else
					{
						fibTestLimit.linkValidationLimitLambda1SM = 350;
						fibTestLimit.linkValidationLimitLambda2SM = 350;
					}
					break;
				// Names other than the three constants leave fibTestLimit untouched.
				default:
					break;
			}
			
		}

		public void ChangeConsolidatedTestSettings(ref ConsolidatedSettings setting)
		{
			// Sets a fixed length limit to match each standard. Any other name keeps the existing
			// length_limit.
			string name = setting.TestSettingsFx.fiber_limit_data.Name;
			switch (StringHelper.SafeTrimmer(name))
			{
				case FiberLimitsConstant.GB_T_50312_2016_OF_300_CH:
					setting.TestSettingsFx.length_limit = 300;
					break;
				case FiberLimitsConstant.GB_T_50312_2016_OF_500_CH:
					setting.TestSettingsFx.length_limit = 500;
					break;
				case FiberLimitsConstant.GB_T_50312_2016_OF_2000_CH:
					setting.TestSettingsFx.length_limit = 2000;
					break;
			}
		}

		/// <summary>
		/// For FX Specific, set these values on user choice.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool EnableLengthLimitUi(string name)
		{
			// The fixed standards set their own length limit, so the UI for editing it is turned
			// off for them.
			switch (StringHelper.SafeTrimmer(name))
			{
				case FiberLimitsConstant.GB_T_50312_2016_OF_300_CH:
				case FiberLimitsConstant.GB_T_50312_2016_OF_500_CH:
				case FiberLimitsConstant.GB_T_50312_2016_OF_2000_CH:
					return false;
			}
			return true;
		}

		/// <summary>
		/// For FX Specific, set these values on user choice.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool ShowNextFiberStandardPage(string name, FiberStandardType stdtype)
		{
			switch (StringHelper.SafeTrimmer(name))
			{
                case FiberLimitsConstant.GB_T_50312_2016_OF_300_CH:
                case FiberLimitsConstant.GB_T_50312_2016_OF_500_CH:
                case FiberLimitsConstant.GB_T_50312_2016_OF_2000_CH:
					return false;
			}
			// The chained standard page is also skipped for the CH and CH_LGT standard types.
			if (stdtype == FiberStandardType.CH || stdtype == FiberStandardType.CH_LGT)
			{
				return false;
			}
			return true;
		}
	}
}
