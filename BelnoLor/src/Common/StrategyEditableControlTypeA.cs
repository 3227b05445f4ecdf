/*
 * Strategies that drive a shared three-field editor for site records, one for creating a site and
 * one for editing an existing one. The editor and the action controller sit in static fields set
 * by ChangeEditableControlTypeA, so that call must come before InitControl or ConfirmEntry on any
 * strategy, and all instances act on the same editor. InitControl fills the labels and text,
 * GetStringFromKeyboard opens the on-screen keyboard for one field, and ConfirmEntry saves the
 * three strings as the project's site and leaves the screen.
 */
using System;
using System.Text;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using Sigma.Model.Site;
using Sigma.Model.Data;
using Talrevio.APIs.DatabaseModule;
using Sigma.Controller;

namespace BelnoLor.Common
{
    public abstract class StrategyEditableControlTypeA
    {
        /// <summary>
        /// Static, so replacing them through ChangeEditableControlTypeA changes them for every
        /// strategy instance at once; both are null until that call.
        /// </summary>
        protected static EditableControlTypeA mEditableControlType;
        protected static AbstractGenericActionController mAbstractGenericActionController;

        public static void ChangeEditableControlTypeA(EditableControlTypeA e, AbstractGenericActionController g)
        {
            mEditableControlType = e;
            mAbstractGenericActionController = g;
        }

        #region Templates
        public abstract void InitControl();

        public abstract void ConfirmEntry(string[] strArr);
        #endregion

        protected string getStringFromLanguageKey(LanguageKey key)
        {
            return mAbstractGenericActionController.ModelMediatorFacade.LanguageMgrController.GetString(key);
        }

        protected void SetLabelNamesSite(String topString)
        {
            mEditableControlType.SetLabelNames(
                topString,
                getStringFromLanguageKey(LanguageKey.Addr),
                getStringFromLanguageKey(LanguageKey.Notes)
            );
        }

        protected void SetTopTextBoxReadonlyStatus(bool isreadonly)
        {
            mEditableControlType.SetTopTextBoxReadonlyStatus(isreadonly);
        }


        /// <summary>
        /// Each field gets its own prompt and length limit: 40 for the site name, 100 for the
        /// address and 300 for the notes. Any other index shows no keyboard and returns null.
        /// </summary>
        public KeyboardInputOutputData GetStringFromKeyboard(KeyboardIdxEditableControlType idx, string currentText)
        {
            KeyboardInputOutputData outputKeyboardData = null;
            string msg;
            switch (idx)
            {
                case KeyboardIdxEditableControlType.SiteTop:
                    msg = getStringFromLanguageKey(LanguageKey.SiteName);
                    outputKeyboardData = mAbstractGenericActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(msg,currentText,false,KeyboardMode.Full,40);
                    break;
                case KeyboardIdxEditableControlType.SiteMiddle:
                    msg = getStringFromLanguageKey(LanguageKey.Addr);
                    outputKeyboardData = mAbstractGenericActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(msg, currentText, true, KeyboardMode.Full, 100);
                    break;
                case KeyboardIdxEditableControlType.SiteBottom:
                    msg = getStringFromLanguageKey(LanguageKey.Notes);
                    outputKeyboardData = mAbstractGenericActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(msg, currentText, true, KeyboardMode.Full, 300);
                    break;
            }
            return outputKeyboardData;
        }

        /// <summary>
        /// strArr must hold at least three entries, in name, address, notes order. Address and
        /// notes go through SafeTrimmer, then all three through the DbUtilities site limits.
        /// </summary>
        protected void ConfirmEntryThenExit(string[] strArr, bool addevenifexist)
        {
            SiteDbData siteContainer = SiteDbData.GetContainer();

            siteContainer.Name = strArr[0];
            siteContainer.Address = StringHelper.SafeTrimmer(strArr[1]);
            siteContainer.Notes = StringHelper.SafeTrimmer(strArr[2]);

            siteContainer.Name = DbUtilities.TrimSiteName(siteContainer.Name);
            siteContainer.Address = DbUtilities.TrimSiteAddress(siteContainer.Address);
            siteContainer.Notes = DbUtilities.TrimSiteNotes(siteContainer.Notes);
            
            
            // The steps from here run in order: label switch, saving the site to the list and
            // file, storing it as the project's site, pushing settings to the remote side, going
            // back one UI state, and finally creating or opening the site-based database.
            mAbstractGenericActionController.ModelMediatorFacade.LabelUiOps.SetToSimpleLabelIfLbt();

            // addevenifexist is false when creating and true when editing, where the site being
            // saved was looked up from the list.
            mAbstractGenericActionController.ModelMediatorFacade.SiteFacade.SiteManager.AddDataToListThenVerifyAndPushToFile(siteContainer,addevenifexist);

            ProjectSettingsData psd = mAbstractGenericActionController.ModelMediatorFacade.ProjectSettings.FetchData();
            psd.SiteData = siteContainer;
            mAbstractGenericActionController.ModelMediatorFacade.ProjectSettings.PushDataToMemoryAndFile(psd);

            mAbstractGenericActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();

            mAbstractGenericActionController.ModelMediatorFacade.StateMachineController.BackPrevUIStateNumJumps(1);
            mAbstractGenericActionController.DatabaseControllerOps.CreateOrOpenIfExistDbBasedFromSiteName();
        }
    }

    
    public class SiteCreateNewEdControl : StrategyEditableControlTypeA
    {
       
        public SiteCreateNewEdControl()
        {
        }

        private ListSiteDbData GetListSiteDbData()
        {
            return mAbstractGenericActionController.ModelMediatorFacade.SiteFacade.SiteManager.GetDataList();
        }


        #region Overidable Functions
        public override void InitControl()
        {
            // A new site starts with empty fields and an editable name box.
            SetLabelNamesSite(getStringFromLanguageKey( LanguageKey.SiteName));
            mEditableControlType.SetTextNames(
                "",
                "",
                ""
            );
            SetTopTextBoxReadonlyStatus(false);
        }


        public override void ConfirmEntry(string[] strArr)
        {
            ConfirmEntryThenExit(strArr,false);
        }
        #endregion

    }

    public class SiteEditEdControl : StrategyEditableControlTypeA
    {
        public SiteEditEdControl()
        {
        }


        public override void InitControl()
        {
            SetLabelNamesSite(getStringFromLanguageKey( LanguageKey.SettingsEditSite ));
            mEditableControlType.SetTextNames(
                "",
                "",
                ""
            );

            // The site to edit is named by a string left in the messaging mailbox; if it is
            // missing, blank or not found in the list, the fields stay empty.
            string s = mAbstractGenericActionController.ModelMediatorFacade.Messaging.GetObject(MailboxMessageE.TemporarySiteNameString) as string;
            s = StringHelper.SafeTrimmer(s);

            if (!string.IsNullOrEmpty(s))
            {
                SiteDbData siteDataToEdit = mAbstractGenericActionController.ModelMediatorFacade.SiteFacade.SiteManager.GetElementFromList(s);
                if (siteDataToEdit != null)
                {
                    mEditableControlType.SetTextNames(siteDataToEdit.Name, siteDataToEdit.Address, siteDataToEdit.Notes);
                }
            }
            // The name box is read-only while editing because the record was found by that name
            // and is saved back with addevenifexist true.
            SetTopTextBoxReadonlyStatus(true);
        }

        public override void ConfirmEntry(string[] strArr)
        {
            ConfirmEntryThenExit(strArr,true);
        }
    }
}
