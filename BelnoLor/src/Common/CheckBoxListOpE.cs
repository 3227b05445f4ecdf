/*
 * Byte-sized enum of eight operations, numbered 0 to 7 in declaration order.
 */
namespace BelnoLor.Common
{
    public enum CheckBoxListOpE : byte
    {
        LbtCopy,
        CustomLimitCopy,
        SiteResultsToUsbCopy, 
        SiteResultsCopyToNetwork, 
        SiteResultsCopyToHttpNetwork, 
        CopyLbtNetwork, 
        CopyLbtHttpNetwork,
        CopyLicense
    }
}
