/*
 * Template-driven label sequence: start and end labels set from strings or a standard template, a
 * settable current label advanced by getNextLabel, peeking at the next label, and a settable
 * ILabelGenerator.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Labeling
{
	public interface ITemplateLabelManager
	{
		ILabelGenerator LabelGenerator { get; set; }
		string CurrentLabel { get; set; }
		string StartLabel { get; }
		string EndLabel { get; }

		bool getNextLabel();

		bool getNextLabel(string current_label);

		string peekNextLabel();

		bool initialLabelStrings(string start_label, string end_label);

		bool UpdateLabelStrings(string start_label, string end_label);
		
		void initialLabelWithTemplate(StandardLabelTemplateData standard_template);
	}
}
