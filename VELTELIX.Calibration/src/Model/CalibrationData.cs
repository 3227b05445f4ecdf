/*
 * Holds one set of calibration results: a frequency axis plus per-pair series, where PairWise
 * carries four series and PairCombo six. DeviceInteraction.ReadCalibrationData fills it by
 * replacing each property with the object returned from Parse or ParseMCV, called on the
 * property's current value. Each field is public, and its property reads and writes that same
 * field with no checks, so both routes change the same state.
 */
using System.Collections.Generic;

namespace VELTELIX.Calibration.Model
{
    public class CalibrationData
    {
        public PairWise _direct;

        public PairWise _freqResp;

        public List<float> _frequency;

        public PairWise _lengthMatch;

        public PairWise _match;

        public PairWise _mCV_Load;

        public PairWise _mCV_Open;

        public PairCombo _mCV_RNext;

        public PairWise _mCV_Short;

        public PairCombo _rNext;

        public PairCombo _thru;

        /// <summary>
        /// Every member starts as an empty instance. ReadCalibrationData calls Parse and ParseMCV
        /// through these default instances, so a member set to null before that call would throw
        /// NullReferenceException.
        /// </summary>
        public CalibrationData()
        {
            Direct = new PairWise();
            Match = new PairWise();
            RNext = new PairCombo();
            Thru = new PairCombo();
            FreqResp = new PairWise();
            LengthMatch = new PairWise();
            MCV_Load = new PairWise();
            MCV_Open = new PairWise();
            MCV_RNext = new PairCombo();
            MCV_Short = new PairWise();
            Frequency = new List<float>();
        }

        public PairWise Direct
        {
            get
            {
                return _direct;
            }
            set
            {
                _direct = value;
            }
        }

        public PairWise FreqResp
        {
            get
            {
                return _freqResp;
            }
            set
            {
                _freqResp = value;
            }
        }

        /// <summary>
        /// ReadCalibrationData fills this from column 0 of MCV_Open, starting at kept row 3, with
        /// each value multiplied by 1000 ("2.5" becomes 2500). Entry k therefore lines up with
        /// entry k of each MCV_ series.
        /// </summary>
        public List<float> Frequency
        {
            get
            {
                return _frequency;
            }
            set
            {
                _frequency = value;
            }
        }

        public PairWise LengthMatch
        {
            get
            {
                return _lengthMatch;
            }
            set
            {
                _lengthMatch = value;
            }
        }

        public PairWise Match
        {
            get
            {
                return _match;
            }
            set
            {
                _match = value;
            }
        }

        public PairWise MCV_Load
        {
            get
            {
                return _mCV_Load;
            }
            set
            {
                _mCV_Load = value;
            }
        }

        public PairWise MCV_Open
        {
            get
            {
                return _mCV_Open;
            }
            set
            {
                _mCV_Open = value;
            }
        }

        /// <summary>
        /// Unlike RNext, which holds 10·log10(a²+b²) of value pairs, this holds the file values as
        /// read.
        /// </summary>
        public PairCombo MCV_RNext
        {
            get
            {
                return _mCV_RNext;
            }
            set
            {
                _mCV_RNext = value;
            }
        }

        public PairWise MCV_Short
        {
            get
            {
                return _mCV_Short;
            }
            set
            {
                _mCV_Short = value;
            }
        }

        public PairCombo RNext
        {
            get
            {
                return _rNext;
            }
            set
            {
                _rNext = value;
            }
        }

        public PairCombo Thru
        {
            get
            {
                return _thru;
            }
            set
            {
                _thru = value;
            }
        }
    }
}
