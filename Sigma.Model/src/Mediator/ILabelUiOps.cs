/*
 * Contract that applies shared label data, returning a success flag, plus two conditional
 * label-mode switches.
 */
namespace Sigma.Model.Mediator
{
    public interface ILabelUiOps
    {
        bool SetLabelingParameter(LabelUiCommonData labelData);
        void SetToSimpleLabelIfLbt();
        void SetToNoneLabelIfLbt();
    }
}
