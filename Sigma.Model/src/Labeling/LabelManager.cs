/*
 * Switches between the label sources a caller can work with: a file-based .lbt list, or a
 * memory-based list that is simple, none-type, or built from a TIA-606 or free-form template.
 * SetAndPrepareLabelingType must run before the label queries are useful. It records the type,
 * builds and prepares the matching list, and clears the memory list for file-based types.
 * Incrementing, peeking and reading the current label then go to the active list, with the memory
 * list preferred. One IncrementalLabelManager lives for the whole object and is shared with every
 * template-based list.
 */
using System;
using System.Collections.Generic;


using Sigma.Model;
using System.Windows.Forms;
using Sigma.Model.Data;
using Sigma.Model.Utilities;


using OpenNETCF.Net;
using OpenNETCF.Net.NetworkInformation;



namespace Sigma.Model.Labeling
{
    public class LabelManager : ILabelManager
    {

        const string LABEL_LIST_PATH = "\\ResidentFlash2\\SigmaData\\Label List\\";


        const string  LBT_EXTENSION = "lbt";
         
        /// <summary>
        /// Set at the start of SetAndPrepareLabelingType, even when that call later throws.
        /// </summary>
        LabelingTypeE   mLabelType;

        ABaseFileBasedLabelManager  mIFileBasedLabelManager;
        ABaseMemoryBasedLabelList   mIMemoryBasedLabelList;
        IFileBasedLabelList         mIFileBasedLabelList;              
        /// <summary>
        /// Created once and reused: SetStandardLabelTempate re-initialises it, and every template
        /// list receives this same instance.
        /// </summary>
        ITemplateLabelManager       mITemplateLabelManager = new IncrementalLabelManager();
        StandardLabelTemplateE      mStandardLabelTemplateE = StandardLabelTemplateE.Undefined;

        /// <summary>
        /// Leaves the memory-based list null. The simple-label list prepared here only has its
        /// defaults forced where none exist, and it is not kept.
        /// </summary>
        public LabelManager ()
        {
            // create FileBasedLabelList
            this.mIFileBasedLabelManager = new FileBasedLabelManagerv1();

            this.mIFileBasedLabelList = new LbtFileBasedUsingInterface();
            
            // Preparing Memory Based Label List here
            {
                ABaseMemoryBasedLabelList[] mlist = {
                                                        new SimpleLabelingUsingInterface()
                                                    };
                foreach (ABaseMemoryBasedLabelList m in mlist)
                {
                    m.PrepareLabelList(LabelPreparationBehaviorE.ForceDefaultSettingsIfNoExistingSetting, null);
                }
            }
        }

        public LabelingTypeE GetCurrentLabelingType() {
        return this.mLabelType;
        }

        #region IFileBasedLabelList Members
        /// <summary>
        /// The setter replaces the manager that SetAndPrepareLabelingType uses to form the .lbt
        /// file name for file-based types.
        /// </summary>
        public ABaseFileBasedLabelManager   FileBasedLabelManager {
            get {
                return this.mIFileBasedLabelManager;                
            }
            set {
                this.mIFileBasedLabelManager = value;
            }
        }
        #endregion

        #region IMemoryBasedLabelList Members


        /// <summary>
        /// Null until SetAndPrepareLabelingType picks a memory-based type.
        /// </summary>
        public ABaseMemoryBasedLabelList    MemoryBasedLabelList {
            get {
                return this.mIMemoryBasedLabelList;
            }
        }
        #endregion

        #region IFileBasedLabelList Members

        public IFileBasedLabelList FileBasedLabelList
        {
            get { return this.mIFileBasedLabelList; }
        }

        #endregion




        #region ILabelManager Members

        public bool SetAndPrepareLabelingType(LabelManagerPrepData prepData)
        {
            bool                    bRet = false;
            LabelingTypeE           labelType = prepData.labelType;
            LabelPreparationBehaviorE    behavior = prepData.behavior;
            StandardLabelTemplateE  stdlablTempType = prepData.StandardLabelTemplateType;
            this.mLabelType = labelType;


            // Clearing the memory list first makes file-based types fall through to the file list
            // in GetCurrentTrimmedLabel, and makes IncrementLabel and PeekNext report nothing for
            // them.
            this.mIMemoryBasedLabelList = null;
            switch (labelType)
            {
                // if file-based labeling is selected
                case LabelingTypeE.ZalronexTasks:
                case LabelingTypeE.ListBasedTesting:
                    {
                        this.mIFileBasedLabelList = new LbtFileBasedUsingInterface();
                        // The list is prepared from the file name returned here, formed from the
                        // site and .lbt names. The behaviour is fixed to
                        // PushParameterSettingIfNoExistingSetting rather than taken from prepData.
                        string saveFile =  this.FileBasedLabelManager.FormLbtFileNameAndCopy(prepData.SiteName, prepData.LbtFileName);
                        bRet = this.mIFileBasedLabelList.PrepareLabelList(
                                LabelPreparationBehaviorE.PushParameterSettingIfNoExistingSetting, 
                                saveFile,
                                prepData.SiteName
                                );
                        break;
                    }


                // if memory-based list is selected!!!
                case LabelingTypeE.SimpleLabel:
                    {
                        this.mIMemoryBasedLabelList = new SimpleLabelingUsingInterface();

                        bRet = this.mIMemoryBasedLabelList.PrepareLabelList(behavior, prepData.memListBasedSetting);
                        break;
                    }
                // if None-type memory-based list is selected
                case LabelingTypeE.None:
                    {
                        this.mIMemoryBasedLabelList = new NoneLabelingUsingInterface();

                        bRet = this.mIMemoryBasedLabelList.PrepareLabelList(behavior, prepData.memListBasedSetting);
                        break;
                    }


                // The template type is stored first because the switch below picks the template
                // class from GetStandardTemplateType. An unsupported template throws
                // NotSupportedException with mLabelType already changed and no memory list set.
                case LabelingTypeE.TemplateBasedLabel:
                case LabelingTypeE.FreeformBasedLabel:
                    {


                        this.SetStandardLabelTempate(prepData.StandardLabelTemplateType);

                        ABaseTemplateBasedLabeling tbl = null;

                        switch (this.GetStandardTemplateType())
                        {
                            case StandardLabelTemplateE.TIA_606_Class_1_Horizontal:
                                {
                                    tbl = new StdLabelTIA606Class1Horizontal();
                                    break;
                                }
                            case StandardLabelTemplateE.TIA_606_Class_2_Horizontal:
                                {
                                    tbl = new StdLabelTIA606Class2Horizontal();
                                    break;
                                }
                            case StandardLabelTemplateE.TIA_606_Class_2_Backbone:
                                {
                                    tbl = new StdLabelTIA606Class2BackBone();
                                    break;
                                }
                            case StandardLabelTemplateE.TIA_606_Class_3_Backbone:
                                {
                                    tbl = new StdLabelTIA606Class3BackBone();
                                    break;
                                }
                            case StandardLabelTemplateE.FREE_FORM:
                                {
                                    tbl = new StdLabelFreeForm();
                                    break;
                                }
                            default:
                                {
                                    throw new NotSupportedException();
                                }
                        }

                        this.SetStandardLabelTempate(stdlablTempType);

                        // The template list gets the shared template manager that LabelTemplate
                        // exposes before its PrepareLabelList call.
                        tbl.SetStdTemplateIncrementalLabelManager(this.mITemplateLabelManager);
                        this.mIMemoryBasedLabelList = tbl;
                        bRet = this.mIMemoryBasedLabelList.PrepareLabelList(behavior, prepData.memListBasedSetting);


                        break;
                    }


                // Any other labelling type throws NotSupportedException after mLabelType has
                // already been updated.
                default:
                    {
                        throw new NotSupportedException();
                    }
            }
            return bRet;
        }

        /// <summary>
        /// Returns true only when a memory-based list is active; for file-based types it does
        /// nothing and returns false.
        /// </summary>
        public bool IncrementLabel()
        {
           bool fRet = false;
           if (this.mIMemoryBasedLabelList != null)
           {
               this.mIMemoryBasedLabelList.Increment();
               fRet = true;
           }
           return fRet;

        }

        /// <summary>
        /// Null when no memory-based list is active, as with file-based types.
        /// </summary>
        public LabelData PeekNext() 
        {
            if (this.mIMemoryBasedLabelList != null)
            {
                return this.mIMemoryBasedLabelList.PeekNext();
            }
            return null;
        }

        /// <summary>
        /// When both lists exist, the memory list's label wins. Otherwise the file list's current
        /// label is returned, trimmed with SafeTrimmer.
        /// </summary>
        public string GetCurrentTrimmedLabel()
        {
            if (this.mIMemoryBasedLabelList != null)
            {
                return Sigma.Model.Utilities.StringHelper.SafeTrimmer(this.mIMemoryBasedLabelList.GetCurrentLabelData().Label);
            }
            else
            {
                if (this.mIFileBasedLabelList != null)
                {
                    return Sigma.Model.Utilities.StringHelper.SafeTrimmer(this.mIFileBasedLabelList.GetCurrentLabel().Label);
                }
                else
                {
                    return String.Empty;
                }
            }
        }


        /// <summary>
        /// Reads the file-based list even while a memory-based type is active, since that field is
        /// not cleared on a type switch.
        /// </summary>
        public FileBasedLabelListDoneData GetFilebasedListDoneData()
        {
            return mIFileBasedLabelList.GetAllList();
        }

        #endregion


        #region lable template management

        public ITemplateLabelManager LabelTemplate
        {
            get { return this.mITemplateLabelManager; }
            
        }


        /// <summary>
        /// Stores the enum for GetStandardTemplateType and re-initialises the shared template
        /// manager with template data built from it.
        /// </summary>
        public  void SetStandardLabelTempate(StandardLabelTemplateE s)
        {
            this.mStandardLabelTemplateE        = s;            
            StandardLabelTemplateData     stdtld=  new StandardLabelTemplateData (s);
            this.mITemplateLabelManager.initialLabelWithTemplate(stdtld);

        }
        /// <summary>
        /// Unlike the public overload, this only re-initialises the manager and leaves the stored
        /// template type unchanged.
        /// </summary>
        private void SetStandardLabelTempate(StandardLabelTemplateData s)
        {
            this.mITemplateLabelManager.initialLabelWithTemplate(s);
        }
        public StandardLabelTemplateE GetStandardTemplateType()
        {
            return this.mStandardLabelTemplateE;
        }

        /// <summary>
        /// Four TIA-606-A entries, each with a line break between class and description; free-form
        /// has no entry.
        /// </summary>
        public string [] GetTemplateListStrings()
        {
            return new string[]{
                "TIA-606-A Class 1\nSingle Room Horizontal Link",
                "TIA-606-A Class 2\nSingle Building Horizontal Link",
                "TIA-606-A Class 2\nSingle Building Backbone Cable" ,
                "TIA-606-A Class 3\nCampus Backbone Cable"
            };
        }

        #endregion
    }
}
