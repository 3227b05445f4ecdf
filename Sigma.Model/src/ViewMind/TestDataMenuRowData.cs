using Sigma.Model.Data;
using System;


namespace Sigma.Model.ViewMind
{
    /// <summary>
    /// Text fields for one row of the test data menu.
    /// </summary>
    public class TestDataMenuRowData
    {
        // List order is P/F list, Category, Cable ID, Date and Time, and Test type.

        public String PassFail;

        public String Category;

        public String CableId;

        public String Datetime;

        public String TestTypeEnumString;

        /// <summary>
        /// Stores the numeric value of the enum, not its name, e.g. a member with value 3 becomes
        /// "3".
        /// </summary>
        public void SetTestTypeString(TestType t)
        {
            TestTypeEnumString = ((int)t).ToString();
        }
    }
}
