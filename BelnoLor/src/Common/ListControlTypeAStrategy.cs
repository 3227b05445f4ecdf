/*
 * Classes that back one shared option-list screen, with a handler for each data source: operators,
 * sites, file-based label lists, custom limits, custom copper cables and custom copper connectors.
 * Each handler fills the list from its manager, deletes either all entries or the checked ones and
 * then refills, and applies a tapped entry to the settings. The controller, view, option section
 * and behavior mode are static fields set through static setters, so they are shared by every
 * handler and must be assigned before any fill, delete or select call runs. Every fill goes
 * through ClearOptionSectionAndPushStringArray, which rebuilds the section as plain labels or
 * checkboxes depending on the behavior mode. Deletes read the checked boxes through
 * getCheckedItemsFromOptionSection. Most selections save settings, push them to the remote side
 * and step the UI state machine back.
 */
using System;
using System.Text;
using System.Collections.Generic;
using ListState = BelnoLor.Common.ListControlTypeBehavior;

using Renvaren.UIElements;

using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using Sigma.Model.Mediator;

using Talrevio.APIs.DatabaseModule;
using Sigma.Model.Labeling;
using Sigma.Model.Site;
using Sigma.Model.Operator;
using Sigma.Model.CustomUnits;

namespace BelnoLor.Common
{
    #region Class ListControlTypeAStrategy
    /// <summary>
    /// Base strategy. Each instance stores its list type and its own select-all toggle, while the
    /// controller, view, section and behavior mode are static, so changing one of them affects all
    /// handler instances at once.
    /// </summary>
    public abstract class ListControlTypeAStrategy
    {
        #region Class private static variables
        /// <summary>
        /// Gives access to the model mediator facade, message box, keyboard box and database
        /// operations. It is assigned by GetAbstractActionController and dereferenced by nearly
        /// every method here.
        /// </summary>
        protected static AbstractGenericActionController mAbstractGenericController;

        protected static UIOptionView mUiOptionView;
        /// <summary>
        /// The container whose Items are rebuilt on each fill and scanned on delete, count and
        /// select-all. It is assigned through GetOptionSection.
        /// </summary>
        protected static OptionSection mOptionSection;

        /// <summary>
        /// The current behavior mode. It decides whether a fill creates text labels or checkboxes,
        /// and which branch a site selection takes.
        /// </summary>
        protected static ListControlTypeBehavior sLstControlBhvr;
        #endregion

        #region Protected class variables
        /// <summary>
        /// The data source this handler serves, fixed by the constructor. During a fill it lets the
        /// Operator list keep "Unspecified" in manage mode.
        /// </summary>
        protected ListControlTypeEnum mListControlType;
        /// <summary>
        /// Starts false, so the first SelectOrDeselectAll call checks every box.
        /// </summary>
        private bool allSelected = false;
        #endregion

        #region Public static constants
        public const string STR_DATA1 = "Data1";
        public const string STR_DATA2 = "Data2";
        #endregion

        #region Abstract Methods
        /// <summary>
        /// Rebuilds the visible list from the handler's data source.
        /// </summary>
        abstract public void FillListViewWithDataHandler();
        /// <summary>
        /// Adds one entry to the data source and refreshes. A false return means the entry was
        /// rejected.
        /// </summary>
        abstract public bool SetFileListThenUpdateViewHandler(string data);
        /// <summary>
        /// true removes everything. false removes only the entries currently checked in the
        /// section. Each implementation refills the list afterwards.
        /// </summary>
        abstract public bool DeleteOnFileListThenUpdateViewHandler(bool deleteAll);
        /// <summary>
        /// Number of checked checkboxes in the section.
        /// </summary>
        abstract public int ReturnSelectedItemCount();

        /// <summary>
        /// Name of the entry currently in effect, read by the fill before it rebuilds. Handlers
        /// with no such notion return an empty string.
        /// </summary>
        abstract protected string protGetSelectedItem();

        /// <summary>
        /// Applies an entry the user tapped. The caller passes the name already trimmed.
        /// </summary>
        abstract public bool SelectItemFromListViewHandlerPassATrimmedString(string datatrimmed);
        #endregion

        #region Public Methods
        /// <summary>
        /// These setters write static fields. GetAbstractActionController and GetOptionSection also
        /// store their argument instead of returning anything.
        /// </summary>
        public static void SetUiOptionView(UIOptionView u) { mUiOptionView = u; }
        public static void SetListControlBehaviorVar(ListControlTypeBehavior l) { sLstControlBhvr = l; }
        public static void GetAbstractActionController(AbstractGenericActionController a) { mAbstractGenericController = a; }
        public static void GetOptionSection(OptionSection o) { mOptionSection = o; }

        /// <summary>
        /// Records the list type. Shared state is not touched here, so the static setters still
        /// have to be called separately.
        /// </summary>
        public ListControlTypeAStrategy(ListControlTypeEnum c) { mListControlType = c; }
        #endregion

        #region Helper functions
        /// <summary>
        /// Perform only when the option section items are cleared, or when you push the first bunch of data. It
        /// DOES NOT update the list but merely pre-populate  list and screen with strings. Technically this method should be calle
        /// "PrePopulateOptionSectionWithStringArray()"
        /// </summary>
        protected void ClearOptionSectionAndPushStringArray(string[] strArray)
        {
            // Uses the form that puts "Unspecified" first. Only the operator and site handlers
            // call this overload.
            ClearOptionSectionAndPushStringArray(strArray, true);
        }
        /// <summary>
        /// With parameter on whether the unspecified item should always be added.
        /// </summary>
        /// <param name="strArray"></param>
        /// <param name="includeUnspecified"></param>
        protected void ClearOptionSectionAndPushStringArray(string[] strArray, bool includeUnspecified)
        {
            // Cleanup of the section runs before the selected item is read and before any item is
            // added.
            ListControlCommon.OptionSectionCleanup(mOptionSection);
            // Asks the derived handler which entry is currently in effect.
            string selectedItem = protGetSelectedItem();

            // Example: ["Bob","Unspecified","Al"] has its first exact "Unspecified" removed, is
            // sorted to ["Al","Bob"], and becomes ["Unspecified","Al","Bob"]. "Unspecified" is
            // inserted even when the source list lacked it.
            if (includeUnspecified)
            {
                List<string> list = new List<string>(strArray);
                list.Remove("Unspecified");
                list.Sort();
                list.Insert(0, "Unspecified");
                strArray = list.ToArray();
            }

            // be careful not to use string array directly in the for-loop, because it will enforce the array memory content
            // value chanding each cycle;
            foreach (string op in strArray)
            {
                // The trimmed text is what the label shows and what the InsideManage check
                // compares against.
                string trimmedOp = StringHelper.SafeTrimmer(op);

                OptionLabel lbl = null;

                // The three selection modes build text-only labels that are tapped to choose.
                // InsideManage builds checkboxes so entries can be marked for deletion.
                switch (sLstControlBhvr)
                {
                    case ListState.SelectionAddManage:
                    case ListState.SelectAndExit:
                    case ListState.SelectionManageWithNoAdd:
                        lbl = ListControlCommon.GetOptionLabelDefaultTextOnly(trimmedOp); break;
                    case ListState.InsideManage:
                        // In manage mode every type except Operator drops "Unspecified", so the
                        // default entry cannot be checked and deleted. The operator list keeps it.
                        if (mListControlType != ListControlTypeEnum.Operator && trimmedOp == "Unspecified")
                            continue; // if it is inside manage, then unspecified should not be in the list to manage for deleting purpose.
                        lbl = new OptionCheckBox();
                        lbl.Text = trimmedOp;
                        break;
                    default:
                        break;
                }
                // Long names wrap instead of being cut off on screen.
                lbl.WrapLabel = true;

                // Items are added in array order, so the sort above, with "Unspecified" first, is
                // the order the user sees.
                mOptionSection.Items.Add(lbl);
                // screen should update against
                bool selectedItemFoundOrNot = StringHelper.IsEqualTrimBothStrings(op, selectedItem);
            }

            // The master view is refreshed once, after all items are in place, rather than once
            // per item.
            mAbstractGenericController.MasterView_ForceRefresh();
        }

        /// <summary>
        /// Returns the trimmed text of each checked checkbox, in display order. Plain labels fail
        /// the as-cast and are skipped, so in the selection modes, or when nothing is checked, the
        /// result is an empty list.
        /// </summary>
        protected List<string> getCheckedItemsFromOptionSection()
        {
            // Collect the items you want to process later
            List<string> elementsList = new List<string>(10); // We do NOT want to remove the items while traversing through the list.
            // The list is only read here. Callers remove entries after this loop ends, through
            // their managers.
            for (int i = 0; i < mOptionSection.Items.Count; i++)
            {
                OptionCheckBox chkBox = mOptionSection.Items[i] as OptionCheckBox;
                if (chkBox != null && chkBox.Checked) // if it is a checkbox and same
                {
                    string opToBeDeleted = StringHelper.SafeTrimmer(chkBox.Text);
                    elementsList.Add(opToBeDeleted);
                }
            }

            return elementsList;
        }

        /// <summary>
        /// Puts the toggle back so the next SelectOrDeselectAll checks every box.
        /// </summary>
        public void ResetAllSelectedFlagToDefault()
        {
            allSelected = false;
        }

        /// <summary>
        /// The flag is flipped and then written to every checkbox. It is not read from the boxes,
        /// so after manual changes the next call still follows the flag. Example: flag false, one
        /// call checks all boxes, a second call unchecks all.
        /// </summary>
        public void SelectOrDeselectAll()
        {
            allSelected = !allSelected;
            for (int i = 0; i < mOptionSection.Items.Count; i++)
            {
                OptionCheckBox chkBox = mOptionSection.Items[i] as OptionCheckBox;
                if (chkBox != null)
                {
                    chkBox.Checked = allSelected;
                }
            }
        }
        #endregion
    }
    #endregion

    #region Class derived type OperatorListHandler
    /// <summary>
    /// Operator list. Names come from the operator manager and a selection stores the name in
    /// project settings. Add implements IAddable by prompting for a new name.
    /// </summary>
    public class OperatorListHandler : ListControlTypeAStrategy, IAddable
    {
        #region Constructor
        public OperatorListHandler() : base(ListControlTypeEnum.Operator) { }
        #endregion
        #region Automated Class Private Methods
        /// <summary>
        /// Fetches the operator data on each call instead of caching it, so every method sees the
        /// list as it is after earlier adds and deletes.
        /// </summary>
        private OperatorDbData mGetOperatorDbData()
        {
            return mAbstractGenericController.ModelMediatorFacade.OperatorManager.GetDataList();
        }
        #endregion

        #region User Defined Overriding Methods
        public override void FillListViewWithDataHandler()
        {
            OperatorDbData opDb = mGetOperatorDbData();
            string[] opr = opDb.Name.ToArray();

            // Uses the default overload, so "Unspecified" is sorted to the top.
            ClearOptionSectionAndPushStringArray(opr);
        }

        public override bool SetFileListThenUpdateViewHandler(string data)
        {
            // Refreshes the list after adding. The result of the private overload is ignored, so
            // this always returns true, even when a duplicate was rejected.
            SetFileListThenUpdateViewHandler(data, true);
            return true;
        }

        // just a overloaded method to separate Fill/not fill functionality for Add() member function
        private bool SetFileListThenUpdateViewHandler(string data, bool fillHandler)
        {
            OperatorDbData opDb = mGetOperatorDbData();

            // A duplicate name shows a localized message and returns false. The stored list is
            // left unchanged.
            if (opDb.Name.Contains(data) == false)
            {
                mAbstractGenericController.ModelMediatorFacade.OperatorManager.AddDataToListThenVerifyAndPushToFile(data, false);
                if (fillHandler) FillListViewWithDataHandler();
            }
            else
            {
                mAbstractGenericController.SigmaMessageBox.ShowMessageBoxOk(mAbstractGenericController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.MSG_OP_EXIST));
                return false;
            }

            return true;
        }

        public override int ReturnSelectedItemCount()
        {
            List<string> elementsList = getCheckedItemsFromOptionSection();

            return elementsList.Count;
        }

        /// <summary>
        /// deleteAll hands the reset to the manager's default list. Otherwise only checked names
        /// are deleted, and when nothing is checked the manager is not called at all.
        /// </summary>
        public override bool DeleteOnFileListThenUpdateViewHandler(bool deleteAll)
        {
            OperatorDbData opDb = mGetOperatorDbData();

            if (deleteAll)
            {
                mAbstractGenericController.ModelMediatorFacade.OperatorManager.DeleteAllDataAndResetDefaultList();
            }
            else
            {
                List<string> elementsList = getCheckedItemsFromOptionSection();
                if (elementsList.Count != 0)
                    mAbstractGenericController.ModelMediatorFacade.OperatorManager.DeleteElementsAndPushToFile(elementsList.ToArray());
            }
            // Refills from the manager so the screen matches the data after the delete.
            FillListViewWithDataHandler();

            // update project data
            ProjectSettingsData prjSettings = mAbstractGenericController.ModelMediatorFacade.ProjectSettings.FetchData();

            // reset the selected operator
            prjSettings.Operator = "Unspecified";
            mAbstractGenericController.ModelMediatorFacade.ProjectSettings.PushDataToMemoryAndFile(prjSettings);

            return true;
        }
        /// <summary>
        /// Only names present in the operator data are applied. Unknown names change nothing but
        /// still return true. Order: settings are saved to memory and file, the UI steps back, and
        /// then the settings are pushed to the remote side.
        /// </summary>
        public override bool SelectItemFromListViewHandlerPassATrimmedString(string data)
        {
            OperatorDbData opDb = mGetOperatorDbData();

            if (opDb.Name.Contains(data))
            {
                ProjectSettingsData prjSettings = mAbstractGenericController.ModelMediatorFacade.ProjectSettings.FetchData();

                prjSettings.Operator = data;
                mAbstractGenericController.ModelMediatorFacade.ProjectSettings.PushDataToMemoryAndFile(prjSettings);
                mAbstractGenericController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
                mAbstractGenericController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            }

            return true;
        }
        #endregion
        /// <summary>
        /// Cancelled or blank keyboard input is ignored. Accepted input goes through
        /// DbUtilities.TrimOperator before the duplicate check, so the check and the stored name
        /// use the same form. A successful add is selected at once, which saves it to the settings
        /// and leaves the screen.
        /// </summary>
        public void Add()
        {
            string message = string.Empty;
            string defaultString = string.Empty;

            message = mAbstractGenericController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ASK_NEW_OPERATOR);
            KeyboardInputOutputData result = mAbstractGenericController.ViewKeyboardInputBox.ShowMultilineKeyboard(message, defaultString,false, KeyboardMode.Full, 40);

            if (result.IsDataAccepted && String.IsNullOrEmpty(result.DataStringTrimmed) == false)
            {
                string data = DbUtilities.TrimOperator(result.DataStringTrimmed);

                bool fileSetOK = SetFileListThenUpdateViewHandler(data, false);
                if (fileSetOK)
                {
                    SelectItemFromListViewHandlerPassATrimmedString(data);
                }
            }
        }

        /// <summary>
        /// The operator saved in project settings marks the entry in effect.
        /// </summary>
        override protected string protGetSelectedItem()
        {
            return mAbstractGenericController.ModelMediatorFacade.ProjectSettings.FetchData().Operator;
        }
    }
    #endregion
    
    #region Class derived type for Site
    /// <summary>
    /// Site list. In add-manage mode a tap opens the site editor. In select-and-exit mode a tap
    /// makes the site current and opens its database. Deletes also remove the database files of the
    /// deleted sites.
    /// </summary>
    public class SiteListHandler : ListControlTypeAStrategy
    {
        #region Constructor
        public SiteListHandler() : base(ListControlTypeEnum.Site) { }
        #endregion
        #region Automated Class Private Methods
        private ListSiteDbData mGetListSiteDbData()
        {
            return mAbstractGenericController.ModelMediatorFacade.SiteFacade.SiteManager.GetDataList();
        }
        #endregion

        #region User Defined Overriding Methods
        /// <summary>
        /// Sites are read in manager order. The default overload then sorts them and puts
        /// "Unspecified" first.
        /// </summary>
        public override void FillListViewWithDataHandler()
        {
            ListSiteDbData ls = mGetListSiteDbData();

            List<string> siteNames = new List<string>();

            foreach (SiteDbData site in ls.SiteList)
            {
                siteNames.Add(site.Name);
            }

            string[] lstOp = siteNames.ToArray();

            ClearOptionSectionAndPushStringArray(lstOp);
        }
        /// <summary>
        /// Adds nothing. It only fetches the list and always reports success.
        /// </summary>
        public override bool SetFileListThenUpdateViewHandler(string data)
        {
            // function as a place holder incase site has some operation in the future.
            mGetListSiteDbData();
            
            return true;
        }

        public override int ReturnSelectedItemCount()
        {
            List<string> elementsList = getCheckedItemsFromOptionSection();
            return elementsList.Count;
        }

        public override bool DeleteOnFileListThenUpdateViewHandler(bool deleteAll)
        {
            // Delete-all order: reset the site data, give the project settings a fresh default
            // site, close the database connection, empty the test data folder, then create or open
            // the database named by the new settings site.
            if (deleteAll)
            {
                mAbstractGenericController.ModelMediatorFacade.SiteFacade.SiteManager.DeleteAllDataAndResetDefaultList(); // first we kill the memory and file data

                ProjectSettingsData prjData = mAbstractGenericController.ModelMediatorFacade.ProjectSettings.FetchData();
                prjData.SiteData = DefaultDataStorageProvider.Factory_SiteDataDefault(); // then we create a new project settings.
                mAbstractGenericController.ModelMediatorFacade.ProjectSettings.PushDataToMemoryAndFile(prjData);

                // after everything is in effect, close db connection (db connection is sequential), clear the folder and open it again.
                mAbstractGenericController.ModelMediatorFacade.Db.closeAndDiposeDbConnection();
                // The folder is emptied only after the connection is closed above, so no database
                // file is open while it is being deleted.
                FileHelper.DeleteAllFilesInDir("\\ResidentFlash\\Test Data\\");
                mAbstractGenericController.DatabaseControllerOps.CreateOrOpenIfExistDbBasedFromSiteName();
            }
            else
            {
                // first, check what is the current site we are at.
                ProjectSettingsData projDataBeforeSiteDeletion = mAbstractGenericController.ModelMediatorFacade.ProjectSettings.FetchData();
                // Kept so that each checked name can be compared against the site in effect before
                // anything is deleted.
                string currentSiteNameBeforeDeletion = projDataBeforeSiteDeletion.SiteData.Name; // keep it for backup verification.

                bool currentSiteDeletedByUser = false;

                List<string> elementsList = getCheckedItemsFromOptionSection();
                bool theDefaultSiteIsDeleted = false;

                // This loop only sets flags, so the connection is closed at most once. Example:
                // current site "North" and checked ["north","Unspecified"] sets both flags,
                // because the comparisons ignore case.
                for (int i = 0; i < elementsList.Count; ++i)
                {
                    string siteToDelete = elementsList[i];
                    
                    // if the site to be deleted is also the site currently in effect,
                    // Kill the db connection so we can delete the corresponding db file.
                    if (siteToDelete.Equals(currentSiteNameBeforeDeletion,StringComparison.OrdinalIgnoreCase))
                    {
                        currentSiteDeletedByUser = true;
                    }

                    // Check for legacy implementation to delete unspecified files, which is not allowed.
                    if(StringHelper.IsEqualIgnoreCase(siteToDelete, "Unspecified"))
                        theDefaultSiteIsDeleted = true;
                }
                // make the critical but not so long operation at the end.
                if (currentSiteDeletedByUser)
                {
                    // The connection is closed before any site file is deleted below.
                    mAbstractGenericController.ModelMediatorFacade.Db.closeAndDiposeDbConnection();
                }

                if (theDefaultSiteIsDeleted)
                {
                    // The "Unspecified" database file is removed by a fixed path, while its list
                    // entry is kept (it is taken out of elementsList further down).
                    FileHelper.DeleteUnconditional("\\ResidentFlash\\Test Data\\Unspecified.wsd");
                }

                // take care from the success in memory and the file.
                if (elementsList.Count != 0)
                {
                    // When the current site is among the deleted ones, the settings switch to the
                    // "Unspecified" site and its database is opened before the list entries are
                    // removed.
                    if (currentSiteDeletedByUser)
                    {
                        SiteDbData defaultSite = mAbstractGenericController.ModelMediatorFacade.SiteFacade.SiteManager.GetElementFromList("Unspecified");
                        projDataBeforeSiteDeletion.SiteData = defaultSite;

                        mAbstractGenericController.ModelMediatorFacade.ProjectSettings.PushDataToMemoryAndFile(projDataBeforeSiteDeletion);
                        mAbstractGenericController.DatabaseControllerOps.CreateOrOpenIfExistDbBasedFromSiteName();
                    }
                    // The exact-case "Unspecified" is taken out so it is neither deleted from the
                    // site list nor deleted by name in the file loop below.
                    elementsList.Remove("Unspecified"); // take the ref in the method that don't let the interface has to deal with junk stuff.
                    mAbstractGenericController.ModelMediatorFacade.SiteFacade.SiteManager.DeleteElementsAndPushToFile(elementsList.ToArray());

                    // delete the db file that is not used anymore.
                    foreach (string siteToDelete in elementsList)
                    {
                        // Each removed site's database file is deleted by the full path built from
                        // its name.
                        FileHelper.DeleteUnconditional(FilenameTransformer.GetSiteFullName(siteToDelete));
                    }
                }
            }
            // Both branches end with a refill, so the screen matches the site data.
            FillListViewWithDataHandler();
            return true;
        }

        /// <summary>
        /// Only the add-manage and select-and-exit modes act. Any other mode does nothing, and
        /// every path returns true.
        /// </summary>
        public override bool SelectItemFromListViewHandlerPassATrimmedString(string data)
        {
            // If the UI is currently being in "Add Manage" state, then
            // start the state machine to await/send head number, and then push the ref
            // data to the listing UI so it can be used based on the context driven manner.


            // user click from the remote site bldg add manage list.
            if (sLstControlBhvr == ListControlTypeBehavior.SelectionAddManage)
            {
                // The site name is posted to the mailbox before the state changes to the site
                // editor.
                mAbstractGenericController.ModelMediatorFacade.Messaging.SendObject(MailboxMessageE.TemporarySiteNameString, data);
                mAbstractGenericController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_ProjectSettings_SiteEdit);
            }
            else if (sLstControlBhvr == ListControlTypeBehavior.SelectAndExit)
            {
                // if the site database does not exist, then we know that there is a bug in data list handling.
                SiteDbData site = mAbstractGenericController.ModelMediatorFacade.SiteFacade.SiteManager.GetElementFromList(data);
                // A name the site manager does not know gives null, and nothing is changed.
                if (site != null)
                {
                    // I decided to move it here so we dont introduce cocurrent-process inconsitency in UI/File/Engine content.
                    mAbstractGenericController.ModelMediatorFacade.LabelUiOps.SetToSimpleLabelIfLbt();

                    // sorting is here so we dont screw up with the general method.
                    mAbstractGenericController.ModelMediatorFacade.SiteFacade.SiteManager.AddDataToListThenVerifyAndPushToFile(site, true);
                 
                    // The settings must be saved with the new site before the database call below,
                    // because that call opens the database named by the settings site. The remote
                    // push and the step back follow.
                    ProjectSettingsData pjData = mAbstractGenericController.ModelMediatorFacade.ProjectSettings.FetchData();
                    pjData.SiteData = site;
                    mAbstractGenericController.ModelMediatorFacade.ProjectSettings.PushDataToMemoryAndFile(pjData);

                    mAbstractGenericController.DatabaseControllerOps.CreateOrOpenIfExistDbBasedFromSiteName();
                    mAbstractGenericController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
                    mAbstractGenericController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
                }
            }
            return true;
        }

        /// <summary>
        /// The site name in the current project settings marks the entry in effect.
        /// </summary>
        override protected string protGetSelectedItem()
        {
            return mAbstractGenericController.ModelMediatorFacade.ProjectSettings.FetchData().SiteData.Name;
        }
        #endregion
    }
    #endregion
    
    #region Class derived type for Label Types that are a FILE, which only happens for Lbt label for the current default implementation as
    // of Aug 28 2012.
    public class LbtListHandler : ListControlTypeAStrategy
    {
        #region Constructor
        /// <summary>
        /// List of label files. No "Unspecified" entry is added. Selecting a file switches labeling
        /// to list-based testing with that file.
        /// </summary>
        public LbtListHandler() : base(ListControlTypeEnum.Lbt) { }
        #endregion

        #region User Defined Overriding Methods
        public override void FillListViewWithDataHandler()
        {
            // Sorted here, because the overload called with false does not sort.
            List<string> listOfNames = mAbstractGenericController.ModelMediatorFacade.LabelManagerController.FileBasedLabelManager.RetrieveLbtFiles();
            listOfNames.Sort();
            string[] opr = listOfNames.ToArray();
            ClearOptionSectionAndPushStringArray(opr, false);
        }

        public override bool SetFileListThenUpdateViewHandler(string data)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override int ReturnSelectedItemCount()
        {
            List<string> elementsList = getCheckedItemsFromOptionSection();

            return elementsList.Count;
        }

        public override bool DeleteOnFileListThenUpdateViewHandler(bool deleteAll)
        {
            bool weNeedToResetFileBasedLabel = false;
            if (deleteAll)
            {
                throw new System.Exception("Not implemented");
            }
            else
            {
                List<string> elementsList = getCheckedItemsFromOptionSection();
                if (elementsList.Count != 0)
                {
                    // First, see if the current selection is also being deleted,..
                    String removedInUseFileNameTrimmedAndFormed = string.Empty;
                    // The in-use file is compared only while file-based labeling is active.
                    // Otherwise deleting files never triggers a reset.
                    if (mAbstractGenericController.ModelMediatorFacade.LabelSettingData.FetchData().IsFileBasedLabeling())
                    {
                        removedInUseFileNameTrimmedAndFormed = StringHelper.SafeTrimmer(mAbstractGenericController.ModelMediatorFacade.LabelManagerController.FileBasedLabelList.GetName());
                        // The active file's name is trimmed so it matches the trimmed checkbox
                        // texts.
                        if (elementsList.Contains(removedInUseFileNameTrimmedAndFormed))
                            weNeedToResetFileBasedLabel = true; // if so, then we need to reset to avoid "ghost" of data, df = default file name.
                    }

                    if (elementsList.Count != 0)
                    {
                        mAbstractGenericController.ModelMediatorFacade.LabelManagerController.FileBasedLabelManager.DeleteLbtFile(elementsList);
                    }
                }
            }
            FillListViewWithDataHandler();

                // The fallback is applied after the files are deleted and the list is refilled. It
                // switches labeling to a simple label with fresh memory-based settings, so the
                // deleted file is no longer in use.
                if (weNeedToResetFileBasedLabel)
                {
                    MemoryBasedLabelListDataSettings memSettings = MemoryBasedLabelListDataSettings.GetContainer();
                    memSettings.Max = 9999;
                    memSettings.Min = 1;
                    memSettings.StartingString = "A";

                    Sigma.Model.Mediator.LabelUiCommonData clUpd = Sigma.Model.Mediator.LabelUiCommonData.GetContainer();
                    clUpd.LabelType = LabelingTypeE.SimpleLabel; // will revert to "counter" label
                    clUpd.memBasedData = memSettings;

                    mAbstractGenericController.ModelMediatorFacade.LabelUiOps.SetLabelingParameter(clUpd);
                }

            return true;
        }

        /// <summary>
        /// A name whose formed full filename fails CheckLbtFile shows a message and returns false,
        /// leaving the labeling settings unchanged.
        /// </summary>
        override public bool SelectItemFromListViewHandlerPassATrimmedString(string datatrimmed)
        {
            string newFile = LabelingUtilities.LbtFormFullFilenameFromName(datatrimmed);

            bool fileExists = mAbstractGenericController.ModelMediatorFacade.LabelManagerController.FileBasedLabelList.CheckLbtFile(newFile);
            // this thing should already be updated, but just in case....we do an extra work to pop up the message.
            if (!fileExists)
            {
                mAbstractGenericController.SigmaMessageBox.ShowMessageBoxOk(mAbstractGenericController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.MSG_WRC_FILE_INVALID));
                return false;
            }

            LabelUiCommonData clUpd = LabelUiCommonData.GetContainer();
            clUpd.LabelType = LabelingTypeE.ListBasedTesting;
            clUpd.lbtFileName = LabelingUtilities.LbtFormFullFilenameFromName(datatrimmed); ;// form a file name. 
            // The file is paired with the site currently set in project settings.
            clUpd.siteName = mAbstractGenericController.ModelMediatorFacade.ProjectSettings.FetchData().SiteData.Name;
            mAbstractGenericController.ModelMediatorFacade.LabelUiOps.SetLabelingParameter(clUpd);

            // The count is read after SetLabelingParameter, so it reflects the newly chosen file.
            // The message prefixes this count to the localized text.
            int totalCount =  mAbstractGenericController.ModelMediatorFacade.LabelManagerController.FileBasedLabelList.GetTotalCount();
            mAbstractGenericController.SigmaMessageBox.ShowMessageBoxOk(totalCount + mAbstractGenericController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.MSG_WRC_ELEMENTS_LOADED));
            mAbstractGenericController.ModelMediatorFacade.StateMachineController.BackPrevUIState();

            return true;
        }

        /// <summary>
        /// An empty string means the fill marks no entry as current.
        /// </summary>
        override protected string protGetSelectedItem()
        {
            // Not applicable for all association,i.e. no "selected" type of concept...
            return string.Empty;
        }
        #endregion
    }
    #endregion
    #region Class derived type for Custom Limit
    /// <summary>
    /// Custom limit files. Names come from the CustomLimits sorted list, and a selection becomes
    /// the active custom limit test setting.
    /// </summary>
    public class CustomLimitListHandler : ListControlTypeAStrategy
    {
        #region Constructor
        public CustomLimitListHandler() : base(ListControlTypeEnum.CustomLimit) { }
        #endregion

        #region User Defined Overriding Methods
        public override void FillListViewWithDataHandler()
        {
            List<string> allFileNameList = mAbstractGenericController.ModelMediatorFacade.CustomLimits.GetSortedList();
            string[] arrayListOfName = allFileNameList.ToArray();
            // The list is already sorted by GetSortedList, so the false overload adds no
            // "Unspecified" and does not sort again.
            ClearOptionSectionAndPushStringArray(arrayListOfName, false);
        }

        public override bool SetFileListThenUpdateViewHandler(string data)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override int ReturnSelectedItemCount()
        {
            List<string> elementsList = getCheckedItemsFromOptionSection();

            return elementsList.Count;
        }

        public override bool DeleteOnFileListThenUpdateViewHandler(bool deleteAll)
        {
            
            if (deleteAll)
            {
                mAbstractGenericController.ModelMediatorFacade.CustomLimits.DeleteAll();
            }
            else
            {
                List<string> elementsList = getCheckedItemsFromOptionSection();
                // Files are deleted one by one. Each failure shows its own message and the
                // remaining files are still attempted, and the method returns true either way.
                foreach (string fileName in elementsList)
                {
                    if (mAbstractGenericController.ModelMediatorFacade.CustomLimits.Delete(fileName) == false)
                    {
                        mAbstractGenericController.SigmaMessageBox.ShowMessageBoxOk(fileName + " can not be deleted");
                    }
                }
            }
            FillListViewWithDataHandler();

            return true;
        }

        override public bool SelectItemFromListViewHandlerPassATrimmedString(string datatrimmed)
        {
            // Builds the limit data from the chosen name. It is pushed as the custom limit and
            // group test setting.
            LimitDbData limFile = new LimitDbData("Custom Limit",datatrimmed, true);
            
            // this method does not affect active smarthand data, so you need to call the loader ....
            mAbstractGenericController.ModelMediatorFacade.TestSettingOps.PushManagedTestSettings(limFile, TestSettingParameterUpdate.CuCustomLimitAndGroup);

            mAbstractGenericController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            // Steps back one UI state before the limit file is loaded.
            mAbstractGenericController.ModelMediatorFacade.StateMachineController.BackPrevUIStateNumJumps(1);

            DelegateVoidReturnVoidParam x = () =>
            {
                mAbstractGenericController.ModelMediatorFacade.LimitLoader.LoadLimitFile();
            };
            // The limit file is loaded on a pool thread, so the UI returns at once while the load
            // runs alongside it.
            ThreadPoolHelper.StaticStart(x);

            return true;
        }

        override protected string protGetSelectedItem()
        {
            return String.Empty;
        }
        #endregion
    }
    #endregion

    #region Class derived type for Custom Cable
    /// <summary>
    /// Custom copper cables. Names come from the cable manager, and a selection becomes the active
    /// cable test setting.
    /// </summary>
    public class CustomCableListHandler : ListControlTypeAStrategy
    {
        #region Constructor
        public CustomCableListHandler() : base(ListControlTypeEnum.CustomCopperCable) { }
        #endregion

        #region User Defined Overriding Methods
        public override void FillListViewWithDataHandler()
        {
            List<string> listOfCustomCableName = new List<string>();

            // Names are kept in manager order. The false overload neither sorts them nor adds
            // "Unspecified".
            CustomCopperCableDbData customCableList = mAbstractGenericController.ModelMediatorFacade.CustomCopperCableManager.GetDataList();
            foreach (CableDbData c in customCableList.CustomCables)
            {
                listOfCustomCableName.Add(c.Name);
            }

            string[] arrayListOfName = listOfCustomCableName.ToArray();
            ClearOptionSectionAndPushStringArray(arrayListOfName, false);
        }

        public override bool SetFileListThenUpdateViewHandler(string data)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override int ReturnSelectedItemCount()
        {
            List<string> elementsList = getCheckedItemsFromOptionSection();

            return elementsList.Count;
        }

        public override bool DeleteOnFileListThenUpdateViewHandler(bool deleteAll)
        {

            if (deleteAll)
            {
                mAbstractGenericController.ModelMediatorFacade.CustomCopperCableManager.DeleteAllDataAndResetDefaultList();
            }
            else
            {
                List<string> elementsList = getCheckedItemsFromOptionSection();
                // The checked names go straight to the manager, so an empty selection passes an
                // empty array.
                mAbstractGenericController.ModelMediatorFacade.CustomCopperCableManager.DeleteElementsAndPushToFile(elementsList.ToArray());
            }
            FillListViewWithDataHandler();

            return true;
        }

        override public bool SelectItemFromListViewHandlerPassATrimmedString(string datatrimmed)
        {
            // The cable is looked up by its trimmed name and pushed as the cable test setting.
            // Then the settings go to the remote side and the UI steps back one state.
            CableDbData cableDbData = mAbstractGenericController.ModelMediatorFacade.CustomCopperCableManager.GetElementFromList(datatrimmed);
            CableDbData cableDataFromUi = mAbstractGenericController.ModelMediatorFacade.CustomCopperCableManager.GetElementFromList(datatrimmed);
            // this method does not affect active smarthand data, so you need to call the loader ....
            mAbstractGenericController.ModelMediatorFacade.TestSettingOps.PushManagedTestSettings(cableDbData, TestSettingParameterUpdate.CuCable);

            mAbstractGenericController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            mAbstractGenericController.ModelMediatorFacade.StateMachineController.BackPrevUIStateNumJumps(1);

            return true;
        }

        override protected string protGetSelectedItem()
        {
            return String.Empty;
        }
        #endregion
    }
    #endregion

    #region Class derived type for Custom Connector
    /// <summary>
    /// Custom copper connectors, handled the same way as cables but through the connector manager
    /// and the connector test setting.
    /// </summary>
    public class CustomConnectorListHandler : ListControlTypeAStrategy
    {
        #region Constructor
        public CustomConnectorListHandler() : base(ListControlTypeEnum.CustomCopperCable) { }
        #endregion

        #region User Defined Overriding Methods
        public override void FillListViewWithDataHandler()
        {
            List<string> listOfCustomConnectorName = new List<string>();

            // Names are kept in manager order, without sorting and without "Unspecified".
            CustomCopperConnectorDbData ccList = mAbstractGenericController.ModelMediatorFacade.CustomCopperConnectorManager.GetDataList();
            foreach (ConnectorDbData c in ccList.CustomConnectors)
            {
                listOfCustomConnectorName.Add(c.Name);
            }

            string[] arrayListOfName = listOfCustomConnectorName.ToArray();
            ClearOptionSectionAndPushStringArray(arrayListOfName, false);
        }

        public override bool SetFileListThenUpdateViewHandler(string data)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override int ReturnSelectedItemCount()
        {
            List<string> elementsList = getCheckedItemsFromOptionSection();

            return elementsList.Count;
        }

        public override bool DeleteOnFileListThenUpdateViewHandler(bool deleteAll)
        {

            if (deleteAll)
            {
                mAbstractGenericController.ModelMediatorFacade.CustomCopperConnectorManager.DeleteAllDataAndResetDefaultList();
            }
            else
            {
                List<string> elementsList = getCheckedItemsFromOptionSection();
                // As with cables, an empty selection passes an empty array to the manager.
                mAbstractGenericController.ModelMediatorFacade.CustomCopperConnectorManager.DeleteElementsAndPushToFile(elementsList.ToArray());
            }
            FillListViewWithDataHandler();

            return true;
        }

        override public bool SelectItemFromListViewHandlerPassATrimmedString(string datatrimmed)
        {
            mAbstractGenericController.ModelMediatorFacade.CustomCopperConnectorManager.GetDataList();
            // The connector is looked up by its trimmed name before it is pushed as the connector
            // test setting.
            ConnectorDbData ccDbData = mAbstractGenericController.ModelMediatorFacade.CustomCopperConnectorManager.GetElementFromList(datatrimmed);
            // this method does not affect active smarthand data, so you need to call the loader ....
            mAbstractGenericController.ModelMediatorFacade.TestSettingOps.PushManagedTestSettings(ccDbData, TestSettingParameterUpdate.CuConnector);

            mAbstractGenericController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            mAbstractGenericController.ModelMediatorFacade.StateMachineController.BackPrevUIStateNumJumps(1);

            return true;
        }

        /// <summary>
        /// An empty string means the fill marks no connector as current.
        /// </summary>
        override protected string protGetSelectedItem()
        {
            return String.Empty;
        }
        #endregion
    }
    #endregion
}
