/*
 * Declares an autotest save view: wiring its UI controls and host control, recording where the
 * save began, saving the result, refreshing label and header, and toggling the save button.
 */
using System;


using Sigma.Model.Interfaces;
using Sigma.Model.Data;
using Renvaren.UIElements;

namespace BelnoLor
{
    public interface IAutotestCommonSaving : IViewAutoTestButton, AutotestEventFinishNotification, IViewAutotestUpdateHeaders
    {
        void Subscribe(AutotestSaveDataUi uiData);
        void SetParentForm(System.Windows.Forms.Control c);
        void SetupBeforeShow(SaveFromE origin);
        void PerformSaveResult();
        void UpdateCurrentlabelandheader();
        void SetSaveButton(Boolean enabled);
        void Initialize();
    }
}
