using Sigma.Model.Data;
using Renvaren.UIElements;


namespace BelnoLor
{
    /// <summary>
    /// Groups the save-screen controls so the saving logic can get at them as one object.
    /// </summary>
    public class AutotestSaveDataUi
    {
        public SaveFromE Origin; // used for controller logic to know where we came from
        // for display on header
        // button to save
        public UIButton UiButtonSave;
        public UILabel UiCurrentLabel;
        public UILabel UiLabelLimit;
        public UIPanel UiPanelHeader;

        public OptionLabel UiOptionNextLabel;

        public UIImage UiImagePassFail;

        /// <summary>
        /// Returns an empty holder; the caller must assign every control before use.
        /// </summary>
        public static AutotestSaveDataUi GetContainer()
        {
            AutotestSaveDataUi ui = new AutotestSaveDataUi();

            return ui;
        }

    }

}
