/*
 * A rounded header panel with a pass/fail image beside two right-aligned labels, one for the
 * current item name and one for the limit. Callers style it through InitThemes, then push text
 * through the two setters, which trim it first; the properties hand out the child elements and the
 * panel itself.
 */
using System.Windows.Forms;
using Renvaren.UIElements;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Skins;

namespace BelnoLor.Autotest
{
    public partial class AutoTestHeaderPanelCommon : UIUserPanel, IAutotestHeaderPanelCommon    
    {

        public AutoTestHeaderPanelCommon()
        {
            InitializeComponent();
        }

        // just call class ApplyTheme util.
        public void InitThemes(AbstractSkinTemplate a)
        {
            a.applyUIPanelTheme(this);
            // The first label gets the header style and the second the regular style, both at 9pt
            // bold, replacing the 10pt Arial set in the designer.
            a.applyUILabelHeaderTheme(this.uiLabelCurrentCableLabel, true, FontTypeSizeE.Pt9Bold);
            a.applyUILabelRegularTheme(this.uiLabelLimit, FontTypeSizeE.Pt9Bold);
            a.applyUIImageTheme(this.uiImagePassFail);
        }

        public UILabel UiLabelCurrentLabel { get { return uiLabelCurrentCableLabel; } }
        public UILabel UiLabelLimit { get { return uiLabelLimit; } }
        public UIImage UiImagePassFail { get { return uiImagePassFail; } }
        public UIPanel UiPanelHeader { get { return this; } }

        public void SetCurrentLabelText(string label)
        {
            uiLabelCurrentCableLabel.Text = StringHelper.SafeTrimmer(label);
        }

        public void SetLimitLabel(string limitLabel)
        {
            uiLabelLimit.Text = StringHelper.SafeTrimmer(limitLabel);
        }                

    }
}
