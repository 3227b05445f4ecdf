/*
 * Read-only accessors for a JSON cable set: its name, cable label list, site and operator name.
 */
using System.Collections.Generic;

namespace Sigma.Model.Data.Cloud
{
	public interface IJsonCableSetOps
	{
		string GetJsonName();
		List<JsonCableLabel> GetCableList();
		JsonSite GetSite();
		string GetOperatorName();
	}
}
