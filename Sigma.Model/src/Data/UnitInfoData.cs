using System.Collections.Generic;
using System.IO;
using Sigma.Model.Utilities;
using System.Windows.Forms;


namespace Sigma.Model.Data
{
    public class UnitInfoData
    {
        public SYNELOR_DeviceType deviceInfoType;
        public UnitInfoConnectionType deviceInfoConnectionType;
        public UnitInfoManufacturer deviceInfoManufacturer;


        public bool IsDalrovo()
        {
            return deviceInfoManufacturer == UnitInfoManufacturer.Dalrovo;
        }

        public bool IsEvtara()
        {
            return deviceInfoManufacturer == UnitInfoManufacturer.EVTARA;
        }
    };

    /// <summary>
    /// Reads and writes the device config file as one value per line. Both paths share one static
    /// lock.
    /// </summary>
    public class UnitInformation
    {
        #region Constants
        /// <summary>
        /// Several codes share the same text ("0" and "1"). They are only compared within their own
        /// line position, so the overlap does not matter.
        /// </summary>
        private const string STR_LOCAL = "0";
        private const string STR_REMOTE = "1";
        private const string STR_DEMO = "0";
        private const string STR_CONNECTED = "1";
        private const string STR_DALROVO = "0";
        private const string STR_EVTARA = "1";

        private const string STR_DALROVO_500 = "2";
        private const string STR_DALROVO_350 = "3";
        private const string STR_EVTARA_500 = "4";
        #endregion //Constants
        private static readonly object lockObj = new object();

        /// <summary>
        /// Gets data in DeviceConfig.dat into a UnitInfoData struct
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public UnitInfoData GetUnitInfo(string fileName)
        {
            UnitInfoData ret = new UnitInfoData();
            // Expects at least three lines. A shorter file makes the indexing below throw.
            string[] retStr = GetStringData(fileName);
            string line;
            int ctr = 0;

            line = retStr[ctr++];
            // Anything other than "0" is treated as remote.
            ret.deviceInfoType = line.Equals(STR_LOCAL) ? SYNELOR_DeviceType.DEVICE_LOCAL : SYNELOR_DeviceType.DEVICE_REMOTE;

            line = retStr[ctr++];
            // Anything other than "0" is treated as connected.
            ret.deviceInfoConnectionType = line.Equals(STR_DEMO) ? UnitInfoConnectionType.DEVICE_TYPE_DEMO : UnitInfoConnectionType.DEVICE_TYPE_CONNECTED;

            line = retStr[ctr++];
            // Codes "0", "2" and "3" map to Dalrovo; any other text maps to EVTARA.
            ret.deviceInfoManufacturer = line.Equals(STR_DALROVO) || line.Equals(STR_DALROVO_350) || line.Equals(STR_DALROVO_500) ? UnitInfoManufacturer.Dalrovo : UnitInfoManufacturer.EVTARA;

            return ret;
        }

        /// <summary>
        /// Returns all strings found in the file with a given name. All lines are Trimmed before stored onto the list
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public string[] GetStringData(string filename)
        {
            string[] ret = null;

            // The read runs on a pool thread and this method joins it, so the caller blocks until
            // the file has been read. The result is returned through the captured variable.
            Sigma.Model.Utilities.DelegateVoidReturnVoidParam readLines = new DelegateVoidReturnVoidParam(delegate()
            {
                lock (lockObj)
                {
                    using (StreamReader sr = File.OpenText(filename))
                    {
                        List<string> retStr = new List<string>();
                        while (!sr.EndOfStream)
                        {
                            // Each line is passed through SafeTrimmer before it is stored. An
                            // empty file gives an empty array.
                            retStr.Add(Sigma.Model.Utilities.StringHelper.SafeTrimmer(sr.ReadLine()));
                        }
                        ret = retStr.ToArray();
                    }
                }
            });
            Sigma.Model.Utilities.ThreadPoolHelper.StaticStartJoin(readLines);
            return ret;
        }

        /// <summary>
        /// DO NOT USE THIS WHEN YOU'RE ON GUI. THIS PERFORMS A BLOCKING ACTION.
        /// Reads the unit info from the default DeviceConfig.dat
        /// </summary>
        /// <returns></returns>
        public UnitInfoData GetUnitInfoFromFile()
        {
            string deviceConfigFilePath = "\\ResidentFlash3\\DeviceInfo\\DeviceConfig.dat";

            return GetUnitInfo(deviceConfigFilePath);
        }

        /// <summary>
        /// Sets DeviceConfig.dat info
        /// </summary>
        /// <param name="unitinfo"></param>
        /// <returns></returns>
        public bool SetUnitInfoToFile(string filename, UnitInfoData unitinfo)
        {
            Sigma.Model.Utilities.DelegateVoidReturnVoidParam writeLines = new DelegateVoidReturnVoidParam(delegate()
            {
                lock (lockObj)
                {
                    // The file is overwritten, not appended to.
                    using (StreamWriter sw = new StreamWriter(filename, false))
                    {
                        sw.WriteLine(unitinfo.deviceInfoType == SYNELOR_DeviceType.DEVICE_LOCAL ? STR_LOCAL : STR_REMOTE);
                        sw.WriteLine(unitinfo.deviceInfoConnectionType == UnitInfoConnectionType.DEVICE_TYPE_DEMO ? STR_DEMO : STR_CONNECTED);
                        // Only codes "0" and "1" are ever written. Codes 2 to 4, which the reader
                        // accepts, are lost when the file is saved.
                        sw.WriteLine(unitinfo.deviceInfoManufacturer == UnitInfoManufacturer.Dalrovo ? STR_DALROVO : STR_EVTARA);
                        // These three trailing lines are always written as fixed values and are
                        // never read back by GetUnitInfo.
                        sw.WriteLine("2011");
                        sw.WriteLine("1");
                        sw.WriteLine("4");
                    }
                }
            });
            Sigma.Model.Utilities.ThreadPoolHelper.StaticStartJoin(writeLines);
            return true;
        }

        /// <summary>
        /// DO NOT USE THIS WHEN YOU'RE ON GUI. THIS PERFORMS A BLOCKING ACTION.
        /// Writes the unit info to the default DeviceConfig.dat
        /// </summary>
        /// <returns></returns>
        public bool SetUnitInfoToFile(UnitInfoData unitinfo)
        {
            string deviceConfigFilePath = "\\ResidentFlash3\\DeviceInfo\\DeviceConfig.dat";

            return this.SetUnitInfoToFile(deviceConfigFilePath,unitinfo);
        }
    }
}
