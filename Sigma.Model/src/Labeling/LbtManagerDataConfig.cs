/*
 * Keeps a protobuf-backed record, in LbtManager.bin, of which LBT label files are in the current
 * list and which site folders hold a copy of each one. FormLbtFileNameAndCopy copies a file into a
 * site folder under Label List and records the site/name pair. ClearAndAddLbtFiles, DeleteLbtFile
 * and DeleteWorkflowLbtFile remove names from that record and delete the matching files. Every
 * public method follows the same pattern: fetch the whole container from storage, change it in
 * memory, then push it back to the file.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.IO;
using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace Sigma.Model.Labeling
{
    using Mediator;

    /// <summary>
    /// One site copy: the LBT name without extension, and the site folder it was copied into.
    /// </summary>
    [ProtoContractAttribute]
    public class LbtManagerDataConfig
    {
        [ProtoMember(1)]
        public string siteName;
        [ProtoMember(2)]
        public string lbtName;
    }
    [ProtoContractAttribute]
    public class LbtManagerDataConfigList
    {
        [ProtoMember(1)]
        public List< LbtManagerDataConfig > ListLbtDataMasterConfig;

		/// <summary>
		/// The current list of LBT names; it is separate from the site-copy pairs in
		/// ListLbtDataMasterConfig.
		/// </summary>
		[ProtoMember(2)]
		public List<string> LbtList;			// used this one for Oriole

		//1) implemented in Oriole
		public LbtManagerDataConfigList()
		{
			// Both lists are created here, so a new container has empty lists rather than null
			// ones.
			ListLbtDataMasterConfig = new List<LbtManagerDataConfig>();
			LbtList = new List<string>();
		}

        public static LbtManagerDataConfigList GetContainer()
        {
            return new LbtManagerDataConfigList();
        }
    }

	public abstract class ABaseFileBasedLabelManager
	{
		public abstract void ClearAndAddLbtFiles(List<string> lbtFiles);
		public abstract List<string> RetrieveLbtFiles();
		public abstract void DeleteLbtFile(List<string> lbtFile);
		public abstract void DeleteWorkflowLbtFile(string WorkflowLbtFile);
		public abstract string FormLbtFileNameAndCopy(string sitename, string filename);
	}

	public class FileBasedLabelManagerv1 : ABaseFileBasedLabelManager
	{
		/// <summary>
		/// Backing file for the record; the other paths used below are built inline in each method.
		/// </summary>
		private const string FILE_MANAGER = @"\ResidentFlash2\Sigma\LbtManager.bin";
		private IDataStorage<LbtManagerDataConfigList> mIDataStorage;

		//1) implemented in Oriole
		public FileBasedLabelManagerv1()
		{
			mIDataStorage = new DataStorage<LbtManagerDataConfigList>(FILE_MANAGER, false);
		}

		///<summary>
		///Receives a list of LBT files, stores them as the current list and deletes
		///every copy of these files that was made for a site, together with its .done file
		///</summary>
		public override void ClearAndAddLbtFiles(List<string> lbtFiles)
		{
			// part 1: do all the deleting stuff
			LbtManagerDataConfigList LbtDataMasterConfig = mIDataStorage.FetchData();
			// TrimExcess and the next assignment act on the caller's own list object, which
			// becomes the stored LbtList without being copied.
			lbtFiles.TrimExcess();
			LbtDataMasterConfig.LbtList = lbtFiles;
			int i;
			string resolvedName;
			string fullFileName;
			string siteNameWhereFileWasLast;

			// this is a bit silly but take the input and delete the file from any burner
			// even if the site hasn't loaded the file i.e. the site did not have access
			// to the file which it never has access to...
			foreach (string singleFile in lbtFiles)
			{
				// The name being matched is trimmed before the comparison; entries recorded by
				// FormLbtFileNameAndCopy hold the bare file name, so an input such as " Box "
				// would match a recorded "Box" if SafeTrimmer trims the surrounding spaces.
				for (i = 0; i < LbtDataMasterConfig.ListLbtDataMasterConfig.Count; i++)
				{
					resolvedName = StringHelper.SafeTrimmer(singleFile);
					if (resolvedName == LbtDataMasterConfig.ListLbtDataMasterConfig[i].lbtName)
					{
						siteNameWhereFileWasLast = LbtDataMasterConfig.ListLbtDataMasterConfig[i].siteName;
						// Builds the site copy's path; site "SiteA" and name "Box" give
						// \ResidentFlash2\Sigma\Label List\SiteA\Box.lbt.
						fullFileName = siteNameWhereFileWasLast + @"\" + LbtDataMasterConfig.ListLbtDataMasterConfig[i].lbtName;
						fullFileName = @"\ResidentFlash2\Sigma\Label List\"+fullFileName+@".lbt";

						// delete the LBT file
						// Deletes the lbt file last modified from the Sigma/Label List/xxxSEA03yy_12052014/*.lbt

						FileHelper.DeleteUnconditional(fullFileName);

						// delete the .done file
						fullFileName = LabelingUtilities.LbtGetDoneFileNameWithPath(fullFileName, siteNameWhereFileWasLast);
						// The .done path is derived from the .lbt path, so it must be computed
						// before fullFileName is reused.
						FileHelper.DeleteUnconditional(fullFileName);

						LbtDataMasterConfig.ListLbtDataMasterConfig.RemoveAt(i);
						// RemoveAt shifts the later entries down, so i is set to -1 and the loop's
						// i++ restarts the scan at 0; every site copy with this name is removed.
						// For [A:x, B:y, C:x] and input x, A:x and C:x are removed and only B:y
						// remains.
						i = -1;
					}
				}
			}
			// A single write saves both the new LbtList and the pruned site list.
			mIDataStorage.PushDataToFile(LbtDataMasterConfig);
		}

		//1) implemented in Oriole
		public override List<string> RetrieveLbtFiles()
		{
			return mIDataStorage.FetchData().LbtList;
		}

		//1) implemented in Oriole - FileBased version
		public override void DeleteLbtFile(List<string> lbtFiles)
		{
			LbtManagerDataConfigList LbtDataMasterConfig = mIDataStorage.FetchData();
			foreach (string singleFile in lbtFiles)
			{
				string resolvedName = StringHelper.SafeTrimmer(singleFile);
				// IndexOf finds only the first match, so one occurrence is removed per input name.
				int numOfFiles = LbtDataMasterConfig.LbtList.IndexOf(resolvedName);
				if (numOfFiles >= 0)
				{
					LbtDataMasterConfig.LbtList.RemoveAt(numOfFiles);
				}

				// The file is deleted whether or not the name was in LbtList; the site copies
				// under Sigma\Label List and their entries are left as they are.
				string fullFileName = @"\ResidentFlash2\SigmaData\Label List\" + resolvedName + @".lbt";
				FileHelper.DeleteUnconditional(fullFileName);
			}
			mIDataStorage.PushDataToFile(LbtDataMasterConfig);
		}

		//1) implemented in Oriole - FileBased version
		public override void DeleteWorkflowLbtFile(string WorkflowLbtFile)
		{
			LbtManagerDataConfigList LbtDataMasterConfig = mIDataStorage.FetchData();
			string resolvedName = StringHelper.SafeTrimmer(WorkflowLbtFile);

			// This removes the name from LbtList, and the workflow copy under OrioleLBT is deleted
			// next in any case.
			var numOfFiles = LbtDataMasterConfig.LbtList.IndexOf(resolvedName);
			if (numOfFiles >= 0)
			{
				LbtDataMasterConfig.LbtList.RemoveAt(numOfFiles);
			}
			var fullFileName = @"\ResidentFlash2\SigmaData\OrioleLBT\"+resolvedName+@".lbt";

			FileHelper.DeleteUnconditional(fullFileName);
			numOfFiles = -1;
			// Only the first site entry with this name is found; copies of the same name in other
			// sites remain recorded.
			foreach (LbtManagerDataConfig config1 in LbtDataMasterConfig.ListLbtDataMasterConfig)
			{
				if (config1.lbtName.Equals(resolvedName))
				{
					numOfFiles = LbtDataMasterConfig.ListLbtDataMasterConfig.IndexOf(config1);
					break;
				}
			}
			if (numOfFiles >= 0)
			{
				string siteName = LbtDataMasterConfig.ListLbtDataMasterConfig[numOfFiles].siteName;
				fullFileName = siteName + @"\" + LbtDataMasterConfig.ListLbtDataMasterConfig[numOfFiles].lbtName;
				fullFileName = @"\ResidentFlash2\Sigma\Label List\"+fullFileName+".lbt";
				FileHelper.DeleteUnconditional(fullFileName);

				fullFileName = LabelingUtilities.LbtGetDoneFileNameWithPath(fullFileName, siteName);
				FileHelper.DeleteUnconditional(fullFileName);
				// The recorded entry is removed after its .lbt and .done files have been deleted.
				LbtDataMasterConfig.ListLbtDataMasterConfig.RemoveAt(numOfFiles);
			}
			mIDataStorage.PushDataToFile(LbtDataMasterConfig);
		}

		public override string FormLbtFileNameAndCopy(string sitename, string filename)
		{
			string sourceFile = filename;
			string justName = FileHelper.GetOnlyTheNameOnTheFileName(filename, false, false);
			// The site folder uses the trimmed site name and is created if it is missing.
			string destDirectory = @"\ResidentFlash2\Sigma\Label List\"+StringHelper.SafeTrimmer(sitename);
			DirectoryHelper.CreateDirectoryIfNotExistOnly(destDirectory);
			filename = justName;
			filename = destDirectory + @"\" + filename + @".lbt";

			// When the destination already exists, nothing is copied or recorded, but the same
			// path is still returned.
			if (!File.Exists(filename))
			{
				FileHelper.FileCopyWrapper(sourceFile, filename, true);
				LbtManagerDataConfigList dataList = mIDataStorage.FetchData();

				bool foundName = false;
				foreach (LbtManagerDataConfig lbtData in dataList.ListLbtDataMasterConfig)
				{
					// The pair is added only once, so repeat copies of the same name to the same
					// site do not create duplicate entries.
					if (lbtData.lbtName == justName && lbtData.siteName == sitename)
					{
						foundName = true;
						break;
					}
				}
				if (foundName == false)
				{
					LbtManagerDataConfig lbt = new LbtManagerDataConfig();
					lbt.siteName = sitename;
					lbt.lbtName = justName;
					dataList.ListLbtDataMasterConfig.Add(lbt);
					mIDataStorage.PushDataToFile(dataList);
				}
			}
			// Returns the destination path, e.g. \ResidentFlash2\Sigma\Label List\SiteA\Box.lbt
			// when the name helper yields "Box".
			return filename;
		}
	}
}
