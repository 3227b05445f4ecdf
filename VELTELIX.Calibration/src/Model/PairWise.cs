using System;
using System.Collections.Generic;

namespace VELTELIX.Calibration.Model
{
    /// <summary>
    /// Four single wire pairs, each a list holding one value per frequency row.
    /// </summary>
    [Serializable]
    public class PairWise
    {
        public List<float> _pair12;
        public List<float> _pair36;
        public List<float> _pair45;
        public List<float> _pair78;

        public PairWise()
        {
            Pair12 = new List<float>();
            Pair36 = new List<float>();
            Pair45 = new List<float>();
            Pair78 = new List<float>();
        }

        public List<float> Pair12
        {
            get
            {
                return _pair12;
            }
            set
            {
                _pair12 = value;
            }
        }

        public List<float> Pair36
        {
            get
            {
                return _pair36;
            }
            set
            {
                _pair36 = value;
            }
        }

        public List<float> Pair45
        {
            get
            {
                return _pair45;
            }
            set
            {
                _pair45 = value;
            }
        }

        public List<float> Pair78
        {
            get
            {
                return _pair78;
            }
            set
            {
                _pair78 = value;
            }
        }

        /// <summary>
        /// Parse calibrationData from 2D string element to calibrationData.cs [Model]
        /// Note rowOffset is the 2dElementalArray Index;
        /// colOffset is the [Row] element
        /// 
        /// This function is gearned to convert data from:
        ///     ResidentFlash3\CaliData\Direct.csv
        ///     ResidentFlash3\CaliData\Match.csv
        ///     ResidentFlash3\CaliData\LengthMatch.csv
        ///     ResidentFlash3\CaliData\FreqResp.csv
        ///     
        /// which is perfect with 2 dimensional string[]
        /// </summary>
        public PairWise Parse(string[][] data, int rowOffset, int columnOffset)
        {
            PairWise pairWise = new PairWise();

            // Each row must have at least columnOffset + 8 columns. No header rows are skipped
            // when rowOffset is 0, so a non-numeric row throws FormatException.
            for (int i = rowOffset; i < data.Length; i++)
            {
                int tmpOffset = columnOffset;

                // Same dB conversion as PairCombo.Parse, for example re 0.6 and im 0.8 gives 0 dB.
                // The result is narrowed to float.
                pairWise.Pair12.Add(((float)(10.0f * Math.Log10(Math.Pow(double.Parse(data[i][tmpOffset++]), 2d) + Math.Pow(double.Parse(data[i][tmpOffset++]), 2d)))));
                pairWise.Pair36.Add(((float)(10.0f * Math.Log10(Math.Pow(double.Parse(data[i][tmpOffset++]), 2d) + Math.Pow(double.Parse(data[i][tmpOffset++]), 2d)))));
                pairWise.Pair45.Add(((float)(10.0f * Math.Log10(Math.Pow(double.Parse(data[i][tmpOffset++]), 2d) + Math.Pow(double.Parse(data[i][tmpOffset++]), 2d)))));
                pairWise.Pair78.Add(((float)(10.0f * Math.Log10(Math.Pow(double.Parse(data[i][tmpOffset++]), 2d) + Math.Pow(double.Parse(data[i][tmpOffset++]), 2d)))));
            }

            return pairWise;
        }

        /// <summary>
        /// Parse calibrationData from 2D string element to calibrationData.cs [Model]
        /// Note rowOffset is the 2dElementalArray Index;
        /// colOffset is the [Row] element
        /// 
        /// This function is gearned to convert data from:
        ///     ResidentFlash3\MfgCaliVerifyData\MCV_Open.csv
        ///     ResidentFlash3\MfgCaliVerifyData\MCV_Load.csv
        ///     ResidentFlash3\MfgCaliVerifyData\MCV_Short.csv
        /// 
        /// which is perfect with 2 dimensional string[] as it is singular value without Real and Alpha Value
        /// </summary>
        public PairWise ParseMCV(string[][] data, int rowOffset, int columnOffset)
        {
            PairWise pairWise = new PairWise();

            // Each row needs columnOffset + 4 columns; the values are stored unconverted.
            for (int i = rowOffset; i < data.Length; i++)
            {
                int tmpOffset = columnOffset;

                pairWise.Pair12.Add( float.Parse( data[i][tmpOffset++]));
                pairWise.Pair36.Add( float.Parse( data[i][tmpOffset++]));
                pairWise.Pair45.Add( float.Parse( data[i][tmpOffset++]));
                pairWise.Pair78.Add( float.Parse( data[i][tmpOffset++]));
            }

            return pairWise;
        }
    }
}
