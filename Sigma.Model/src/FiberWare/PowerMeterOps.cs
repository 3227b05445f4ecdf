/*
 * Drives the fiber power meter and light source through native calls, choosing a per-wavelength
 * strategy that reads either the lambda 1 or lambda 2 fields of the marshalled tier-1 test result.
 * The strategy and the chosen wavelength live in static fields, so every PowerMeterOps instance
 * shares them and a wavelength switch on one affects all. startPowerMeterMode or
 * startLightSourceMode must run first; until one succeeds, the reference and power calls
 * dereference a null strategy and throw.
 */
using System;
using Sigma.Model.Data;

namespace Sigma.Model.FiberWare
{
    public class PowerMeterOps
    {
        public class Lambda1PowerMeter : IPowerMeterStrategy
        {
            public void setReferencePowerMeter()
            {
                FiberWarePinvoke.setRefPowerFiberPowerMeterLamda1();
            }

            /// <summary>
            /// Builds a new marshaller on each call, so every reading comes from a fresh copy of
            /// the native result rather than a cached one; the absolute value is returned as
            /// stored.
            /// </summary>
            public float getAbsolutePower()
            {
                // Converting un-managed data into managed data..
                var udataMarshall = new UnmanagedDataMarshaller<FiberTier1TestResult>(false,
                    UnmanageDataMarshallerTypeE.FiberTier1TestResult);
                FiberTier1TestResult mdata = udataMarshall.GetStructure();
                return (mdata.powerMeter.PowerMeterCalDatalamda1.AbsPowdBm);
                
            }

            public float getRelativePower()
            {
                // Converting un-managed data into managed data..
                var udataMarshall = new UnmanagedDataMarshaller<FiberTier1TestResult>(false,
                    UnmanageDataMarshallerTypeE.FiberTier1TestResult);
                FiberTier1TestResult mdata = udataMarshall.GetStructure();
                // The stored relative result is scaled by 100, so a raw 1234 returns 12.34 and
                // -250 returns -2.5.
                return (mdata.powerMeter.PowerMeterResultLambda1.resultData / 100.0f);
            }
        }

        public class Lambda2PowerMeter : IPowerMeterStrategy
        {
            public void setReferencePowerMeter()
            {
                FiberWarePinvoke.setRefPowerFiberPowerMeterLamda2();
            }


            public float getAbsolutePower()
            {
                // Converting un-managed data into managed data..
                var udataMarshall = new UnmanagedDataMarshaller<FiberTier1TestResult>(false,
                    UnmanageDataMarshallerTypeE.FiberTier1TestResult);
                FiberTier1TestResult mdata = udataMarshall.GetStructure();

                return (mdata.powerMeter.PowerMeterCalDatalamda2.AbsPowdBm);
            }

            public float getRelativePower()
            {
                // Converting un-managed data into managed data..
                var udataMarshall = new UnmanagedDataMarshaller<FiberTier1TestResult>(false,
                    UnmanageDataMarshallerTypeE.FiberTier1TestResult);
                FiberTier1TestResult mdata = udataMarshall.GetStructure();
                return (mdata.powerMeter.PowerMeterResultLambda2.resultData / 100.0f);
            }
        }

        public interface IPowerMeterStrategy
        {
            void setReferencePowerMeter();
            float getAbsolutePower();
            float getRelativePower();
        }

        private static IPowerMeterStrategy lambda_strategy;
        private static WavelengthType wavelength_type;
        private static bool IsVFLOn;

        public void startPowerMeterMode(WavelengthType type)
        {
            changeWavelength(type);
        }

        /// <summary>
        /// The light source is switched on before the wavelength is checked, so an unsupported type
        /// throws with the source already on.
        /// </summary>
        public void startLightSourceMode(WavelengthType type)
        {
            FiberWarePinvoke.LightSourceTurnedON();
            changeWavelength(type);
        }

        /// <summary>
        /// Only WvLow and WvHigh map to a strategy; the stored wavelength is updated only after a
        /// successful switch, so a throwing call leaves both the previous strategy and wavelength
        /// in place.
        /// </summary>
        private void changeWavelength(WavelengthType type)
        {
            switch (type)
            {
                case WavelengthType.WvLow:
                    lambda_strategy = new Lambda1PowerMeter();
                    break;
                case WavelengthType.WvHigh:
                    lambda_strategy = new Lambda2PowerMeter();
                    break;
                default:
                    throw new NotImplementedException();
            }
            wavelength_type = type;
        }

        public WavelengthType getWavelengthType()
        {
            return wavelength_type;
        }

        /// <summary>
        /// Switches the source off but keeps the strategy and wavelength, so power reads still use
        /// the last wavelength.
        /// </summary>
        public void stopLightSourceMode()
        {
            FiberWarePinvoke.LightSourceTurnedOFF();
        }

        /// <summary>
        /// Selects the native call by wavelength without touching the stored strategy or
        /// wavelength.
        /// </summary>
        public void turnOnOpticalPower(WavelengthType type, bool turnOn)
        {
            switch (type)
            {
                    case WavelengthType.WvLow:
                    FiberWarePinvoke.turnOnOpticaPowerLambda1(turnOn);
                        break;
                    case WavelengthType.WvHigh:
                    FiberWarePinvoke.turnOnOpticaPowerLambda2(turnOn);
                        break;
                    default:
                        throw new NotImplementedException();
            }
        }

        public void startPowerMeterPeriodicUpdate()
        {
            FiberWarePinvoke.startPowerMeterPeriodicUpdate();
        }

        public void stopPowerMeterPeriodicUpdate()
        {
            FiberWarePinvoke.stopPowerMeterPeriodicUpdate();
        }

        public void setReferencePowerMeter()
        {
            lambda_strategy.setReferencePowerMeter();
        }

        public float getAbsolutePower()
        {
            return lambda_strategy.getAbsolutePower();
        }

        public float getRelativePower()
        {
            return lambda_strategy.getRelativePower();
        }

        private void turnOnVFL(bool turnOn)
        {
            if (turnOn)
            {
                FiberWarePinvoke.startVFLPeriodicUpdate();
            }
            else
            {
                FiberWarePinvoke.stopVFLPeriodicUpdate();
            }
        }

        /// <summary>
        /// The getter reports the last value set here, not a state read back from the device.
        /// </summary>
        public bool VFL
        {
            get
            {
                return IsVFLOn;
            }
            set
            {
                IsVFLOn = value;
                // The flag is stored before the native call, so if that call throws, the getter
                // still reports the new value.
                turnOnVFL(IsVFLOn);
            }
        }
    }
}
