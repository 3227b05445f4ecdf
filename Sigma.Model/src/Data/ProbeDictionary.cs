/*
 * Translates between SYNELOR_ProbeType values and their display labels through one list of pairs,
 * filled once in the constructor and scanned linearly in either direction. Each probe type appears
 * once and each label is distinct, so both directions give a single answer. Unknown inputs do not
 * throw: a missing probe type yields null, and an unrecognised label yields PROBE_NO_PROBE.
 */
using System;
using System.Collections.Generic;

namespace Sigma.Model.Data
{
    public class ProbeDictionary
    {
        private List<KeyValuePair<SYNELOR_ProbeType, string>> mLstKeyValuePair;
        public ProbeDictionary()
        {
            // Capacity 50 covers the 45 entries added below, so the list does not grow while it is
            // filled. TrimExcess at the end then shrinks the spare capacity.
            mLstKeyValuePair = new List<KeyValuePair<SYNELOR_ProbeType, string>>(50);
            // PROBE_NO_PROBE comes first and is also the fallback result of
            // GetProbetypeFromString. As a result, "No Probe Attached" and any unmatched label
            // both map to this value.
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_NO_PROBE, "No Probe Attached"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT6A_CHANNEL, "Cat 6A Channel"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT6A_LINK, "Cat 6A Link"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_TERA_CHANNEL, "Tera Channel"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_TERA_LINK, "Tera Link"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_GG45_CHANNEL, "GG45 Channel"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_GG45_LINK, "GG45 Link"));
            // The EC7 probe types are shown as "MMC Pro", so reverse lookups must pass "MMC Pro
            // Channel" or "MMC Pro Link" to get them.
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_EC7_CHANNEL, "MMC Pro Channel"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_EC7_LINK, "MMC Pro Link"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT8_1_CHANNEL, "Cat 8.1 Channel"));
            // The label for PROBE_CAT8_1_LINK is "Cat 8 PL", not "Cat 8.1 Link". A reverse lookup
            // must use this exact text.
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT8_1_LINK, "Cat 8 PL"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT8_2_CHANNEL, "Cat 8.2 Channel"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT8_2_LINK, "Cat 8.2 Link"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CLASS_II_ARJ45_GG45_CHANNEL, "Class II ARJ45/GG45"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CLASS_II_TERA_CHANNEL, "Class II Tera CH"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT6A_NEW_CHANNEL, "Cat 6A+ Channel"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT6A_NEW_LINK, "Cat 6A+ Link"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_GIGABIX_LINK, "GigaBix Link"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_M12, "M12"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CROSSOVER_1236, "CrossOver"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_110_BLOCK, "110 Block"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_INDUSTRIAL, "Industrial"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT5E_PATCH_CORD, "Cat 5e Patch Cord"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT6_PATCH_CORD, "Cat 6 Patch Cord"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT6A_PATCH_CORD, "Cat 6A Patch Cord"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CLASS_FA_PATCH_CORD, "Class FA Patch Cord"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT8_1_PATCH_CORD, "Cat 8.1 Patch Cord"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT8_2_PATCH_CORD, "Cat 8.2 Patch Cord"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_BAREWIRE, "Barewire"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_COAX_75OHMS, "Coax 75 Ohms"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_COAX_50OHMS, "Coax 50 Ohms"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_Type_N, "Type N"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAL_THRU_1236, "Cal Thru1236"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAL_THRU_1278, "Cal Thru1278"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAL_THRU_1245, "Cal Thru1245"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAL_LOAD, "Cal Load"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAL_SHORT, "Cal Short"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAL_OPEN, "Cal Open"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_FIBER_MM, "Fiber MM"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_FIBER_SM, "Fiber SM"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_FIBER_EF_MM, "Fiber MM-EF"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_MPO_TX, "MPO/MTP Light Source"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_MPO_RX, "MPO/MTP Power Meter"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_VNA_TEST, "VNA Test"));
            mLstKeyValuePair.Add(new KeyValuePair<SYNELOR_ProbeType, string>(SYNELOR_ProbeType.PROBE_CAT6A_CONN_HW, "CAT6A CONN HW"));
            
            
            mLstKeyValuePair.TrimExcess();
        }
        /// <summary>
        /// Scans every pair in insertion order and returns the label of the first matching key. It
        /// returns null for a probe type not listed above, so callers must handle null before
        /// showing or comparing the text.
        /// </summary>
        public string GetFormattedStringFromProbe(SYNELOR_ProbeType probetype)
        {
            for (int counter = 0; counter < mLstKeyValuePair.Count; ++counter)
            {
                if (probetype == mLstKeyValuePair[counter].Key)
                {
                    return mLstKeyValuePair[counter].Value;
                }
            }
            return null;
        }


        /// <summary>
        /// Inverse of GetFormattedStringFromProbe. It uses exact, case-sensitive string equality,
        /// so "cat 6a link" or a null argument matches nothing and returns PROBE_NO_PROBE.
        /// </summary>
        public SYNELOR_ProbeType GetProbetypeFromString(string stringProbe)
        {
            for (int counter = 0; counter < mLstKeyValuePair.Count; ++counter)
            {
                if (stringProbe == mLstKeyValuePair[counter].Value)
                {
                    return mLstKeyValuePair[counter].Key;
                }
            }
            return SYNELOR_ProbeType.PROBE_NO_PROBE;
        }
    }
}
