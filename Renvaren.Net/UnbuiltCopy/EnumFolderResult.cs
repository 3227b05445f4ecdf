/*
 * Classes that XmlSerializer fills from a WebDAV multistatus reply in the "DAV:" namespace. Each
 * response holds an href and one propstat, which pairs a status line with a prop. The prop carries
 * that resource's dates, etag, content type, length, executable flag and lock support. Values stay
 * as raw text, apart from the executable flag, so callers parse dates and lengths themselves.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Renvaren.Net
{
    [XmlRoot("multistatus", Namespace = "DAV:")]
    public class EnumFolderRoot
    {
        /// <summary>
        /// One entry per response element, each describing a single resource, in document order.
        /// </summary>
        List<EnumFolderResponse> _Responses;

        [XmlElement("response")]
        public List<EnumFolderResponse> Responses { get { return _Responses; } set { _Responses = value; } }
    }

    public class EnumFolderResponse
    {
        private string _href;
        private EnumFolderPropStat _propstat;

        [XmlElement("href")]
        public string href { get { return _href; } set { _href = value; } }

        /// <summary>
        /// Modelled as one object, not a list, so each response maps to a single propstat.
        /// </summary>
        [XmlElement("propstat")]
        public EnumFolderPropStat propstat { get { return _propstat; } set { _propstat = value; } }
    }

    public class EnumFolderPropStat
    {
        private string _status;
        private EnumFolderProp _prop;

        /// <summary>
        /// The raw HTTP status line text for this property set, for example "HTTP/1.1 200 OK"; it
        /// is not parsed into a code here.
        /// </summary>
        [XmlElement("status")]
        public string status { get { return _status; } set { _status = value; } }

        [XmlElement("prop")]
        public EnumFolderProp prop { get { return _prop; } set { _prop = value; } }
    }

    public class EnumFolderProp
    {
        /// <summary>
        /// Dates and the content length are kept as strings, so a malformed value cannot fail
        /// deserialization and must be parsed by the caller.
        /// </summary>
        private string _creationdate;
        private string _getlastmodified;
        private string _getetag;
        private string _getcontenttype;
        private string _getcontentlength;
        private bool _executable;
        private EnumFolderLock _supportedlock;

        [XmlElement("creationdate")]
        public string creationdate { get { return _creationdate; } set { _creationdate = value; } }

        [XmlElement("getlastmodified")]
        public string getlastmodified { get { return _getlastmodified; } set { _getlastmodified = value; } }

        [XmlElement("getetag")]
        public string getetag { get { return _getetag; } set { _getetag = value; } }

        [XmlElement("getcontenttype")]
        public string getcontenttype { get { return _getcontenttype; } set { _getcontenttype = value; } }

        [XmlElement("getcontentlength")]
        public string getcontentlength { get { return _getcontentlength; } set { _getcontentlength = value; } }

        /// <summary>
        /// As a bool this is read as an XML boolean, so the text must be "true", "false", "1" or
        /// "0".
        /// </summary>
        [XmlElement("executable")]
        public bool executable { get { return _executable; } set { _executable = value; } }

        [XmlElement("supportedlock")]
        public EnumFolderLock supportedlock { get { return _supportedlock; } set { _supportedlock = value; } }
    }

    public class EnumFolderLock
    {
        private List<EnumFolderLockEntry> _lockentry;

        [XmlElement("lockentry")]
        public List<EnumFolderLockEntry> lockentry { get { return _lockentry; } set { _lockentry = value; } }
    }

    /// <summary>
    /// With no members, a lockentry element's contents are dropped; only the number of entries in
    /// the list remains.
    /// </summary>
    public class EnumFolderLockEntry
    {
    }
}
