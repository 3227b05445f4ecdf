/*
 * Reads USB storage info, refreshed on request, and copies Lbt, custom limit and license files
 * given by bare file name.
 */
namespace Sigma.Model.Data
{
    public interface IUsbStorage
    {
        UsbStorageDataInfo GetUsbDataStorageInfo(bool refresh);

        bool CopyLbtFilesToDevice(string fileNameOnly);
        bool CopyCustomLimitFilesToDevice(string fileNameOnly);
        bool CopyLicenseFilesToDevice(string fileNameOnly);
    }
}
