/*
 * Loads calibration and verification CSV files from two relative directories into a
 * CalibrationData. ReadCalibrationData first checks that all ten files exist and returns null if
 * any is missing. It then reads each file whole, splits it into rows of comma-separated fields,
 * and passes the rows to the Parse or ParseMCV method of each PairWise or PairCombo member.
 * ReadSerialNo separately takes the last space-separated word of one line of MCV_Short.csv.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VELTELIX.Calibration.Model
{
    public class DeviceInteraction
    {
        /// <summary>Read Individual Calibration Files which are in Buffered Format
        /// 
        /// Return CalibrationData
        /// </summary>
        public CalibrationData ReadCalibrationData()
        {
            CalibrationData calibrationData = new CalibrationData();
            // Existence is checked only once, before the reads. A file that disappears in between
            // makes ReadAllText throw rather than return null.
            if (this.IsCalibrationFilesExist())
            {
                #region "Read Files as Strings Then Transform it to 2D [Row][Column] Element"

                // Each file is read whole and closed before parsing.
                string directText = File.ReadAllText(@"ResidentFlash3\CaliData\Direct.csv", System.Text.Encoding.ASCII);
                string matchText = File.ReadAllText(@"ResidentFlash3\CaliData\Match.csv", System.Text.Encoding.ASCII);
                string thruText = File.ReadAllText(@"ResidentFlash3\CaliData\Thru.csv", System.Text.Encoding.ASCII);
                string rNextText = File.ReadAllText(@"ResidentFlash3\CaliData\RNEXT.csv", System.Text.Encoding.ASCII);
                string freqRespText = File.ReadAllText(@"ResidentFlash3\CaliData\FreqResp.csv", System.Text.Encoding.ASCII);
                string lengthMatchText = File.ReadAllText(@"ResidentFlash3\CaliData\LengthMatch.csv", System.Text.Encoding.ASCII);

                string mcvOpenText = File.ReadAllText(@"ResidentFlash3\MfgCaliVerifyData\MCV_Open.csv", System.Text.Encoding.ASCII);
                string mcvLoadText = File.ReadAllText(@"ResidentFlash3\MfgCaliVerifyData\MCV_Load.csv", System.Text.Encoding.ASCII);
                string mcvShortText = File.ReadAllText(@"ResidentFlash3\MfgCaliVerifyData\MCV_Short.csv", System.Text.Encoding.ASCII);
                string mcvRNextText = File.ReadAllText(@"ResidentFlash3\MfgCaliVerifyData\MCV_RNEXT.csv", System.Text.Encoding.ASCII);

                // From here on, row indices count only kept lines, because
                // SplitCSVTextToTwoDimensional drops blank lines and lines with no comma.
                string[][] arrayDirect = SplitCSVTextToTwoDimensional(directText);
                string[][] arrayMatch = SplitCSVTextToTwoDimensional(matchText);
                string[][] arrayThru = SplitCSVTextToTwoDimensional(thruText);
                string[][] arrayRNext = SplitCSVTextToTwoDimensional(rNextText);
                string[][] arrayFreqResp = SplitCSVTextToTwoDimensional(freqRespText);
                string[][] arrayLengthMatch = SplitCSVTextToTwoDimensional(lengthMatchText);

                string[][] MCV_Open = SplitCSVTextToTwoDimensional(mcvOpenText);
                string[][] MCV_Load = SplitCSVTextToTwoDimensional(mcvLoadText);
                string[][] MCV_Short = SplitCSVTextToTwoDimensional(mcvShortText);
                string[][] MCV_RNExt = SplitCSVTextToTwoDimensional(mcvRNextText);

                #endregion

                #region "Populate Frequency List"

                // Starting at row 3 matches the row offset later passed to ParseMCV, so Frequency
                // gets one entry per parsed MCV row; 10 kept rows give 7 entries. float.Parse uses
                // the current culture.
                for (int index = 3; index < MCV_Open.Length; index++)
                {
                    calibrationData.Frequency.Add(float.Parse(MCV_Open[index][0]) * 1000);
                }

                #endregion

                #region "Parse Calibration Data to Model Strucuture"
                // Start index from 0 due to Calibration Data altogether with 0.000000 frequency value, unlike the verification data which starts at a later row
                // [Column],[ElementArrayIndex]
                calibrationData.Direct = calibrationData.Direct.Parse(arrayDirect, 0, 0);
                // With column offset 0, each row must supply columns 0 to 7 for PairWise, or 0 to
                // 11 for PairCombo. A shorter row throws IndexOutOfRangeException and a
                // non-numeric cell throws FormatException, either of which aborts the whole read.
                calibrationData.Match = calibrationData.Match.Parse(arrayMatch, 0, 0);
                calibrationData.Thru = calibrationData.Thru.Parse(arrayThru, 0, 0);
                calibrationData.RNext = calibrationData.RNext.Parse(arrayRNext, 0, 0);
                calibrationData.FreqResp = calibrationData.FreqResp.Parse(arrayFreqResp, 0, 0);
                calibrationData.LengthMatch = calibrationData.LengthMatch.Parse(arrayLengthMatch, 0, 0);

                
                // [Row],[Column]
                calibrationData.MCV_Load = calibrationData.MCV_Load.ParseMCV(MCV_Load, 3, 1);
                // Rows 0 to 2 are skipped, and so is column 0, which feeds Frequency. Columns 1 to
                // 4 (1 to 6 for MCV_RNext) are stored without dB conversion.
                calibrationData.MCV_Open = calibrationData.MCV_Open.ParseMCV(MCV_Open, 3, 1);
                calibrationData.MCV_RNext = calibrationData.MCV_RNext.ParseMCV(MCV_RNExt, 3, 1);
                calibrationData.MCV_Short = calibrationData.MCV_Short.ParseMCV(MCV_Short, 3, 1);

                #endregion

                return calibrationData;
            }
            else
                return null;
        }

        /// <summary>
        /// This is not guarded by IsCalibrationFilesExist, so a missing file throws
        /// FileNotFoundException. Splitting on both '\r' and '\n' keeps empty entries, so which
        /// line lines[2] is depends on line endings: "A\r\nB\r\nC" splits to A, empty, B, so the
        /// second text line is used, while with '\n' alone it is the third line. From "Serial No
        /// 1234" the result is "1234".
        /// </summary>
        public string ReadSerialNo()
        {
            String text = File.ReadAllText(@"ResidentFlash3\MfgCaliVerifyData\MCV_Short.csv", System.Text.Encoding.ASCII);

            String[] lines = text.Split('\n', '\r');
            return lines[2].Split(' ')[lines[2].Split(' ').Length - 1]; ;

        }

        private bool IsCalibrationFilesExist()
        {
            // All ten files must exist; the && chain stops at the first missing file.
            if (File.Exists(@"ResidentFlash3\CaliData\Direct.csv") &&
                File.Exists(@"ResidentFlash3\CaliData\Match.csv") &&
                File.Exists(@"ResidentFlash3\CaliData\Thru.csv") &&
                File.Exists(@"ResidentFlash3\CaliData\RNEXT.csv") &&
                File.Exists(@"ResidentFlash3\CaliData\FreqResp.csv") &&
                File.Exists(@"ResidentFlash3\CaliData\LengthMatch.csv") &&
                File.Exists(@"ResidentFlash3\MfgCaliVerifyData\MCV_Load.csv") &&
                File.Exists(@"ResidentFlash3\MfgCaliVerifyData\MCV_Open.csv") &&
                File.Exists(@"ResidentFlash3\MfgCaliVerifyData\MCV_RNEXT.csv") &&
                File.Exists(@"ResidentFlash3\MfgCaliVerifyData\MCV_Short.csv"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Transform string text into a specific format of 2D [Row][Column] Element
        /// </summary>
        private string[][] SplitCSVTextToTwoDimensional(string textToBeTransform)
        {
            List<string[]> rows = new List<string[]>();

            // CRLF endings produce an empty string between '\r' and '\n'. Split(',') on that empty
            // string returns one element, so the length check drops it.
            foreach (string line in textToBeTransform.Split('\n', '\r'))
            {
                string[] values = line.Split(',');

                if (values.Length > 1)
                    rows.Add(values);
            }
            return rows.ToArray();
        }
    }


}
