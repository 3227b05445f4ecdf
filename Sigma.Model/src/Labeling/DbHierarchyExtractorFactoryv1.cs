/*
 * Turns a cable label into a CableHierarchy by cutting it into building, floor, room, rack, panel
 * and port pieces, as a comma-separated filter describes. The factory hands out a new
 * DbHierarchyExtractorv1 on every call. GetCableHierarchy starts from a hierarchy supplied by
 * DefaultDataStorageProvider and reads the filter as (field, length, skip) triples. It consumes
 * the label from the front, so each skip and length counts from where the previous field ended.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace Sigma.Model.Labeling 
{
    public class DbHierarchyExtractorFactory
    {
        public static IDbHierarchyExtractor  GetDefaultDbHierarchyExtractor  ()
        {
            return new DbHierarchyExtractorv1();
        }

    }


    public class DbHierarchyExtractorv1 :  IDbHierarchyExtractor
    {

        #region IDbHierarchyExtractor Members

        /// <summary>
        /// Returns null when any step throws: a last triple with missing entries, a length or skip
        /// that is not a number from 0 to 255, or a skip longer than what is left of the label.
        /// </summary>
        public CableHierarchy GetCableHierarchy(string filterString, string label)
        {

            CableHierarchy ch = DefaultDataStorageProvider.Factory_GetCableHierarchy();


            try
            {
                // Point-to-point filters, those holding both "From," and ",To," or holding
                // "Point2Point", are not split, and the hierarchy is returned untouched.
                if (StringHelper.StringContains(filterString, "From,") == true && 
                    StringHelper.StringContains(filterString, ",To,") == true)
                {
                    return ch;
                }
                if (StringHelper.StringContains(filterString, "Point2Point"))
                {
                    return ch;
                }


                filterString = StringHelper.SafeTrimmer(filterString);
                label =  StringHelper.SafeTrimmer (label);

                string[] filterParts = StringHelper.SafeSplitter(filterString, new char[] { ',' });
                int nFilterParams = filterParts.Length;

                StringBuilder sbLabel = new StringBuilder(label);

                // At most six triples are read; further filter entries are ignored.
                for (int i = 0; i < 6; i++)
                {
                    int p = i * 3;
                    if (p >= nFilterParams)
                    {
                        break;
                    }

                    // Field names match regardless of case; an unknown name still consumes its
                    // characters but sets nothing.
                    string field = StringHelper.SafeTrimmer(filterParts[p]).ToUpper();
                    byte length = Convert.ToByte(filterParts[p + 1]);
                    byte start = Convert.ToByte(filterParts[p + 2]);



                    // Example: with filter "Building,3,0,Floor,3,2" the floor piece is read after
                    // 3 + 2 = 5 characters have been removed from the front of the label.
                    if (start != 0)
                    {
                        sbLabel.Remove(0, start);
                    }


                    string subString = StringHelper.Substring(sbLabel.ToString(), length);

                    if (!string.IsNullOrEmpty(subString))
                    {
                        int lenOfSub = Math.Min((int)length, sbLabel.Length);
                        // Removes the requested length, or only what is left of the label
                        // when fewer characters remain.
                        sbLabel.Remove(0, lenOfSub);

                        switch (field)
                        {
                            case "BUILDING":
                                ch.BuildingName = subString;
                                break;

                            case "FLOOR":
                                ch.Floor = subString;
                                break;

                            case "TELECOMROOM":
                                ch.Room = subString;
                                break;

                            case "RACK":
                                ch.Rack = subString;
                                break;

                            case "PANEL":
                                ch.Panel = subString;
                                break;

                            case "PORT":
                                ch.Position = subString;
                                break;
                            default:
                                break;
                        }

                    }







                }

            }
            catch
            {
                ch = null;
            }

            return ch;
        }

        #endregion
    }
}
