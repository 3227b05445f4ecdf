/*
 * Supplies the shared base for turning a test result into a cloud JSON string: subclasses
 * implement GetStringJsonTestResult, and populateCommonInfo fills the fields every result shares
 * before a subclass adds its own. It copies the cable label and operator, the near unit's device
 * details and, only when the far end is connected, the far unit's details, then a timestamp and
 * the project and site data from the stored project element.
 */
using Sigma.Model.Utilities;
namespace Sigma.Model.Data.Cloud
{
    public abstract class ABaseJsonTestResultWriter
    {
        public abstract string GetStringJsonTestResult(SigmaTestResult s,
                                                      Sigma.Model.Data.Cloud.OrioleDbDataElement orioleDbDataElem) ;

        /// <summary>
        /// Returns the direction marker used as the location of per-direction results: L-&gt;R for
        /// the local side, R-&gt;L for the remote side.
        /// </summary>
        protected string protGetLocalOrRemoteString(bool isLocal)
        {
             return isLocal ? "L->R" : "R->L";
        }

        protected void populateCommonInfo(JsonTestResultContainer.JsonAutotestInfoCommon jsonCommon,
                                          SigmaTestResult s, 
                                          Sigma.Model.Data.Cloud.OrioleDbDataElement orioleDbDataElem)
        {
            jsonCommon.label = s.autotestInfoCommonManaged.CableLabel;
            jsonCommon.@operator = s.autotestInfoCommonManaged.chOperator;
            // The device list and the instrument list are built in step, so index i pairs the near
            // unit with instLocal and the far unit with instRemote; instRemote keeps its empty
            // fields when the far end is not connected.
            System.Collections.Generic.List<SingleDeviceInfoManaged> nearfarlist = new System.Collections.Generic.List<SingleDeviceInfoManaged>();
            nearfarlist.Add(s.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo);
            System.Collections.Generic.List<JsonTestResultContainer.Instrument> instlocalremote = new System.Collections.Generic.List<JsonTestResultContainer.Instrument>();
            instlocalremote.Add(jsonCommon.instLocal);
            if (s.autotestInfoCommonManaged.dualDeviceInfoManaged.farEndDeviceState == FarEndDeviceState.FAREND_CONNECTED)
            {
                nearfarlist.Add(s.autotestInfoCommonManaged.dualDeviceInfoManaged.FarDeviceInfo);
                instlocalremote.Add(jsonCommon.instRemote);
            }

            for (int i = 0; i < nearfarlist.Count; i++)
            {
                var instrument = instlocalremote[i];
                var devinfo = nearfarlist[i];
                instrument.type = GlobalDictionaries.GetDeviceTypeString(devinfo.brandType);
                instrument.serialNo = devinfo.SerialNumber;
                instrument.moduleSerialNo = devinfo.probeInfo.SerialNumber;
                // A missing calibration due date becomes an empty string; otherwise it is
                // formatted as month abbreviation, day and year separated by slashes.
                instrument.calibrationDate = (devinfo.CalibrationDueDate.HasValue) ? devinfo.CalibrationDueDate.Value.ToString("MMM/dd/yyyy") : "";
                instrument.softwareVersion = devinfo.SoftwareRev;
                instrument.hardwareVersion = devinfo.HardwareRev;
            }
            jsonCommon.timestamp = System.DateTime.Now.ToString();
            #region Project Information for Cloud (Oriole)
            jsonCommon.info.projectId = orioleDbDataElem.ProjectId;
            jsonCommon.info.projectName = FileHelper.Decodestring(orioleDbDataElem.KeyName);
            jsonCommon.info.site = s.autotestInfoCommonManaged.siteData.Name;
            jsonCommon.site.name = s.autotestInfoCommonManaged.siteData.Name;
            jsonCommon.site.address.street = s.autotestInfoCommonManaged.siteData.Address;
            #endregion           
        }       
    }
}
