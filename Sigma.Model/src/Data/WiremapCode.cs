/*
 * Wiremap outcomes numbered without gaps, from OK1 at 0 to OTHER_WIREMAP_ERRORS at 44;
 * WireMapResult stores one of them.
 */
namespace Sigma.Model.Data
{
    public enum WiremapCode
    {
        /// <summary>
        /// Zero is OK1, so a zeroed or default result reads as OK1.
        /// </summary>
        OK1 = + 0, 
        OK2 = + 1, 
        NOSHIELD1 = + 2, 
        OPEN36_1 = + 3, 
        OPEN36_2 = + 4, 
        OPEN36_3 = + 5, 
        OPEN36_4 = + 6, 
        OPEN12_1 = + 7, 
        OPEN12_2 = + 8, 
        OPEN12_3 = + 9, 
        OPEN12_4 = + 10, 
        OPEN45_1 = + 11, 
        OPEN45_2 = + 12, 
        OPEN45_3 = + 13, 
        OPEN45_4 = + 14, 
        OPEN78_1 = + 15, 
        OPEN78_2 = + 16, 
        OPEN78_3 = + 17, 
        OPEN78_4 = + 18, 
        /// <summary>
        /// Short codes exist only with _1 and _3 suffixes, unlike the four open variants for each
        /// pair.
        /// </summary>
        SHORT36_1 = + 19, 
        SHORT36_3 = + 20, 
        SHORT12_1 = + 21, 
        SHORT12_3 = + 22, 
        SHORT45_1 = + 23, 
        SHORT45_3 = + 24, 
        SHORT78_1 = + 25, 
        SHORT78_3 = + 26, 
        REVERSED12 = + 27, 
        REVERSED36 = + 28, 
        REVERSED45 = + 29, 
        REVERSED78 = + 30, 
        SPLIT3645 = + 31, 
        SPLIT3678 = + 32, 
        SPLIT1236 = + 33, 
        SPLIT1245 = + 34, 
        SPLIT1278 = + 35, 
        SPLIT4578 = + 36, 
        TRANSPOSE1236 = + 37, 
        TRANSPOSE1245 = + 38, 
        TRANSPOSE1278 = + 39, 
        TRANSPOSE3645 = + 40, 
        TRANSPOSE3678 = + 41, 
        TRANSPOSE4578 = + 42, 
        OPEN12_SHORT45_TRANSPOSE3678 = + 43, 
        /// <summary>
        /// This is the highest value, 44; any number above it is unnamed.
        /// </summary>
        OTHER_WIREMAP_ERRORS = + 44, 
    }
}
