/*
 * Wraps one DataTable and builds filter expressions from field/value pairs to count matching rows
 * through Select or sum a column through Compute.
 */
using System;
using System.Data;

namespace Sigma.Model.Utilities
{
    public class DataTableHelper
    {
        /// <summary>
        /// Every comparison built here has the form left = right, joined by AND or the caller's
        /// operator when there are several.
        /// </summary>
        const string STR_EQUAL = " = ";

        DataTable mDt;
        public DataTableHelper(DataTable dt)
        {
            this.mDt = dt;
        }
        public int GetSum(string fieldToSum, string filterLeftComp1Left, string filterComp1Right)
        {
            return GetSum(fieldToSum, filterLeftComp1Left + STR_EQUAL + filterComp1Right);
        }
        public int GetSum(string fieldToSum, string filter)
        {
            int sum;
            string qrySum = "Sum(" + StringHelper.SafeTrimmer(fieldToSum) + ")";
            object computedSum = mDt.Compute(qrySum, filter);
            // Compute returns an object whose text must parse as an Int32, so a fractional or
            // non-numeric result throws FormatException.
            sum = Int32.Parse(computedSum.ToString());

            return sum;
        }
        public int GetNumberOfTotalRecords()
        {
            return mDt.Rows.Count;
        }
        public int GetNumberOfRecords(string filter)
        {
            // Select with a null or empty filter returns all rows.
            return mDt.Select(filter).Length;
        }

        public int GetNumberOfRecords(string leftComp, string rightComp)
        {
            return GetNumberOfRecords(leftComp + STR_EQUAL + rightComp);
        }
        public int GetNumberOfRecords(string leftComp1, string rightComp1, string leftComp2, string rightComp2)
        {
            string s1 = leftComp1 + STR_EQUAL + rightComp1;
            string s2 = leftComp2 + STR_EQUAL + rightComp2;
            string s = s1 + " AND " + s2;
            return GetNumberOfRecords(s);
        }
        public int GetNumberOfRecords(string[] leftComps, string[] rightComps, string separator)
        {
            int len = leftComps.Length;
            string[] retComps = new string[len];
            int i;

            // rightComps must have at least as many items as leftComps, or indexing throws.
            for (i = 0; i < len; i++)
                retComps[i] = leftComps[i] + STR_EQUAL + rightComps[i];

            // E.g. {"A","B"}, {"1","2"} and "OR" yield "A = 1 OR B = 2"; values are inserted as
            // given, so string values need their own quotes.
            string s = String.Join(" " + separator + " ", retComps);
            return GetNumberOfRecords(s);
        }
    }
}
