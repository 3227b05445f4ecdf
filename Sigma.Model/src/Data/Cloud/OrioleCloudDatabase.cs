/*
 * Keeps a persistent list of cable test records per task and writes each test result as a JSON
 * file. OrioleDbData, a protobuf list of OrioleDbDataElement entries, is fetched from DataStorage
 * at the start of every call and pushed back whole after changes. AddToList replaces matching
 * entries, builds a new one from the task's JSON file, the label manager and the test result,
 * saves it, then writes a media-specific JSON result under a per-id directory. DeleteFromList
 * removes one entry and its file. DummyOrioleFacade answers every call with empty or default
 * results.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using Sigma.Model.Labeling;
using Sigma.Model.Mediator;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data.Cloud
{

	/// <summary>
	/// The ProtoMember numbers fix the binary layout of the saved file; renumbering them stops
	/// existing files from reading back into the right fields.
	/// </summary>
	[ProtoContract]
	public class OrioleDbDataElement{
		[ProtoMember(1)]
		public string KeyName;
		[ProtoMember(2)]
		public string CableLabel;
		[ProtoMember(3)]
		public long ProjectId;
		[ProtoMember(4)]
		public ResultType ResType;
		[ProtoMember(5)]
		public OrioleMediaType MediaType;
		[ProtoMember(6)]
		public long WorkFlowId;
	}

	[ProtoContract]
	public class OrioleDbData{
		[ProtoMember(1)]
		public List<OrioleDbDataElement> OrioleLstDbDataElement;

		/// <summary>
		/// Starting with an empty list lets a fresh instance be iterated and appended to without a
		/// null check.
		/// </summary>
		public OrioleDbData(){
			OrioleLstDbDataElement = new List<OrioleDbDataElement>();
		}
	}
		
	public class DummyOrioleFacade : IOrioleFacade{

		public void AddToList(string taskname, string strToAdd, SigmaTestResult sigmaTestRes){
			//nop
		}

		public List<string> GetList(string taskname){
			return new List<string>();
		}

		public List<string> GetList(long productId){
			return new List<string>();
		}
		public bool DeleteFromList(int workflowID, string strToDelete){
			return true;
		}

		public OrioleDbDataElement GetElement(string cableLabel){
			return new OrioleDbDataElement();
		}
	}

	//orioleFacade impl v1
	public class OrioleFacadev1 : IOrioleFacade{
		private SigmaModelMediatorFacade mSigmaModelMediatorFacade;
		/// <summary>
		/// Every method fetches the full list from this store and pushes the whole list back after
		/// a change; there is no per-record update.
		/// </summary>
		private DataStorage<OrioleDbData> mDataStorageOriole = new DataStorage<OrioleDbData>("\\ResidentFlash2\\Sigma\\OrioleSavedData.bin", true);
		public OrioleFacadev1(SigmaModelMediatorFacade f){
			mSigmaModelMediatorFacade = f;
		}

		public void AddToList(string taskname, string strToAdd, SigmaTestResult sigmaTestRes){
			//grab
			OrioleDbData orioleDbData = mDataStorageOriole.FetchData();

			//check
			//if taskname exist and strToAdd exist, delete it
			for(int i=0;i<orioleDbData.OrioleLstDbDataElement.Count;i++){
				if(orioleDbData.OrioleLstDbDataElement[i].KeyName == taskname &&
					orioleDbData.OrioleLstDbDataElement[i].CableLabel == strToAdd){
					orioleDbData.OrioleLstDbDataElement.RemoveAt(i);
					// Setting i to -1 restarts the scan at index 0 after i++, so every duplicate
					// is removed even though RemoveAt shifts later items down. With matches at 2
					// and 3, removing 2 moves the old 3 to index 2, and the restart finds it.
					i= -1;
				}
			}
			//handle new records
			IOrioleJsonInterpreter interpreter = OrioleJsonInterpreterFactory.DefaultOrioleJsonInterpreter;
			string jsonFullPath = OrioleUtility.GetJsonFullPath(taskname, true); 
			//get project id
			long? workFlowId = interpreter.GetWorkFlowIdFromFilename(jsonFullPath);
			//get media type
			OrioleMediaType mediaType = interpreter.GetMediaTypeFileName(jsonFullPath);

			// ProjectId receives the workflow id read from the task's JSON file, while WorkFlowId
			// is filled separately from the label list; workFlowId.Value throws if the interpreter
			// returned null.
			OrioleDbDataElement orioleDbDataElement = new OrioleDbDataElement();	
			//populate 1.
			orioleDbDataElement.KeyName = taskname;
			//populate 2.
			orioleDbDataElement.CableLabel = strToAdd;
			//populate 3.
			orioleDbDataElement.ProjectId = workFlowId.Value;
			//populate 5.
			orioleDbDataElement.MediaType = mediaType;

			//populate 6.
			//from LabelManager
			FileBasedLabelListDoneData fileBasedLabelListDoneData = mSigmaModelMediatorFacade.LabelManagerController.FileBasedLabelList.GetAllList();
			// The label must be in the label manager's list; otherwise a bare Exception is thrown
			// before anything is pushed to storage.
			int index = fileBasedLabelListDoneData.LabelNameList.IndexOf(strToAdd);
			if(index != -1){
				// LabelNameList and WorkFlowId are read as parallel lists, so the same index links
				// a label to its workflow id.
				orioleDbDataElement.WorkFlowId = Convert.ToInt64(fileBasedLabelListDoneData.WorkFlowId[index]);
			}
			else{
				throw new Exception();
			}

			//populate 4.
			if(sigmaTestRes.cuTestResultFullManaged != null){
				// Copper results are checked before fiber results; if both are null, ResType keeps
				// its default value.
				orioleDbDataElement.ResType = sigmaTestRes.cuTestResultFullManaged.SummaryResults.ResultOverAll; 
			}
			else if(sigmaTestRes.fxTestResultFullManaged != null){
				orioleDbDataElement.ResType = sigmaTestRes.fxTestResultFullManaged.fiber_test_result_summary.overallResult;
			}

			//set
			orioleDbData.OrioleLstDbDataElement.Add(orioleDbDataElement);
			// The record is saved before the JSON file is written, so an unsupported media type
			// below throws with the record already stored.
			mDataStorageOriole.PushDataToMemoryAndFile(orioleDbData);


			//json test result
			//media specific json test result string generator
			ABaseJsonTestResultWriter jsonWriter = null;
			// Coax and TwistedPair share the copper writer; any other media type throws
			// NotImplementedException.
			switch(mediaType){
			case OrioleMediaType.Coax:
			case OrioleMediaType.TwistedPair:
				jsonWriter = new JsonCopperTestResultWriter();
				break;
			case OrioleMediaType.FiberLossLength:
				jsonWriter = new JsonFiberTestResultWriter();
				break;
			default:
				throw new NotImplementedException();
			}
			string jsonString = jsonWriter.GetStringJsonTestResult(sigmaTestRes, orioleDbDataElement);

			//to file
			DirectoryHelper.CreateDirectoryIfNotExistOnly("\\ResidentFlash\\TestDataOriole\\");
			// The directory is named after the id stored as ProjectId, e.g. 42 gives
			// \ResidentFlash\TestDataOriole\42\, and DeleteFromList rebuilds the same path from
			// ProjectId.
			string perWorkFlowIdDir = "\\ResidentFlash\\TestDataOriole\\" + workFlowId.Value.ToString() + "\\";
			DirectoryHelper.CreateDirectoryIfNotExistOnly(perWorkFlowIdDir);

			FileHelper.CreateFilewithContents(
				perWorkFlowIdDir + FileHelper.Encodestring(sigmaTestRes.autotestInfoCommonManaged.CableLabel),
				jsonString);
			
		}

		/// <summary>
		/// Matches on WorkFlowId and label, removes only the first match, and saves only when
		/// something was removed; it returns false without saving when nothing matches.
		/// </summary>
		public bool DeleteFromList(int workflowID, string strToDelete){
			OrioleDbData orioleDbData = mDataStorageOriole.FetchData();
			bool resultCode = false;
			//check
			for(int i=0;i<orioleDbData.OrioleLstDbDataElement.Count;i++){
				OrioleDbDataElement orioleDbDataElement = orioleDbData.OrioleLstDbDataElement[i];
				if(orioleDbDataElement.WorkFlowId == workflowID && orioleDbDataElement.CableLabel == strToDelete){
					
					//delete any possible json file
					string tgtFileName = "\\ResidentFlash\\TestDataOriole\\" + orioleDbDataElement.ProjectId.ToString()  + 
						"\\" + FileHelper.Encodestring(orioleDbDataElement.CableLabel);
					FileHelper.DeleteUnconditional(tgtFileName);

					//remove
					orioleDbData.OrioleLstDbDataElement.RemoveAt(i);
					//set
					mDataStorageOriole.PushDataToMemoryAndFile(orioleDbData);
					resultCode = true;
					break;
				}
			}

			return resultCode;
		}


		/// <summary>
		/// Returns labels in stored order for every entry whose KeyName equals taskname, or an
		/// empty list.
		/// </summary>
		public List<string> GetList(string taskname){
			//grab
			OrioleDbData orioleDbData = mDataStorageOriole.FetchData();
			var list = new List<string>();
			foreach(OrioleDbDataElement orioleDbDataElement in orioleDbData.OrioleLstDbDataElement){
				if(orioleDbDataElement.KeyName == taskname){
					list.Add(orioleDbDataElement.CableLabel);
				}
			}
			return list;
		}

		/// <summary>
		/// Compares productId against the ProjectId field, which AddToList fills with the workflow
		/// id from the JSON file.
		/// </summary>
		public List<string> GetList(long productId){
			//grab
			OrioleDbData orioleDbData = mDataStorageOriole.FetchData();
			var list = new List<string>();
			foreach(OrioleDbDataElement orioleDbDataElement in orioleDbData.OrioleLstDbDataElement){
				if(orioleDbDataElement.ProjectId == productId){
					list.Add(orioleDbDataElement.CableLabel);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns a deep clone of the first entry with this label across all tasks, so changes by
		/// the caller do not alter the stored list; returns null when none matches.
		/// </summary>
		public OrioleDbDataElement GetElement(string cableLabel){
			//grab
			OrioleDbData orioleDbData = mDataStorageOriole.FetchData();
			foreach(OrioleDbDataElement orioleDbDataElement in orioleDbData.OrioleLstDbDataElement){
				if(orioleDbDataElement.CableLabel == cableLabel){
					//return clone element
					return IDeepClonerFactory.GetDefaultDeepCloner().DeepClone(orioleDbDataElement);
				}
			}
			return null; //nothing found
		}

	}
}
