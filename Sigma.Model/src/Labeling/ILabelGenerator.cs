/*
 * Checks a start and end label pair, and produces the next label from start, current and end.
 */
namespace Sigma.Model.Labeling
{
	public interface ILabelGenerator
	{
		bool checkLabelValidity(string s_start, string s_end);

		string generateNextLabel(string s_start, string s_current, string s_end);
	}
}
