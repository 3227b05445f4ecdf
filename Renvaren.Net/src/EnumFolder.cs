/*
 * Maps a WebDAV multistatus XML reply onto plain classes for XmlSerializer and walks it as a
 * folder listing. Each response carries an href and one propstat whose prop holds dates, etag,
 * content type and length as raw strings. WebDavEnumResult keeps the deserialized root and hands
 * out entries one at a time as WebDavFile objects, skipping the first entry, which it treats as
 * the enumerated folder itself.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Renvaren.Net
{
	#region EnumFolder inner classes

	[XmlRoot("multistatus", Namespace = "DAV:")]
	public class EnumFolderRoot
	{
		[XmlElement("response")]
		public List<EnumFolderResponse> Responses { get; set; }
	}

	public class EnumFolderResponse
	{
		[XmlElement("href")]
		public string href { get; set; }

		[XmlElement("propstat")]
		public EnumFolderPropStat propstat { get; set; }
	}

	public class EnumFolderPropStat
	{
		[XmlElement("status")]
		public string status { get; set; }

		[XmlElement("prop")]
		public EnumFolderProp prop { get; set; }
	}

	public class EnumFolderProp
	{
		[XmlElement("creationdate")]
		public string creationdate { get; set; }

		[XmlElement("getlastmodified")]
		public string getlastmodified { get; set; }

		[XmlElement("getetag")]
		public string getetag { get; set; }

		[XmlElement("getcontenttype")]
		public string getcontenttype { get; set; }

		[XmlElement("getcontentlength")]
		public string getcontentlength { get; set; }

		/// <summary>
		/// Read as an XML boolean, so the element text must be true, false, 1 or 0 for
		/// deserialization to succeed.
		/// </summary>
		[XmlElement("executable")]
		public bool executable { get; set; }

		[XmlElement("supportedlock")]
		public EnumFolderLock supportedlock { get; set; }
	}

	public class EnumFolderLock
	{
		[XmlElement("lockentry")]
		public List<EnumFolderLockEntry> lockentry { get; set; }
	}

	public class EnumFolderLockEntry
	{
	}

	public class WebDavEnumResult : NetEnumResult
	{
		/// <summary>
		/// Href of the first response, taken as the folder itself; GetNextFile strips it from each
		/// child href.
		/// </summary>
		public string Object { get { return EnumRoot.Responses[0].href; } }
		public WebDavFile Parent { get; private set; }
		public EnumFolderRoot EnumRoot { get; private set; }

		internal WebDavEnumResult(WebDavFile folder, string path, EnumFolderRoot root, Exception e, object state)
			: base(path, e, state)
		{
			Parent = folder;
			EnumRoot = root;
			Reset();
		}

		/// <summary>
		/// Index 0 is the folder's own entry, so both this initializer and Reset start at 1.
		/// </summary>
		int _EnumPos = 1;

		public override NetFile GetNextFile()
		{
			if (EnumRoot == null)
			{
				throw Exception != null ? Exception : new Exception("Enumeration failed");
			}

			var list = EnumRoot.Responses;
			if (list == null || _EnumPos >= list.Count)
			{
				return null;
			}
			var p = list[_EnumPos++];

			var name = p.href;
			var parentName = Object;
			// Example: folder href /dav/docs/ and child /dav/docs/a%20b.txt give a%20b.txt, then a
			// b.txt after unescaping; an href outside that prefix keeps only the text after its
			// last slash.
			if (name.StartsWith(parentName))
			{
				name = name.Substring(parentName.Length);
			}
			else
			{
				name = name.Substring(name.LastIndexOf("/") + 1);

			}
			name = Uri.UnescapeDataString(name);

			return new WebDavFile(name, p.propstat.prop, Parent);
		}

		public override void Reset()
		{
			_EnumPos = 1;
		}
	}
	#endregion
}
