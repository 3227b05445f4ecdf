/*
 * Parses a comma-separated list of dotted IDs into a map from each prefix to its list of final
 * segments, which can then be queried or flattened. Call parseIDs first, because the other methods
 * read the map it builds and fail on a null map otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALRONEX.MPO
    {
    // This class takes a comma dilimited string that is a set of domain qualified 
    // ids and stores them in this structure
    // Id: Domain:Id
    public class IdGetter
        {
        #region Data Members
        /// <summary>
        /// Built fresh by each parseIDs call, so a second call discards the earlier result.
        /// </summary>
        IDictionary<String, List<String>> mDictionary;
        #endregion
        public void parseIDs(String data)
            {
            var trimmedData = data.Trim();
            string[] ids = trimmedData.Split(new char[] { ',' });
            mDictionary = new Dictionary<string, List<string>>();
            foreach (String id in ids)
                {
                if (id.Trim() != String.Empty)
                    {
                    String trimmedId = id.Replace("\"", String.Empty).Trim();
                    // Splits at the last dot, so "\"a.b.c\", d.e" gives key "a.b" with value "c",
                    // and key "d" with value "e"; an entry with no dot makes Substring throw.
                    Int32 delimiter = trimmedId.LastIndexOfAny(new char[] { '.' });
                    String key = trimmedId.Substring(0, delimiter);
                    String value = trimmedId.Substring(delimiter + 1).Trim();
                    // A repeated prefix collects its values in input order, and duplicate values
                    // are kept.
                    if (mDictionary.ContainsKey(key))
                        {
                        mDictionary[key].Add(value);
                        }
                    else
                        {
                        var list = new List<String>();
                        list.Add(value);
                        mDictionary.Add(key, list);
                        }
                    }
                }
            }
        public Boolean HasKey(String key)
            {
            return mDictionary.ContainsKey(key);
            }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown key, so check HasKey first.
        /// </summary>
        public Boolean DoesContainElement(String key, String element)
            {
            return mDictionary[key].Contains(element);
            }
        /// <summary>
        /// Yields one pair per stored value, so a key holding three values appears three times.
        /// </summary>
        public List<KeyValuePair<String, String>> GetAllKeyValueCombination()
            {
            var theReturn = new List<KeyValuePair<String, String>>();
            foreach (String key in mDictionary.Keys)
                {
                foreach (String value in mDictionary[key])
                    {
                    theReturn.Add(new KeyValuePair<String, String>(key, value.Trim()));
                    }
                }
            return theReturn;
            }
        }
    }
