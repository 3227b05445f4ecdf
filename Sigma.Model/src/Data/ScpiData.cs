/*
 * Holds what ScpiV2.ParseString extracts from one command; which fields are filled depends on
 * scpiCommandE.
 */
namespace Sigma.Model.Data{
	public class ScpiData{
		public ScpiCommandE scpiCommandE;
		public bool optionalParamSpecified;
		public bool autoSync;
		public string taskname;
		public long taskid;
		public string filename;
		public string jsonRawStringContent;
		public int segments;
	}

}
