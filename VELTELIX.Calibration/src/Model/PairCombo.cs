/*
 * Holds six series of doubles, one per pair combination, where entry k comes from data row
 * rowOffset + k. Parse reads twelve consecutive columns as six value pairs and stores
 * 10·log10(a²+b²) for each pair; ParseMCV reads six consecutive columns as single values. Both
 * build and return a new instance and leave the one they are called on unchanged, so callers must
 * assign the result.
 */
using System;
using System.Collections.Generic;

namespace VELTELIX.Calibration.Model
{
    public class PairCombo
    {
        public List<double> _pair1236;
        public List<double> _pair1245;
        public List<double> _pair1278;
        public List<double> _pair3645;
        public List<double> _pair3678;
        public List<double> _pair4578;

        /// <summary>
        /// The lists start empty so the Add calls in Parse and ParseMCV work on a fresh instance.
        /// </summary>
        public PairCombo()
        {
            Pair1236 = new List<double>();
            Pair1245 = new List<double>();
            Pair1278 = new List<double>();
            Pair3645 = new List<double>();
            Pair3678 = new List<double>();
            Pair4578 = new List<double>();
        }

        public List<double> Pair1236
        {
            get
            {
                return _pair1236;
            }
            set
            {
                _pair1236 = value;
            }
        }

        public List<double> Pair1245
        {
            get
            {
                return _pair1245;
            }
            set
            {
                _pair1245 = value;
            }
        }

        public List<double> Pair1278
        {
            get
            {
                return _pair1278;
            }
            set
            {
                _pair1278 = value;
            }
        }

        public List<double> Pair3645
        {
            get
            {
                return _pair3645;
            }
            set
            {
                _pair3645 = value;
            }
        }

        public List<double> Pair3678
        {
            get
            {
                return _pair3678;
            }
            set
            {
                _pair3678 = value;
            }
        }

        public List<double> Pair4578
        {
            get
            {
                return _pair4578;
            }
            set
            {
                _pair4578 = value;
            }
        }

        /// <summary>
        /// Parse calibrationData from 2D string element to calibrationData.cs [Model]
        /// Note rowOffset is the 2dElementalArray Index;
        /// colOffset is the [Row] element
        /// 
        /// This function is gearned to convert data from:
        ///     ResidentFlash3\CaliData\Thru.csv
        ///     ResidentFlash3\CaliData\RNEXT.csv
        ///     
        /// which is perfect with 2 dimensional string[]
        /// </summary>
        public PairCombo Parse(string[][] data, int rowOffset, int columnOffset)
        {
            PairCombo pairCombo = new PairCombo();

            // A short row throws IndexOutOfRangeException and a bad cell throws FormatException,
            // which discards everything parsed so far.
            for (int i = rowOffset; i < data.Length; i++)
            {
                // The offset is reset for each row, and each tmpOffset++ moves one column. C#
                // evaluates operands left to right, so with offset 0 Pair1236 takes columns 0 and
                // 1, Pair1245 takes columns 2 and 3, and Pair4578 takes columns 10 and 11.
                int tmpOffset = columnOffset;

                // Worked values: a = 0.6 and b = 0.8 give 0.36 + 0.64 = 1, which is 0 dB; a = 0.1
                // and b = 0 give 10·log10(0.01) = -20. Both zero gives negative infinity. The
                // result is cast to float before it is stored, so only float precision survives in
                // the double list.
                pairCombo.Pair1236.Add(((float)(10.0f * Math.Log10(Math.Pow(double.Parse(data[i][tmpOffset++]), 2d) + Math.Pow(double.Parse(data[i][tmpOffset++]), 2d)))));
                pairCombo.Pair1245.Add(((float)(10.0f * Math.Log10(Math.Pow(double.Parse(data[i][tmpOffset++]), 2d) + Math.Pow(double.Parse(data[i][tmpOffset++]), 2d)))));
                pairCombo.Pair1278.Add(((float)(10.0f * Math.Log10(Math.Pow(double.Parse(data[i][tmpOffset++]), 2d) + Math.Pow(double.Parse(data[i][tmpOffset++]), 2d)))));
                pairCombo.Pair3645.Add(((float)(10.0f * Math.Log10(Math.Pow(double.Parse(data[i][tmpOffset++]), 2d) + Math.Pow(double.Parse(data[i][tmpOffset++]), 2d)))));
                pairCombo.Pair3678.Add(((float)(10.0f * Math.Log10(Math.Pow(double.Parse(data[i][tmpOffset++]), 2d) + Math.Pow(double.Parse(data[i][tmpOffset++]), 2d)))));
                pairCombo.Pair4578.Add(((float)(10.0f * Math.Log10(Math.Pow(double.Parse(data[i][tmpOffset++]), 2d) + Math.Pow(double.Parse(data[i][tmpOffset++]), 2d)))));

            }

            return pairCombo;
        }

        /// <summary>
        /// Parse calibrationData from 2D string element to calibrationData.cs [Model]
        /// Note rowOffset is the 2dElementalArray Index;
        /// colOffset is the [Row] element
        /// 
        /// This function is gearned to convert data from:
        ///     ResidentFlash3\MfgCaliVerifyData\MCV_RNext.csv
        /// 
        /// which is perfect with 2 dimensional string[] as it is singular value without Real and Alpha Value
        /// </summary>
        public PairCombo ParseMCV(string[][] data, int rowOffset, int columnOffset)
        {
            PairCombo pairCombo = new PairCombo();

            for (int i = rowOffset; i < data.Length; i++)
            {
                // With the offset of 1 used by ReadCalibrationData, columns 1 to 6 are read in
                // order, Pair1236 through Pair4578, and column 0 is not touched.
                int tmpOffset = columnOffset;

                // Each value is parsed as a float and then widened, so it keeps only float
                // precision: "0.1" is stored as about 0.10000000149.
                pairCombo.Pair1236.Add(Convert.ToDouble(float.Parse( data[i][tmpOffset++])));
                pairCombo.Pair1245.Add(Convert.ToDouble(float.Parse( data[i][tmpOffset++])));
                pairCombo.Pair1278.Add(Convert.ToDouble(float.Parse( data[i][tmpOffset++])));
                pairCombo.Pair3645.Add(Convert.ToDouble(float.Parse( data[i][tmpOffset++])));
                pairCombo.Pair3678.Add(Convert.ToDouble(float.Parse( data[i][tmpOffset++])));
                pairCombo.Pair4578.Add(Convert.ToDouble(float.Parse( data[i][tmpOffset++])));

            }

            return pairCombo;
        }
    }
}
