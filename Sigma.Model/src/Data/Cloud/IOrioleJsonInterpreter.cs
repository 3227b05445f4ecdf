/*
 * Turns JSON text or a named file into a media type paired with an untyped parsed object, and
 * extracts workflow IDs and media types from strings or file names. The nullable workflow ID
 * results let an implementation return null instead of an ID.
 */
using System.Collections.Generic;

namespace Sigma.Model.Data.Cloud
{
	public interface IOrioleJsonInterpreter
	{
		KeyValuePair<OrioleMediaType, object> ParseJson(string json);
		long? GetWorkFlowId(string str);
		long? GetWorkFlowIdFromFilename(string filename);
		OrioleMediaType GetMediaTypeFileName(string filename);
		KeyValuePair<OrioleMediaType, object> ParseJsonFromFile(string filenameOnly);
	}

}
