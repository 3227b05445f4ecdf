using System;
using System.Collections.Generic;

namespace Sigma.Model.Utilities
{
    public class ArrayHelper
    {
        /// <summary>
        /// length must not exceed either array's length; elements are compared with the type's
        /// default equality, which handles nulls.
        /// </summary>
        public static bool CompareArray<T>(T[] arr1, T[] arr2, int length)
        {
            EqualityComparer<T> ec = EqualityComparer<T>.Default;

            for (int i = 0; i < length; i++)
            {
                if (!ec.Equals(arr1[i], arr2[i])) return false;
            }
            return true;
        }

        /// <summary>
        /// arr needs at least one element even when sz is 0, and sz must not exceed arr.Length.
        /// Ties keep the first index: {3, 1, 1} with sz 3 gives 1.
        /// </summary>
        public static int GetIndexOfMin<T>(T[] arr, int sz) where T : IComparable
        {
            T curMin, temp;
            int idxMin;

            curMin = arr[0];
            idxMin = 0;

            for (int i = 0; i < sz - 1; i++)
            {
                temp = arr[i + 1];
                if (temp.CompareTo(curMin) < 0)
                {
                    curMin = temp;
                    idxMin = i + 1;
                }
            }
            return idxMin;
        }

        /// <summary>
        /// Same rules as GetIndexOfMin; {2, 5, 5} with sz 3 gives 1.
        /// </summary>
        public static int GetIndexOfMax<T>(T[] arr, int sz) where T : IComparable
        {
            T curMax, temp;
            int idxMax;

            curMax = arr[0];
            idxMax = 0;

            for (int i = 0; i < sz - 1; i++)
            {
                temp = arr[i + 1];
                if (temp.CompareTo(curMax) > 0)
                {
                    curMax = temp;
                    idxMax = i + 1;
                }
            }
            return idxMax;
        }

        /// <summary>
        /// VERY VERY AWKWARD BUT NECESSEARY unless we figure out a way to do to implement IComparable in Neural Network API
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="sz"></param>
        /// <returns></returns>
        public static double GetMax(double[] arr, int sz)
        {
            int maxIdx = ArrayHelper.GetIndexOfMax<double>(arr, sz);
            return arr[maxIdx];
        }
        public static T GetMax<T>(T[] arr, int sz) where T : IComparable
        {
            int maxIdx = ArrayHelper.GetIndexOfMax<T>(arr, sz);
            return arr[maxIdx];
        }
        /// <summary>
        /// VERY VERY AWKWARD BUT NECESSEARY unless we figure out a way to do to implement IComparable in Neural Network API
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="sz"></param>
        /// <returns></returns>
        public static double GetMin(double[] arr, int sz)
        {
            int minIdx = ArrayHelper.GetIndexOfMin<double>(arr, sz);
            return arr[minIdx];
        }

        /// <summary>
        /// len must not exceed src.Length; the result keeps the first len elements.
        /// </summary>
        public static T[] ArrayResize<T>(T[] src, int len)
        {
            T[] arrTemp = new T[len];
            Array.Copy(src, 0, arrTemp, 0, len);
            return arrTemp;
        }

        /// <summary>
        /// Used when original null
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="src"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static void ArrayResize<T>(ref T[] src, int len)
        {
            if (src == null)
            {
                src = new T[len];
                return;
            }

            // Grows the array: len must be at least src.Length, and the new slots hold default(T).
            T[] arrTemp = new T[len];
            Array.Copy(src, 0, arrTemp, 0, src.Length);
            src = arrTemp;
        }

        /// <summary>
        /// Copies elements startIdx through startIdx + sz - 1, e.g. sz 2 and startIdx 3 give items
        /// 3 and 4, so startIdx + sz must not exceed the length.
        /// </summary>
        public static T[] ArraySlicer<T>(T[] origArray, int sz, int startIdx)
        {
            T[] ret = new T[sz];
            int origIdx;

            for (int i = 0; i < sz; i++)
            {
                origIdx = i + startIdx;
                ret[i] = origArray[origIdx];
            }

            return ret;
        }
    }
}
