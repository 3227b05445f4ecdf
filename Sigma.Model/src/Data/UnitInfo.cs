/*
 * Provides the unit's configuration through one instance shared by every caller of the factory;
 * that instance reads the device configuration file once, caches the result, and answers whether
 * the unit is the local one.
 */
namespace Sigma.Model.Data
{
    public class IUnitInfoFactory
    {
        private static IUnitInfo mIUnitInfo = new UnitInfoV1();
        public static IUnitInfo GetDefaultIUnitInfo()
        {
            return mIUnitInfo;
        }
    }

    class UnitInfoV1 : IUnitInfo
    {
        private UnitInfoData mUnitInfoData;
        private UnitInfoOnBootUp mUnitInfoOnBootUp;

        /// <summary>
        /// Rereads the file only on the first call or when forced; the public overload never
        /// forces.
        /// </summary>
        private UnitInfoData GetUnitInfoData(bool getNewInfoData)
        {
            if (mUnitInfoData == null || getNewInfoData)
            {
                var unitInfo = new Sigma.Model.Data.UnitInformation();
                mUnitInfoData = unitInfo.GetUnitInfoFromFile();
            }
            return mUnitInfoData;
        }
        public UnitInfoData GetUnitInfoData()
        {
            return GetUnitInfoData(false);
        }

        public bool IsLocal()
        {
            UnitInfoData retUnitInfoData = GetUnitInfoData();
            if (retUnitInfoData.deviceInfoType == SYNELOR_DeviceType.DEVICE_LOCAL)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The setter stores a value only while the current one is UnitIsReady; otherwise the
        /// assignment is ignored.
        /// </summary>
        public UnitInfoOnBootUp UnitTypeOnBootUp { get { return mUnitInfoOnBootUp; } set { if (mUnitInfoOnBootUp == UnitInfoOnBootUp.UnitIsReady) { mUnitInfoOnBootUp = value; } } }
    }
}
