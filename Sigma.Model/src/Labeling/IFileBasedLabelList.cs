/*
 * File-backed label list. It is prepared from a file and site name according to a
 * LabelPreparationBehaviorE, gives access by index and by current label, updates a label's status
 * with its limit grade and test type, reports its name and count, checks a file, and maps a result
 * type to an LbtAttribFlagE.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Labeling
{
	public interface IFileBasedLabelList
	{
		FileBasedLabelListDoneData GetAllList();

		bool PrepareLabelList(LabelPreparationBehaviorE behavior, string filename, string siteName);

		LabelData GetLabelDataBasedFromIndex(int idx);
		
		bool UpdateStatus(string label, LbtAttribFlagE attrib, TestLimitGrade limitGrade, TestType testType);

		bool SetCurrentLabel(string labelToBeTrimmed);

		LabelData GetCurrentLabel();

		string GetName();

		int GetTotalCount();

		bool CheckLbtFile(string filename);

		LbtAttribFlagE Ispassedlbt(ResultType resultype);
	}
}
