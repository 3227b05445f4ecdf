/*
 * Declares list operations keyed by task name, workflow ID or product ID, and lookup of one
 * database element by cable label; deletion reports success as a bool.
 */
using System.Collections.Generic;

namespace Sigma.Model.Data.Cloud
{
	public interface IOrioleFacade
	{
		void AddToList(string taskname, string strToAdd, SigmaTestResult sigmaTestRes);
		bool DeleteFromList(int workflowID, string strToDelete);
		List<string> GetList(string taskname);
		List<string> GetList(long productId); 
		OrioleDbDataElement GetElement(string cableLabel);
	}
}
