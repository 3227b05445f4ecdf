/*
 * Collects a cable length for learning the NVP, starts the native learning step with that length,
 * and keeps an NVP value reported through setNvp. The length is stored in meters. Two flags record
 * whether a length has been given and whether an NVP has arrived. ResetState clears both flags but
 * leaves the stored numbers in place.
 */
namespace Sigma.Model.ViewMind
{
    using Sigma.Model.Data;
    using Sigma.Model.Unmanaged;
    using Sigma.Model.Utilities;
    using System;

    /// <summary>
    /// Sigma.Model.ViewMind.LearnNvpMindV1
    /// </summary>
    public class LearnNvpMindV1 : ILearnNvpMind
    {
        /// <summary>
        /// Sigma.Model.ViewMind.LearnNvpMindV1.mLenInMeters
        /// </summary>
        private float mLenInMeters;

        /// <summary>
        /// Sigma.Model.ViewMind.LearnNvpMindV1.isLenValid
        /// </summary>
        private bool isLenValid;

        /// <summary>
        /// Sigma.Model.ViewMind.LearnNvpMindV1.mNvp
        /// </summary>
        private float mNvp;

        /// <summary>
        /// Sigma.Model.ViewMind.LearnNvpMindV1.isNvpReady
        /// </summary>
        private bool isNvpReady;

        /// <summary>
        /// Sigma.Model.ViewMind.LearnNvpMindV1.mUnit
        /// </summary>
        private LengthUnit mUnit;

        /// <summary>
        /// Constructor for LearnNvpMindV1.
        /// </summary>
        public LearnNvpMindV1()
        {
            ResetState();
        }

        /// <summary>
        /// Sigma.Model.ViewMind.LearnNvpMindV1.ResetState
        /// </summary>
        public void ResetState()
        {
            isLenValid = false;
            isNvpReady = false;
        }

        /// <summary>
        /// Sigma.Model.ViewMind.LearnNvpMindV1.StartNvpProcess
        /// </summary>
        public bool StartNvpProcess()
        {
            // Without a length from setLength, nothing is started and false is returned.
            if (!isLenValid)
            {
                return false;
            }

            // true means only that the native call reported no error; mNvp and isNvpReady change
            // only through setNvp.
            SynelorError err = toolsLearnNVP(mLenInMeters);
            if (err != SynelorError.SYNELOR_NO_ERROR)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sigma.Model.ViewMind.LearnNvpMindV1.setLength(Sigma.Model.Data.LengthUnit, System.Single)
        /// </summary>
        public void setLength(LengthUnit unit, float length)
        {
            mUnit = unit;
            // Any unit other than LENGTH_METER is treated as feet and converted to meters.
            mLenInMeters = unit == LengthUnit.LENGTH_METER ? length : ConversionUtility.ConvertFeetToMeter(length);
            isLenValid = true;
        }

        /// <summary>
        /// Sigma.Model.ViewMind.LearnNvpMindV1.getLength(out System.Single)
        /// </summary>
        public bool getLength(out float length)
        {
            // The length is converted back to the last unit given, and the return value is the
            // NVP-ready flag rather than the length flag.
            length = mUnit == LengthUnit.LENGTH_METER ? mLenInMeters : ConversionUtility.ConvertMeterToFeet(mLenInMeters);
            return isNvpReady;
        }


        /// <summary>
        /// Sigma.Model.ViewMind.LearnNvpMindV1.setNvp(System.Single)
        /// </summary>
        public bool setNvp(float floatNVP)
        {
            mNvp = floatNVP;
            isNvpReady = true;
            return true;
        }

        /// <summary>
        /// Sigma.Model.ViewMind.LearnNvpMindV1.toolsLearnNVP(System.Single)
        /// </summary>
        private SynelorError toolsLearnNVP(float length)
        {
            float nvp = 0;
            // The value the native call writes into nvp is not kept.
            return DalrovoWarePinvoke.Tools_LearnNVP(length, ref nvp);
        }

        /// <summary>
        /// Sigma.Model.ViewMind.LearnNvpMindV1.getNvp(out System.Single)
        /// </summary>
        public bool getNvp(out float floatNVP)
        {
            floatNVP = mNvp;
            return isNvpReady;
        }


    }
}
