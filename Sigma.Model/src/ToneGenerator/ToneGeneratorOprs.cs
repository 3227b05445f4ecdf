/*
 * Keeps two flags, tone enabled and wiremapping, for callers to read and set; both start false and
 * setting them has no side effects. It also turns tone generator status codes into localized
 * message text through the mediator's language manager.
 */
using System.Text;
using Sigma.Model.Data;
using Sigma.Model;
using Sigma.Model.Localization;
using Sigma.Model.Mediator;

namespace Sigma.Model.ToneGenerator
{
    public class ToneGeneratorOprs
    {
        private SigmaModelMediatorFacade mAbstractActionController;
        public ToneGeneratorOprs(SigmaModelMediatorFacade abstrActionController)
        {
            mAbstractActionController = abstrActionController;
        }
        bool isToneEnable;
        bool isWiremapping;
        public bool GetToneEnableStatus()
        {
            return isToneEnable;
        }
        public void SetToneEnableStatus(bool status)
        {
            isToneEnable = status;
        }

        public bool GetWiremappingStatus()
        {
            return isWiremapping;
        }
        public void SetWiremappingStatus(bool status)
        {
            isWiremapping = status;
        }
        /// <summary>
        /// Far-end connected gets its own message, while success and wrong probe return an empty
        /// string. Every other status returns the generic message asking for a valid tone device.
        /// </summary>
        public string  GetToneErrorString(Status_Tonegen status)
        {
            string result=string.Empty;
            switch (status)
            { 
                case Status_Tonegen.STATUS_TONEGEN_FAREND_CONNECTED:
                    result = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.MSG_DESCR_SPLIT_POWER_WHILE_FARCONNECTED);
                    break;
                case Status_Tonegen.STATUS_TONEGEN_SUCCESS:
                    break;
                case Status_Tonegen.STATUS_TONEGEN_WRONG_PROBE:
                    break;
                default:
                    result = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.MSG_DESCR_PROVIDE_VALID_TONE_DEVICE);
                    break;
            }
            return result;
        }
    }
}
