// Stand-in for the labeling classes LabelManager uses that no file of the project holds (memory
// based simple / none / template labels, the label list (.lbt) reader, the template label
// manager), and for the autotest-or-data strategy base, written from their callers (LabelManager,
// LabelUiOpsV1, OrioleCloudDatabase, the program's screens).
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Start and end label of a standard label template.
    /// </summary>
    public class StandardLabelTemplateData
    {
        public Sigma.Model.Labeling.StandardLabelTemplateE TemplateType;
        public string StartLabel = string.Empty;
        public string EndLabel = string.Empty;

        /// <summary>
        /// Fills the start and end label for the four listed template values; any other value
        /// leaves both as the empty strings the field initialisers set. For example,
        /// TIA_606_Class_2_Horizontal gives the range 1A-A01 to 9Z-Z99.
        /// </summary>
        public StandardLabelTemplateData(Sigma.Model.Labeling.StandardLabelTemplateE t)
        {
            TemplateType = t;
            switch (t)
            {
                case Sigma.Model.Labeling.StandardLabelTemplateE.TIA_606_Class_1_Horizontal:
                    StartLabel = "A01";
                    EndLabel = "Z99";
                    break;
                case Sigma.Model.Labeling.StandardLabelTemplateE.TIA_606_Class_2_Horizontal:
                    StartLabel = "1A-A01";
                    EndLabel = "9Z-Z99";
                    break;
                case Sigma.Model.Labeling.StandardLabelTemplateE.TIA_606_Class_2_Backbone:
                    StartLabel = "1A/1A-001";
                    EndLabel = "9Z/9Z-999";
                    break;
                case Sigma.Model.Labeling.StandardLabelTemplateE.TIA_606_Class_3_Backbone:
                    StartLabel = "A-1A/A-1A-001";
                    EndLabel = "Z-9Z/Z-9Z-999";
                    break;
            }
        }
    }
}

namespace Sigma.Model.Labeling
{
    /// <summary>
    /// A label list kept in memory (no list file): its settings are stored in a file of their own
    /// and the current label moves on after each saved test.
    /// </summary>
    public abstract class ABaseMemoryBasedLabelList
    {
        /// <summary>
        /// Folder of the settings files. The constructor's storage path and mStorageFile both join
        /// it with a file name, so the name passed to the base constructor and StorageName must be
        /// the same file.
        /// </summary>
        private const string DIR = "\\ResidentFlash2\\Sigma\\";
        /// <summary>
        /// Reads and writes the settings file; every change to the current label is pushed through
        /// it at once.
        /// </summary>
        private readonly DataStorage<MemoryBasedLabelListDataSettings> mStorage;
        /// <summary>
        /// Settings in use; null until PrepareLabelList runs, which settings() does on demand.
        /// </summary>
        protected MemoryBasedLabelListDataSettings protSettings;
        /// <summary>
        /// Label before the last Increment or SetCurrentString; empty until one of them runs, and
        /// never written to the settings file.
        /// </summary>
        private string mPreviousLabel = string.Empty;

        protected ABaseMemoryBasedLabelList(string storageName)
        {
            mStorage = new DataStorage<MemoryBasedLabelListDataSettings>(DIR + storageName, false);
        }

        /// <summary>
        /// Subclass hooks: default settings, building a label from settings, moving settings to the
        /// next label, and taking in a typed label. They work only on the object they are handed,
        /// which is what lets PeekNext run protIncrement on a copy.
        /// </summary>
        protected abstract MemoryBasedLabelListDataSettings protGetDefaultSettings();
        protected abstract string protGetLabel(MemoryBasedLabelListDataSettings s);
        protected abstract void protIncrement(MemoryBasedLabelListDataSettings s);
        protected abstract void protSetCurrentString(MemoryBasedLabelListDataSettings s, string label);

        /// <summary>
        /// A fresh list starts at its first label.
        /// </summary>
        protected virtual void protStartList(MemoryBasedLabelListDataSettings s)
        {
        }

        /// <summary>
        /// Chooses where the settings come from. Forcing defaults or pushing the parameter always
        /// writes the file. The two if-no-existing behaviours read the stored file when it exists
        /// and otherwise write new settings. Any other value reads the file or takes defaults
        /// without writing. Only the parameter paths call protStartList, and a null parameter falls
        /// back to the defaults. The result tells whether protSettings ended up non-null.
        /// </summary>
        public bool PrepareLabelList(LabelPreparationBehaviorE behavior, MemoryBasedLabelListDataSettings parameter)
        {
            // Existence is checked once before the switch, so every case acts on the state of the
            // file at call time.
            bool exists = File.Exists(mStorageFile());
            switch (behavior)
            {
                case LabelPreparationBehaviorE.ForceDefaultSettings:
                    protSettings = protGetDefaultSettings();
                    mStorage.PushDataToMemoryAndFile(protSettings);
                    break;
                case LabelPreparationBehaviorE.ForceDefaultSettingsIfNoExistingSetting:
                    if (exists)
                    {
                        protSettings = mStorage.FetchData();
                    }
                    else
                    {
                        protSettings = protGetDefaultSettings();
                        mStorage.PushDataToMemoryAndFile(protSettings);
                    }
                    break;
                case LabelPreparationBehaviorE.PushNewSettingsUsingParameter:
                    protSettings = parameter ?? protGetDefaultSettings();
                    protStartList(protSettings);
                    mStorage.PushDataToMemoryAndFile(protSettings);
                    break;
                case LabelPreparationBehaviorE.PushParameterSettingIfNoExistingSetting:
                    if (exists)
                    {
                        protSettings = mStorage.FetchData();
                    }
                    else
                    {
                        protSettings = parameter ?? protGetDefaultSettings();
                        protStartList(protSettings);
                        mStorage.PushDataToMemoryAndFile(protSettings);
                    }
                    break;
                default:
                    // The fallback reads without pushing, so defaults chosen here are not stored
                    // until the next Increment or SetCurrentString writes them.
                    protSettings = exists ? mStorage.FetchData() : protGetDefaultSettings();
                    break;
            }
            return protSettings != null;
        }

        private string mStorageFile()
        {
            return DIR + StorageName;
        }

        protected abstract string StorageName { get; }

        /// <summary>
        /// Lazy access for the public methods: the first use without a prior PrepareLabelList reads
        /// the stored settings, or writes the defaults if there are none.
        /// </summary>
        private MemoryBasedLabelListDataSettings settings()
        {
            if (protSettings == null)
            {
                PrepareLabelList(LabelPreparationBehaviorE.ForceDefaultSettingsIfNoExistingSetting, null);
            }
            return protSettings;
        }

        public LabelData GetCurrentLabelData()
        {
            // Builds a new LabelData on every call from the current settings; only Label is
            // filled.
            return new LabelData() { Label = protGetLabel(settings()) };
        }

        /// <summary>
        /// Moves to the next label and stores it.
        /// </summary>
        public void Increment()
        {
            // The label is recorded before protIncrement changes s, so GetPrviousLabel gives the
            // label the test was saved with. The settings are written after every step, so the
            // file always holds the new position.
            MemoryBasedLabelListDataSettings s = settings();
            mPreviousLabel = protGetLabel(s);
            protIncrement(s);
            mStorage.PushDataToMemoryAndFile(s);
        }

        /// <summary>
        /// The label after the current one, without moving.
        /// </summary>
        public LabelData PeekNext()
        {
            MemoryBasedLabelListDataSettings s = settings();
            // Copies the six fields that protIncrement and protGetLabel read, so the stored
            // settings do not move. A settings field that a subclass starts to use in these hooks
            // must be copied here too.
            MemoryBasedLabelListDataSettings copy = new MemoryBasedLabelListDataSettings()
            {
                StartingString = s.StartingString,
                CurrentString = s.CurrentString,
                EndString = s.EndString,
                Min = s.Min,
                Max = s.Max,
                CurrentDigit = s.CurrentDigit,
            };
            protIncrement(copy);
            return new LabelData() { Label = protGetLabel(copy) };
        }

        /// <summary>
        /// Makes the given label the current one (the label a test was saved with).
        /// </summary>
        public void SetCurrentString(string label)
        {
            MemoryBasedLabelListDataSettings s = settings();
            mPreviousLabel = protGetLabel(s);
            // The subclass receives the label only after SafeTrimmer, so each protSetCurrentString
            // works on that form.
            protSetCurrentString(s, StringHelper.SafeTrimmer(label));
            mStorage.PushDataToMemoryAndFile(s);
        }

        /// <summary>
        /// The label that was current before the last move.
        /// </summary>
        public string GetPrviousLabel()
        {
            return mPreviousLabel;
        }
    }

    /// <summary>
    /// Simple label: a fixed text followed by a number counting from Min to Max, then from Min
    /// again; with no Max set (0, as SetToSimpleLabelIfLbt leaves it) it keeps counting.
    /// </summary>
    public class SimpleLabelingUsingInterface : ABaseMemoryBasedLabelList
    {
        public SimpleLabelingUsingInterface()
            : base("simpleLabel.bin")
        {
        }

        protected override string StorageName { get { return "simpleLabel.bin"; } }

        protected override MemoryBasedLabelListDataSettings protGetDefaultSettings()
        {
            return DefaultLabelParameters.GetSimpleLabelDefaultParam();
        }

        /// <summary>
        /// A list started from new settings counts from Min, whatever CurrentDigit the parameter
        /// held.
        /// </summary>
        protected override void protStartList(MemoryBasedLabelListDataSettings s)
        {
            s.CurrentDigit = s.Min;
        }

        protected override string protGetLabel(MemoryBasedLabelListDataSettings s)
        {
            // The label is the starting text plus the counter: StartingString CAB with
            // CurrentDigit 7 gives CAB7. CurrentString plays no part in it.
            return (s.StartingString ?? string.Empty) + s.CurrentDigit.ToString();
        }

        protected override void protIncrement(MemoryBasedLabelListDataSettings s)
        {
            // With Min 1 and Max 3 the counter goes 1, 2, 3, 1. With Max 0 the wrap test is never
            // true, so 5 goes to 6 and keeps climbing.
            s.CurrentDigit = (s.Max > 0 && s.CurrentDigit >= s.Max) ? s.Min : s.CurrentDigit + 1;
        }

        protected override void protSetCurrentString(MemoryBasedLabelListDataSettings s, string label)
        {
            string start = s.StartingString ?? string.Empty;
            int digit;
            // The counter changes only when the label is the starting text followed by a whole
            // number within Min..Max. With start CAB, Min 1 and Max 99, CAB12 sets 12, while CAB
            // alone or XY12 leave the counter as it was. CurrentString keeps the typed text either
            // way.
            if (label.StartsWith(start, StringComparison.Ordinal) && int.TryParse(label.Substring(start.Length), out digit)
                && digit >= s.Min && digit <= s.Max)
            {
                s.CurrentDigit = digit;
            }
            s.CurrentString = label;
        }
    }

    /// <summary>
    /// No labeling: the label is whatever was typed last; it does not move on.
    /// </summary>
    public class NoneLabelingUsingInterface : ABaseMemoryBasedLabelList
    {
        public NoneLabelingUsingInterface()
            : base("noneLabel.bin")
        {
        }

        protected override string StorageName { get { return "noneLabel.bin"; } }

        protected override MemoryBasedLabelListDataSettings protGetDefaultSettings()
        {
            return DefaultLabelParameters.GetNoneLabelDefaultParam();
        }

        protected override string protGetLabel(MemoryBasedLabelListDataSettings s)
        {
            // The label is the stored text as it stands; a null text gives an empty label.
            return s.CurrentString ?? string.Empty;
        }

        /// <summary>
        /// Nothing moves, so Increment only records the previous label and writes the unchanged
        /// settings back.
        /// </summary>
        protected override void protIncrement(MemoryBasedLabelListDataSettings s)
        {
        }

        protected override void protSetCurrentString(MemoryBasedLabelListDataSettings s, string label)
        {
            s.CurrentString = label;
        }
    }

    /// <summary>
    /// Template label: runs from the start label to the end label through the template label
    /// manager's generator.
    /// </summary>
    public abstract class ABaseTemplateBasedLabeling : ABaseMemoryBasedLabelList
    {
        /// <summary>
        /// Source of the start and end labels and of the generator. It may be null; then the
        /// defaults carry no labels and protIncrement makes its own IncrementalLabelGenerator.
        /// </summary>
        private ITemplateLabelManager mTemplateManager;

        protected ABaseTemplateBasedLabeling(string storageName)
            : base(storageName)
        {
        }

        /// <summary>
        /// Must be called before the first PrepareLabelList or settings access for the template
        /// range to become the defaults, since protGetDefaultSettings reads it.
        /// </summary>
        public void SetStdTemplateIncrementalLabelManager(ITemplateLabelManager t)
        {
            mTemplateManager = t;
        }

        protected override MemoryBasedLabelListDataSettings protGetDefaultSettings()
        {
            // Without a manager the defaults are whatever GetContainer returns, with no labels
            // filled in here.
            MemoryBasedLabelListDataSettings s = MemoryBasedLabelListDataSettings.GetContainer();
            if (mTemplateManager != null)
            {
                s.StartingString = mTemplateManager.StartLabel;
                s.EndString = mTemplateManager.EndLabel;
                s.CurrentString = mTemplateManager.StartLabel;
            }
            return s;
        }

        /// <summary>
        /// Starts at the start label unless the settings already hold a current label. It then
        /// hands start, end and current to the manager so the manager's next and peek follow the
        /// same range. If UpdateLabelStrings turns the pair down, the manager keeps its earlier
        /// range but CurrentLabel is still set.
        /// </summary>
        protected override void protStartList(MemoryBasedLabelListDataSettings s)
        {
            if (string.IsNullOrEmpty(s.CurrentString))
            {
                s.CurrentString = s.StartingString;
            }
            if (mTemplateManager != null)
            {
                mTemplateManager.UpdateLabelStrings(s.StartingString, s.EndString);
                mTemplateManager.CurrentLabel = s.CurrentString;
            }
        }

        protected override string protGetLabel(MemoryBasedLabelListDataSettings s)
        {
            return s.CurrentString ?? string.Empty;
        }

        protected override void protIncrement(MemoryBasedLabelListDataSettings s)
        {
            string start = s.StartingString ?? string.Empty;
            string end = s.EndString ?? string.Empty;
            string current = s.CurrentString ?? start;
            // The generator steps only through labels of equal length. If any length differs, or
            // the end has been reached, the list starts again at the start label: with start A01
            // and end Z99, current Z99 gives A01.
            if (current.Length != end.Length || current.Length != start.Length || current == end)
            {
                s.CurrentString = start;
                return;
            }
            // The manager's generator is used when there is one; otherwise a new
            // IncrementalLabelGenerator is made just for this step.
            ILabelGenerator g = (mTemplateManager != null && mTemplateManager.LabelGenerator != null)
                ? mTemplateManager.LabelGenerator : new IncrementalLabelGenerator();
            string next = g.generateNextLabel(start, current, end);
            // An empty result from the generator also wraps back to the start.
            s.CurrentString = string.IsNullOrEmpty(next) ? start : next;
        }

        protected override void protSetCurrentString(MemoryBasedLabelListDataSettings s, string label)
        {
            // The typed label is taken without checking that it lies in the range; if its length
            // differs from the range's, the next protIncrement wraps to the start label.
            s.CurrentString = label;
        }
    }

    /// <summary>
    /// All five template classes use templateLabel.bin, so they share one stored start, end and
    /// current label. Switching class keeps the stored range unless settings are pushed again.
    /// </summary>
    public class StdLabelTIA606Class1Horizontal : ABaseTemplateBasedLabeling
    {
        public StdLabelTIA606Class1Horizontal() : base("templateLabel.bin") { }
        protected override string StorageName { get { return "templateLabel.bin"; } }
    }

    public class StdLabelTIA606Class2Horizontal : ABaseTemplateBasedLabeling
    {
        public StdLabelTIA606Class2Horizontal() : base("templateLabel.bin") { }
        protected override string StorageName { get { return "templateLabel.bin"; } }
    }

    public class StdLabelTIA606Class2BackBone : ABaseTemplateBasedLabeling
    {
        public StdLabelTIA606Class2BackBone() : base("templateLabel.bin") { }
        protected override string StorageName { get { return "templateLabel.bin"; } }
    }

    public class StdLabelTIA606Class3BackBone : ABaseTemplateBasedLabeling
    {
        public StdLabelTIA606Class3BackBone() : base("templateLabel.bin") { }
        protected override string StorageName { get { return "templateLabel.bin"; } }
    }

    public class StdLabelFreeForm : ABaseTemplateBasedLabeling
    {
        public StdLabelFreeForm() : base("templateLabel.bin") { }
        protected override string StorageName { get { return "templateLabel.bin"; } }
    }

    /// <summary>
    /// Start, end and current label of template labeling, moved on by the label generator.
    /// </summary>
    public class IncrementalLabelManager : ITemplateLabelManager
    {
        /// <summary>
        /// Range set by UpdateLabelStrings or initialLabelWithTemplate; both stay empty until one
        /// of them runs.
        /// </summary>
        private string mStart = string.Empty;
        private string mEnd = string.Empty;

        public IncrementalLabelManager()
        {
            // The generator is set here so getNextLabel and peekNextLabel can use it at once; a
            // caller may replace it through the property.
            LabelGenerator = new IncrementalLabelGenerator();
            CurrentLabel = string.Empty;
        }

        public ILabelGenerator LabelGenerator { get; set; }
        public string CurrentLabel { get; set; }

        public string StartLabel
        {
            get { return mStart; }
        }

        public string EndLabel
        {
            get { return mEnd; }
        }

        public bool getNextLabel()
        {
            return getNextLabel(CurrentLabel);
        }

        /// <summary>
        /// Returns false and leaves CurrentLabel as it was when the label is empty, already equals
        /// the end, or the generator gives nothing. Unlike the template list, it never wraps to the
        /// start.
        /// </summary>
        public bool getNextLabel(string current_label)
        {
            if (string.IsNullOrEmpty(current_label) || current_label == mEnd) return false;
            string next = LabelGenerator.generateNextLabel(mStart, current_label, mEnd);
            if (string.IsNullOrEmpty(next)) return false;
            CurrentLabel = next;
            return true;
        }

        /// <summary>
        /// At the end, or on an empty label, the current label itself comes back. Otherwise it
        /// returns the generator's result, which may be empty, and CurrentLabel is not changed.
        /// </summary>
        public string peekNextLabel()
        {
            if (string.IsNullOrEmpty(CurrentLabel) || CurrentLabel == mEnd) return CurrentLabel;
            return LabelGenerator.generateNextLabel(mStart, CurrentLabel, mEnd);
        }

        /// <summary>
        /// Sets the range, then moves the current label to its start; when the range is refused
        /// nothing changes.
        /// </summary>
        public bool initialLabelStrings(string start_label, string end_label)
        {
            if (!UpdateLabelStrings(start_label, end_label)) return false;
            CurrentLabel = mStart;
            return true;
        }

        /// <summary>
        /// Both labels go through SafeTrimmer first. The range is refused when the start is empty,
        /// the lengths differ or the generator rejects the pair, and on refusal the previous range
        /// stays. A01 and Z99 pass the length test; A01 and Z999 do not.
        /// </summary>
        public bool UpdateLabelStrings(string start_label, string end_label)
        {
            start_label = StringHelper.SafeTrimmer(start_label);
            end_label = StringHelper.SafeTrimmer(end_label);
            if (start_label.Length == 0 || start_label.Length != end_label.Length) return false;
            if (!LabelGenerator.checkLabelValidity(start_label, end_label)) return false;
            mStart = start_label;
            mEnd = end_label;
            return true;
        }

        public void initialLabelWithTemplate(StandardLabelTemplateData standard_template)
        {
            // Takes the template's labels without the length and generator checks that
            // UpdateLabelStrings makes; a null template leaves everything unchanged.
            if (standard_template == null) return;
            mStart = standard_template.StartLabel;
            mEnd = standard_template.EndLabel;
            CurrentLabel = mStart;
        }
    }

    /// <summary>
    /// Label list file (.lbt, as LbtCreator writes it: a header line, then one label per line
    /// with its fields joined by U+00FE). Progress through the list (the test state of each
    /// label) is kept in a "done" file beside the site's copy of the list.
    /// </summary>
    public class LbtFileBasedUsingInterface : IFileBasedLabelList
    {
        /// <summary>
        /// Splits the label name from its workflow id within one line of the list file.
        /// </summary>
        private const char FIELD_SEPARATOR = '\u00fe';
        private string mFilename = string.Empty;
        /// <summary>
        /// Path of the progress file, derived in PrepareLabelList from the list file and the site
        /// name.
        /// </summary>
        private string mDoneFile;
        /// <summary>
        /// Progress in use: parallel lists indexed by label position, plus the current index.
        /// </summary>
        private FileBasedLabelListDoneData mData = FileBasedLabelListDoneData.GetContainer();

        /// <summary>
        /// The stored done file is used unless the behaviour forces defaults or pushes new
        /// settings, or the file is missing or fails to deserialize. Otherwise the list file is
        /// parsed afresh, every label untested, and written as the new done file. Returns false
        /// only when that parse finds no list file; the previous progress then stays in use.
        /// </summary>
        public bool PrepareLabelList(LabelPreparationBehaviorE behavior, string filename, string siteName)
        {
            mFilename = filename ?? string.Empty;
            mDoneFile = LabelingUtilities.LbtGetDoneFileNameWithPath(mFilename, siteName ?? string.Empty);
            bool useStored = behavior != LabelPreparationBehaviorE.ForceDefaultSettings
                && behavior != LabelPreparationBehaviorE.PushNewSettingsUsingParameter
                && File.Exists(mDoneFile);
            FileBasedLabelListDoneData d = null;
            if (useStored)
            {
                try
                {
                    d = SimpleStreamSerializerFactory.GetDefaultSimpleStreamSerializer().Deserialize<FileBasedLabelListDoneData>(mDoneFile);
                }
                catch (Exception)
                {
                    d = null;
                }
            }
            if (d == null)
            {
                d = readLbt(mFilename);
                if (d == null) return false;
                // mData is set before save because save writes mData, not d.
                mData = d;
                save();
            }
            mData = d;
            return true;
        }

        private static FileBasedLabelListDoneData readLbt(string filename)
        {
            // The first line is the header, kept as HierarchyFilter. Each later non-blank line
            // adds one entry to all five lists, so an index means the same label in each. P01, the
            // separator and 3 give name P01 and workflow 3; a line without the separator gets
            // workflow 0.
            if (!File.Exists(filename)) return null;
            FileBasedLabelListDoneData d = FileBasedLabelListDoneData.GetContainer();
            string[] lines = File.ReadAllLines(filename);
            if (lines.Length > 0) d.HierarchyFilter = StringHelper.SafeTrimmer(lines[0]);
            for (int i = 1; i < lines.Length; i++)
            {
                if (StringHelper.SafeTrimmer(lines[i]).Length == 0) continue;
                string[] fields = lines[i].Split(FIELD_SEPARATOR);
                d.LabelNameList.Add(StringHelper.SafeTrimmer(fields[0]));
                d.WorkFlowId.Add(fields.Length > 1 ? StringHelper.SafeTrimmer(fields[1]) : "0");
                d.AttribFlag.Add(LbtAttribFlagE.Untested);
                d.TestTypes.Add(TestType.UNDEFINED);
                d.TestLimitGrades.Add(default(TestLimitGrade));
            }
            d.CurrentIndex = 0;
            return d;
        }

        private void save()
        {
            // Does nothing until PrepareLabelList has set a done file path. The folder is created
            // first so that the first save for a new site can be written.
            if (string.IsNullOrEmpty(mDoneFile)) return;
            string dir = Path.GetDirectoryName(mDoneFile);
            if (!string.IsNullOrEmpty(dir)) DirectoryHelper.CreateDirectoryIfNotExistOnly(dir);
            SimpleStreamSerializerFactory.GetDefaultSimpleStreamSerializer().Serialize<FileBasedLabelListDoneData>(mDoneFile, mData);
        }

        public FileBasedLabelListDoneData GetAllList()
        {
            return mData;
        }

        public LabelData GetLabelDataBasedFromIndex(int idx)
        {
            // An index outside the list gives an empty LabelData instead of throwing.
            if (idx < 0 || idx >= mData.LabelNameList.Count) return new LabelData();
            return new LabelData() { Label = mData.LabelNameList[idx] };
        }

        /// <summary>
        /// Finds the label by exact match after SafeTrimmer; with duplicate names only the first
        /// entry is updated. Each successful update writes the whole done file at once. Returns
        /// false when the label is not in the list.
        /// </summary>
        public bool UpdateStatus(string label, LbtAttribFlagE attrib, TestLimitGrade limitGrade, TestType testType)
        {
            int idx = mData.LabelNameList.IndexOf(StringHelper.SafeTrimmer(label));
            if (idx < 0) return false;
            mData.AttribFlag[idx] = attrib;
            mData.TestLimitGrades[idx] = limitGrade;
            mData.TestTypes[idx] = testType;
            save();
            return true;
        }

        /// <summary>
        /// Moves the current index to the first entry with this name and stores it. An unknown
        /// label returns false and keeps the position.
        /// </summary>
        public bool SetCurrentLabel(string labelToBeTrimmed)
        {
            int idx = mData.LabelNameList.IndexOf(StringHelper.SafeTrimmer(labelToBeTrimmed));
            if (idx < 0) return false;
            mData.CurrentIndex = idx;
            save();
            return true;
        }

        public LabelData GetCurrentLabel()
        {
            return GetLabelDataBasedFromIndex(mData.CurrentIndex);
        }

        public string GetName()
        {
            return FileHelper.GetOnlyTheNameOnTheFileName(mFilename, false, false);
        }

        public int GetTotalCount()
        {
            return mData.LabelNameList.Count;
        }

        /// <summary>
        /// A label list file exists and has its header line.
        /// </summary>
        public bool CheckLbtFile(string filename)
        {
            if (!File.Exists(filename)) return false;
            using (StreamReader r = new StreamReader(filename))
            {
                string header = r.ReadLine();
                // The comparison is ordinal, so the header must begin with Building in exactly
                // this case.
                return header != null && header.StartsWith("Building", StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// Maps a test result to the list's status; results other than the five listed count as
        /// untested.
        /// </summary>
        public LbtAttribFlagE Ispassedlbt(ResultType resultype)
        {
            switch (resultype)
            {
                case ResultType.PASS: return LbtAttribFlagE.Pass;
                case ResultType.FAIL: return LbtAttribFlagE.Failed;
                case ResultType.MPAS: return LbtAttribFlagE.MPass;
                case ResultType.MFAI: return LbtAttribFlagE.MFail;
                case ResultType.INFO: return LbtAttribFlagE.Info;
            }
            return LbtAttribFlagE.Untested;
        }
    }
}

namespace Sigma.Model.ViewMind
{
    /// <summary>
    /// Where the result screens take their result from: the last autotest or the result opened in
    /// the data view.
    /// </summary>
    public abstract class ABaseStrategyAutotestDataToGui
    {
        /// <summary>
        /// Shared with the manager and with any other strategy it builds, so switching strategy
        /// changes only which stored result is read.
        /// </summary>
        protected readonly ITestResultContainer protContainer;

        protected ABaseStrategyAutotestDataToGui(ITestResultContainer container, AutotestMenuStrategyE strategy)
        {
            protContainer = container;
            CurrentStrategy = strategy;
        }

        public AutotestMenuStrategyE CurrentStrategy { get; private set; }

        protected TestResultContainerOriginE protOrigin
        {
            // Only FromDataView reads the data view result; every other strategy value reads the
            // autotest one.
            get { return CurrentStrategy == AutotestMenuStrategyE.FromDataView ? TestResultContainerOriginE.Data : TestResultContainerOriginE.Autotest; }
        }

        /// <summary>
        /// Virtual so a strategy can supply its result another way; the two getters below both go
        /// through it.
        /// </summary>
        public virtual SigmaTestResult GetSigmaTestResult()
        {
            return protContainer.GetTestResult(protOrigin);
        }

        public string GetCurrentCableLabelTrimmed()
        {
            SigmaTestResult s = GetSigmaTestResult();
            // With no result, or no common info, the label is empty.
            return (s == null || s.autotestInfoCommonManaged == null) ? string.Empty : StringHelper.SafeTrimmer(s.autotestInfoCommonManaged.CableLabel);
        }

        public LimitDbData GetLimitDbData()
        {
            SigmaTestResult s = GetSigmaTestResult();
            // Falls back to a fresh container, so callers always get an object back.
            return (s == null || s.autotestInfoCommonManaged == null) ? LimitDbData.GetContainer() : s.autotestInfoCommonManaged.limitDbData;
        }
    }

    public class StrategyAutotestDataToGuiFromAutotest : ABaseStrategyAutotestDataToGui
    {
        public StrategyAutotestDataToGuiFromAutotest(ITestResultContainer container)
            : base(container, AutotestMenuStrategyE.FromAutotest)
        {
        }
    }

    public class StrategyAutotestDataToGuiFromDataView : ABaseStrategyAutotestDataToGui
    {
        public StrategyAutotestDataToGuiFromDataView(ITestResultContainer container)
            : base(container, AutotestMenuStrategyE.FromDataView)
        {
        }
    }

    /// <summary>
    /// Switches the result screens between the autotest result and the data view result.
    /// </summary>
    public class StrategyAutotestDataToGuiManagerV1 : IStrategyAutotestDataToGuiManager
    {
        private readonly ITestResultContainer mContainer;
        private ABaseStrategyAutotestDataToGui mStrategy;

        public StrategyAutotestDataToGuiManagerV1(ITestResultContainer container)
        {
            mContainer = container;
            // Starts on the autotest result.
            mStrategy = new StrategyAutotestDataToGuiFromAutotest(container);
        }

        public ABaseStrategyAutotestDataToGui IStrategyAutotestDataToGui
        {
            get { return mStrategy; }
        }

        /// <summary>
        /// Builds a new strategy on every call over the same container; any value other than
        /// FromDataView selects the autotest one.
        /// </summary>
        public void ChangeStrategy(AutotestMenuStrategyE e)
        {
            if (e == AutotestMenuStrategyE.FromDataView)
                mStrategy = new StrategyAutotestDataToGuiFromDataView(mContainer);
            else
                mStrategy = new StrategyAutotestDataToGuiFromAutotest(mContainer);
        }

        /// <summary>
        /// Stores the result under its origin first, then, if asked, points the screens at it: Data
        /// selects the data view strategy, any other origin the autotest one.
        /// </summary>
        public void SetTestResult(TestResultContainerOriginE e, SigmaTestResult s, bool bchangeStrategy)
        {
            mContainer.SetTestResult(e, s);
            if (bchangeStrategy)
            {
                ChangeStrategy(e == TestResultContainerOriginE.Data ? AutotestMenuStrategyE.FromDataView : AutotestMenuStrategyE.FromAutotest);
            }
        }

        public IWiremapBmpManager WiremapBitmapManager { get; set; }
    }
}
