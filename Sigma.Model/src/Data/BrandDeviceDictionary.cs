/*
 * Maps five BrandType values to device model strings and back, using a list of pairs filled once
 * in the constructor and searched linearly in either direction. Lookups that find no match return
 * null for the string or BrandType.UNKNOWN for the brand.
 */
using System.Collections.Generic;

namespace Sigma.Model.Data
{
    public class BrandDeviceDictionary
    {
        /// <summary>
        /// Sets both the list capacity and the loop bound of both lookups, so it must equal the
        /// number of entries added in the constructor; a sixth entry would never be searched.
        /// </summary>
        const int ARR_SZ_BRANDTYPESTRING = 5;

        private List<KeyValuePair<BrandType, string>> mListKeyValuePair;
        public BrandDeviceDictionary()
        {

            mListKeyValuePair = new List<KeyValuePair<BrandType, string>>(ARR_SZ_BRANDTYPESTRING);
            mListKeyValuePair.Add(new KeyValuePair<BrandType, string>(BrandType.WIREXPERT, "Wx-4500"));
            mListKeyValuePair.Add(new KeyValuePair<BrandType, string>(BrandType.EVTARA, "Certifier40G"));
            mListKeyValuePair.Add(new KeyValuePair<BrandType, string>(BrandType.WX500, "Wx-500"));
            mListKeyValuePair.Add(new KeyValuePair<BrandType, string>(BrandType.WX350, "Wx-350"));
            mListKeyValuePair.Add(new KeyValuePair<BrandType, string>(BrandType.EVTARA500, "Certifier10G"));
            mListKeyValuePair.TrimExcess();
        }

        public string GetDeviceTypeString(BrandType b)
        {
            for (int i = 0; i < ARR_SZ_BRANDTYPESTRING; i++)
            {
                if (b == mListKeyValuePair[i].Key)
                {
                    return mListKeyValuePair[i].Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Exact, case-sensitive match against the model strings: "Wx-500" gives WX500, while "
        /// Wx-500" or null falls through to UNKNOWN.
        /// </summary>
        public BrandType GetDeviceBrand(string trimmedString)
        {
            for (int i = 0; i < ARR_SZ_BRANDTYPESTRING; i++)
            {
                if (trimmedString == mListKeyValuePair[i].Value)
                {
                    return mListKeyValuePair[i].Key;
                }
            }
            return BrandType.UNKNOWN;
        }

    }
}
