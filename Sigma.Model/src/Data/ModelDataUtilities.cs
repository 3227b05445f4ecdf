/*
 * Turns delimited limit and cable files into lists of data objects, and answers small fiber
 * questions: which probe kinds are multimode or singlemode, whether a cable grade suits a probe
 * and a limit, and which pair of test wavelengths belongs to a probe. Both file readers get their
 * rows from the default IGenericCsvProcessor through the shared base method. Each skips a fixed
 * number of header rows and any row with at most one field, then maps fixed column positions onto
 * a new container per row. FiberDictionary methods are static and stateless: the grade check
 * builds on the probe checks, and the wavelength lookup fills a FiberWLCombinationData with both
 * enum values and their text.
 */
using System;
using System.Collections.Generic;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Holds the string constants and the 1.493 refractive index as compile-time constants, so code
    /// in other assemblies that uses them must be rebuilt to see a change.
    /// </summary>
    public class ModelFxConstants
    {
        public const string STR_GENERIC_MMF = "Generic MMF";
        public const string STR_GENERIC_SMF = "Generic SMF";
        public const string STR_CUSTOMIZED_CABLE = "Customized Cable";
        public const string STR_ISO_11801 = "ISO 11801";
        public const string STR_ISO_14736_3 = "ISO 14763-3";
        public const float REFRACTIVE_IDX_DEFAULT = 1.493f;
        public const string LINK_VALIDATION = "Link Validation";
		public const string NETWORK_LIMITS_ONLY = "Network Limits Only";
		public const string NETWORK_LIMITS_WO_ONLY = "Network Limits";
    }
    /// <summary>
    /// ModelDataUtilitiesCommon
    /// </summary>
    public abstract class ModelDataUtilitiesCommon
    {
        /// <summary>
        /// Index of the first row treated as data. The connector reader skips rows 0 and 1, and the
        /// cable reader starts one row later, at index 3.
        /// </summary>
        protected const int CSV_LINE_STARTING = 2;
        /// <summary>
        /// getArrStrLstFromCsvProc
        /// </summary>
        /// <param name="csvFile"></param>
        /// <param name="delim"></param>
        /// <returns></returns>
        protected List<string[]> getArrStrLstFromCsvProc(string csvFile, char[] delim)
        {
        	// Each call fetches the default processor from the factory and returns its rows as
        	// arrays of fields split on the given delimiters. Errors from reading the file are not
        	// caught here and reach the caller.
        	IGenericCsvProcessor fIgenericCsv = IGenericCsvProcessorFactory.GetDefaultGenericCsvProcessor();
        	return fIgenericCsv.CsvProcessingGetSplittedString(csvFile, delim);

        }
    }

    /// <summary>
    /// FxSettingsCableStandards
    /// </summary>
	public class FxSettingsCableStandards: ModelDataUtilitiesCommon
    {

        /// <summary>
        /// Reads one limit per comma-separated row. The fields are name, connector count, splice
        /// count, loss per connector, loss per splice, first wavelength, first loss, second
        /// wavelength, second loss and fiber kind, then an optional grade and an optional standard.
        /// Parse errors are not caught, so one bad row makes the whole call throw and no list is
        /// returned.
        /// </summary>
        public List<FiberLimitData> GetListConnectorDbDataFromCsvFile(string csvFile,
        FiberCableGradeType currCableType)
        {
            List<string[]> fetchedLists = getArrStrLstFromCsvProc(csvFile, new char[]{','});
            List<FiberLimitData> fiberLimits = new List<FiberLimitData>();
            

            FiberLimitData fiberLimit;


            int size = fetchedLists.Count;
            // Starts at row index 2, so with a file of 5 rows only rows 2, 3 and 4 are read.
            for (int i = CSV_LINE_STARTING; i < size; ++i)
            {
                // Rows with zero or one field, such as blank lines, are skipped. A row with 2 to 9
                // fields still fails on the fixed index reads below with an
                // IndexOutOfRangeException.
                if (fetchedLists[i].Length > 1)
                {
                	int j = 0;
                    fiberLimit = FiberLimitData.GetContainer();
                    fiberLimit.Name = StringHelper.SafeTrimmer(fetchedLists[i][j++]);
                    // Convert.ToByte throws OverflowException for counts above 255 or below 0, and
                    // FormatException for text that is not a number.
                    fiberLimit.NumConnectors = Convert.ToByte(StringHelper.SafeTrimmer(fetchedLists[i][j++]));
                    fiberLimit.NumSplices = Convert.ToByte(StringHelper.SafeTrimmer(fetchedLists[i][j++]));
                    // float.Parse, decimal.Parse and ushort.Parse use the current culture here, so
                    // the decimal separator in the file must match it.
                    fiberLimit.LossPerConnector = float.Parse(StringHelper.SafeTrimmer(fetchedLists[i][j++]));
                    fiberLimit.LossPerSplice = float.Parse(StringHelper.SafeTrimmer(fetchedLists[i][j++]));
                    fiberLimit.WaveLength1 = ushort.Parse(StringHelper.SafeTrimmer(fetchedLists[i][j++]));
                    fiberLimit.Loss1 = decimal.Parse(StringHelper.SafeTrimmer(fetchedLists[i][j++]));
                    fiberLimit.WaveLength2 = ushort.Parse(StringHelper.SafeTrimmer(fetchedLists[i][j++]));
                    fiberLimit.Loss2 = decimal.Parse(StringHelper.SafeTrimmer(fetchedLists[i][j++]));

                    // The fiber kind is upper-cased before the test, so "mm" and "MMF" both give
                    // PROBE_FIBER_MM. Any text without "MM", such as "SM" or an empty field, gives
                    // PROBE_FIBER_SM.
                    string strCableType = StringHelper.SafeTrimmer(fetchedLists[i][j++]).ToUpper();
                    if (StringHelper.StringContains(strCableType, "MM"))
                    {
                        fiberLimit.ProbeType = SYNELOR_ProbeType.PROBE_FIBER_MM;
                    }
                    else
                    {
                        fiberLimit.ProbeType = SYNELOR_ProbeType.PROBE_FIBER_SM;
                    }

                    strCableType = string.Empty;
                    // The eleventh field is optional. If the row ends after the fiber kind, or the
                    // field trims to empty, the grade is Unspecified.
                    if(fetchedLists[i].Length > j)
                    {
                    	strCableType = StringHelper.SafeTrimmer(fetchedLists[i][j++]);
                    }
                    
                    if (strCableType != string.Empty)
                    {
                        // Enum.Parse ignores case here, but it throws ArgumentException for a name
                        // that is not a FiberCableGradeType member.
                        fiberLimit.CableType = (FiberCableGradeType)Enum.Parse(typeof(FiberCableGradeType), strCableType, true);
                    }
                    else
                    {
                        fiberLimit.CableType = FiberCableGradeType.Unspecified;
                    }
                    
                    //backwards compatibility
                    strCableType = string.Empty;
                    // The twelfth field, the standard, is read the same way: a missing or empty
                    // field gives Unspecified, and an unknown name throws.
                    if(fetchedLists[i].Length > j)
                    {
                    	strCableType = StringHelper.SafeTrimmer(fetchedLists[i][j++]);
                    }
                    if (strCableType != string.Empty)
                    {
                        fiberLimit.StandardType = (FiberStandardType)Enum.Parse(typeof(FiberStandardType), strCableType, true);
                    }
                    else
                    {
                        fiberLimit.StandardType = FiberStandardType.Unspecified;
                    }
                    fiberLimits.Add(fiberLimit);
                }
            }

            return fiberLimits;
        }



        /// <summary>
        /// GetListFiberCableDbDataFromCsvFile
        /// </summary>
        /// <param name="csvFile"></param>
        /// <returns></returns>
        public List<FiberCableDbData> GetListFiberCableDbDataFromCsvFile(string csvFile)
        {
            // Cable rows are split on '|' and read from index 3, so the first three rows are
            // skipped. The fields are name, manufacturer, type text, refractive index and grade
            // text; a row with 2 to 4 fields throws IndexOutOfRangeException.
            List<string[]> fetchedLists = getArrStrLstFromCsvProc(csvFile, new char[]{'|'});
            List<FiberCableDbData> fiberCables = new List<FiberCableDbData>();
            FiberCableDbData fiberCableDB;

            int size = fetchedLists.Count;

            for (int i = CSV_LINE_STARTING+1; i < size; ++i)
            {
                if (fetchedLists[i].Length > 1)

                {
                	int j = 0;
                    fiberCableDB = FiberCableDbData.GetContainer();
                    fiberCableDB.Name = StringHelper.SafeTrimmer(fetchedLists[i][j++]);
                    fiberCableDB.Manufacturer = StringHelper.SafeTrimmer(fetchedLists[i][j++]);
                    // The type text and the grade text are converted to enum values by
                    // CustomFiberUiDictionary.
                    fiberCableDB.CableType = CustomFiberUiDictionary.getFiberCableTypeFromString(StringHelper.SafeTrimmer(fetchedLists[i][j++]));
                    // The refractive index is parsed without trimming. float.Parse accepts leading
                    // and trailing white space by default, but text that is not a number throws
                    // FormatException.
                    fiberCableDB.RefractiveIndex = float.Parse(fetchedLists[i][j++]);
                    fiberCableDB.PerformanceGrade = CustomFiberUiDictionary.getFiberCableGradeTypeFromString(StringHelper.SafeTrimmer(fetchedLists[i][j++]));

                    fiberCables.Add(fiberCableDB);
                }
            }

            return fiberCables;
        }


    }

    /// <summary>
    /// FiberDataUtilities
    /// </summary>
    public class FiberDataUtilities
    {

        /// <summary>
        /// True only for exactly 1550 or 1300; 1310 and 850 both return false.
        /// </summary>
        public static bool IsWaveLenHi(int wavelen)
        {
            if (wavelen == 1550 || wavelen == 1300)
            {
                return true;
            }
            return false;
        }

    }
    
    public class FiberWLCombinationData
    {
        public FiberWavelengthE WavelengthLo;
        public FiberWavelengthE WavelengthHi;
        public string StrWaveLenLo;
        public string StrWaveLenHi;
        /// <summary>
        /// Starts with the 850/1300 pair and leaves both text fields null. GetFiberCombinationData
        /// overwrites the pair for singlemode probes and fills in the text.
        /// </summary>
        internal static FiberWLCombinationData GetContainer()
        {
            FiberWLCombinationData f = new FiberWLCombinationData();
            f.WavelengthLo = FiberWavelengthE.WL_850;
            f.WavelengthHi = FiberWavelengthE.WL_1300;
            return f;
        
        }
    }

    /// <summary>
    /// FiberDictionary
    /// </summary>
    public class FiberDictionary
    {
        /// <summary>
        /// PROBE_FIBER_EF_MM counts as multimode here. Every other value, including PROBE_FIBER_SM,
        /// gives false.
        /// </summary>
        public static bool IsMMProbe(SYNELOR_ProbeType t)
        {
            switch (t)
            {
                case SYNELOR_ProbeType.PROBE_FIBER_MM:
                case SYNELOR_ProbeType.PROBE_FIBER_EF_MM: return true;
                case SYNELOR_ProbeType.PROBE_FIBER_SM:
                default: return false;
            }
    
        }




        public static bool IsMMEFProbe(SYNELOR_ProbeType t)
        {
            switch (t)
            {
                case SYNELOR_ProbeType.PROBE_FIBER_EF_MM: return true;
                default: return false;
            }

        }


        public static bool IsSMProbe(SYNELOR_ProbeType t)
        {
            switch (t)
            {
                case SYNELOR_ProbeType.PROBE_FIBER_SM: return true;
                default: return false;
            }

        }
        /// <summary>
        /// CheckAutotestFiberValidity
        /// </summary>
        /// <param name="p"></param>
        /// <param name="Cabletype"></param>
        /// <param name="LimitCableType"></param>
        /// <returns></returns>
        public static bool CheckAutotestFiberValidity(SYNELOR_ProbeType p, FiberCableGradeType Cabletype, FiberCableGradeType LimitCableType)
        {
            // Two tests must pass: the grade must suit the probe, and the grade must equal the
            // limit's grade unless the limit's grade is Unspecified. For example, a multimode
            // probe with OM3 passes against an OM3 or Unspecified limit and fails against OM4. A
            // singlemode probe with OM3 fails at the first test.
            if (Checkcablevalidity(p, Cabletype) )
            {
                if (Cabletype == LimitCableType || LimitCableType == FiberCableGradeType.Unspecified)
                {
                    return true;

                }
                return false;

            }
            return false;


        }


        /// <summary>
        /// OM grades need a multimode probe, the EF multimode kind included, and OS grades need a
        /// singlemode probe. Any other grade, Unspecified included, is never valid.
        /// </summary>
        public static bool Checkcablevalidity(SYNELOR_ProbeType p, FiberCableGradeType PerformanceGrade)
        {
            switch (PerformanceGrade)
            {
                case FiberCableGradeType.OM1_50:
                case FiberCableGradeType.OM1_625:
                case FiberCableGradeType.OM2_50:
                case FiberCableGradeType.OM2_625:
                case FiberCableGradeType.OM3:
                case FiberCableGradeType.OM4:
                case FiberCableGradeType.OM5:
                    {
                        return IsMMProbe(p);
                    }

                case FiberCableGradeType.OS1:
                case FiberCableGradeType.OS1a:
                case FiberCableGradeType.OS2:
                    {
                        return IsSMProbe(p);
                    }
                default:
                    return false;
            }

        }

        public static bool IsFiberProbe(SYNELOR_ProbeType t)
        {
            switch (t)
            {
                case SYNELOR_ProbeType.PROBE_FIBER_MM:
                case SYNELOR_ProbeType.PROBE_FIBER_SM:
                case SYNELOR_ProbeType.PROBE_FIBER_EF_MM:
                    return true;
                    
                default: return false;
            }
        }

        /// <summary>
        /// Probes that are not singlemode, including both multimode kinds and non-fiber types, keep
        /// the 850/1300 default, while singlemode probes get 1310/1550. The text fields come from
        /// GetStringFromFiberWaveLength, so a singlemode probe yields "1310" and "1550".
        /// </summary>
        public static FiberWLCombinationData GetFiberCombinationData(SYNELOR_ProbeType t)
        {
            FiberWLCombinationData container = FiberWLCombinationData.GetContainer();
            if (IsSMProbe(t))
            {
                container.WavelengthLo = FiberWavelengthE.WL_1310;
                container.WavelengthHi = FiberWavelengthE.WL_1550;
            }

            container.StrWaveLenLo = GetStringFromFiberWaveLength(container.WavelengthLo);
            container.StrWaveLenHi = GetStringFromFiberWaveLength(container.WavelengthHi);
            return container;
        }

        /// <summary>
        /// Any enum value other than the four listed returns null.
        /// </summary>
        public static string GetStringFromFiberWaveLength(FiberWavelengthE wl)
        {
            switch (wl)
            {
                case FiberWavelengthE.WL_1300: return "1300";
                case FiberWavelengthE.WL_1310: return "1310";
                case FiberWavelengthE.WL_1550: return "1550";
                case FiberWavelengthE.WL_850: return "850";
                default: return null;
            }
            

        }
        
        
        /// <summary>
        /// Checks with StringHelper.StringContains for "1300", then "1310", then "1550". The first
        /// match wins, and no match leaves WL_850.
        /// </summary>
        public static FiberWavelengthE GetFiberWaveLengthFromString(string str)
        {
                FiberWavelengthE f = FiberWavelengthE.WL_850;
                if (StringHelper.StringContains(str, "1300"))
                {
                    f = FiberWavelengthE.WL_1300;
                }

                else if (StringHelper.StringContains(str, "1310"))
                {
                    f = FiberWavelengthE.WL_1310;
                }

                else if (StringHelper.StringContains(str, "1550"))
                {
                    f = FiberWavelengthE.WL_1550;
                }
                return f;
        }
    }
}
