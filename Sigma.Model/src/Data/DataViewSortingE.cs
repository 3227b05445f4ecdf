/*
 * Sort keys for the data view; NoSorting is 0 and the rest run from 1 to 5.
 */
using System;

namespace Sigma.Model.Data
{
    public enum DataViewSortingE
    {
        NoSorting = 0,
        DateTime,
        CableLabel,
        TestType,
        OverallResults,
        CategoryGrade
    }
}
