/*
 * Static lookups that convert result types to display text and colours and back again, classify
 * test types and read device kinds from strings. The display constants serve both directions, so
 * DataMenuDisplayStringFromResultType and DataMenuDisplayResultTypeFromString round-trip Pass,
 * Fail, UnTested, Pass*, Fail* and Info. The two to-string methods fall back differently: IsPassed
 * gives an empty string, while the data-menu version gives Fail. Probe and brand conversions are
 * handed to two dictionary objects that are built once, when the class is first used, and shared
 * by all callers.
 */
using System;
using System.Drawing;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data {
	public class GlobalDictionaries {
		public const string STR_DATADISPLAY_PASS = "Pass";
		public const string STR_DATADISPLAY_FAIL = "Fail";
		public const string STR_DATADISPLAY_UNTESTED = "UnTested";
		public const string STR_DATADISPLAY_MPASS = "Pass*";
		public const string STR_DATADISPLAY_MFAIL = "Fail*";
		public const string STR_DATADISPLAY_INFO = "Info";
        /// <summary>
        /// Static, so every caller of the probe and brand helpers uses these same two dictionary
        /// objects.
        /// </summary>
        private static ProbeDictionary mProbeDictionary = new ProbeDictionary();
        private static BrandDeviceDictionary mBrandDeviceDictionary = new BrandDeviceDictionary();

		/// <summary>
		/// True only for these four test types; every other type counts as not "others".
		/// </summary>
		public static bool IsTestTypeOthers(TestType testType) {
			switch (testType) {
				case TestType.INSPECTION_PROBE:
				case TestType.MPO_POWER_METER:
				case TestType.MPO:
				case TestType.POWER_METER:
					return true;
			}
			return false;
		}

		/// <summary>
		/// The marked variants MPAS and MFAI get lighter shades of the pass and fail colours; INFO,
		/// UNTESTED and any other value are Transparent.
		/// </summary>
		public static Color GetColorBasedFromResultType(ResultType t) {

			switch (t) {
				case ResultType.PASS:
					return Color.Green;
				case ResultType.FAIL:
					return Color.Red;
				case ResultType.MPAS:
					return Color.LightGreen;
				case ResultType.MFAI:
					return Color.PaleVioletRed;
			}
			return Color.Transparent;
		}

		/// <summary>
		/// Returns display text, not a boolean; UNTESTED and any unlisted value give an empty
		/// string.
		/// </summary>
		public static string IsPassed(ResultType t) {

			switch (t) {
				case ResultType.PASS:
					return STR_DATADISPLAY_PASS;
				case ResultType.FAIL:
					return STR_DATADISPLAY_FAIL;
				case ResultType.MPAS:
					return STR_DATADISPLAY_MPASS;
				case ResultType.MFAI:
					return STR_DATADISPLAY_MFAIL;
				case ResultType.INFO:
					return STR_DATADISPLAY_INFO;
			}
			return "";
		}

		/// <summary>
		/// A substring test on the upper-cased text, so "Local unit" gives DEVICE_LOCAL, and any
		/// text without LOCAL, even empty text, gives DEVICE_REMOTE. A null value throws at
		/// ToUpper.
		/// </summary>
		public static SYNELOR_DeviceType GetDeviceTypeFromString(string value) {
			value = value.ToUpper();

			if (StringHelper.StringContains(value, "LOCAL"))
				return SYNELOR_DeviceType.DEVICE_LOCAL;
			return SYNELOR_DeviceType.DEVICE_REMOTE;
		}

		public static string DataMenuDisplayStringFromResultType(ResultType r) {
			// The Fail default covers FAIL itself and any type not listed below.
			string ret = STR_DATADISPLAY_FAIL;
			switch (r) {
				case ResultType.INFO:
					ret = STR_DATADISPLAY_INFO;
					break;
				case ResultType.MFAI:
					ret = STR_DATADISPLAY_MFAIL;
					break;
				case ResultType.MPAS:
					ret = STR_DATADISPLAY_MPASS;
					break;
				case ResultType.PASS:
					ret = STR_DATADISPLAY_PASS;
					break;
				case ResultType.UNTESTED:
					ret = STR_DATADISPLAY_UNTESTED;
					break;
			}
			return ret;
		}

		public static ResultType DataMenuDisplayResultTypeFromString(string resString) {
			// The INFO default covers "Info" and any text that is not recognised. Matching is
			// case-sensitive after trimming, so "pass" gives INFO, not PASS.
			var res = ResultType.INFO;
			switch (StringHelper.SafeTrimmer(resString)) {
				case STR_DATADISPLAY_PASS:
					res = ResultType.PASS;
					break;
				case STR_DATADISPLAY_FAIL:
					res = ResultType.FAIL;
					break;
				case STR_DATADISPLAY_UNTESTED:
					res = ResultType.UNTESTED;
					break;
				case STR_DATADISPLAY_MPASS:
					res = ResultType.MPAS;
					break;
				case STR_DATADISPLAY_MFAIL:
					res = ResultType.MFAI;
					break;
			}
			return res;
		}


        public static string GetFormattedStringFromProbe(SYNELOR_ProbeType probetype)
        {
            return mProbeDictionary.GetFormattedStringFromProbe(probetype);
        }

        public static SYNELOR_ProbeType GetProbetypeFromString(string stringProbe)
        {
            return mProbeDictionary.GetProbetypeFromString( stringProbe);
        }


        public static string GetDeviceTypeString( BrandType b)
        {
            return mBrandDeviceDictionary.GetDeviceTypeString(b);
        }

        public static BrandType GetDeviceBrand(String trimmedString)
        {
            return mBrandDeviceDictionary.GetDeviceBrand(trimmedString);
        }
	}
}
