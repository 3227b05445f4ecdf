/*
 * Maps fiber-test enum values to the fixed display strings shown in the UI, and maps cable type
 * and grade strings back to enum values. All six tables are static and built lazily. Every public
 * method first calls initFiberUiDictionary, which fills any table that is still null, so callers
 * need no separate setup step. Forward lookups use the dictionary indexer, while reverse lookups
 * scan the entries and compare strings. The list methods return display strings in a fixed order
 * for choice lists, and the grade list is filtered by probe type.
 */
using System;
using System.Collections.Generic;

namespace Sigma.Model.Data
{
    public class CustomFiberUiDictionary
    {
        /// <summary>
        /// Each table stays null until the first public call. Once filled, it is shared by all
        /// callers for the life of the process.
        /// </summary>
        private static Dictionary<CalibMethod, String> CalibMethodDictionary = null;
        private static Dictionary<TestMethod, String> TestMethodDictionary = null;
        private static Dictionary<RxMethod, String> RxMethodDictionary = null;
        private static Dictionary<ModalBandwidth, String> ModalBandwidthDictionary = null;

        private static Dictionary<FiberCableType, String> FiberCableTypeDictionary = null;
        private static Dictionary<FiberCableGradeType, String> FiberCableGradeTypeDictionary = null;

        /// <summary>
        /// Each table is filled on its own, and only while it is still null. Repeated calls from
        /// every public method therefore cost one null check per table and never reach
        /// Dictionary.Add twice for the same key, which would throw.
        /// </summary>
        private static void initFiberUiDictionary()
        {
            if (CalibMethodDictionary == null)
            {
                CalibMethodDictionary = new Dictionary<CalibMethod, String>();
                CalibMethodDictionary.Add(CalibMethod.OneJumper, "One Jumper");
                CalibMethodDictionary.Add(CalibMethod.TwoJumper, "Two Jumper");
                CalibMethodDictionary.Add(CalibMethod.ThreeJumper, "Three Jumper");
            }

            if (TestMethodDictionary == null)
            {
                TestMethodDictionary = new Dictionary<TestMethod, String>();
                TestMethodDictionary.Add(TestMethod.BiDirection, "Bi-Direction");
                TestMethodDictionary.Add(TestMethod.SingleDirection, "Single Direction");
            }

            if (RxMethodDictionary == null)
            {
                RxMethodDictionary = new Dictionary<RxMethod, String>();
                RxMethodDictionary.Add(RxMethod.DualEnded, "Dual Ended");
                RxMethodDictionary.Add(RxMethod.SingleEnded, "Single Ended");
            }

            if (ModalBandwidthDictionary == null)
            {
                ModalBandwidthDictionary = new Dictionary<ModalBandwidth, String>();
                ModalBandwidthDictionary.Add(ModalBandwidth.MM_200MHZ, "200MHz*Km");
                ModalBandwidthDictionary.Add(ModalBandwidth.MM_400MHZ, "400MHz*Km");
                ModalBandwidthDictionary.Add(ModalBandwidth.MM_500MHZ, "500MHz*Km");
                ModalBandwidthDictionary.Add(ModalBandwidth.MM_2000MHZ, "2000MHz*Km");
                ModalBandwidthDictionary.Add(ModalBandwidth.MM_4700MHZ, "4700MHz*Km");
            }

            if (FiberCableTypeDictionary == null)
            {
                FiberCableTypeDictionary = new Dictionary<FiberCableType, String>();
                FiberCableTypeDictionary.Add(FiberCableType.MMF, "MMF");
                FiberCableTypeDictionary.Add(FiberCableType.SMF, "SMF");
            }

            if (FiberCableGradeTypeDictionary == null)
            {
                FiberCableGradeTypeDictionary = new Dictionary<FiberCableGradeType, String>();
                // Grade strings also serve as keys for the reverse lookup, so each must stay
                // unique. OM1_625 displays as "OM1_62.5", and getFiberCableGradeTypeFromString
                // accepts only that exact text for it.
                FiberCableGradeTypeDictionary.Add(FiberCableGradeType.OM1_50, "OM1_50");
                FiberCableGradeTypeDictionary.Add(FiberCableGradeType.OM1_625, "OM1_62.5");
                FiberCableGradeTypeDictionary.Add(FiberCableGradeType.OM2_50, "OM2_50");
                FiberCableGradeTypeDictionary.Add(FiberCableGradeType.OM2_625, "OM2_62.5");
                FiberCableGradeTypeDictionary.Add(FiberCableGradeType.OM3, "OM3");
                FiberCableGradeTypeDictionary.Add(FiberCableGradeType.OM4, "OM4");
                FiberCableGradeTypeDictionary.Add(FiberCableGradeType.OM5, "OM5");

                FiberCableGradeTypeDictionary.Add(FiberCableGradeType.OS1, "OS1");
                FiberCableGradeTypeDictionary.Add(FiberCableGradeType.OS1a, "OS1a");
                FiberCableGradeTypeDictionary.Add(FiberCableGradeType.OS2, "OS2");
            }
        }

        /// <summary>
        /// An enum value that initFiberUiDictionary never added makes the indexer throw
        /// KeyNotFoundException instead of returning null.
        /// </summary>
        public static String getStringFromCalibMethod(CalibMethod calib_method)
        {
            initFiberUiDictionary();
            return CalibMethodDictionary[calib_method];
        }

        public static String getStringFromTestMethod(TestMethod test_method)
        {
            initFiberUiDictionary();
            return TestMethodDictionary[test_method];
        }

        public static String getStringFromRxMethod(RxMethod rx_method)
        {
            initFiberUiDictionary();
            return RxMethodDictionary[rx_method];
        }

        public static String getStringFromModalBandWidth(ModalBandwidth modal_bandwidth)
        {
            initFiberUiDictionary();
            return ModalBandwidthDictionary[modal_bandwidth];
        }

        /// <summary>
        /// A new array is built on each call, in ascending bandwidth order: element 0 is
        /// "200MHz*Km" and element 4 is "4700MHz*Km". A caller can change the array without
        /// touching the table.
        /// </summary>
        public static String[] getModalBandWidthList()
        {
            initFiberUiDictionary();
            return new String[]{ ModalBandwidthDictionary[ModalBandwidth.MM_200MHZ],
                                 ModalBandwidthDictionary[ModalBandwidth.MM_400MHZ],
                                 ModalBandwidthDictionary[ModalBandwidth.MM_500MHZ],
                                 ModalBandwidthDictionary[ModalBandwidth.MM_2000MHZ],
                                 ModalBandwidthDictionary[ModalBandwidth.MM_4700MHZ] };
        }

        public static String getStringFromFiberCableType(FiberCableType fiber_cable_type)
        {
            initFiberUiDictionary();
            return FiberCableTypeDictionary[fiber_cable_type];
        }

        /// <summary>
        /// Reverse lookup by exact, case-sensitive comparison. "SMF" yields FiberCableType.SMF,
        /// while "smf" or null matches nothing and reaches the throw.
        /// </summary>
        public static FiberCableType getFiberCableTypeFromString(String fiber_cable_type)
        {
            initFiberUiDictionary();
            foreach(KeyValuePair<FiberCableType, String> iter in FiberCableTypeDictionary)
            {
                if(iter.Value == fiber_cable_type)
                {
                    return iter.Key;
                }
            }

            // Reached only when no display string matched, so callers must catch a general
            // Exception to handle unknown text.
            throw new Exception("No Key is found");
        }

        public static String getStringFromFiberCableGradeType(FiberCableGradeType fiber_cable_grade_type)
        {
            initFiberUiDictionary();
            return FiberCableGradeTypeDictionary[fiber_cable_grade_type];
        }

        /// <summary>
        /// Uses the same linear scan as getFiberCableTypeFromString. The first match wins, which is
        /// unambiguous because every display string in this table is distinct.
        /// </summary>
        public static FiberCableGradeType getFiberCableGradeTypeFromString(String fiber_cable_grade_type)
        {
            initFiberUiDictionary();
            foreach (KeyValuePair<FiberCableGradeType, String> iter in FiberCableGradeTypeDictionary)
            {
                if (iter.Value == fiber_cable_grade_type)
                {
                    return iter.Key;
                }
            }

            throw new Exception("No Key is found");
        }

        /// <summary>
        /// PROBE_FIBER_MM and PROBE_FIBER_EF_MM both get the seven OM grades, and PROBE_FIBER_SM
        /// gets the three OS grades. Any other probe type gets an empty array, never null, so
        /// callers can bind the result without a null check.
        /// </summary>
        public static String[] getFiberCableGradeTypeList(SYNELOR_ProbeType probe_type)
        {
            initFiberUiDictionary();
            if(probe_type == SYNELOR_ProbeType.PROBE_FIBER_MM || probe_type == SYNELOR_ProbeType.PROBE_FIBER_EF_MM)
            {
                return new String[]{    FiberCableGradeTypeDictionary[FiberCableGradeType.OM1_50],
                                         FiberCableGradeTypeDictionary[FiberCableGradeType.OM1_625],
                                         FiberCableGradeTypeDictionary[FiberCableGradeType.OM2_50],
                                         FiberCableGradeTypeDictionary[FiberCableGradeType.OM2_625],
                                         FiberCableGradeTypeDictionary[FiberCableGradeType.OM3], 
                                         FiberCableGradeTypeDictionary[FiberCableGradeType.OM4], 
                                         FiberCableGradeTypeDictionary[FiberCableGradeType.OM5]};
            }
            if(probe_type == SYNELOR_ProbeType.PROBE_FIBER_SM)
            {
                return new String[] { FiberCableGradeTypeDictionary[FiberCableGradeType.OS1], 
                                        FiberCableGradeTypeDictionary[FiberCableGradeType.OS1a],
                                        FiberCableGradeTypeDictionary[FiberCableGradeType.OS2] };
            }
            else
                return new String[] { };
        }
    }
}
