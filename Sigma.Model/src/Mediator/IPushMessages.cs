/*
 * Contract for pushing settings, data views and labels to the remote side and for handling labels
 * coming back for validation. SetISigmaComm supplies the ISigmaComm instance the implementation is
 * given.
 */
using Sigma.Model.Communications;

namespace Sigma.Model.Mediator
{
    public interface IPushMessages
    {
        void PushSettingsToRemote();
        void PushDataViewToRemote();
        void PushLabelToFarEnd(string lblToTrim, bool informFarEndIsSaved, bool pushSettings);
        void PushLabelFromRemoteToLocalForValidation(string lblToTrim);
        void InformRemoteThatLabelAlreadyExist(string label);
        void SetISigmaComm(ISigmaComm sigmaComm);
    }
}
