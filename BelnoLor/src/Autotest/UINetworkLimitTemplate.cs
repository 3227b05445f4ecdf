/*
 * Displays one row of network-limit results: a limit text, two margin texts and two result images.
 * Each of these is set through a write-only property that assigns the matching child element
 * directly. The constructor builds the layout and then binds each child's Text or Image to one of
 * those properties by name, so either a bound data item or a caller can fill the row. A static
 * theme, set through SetAbstractSkinTemplate, is shared by all rows. The private result-type image
 * lookup passes that theme to the utility that maps a result type to a small image.
 */
#define TEST
using System.Drawing;
using System.ComponentModel;
using Renvaren.UIElements;

using Renvaren.Controls.SmartGrid;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Controller;
using BelnoLor.Skins;
using BelnoLor.Autotest;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// One row of a five-column grid: the limit label in a fixed 80-pixel column, then the two
    /// margin labels and the length and margin pass/fail icons sharing the rest in equal percent
    /// columns.
    /// </summary>
    public class UINetworkLimitTemplate : Renvaren.UIElements.UIUserPanel
    {
        /// <summary>
        /// Static, so one theme is shared by every row instance; set it once before any row asks
        /// for a result image.
        /// </summary>
        private static AbstractSkinTemplate mTheme;

        /// <summary>
        /// Stays null unless something assigns it; Dispose releases it only when it is set.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Single-row, five-column grid laid out at 253 by 40, the same size the panel itself is
        /// given.
        /// </summary>
        private Renvaren.UIElements.UIGridPanel uiGridPanelNetworkLimit;
        private Renvaren.UIElements.UILabel uiLabelLimit;
        private Renvaren.UIElements.UILabel uiLabelMarginLambda1;
        private Renvaren.UIElements.UILabel uiLabelMarginLambda2;
        private Renvaren.UIElements.UIImage uiImageLengthResult;
        private Renvaren.UIElements.UIImage uiImageMarginResult;
        private Renvaren.Controls.ImageListEx imageListExPassFail;

        /// <summary>
        /// Replaces the theme for every row at once, including rows already built; it does not
        /// touch images already assigned to a row.
        /// </summary>
        public static void SetAbstractSkinTemplate(AbstractSkinTemplate s)
        {
            mTheme = s;
        }

        /// <summary>
        /// Uses whatever theme was last set through SetAbstractSkinTemplate; before that call,
        /// mTheme is still null when passed on.
        /// </summary>
        private Image getImageResultType(ResultType resType)
        {
            return AutoTestUiStaticUtility.GetSmallImageBasedFromResultsType(resType, mTheme);
        }



        public UINetworkLimitTemplate()
        {
            // Must run before the bindings below, since it creates the child elements they are
            // added to.
            InitializeComponent();

            // The second argument of each binding must match one of the write-only properties
            // below by exact name; renaming a property silently breaks its binding.
            this.uiLabelLimit.DataBindings.Add(new Renvaren.UIElements.ElementBinding("Text", "LabelLimit"));
            this.uiLabelMarginLambda1.DataBindings.Add(new Renvaren.UIElements.ElementBinding("Text", "Lambda1"));
            this.uiLabelMarginLambda2.DataBindings.Add(new Renvaren.UIElements.ElementBinding("Text", "Lambda2"));
            this.uiImageLengthResult.DataBindings.Add(new Renvaren.UIElements.ElementBinding("Image", "LengthResultImage"));
            this.uiImageMarginResult.DataBindings.Add(new Renvaren.UIElements.ElementBinding("Image", "MarginResultImage"));
        }

        /// <summary>
        /// Write-only, so the row can be filled through binding or by direct assignment, but the
        /// image cannot be read back.
        /// </summary>
        public System.Drawing.Image LengthResultImage
        {
            set
            {
                this.uiImageLengthResult.Image = value;
            }
        }
        /// <summary>
        /// Same write-only pattern as LengthResultImage, feeding the icon in the fifth grid column.
        /// </summary>
        public System.Drawing.Image MarginResultImage
        {
            set
            {
                this.uiImageMarginResult.Image = value;
            }
        }

        /// <summary>
        /// Plain text is shown as given, with no number formatting here; the callers decide how the
        /// margins are rounded.
        /// </summary>
        public string LabelLimit { set { uiLabelLimit.Text = value; } }
        /// <summary>
        /// Until set, the second and third columns show the designer text 1.50.
        /// </summary>
        public string Lambda1 { set { uiLabelMarginLambda1.Text = value; } }
        public string Lambda2 { set { uiLabelMarginLambda2.Text = value; } }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // With disposing false only the base class runs, so components is not touched on that
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UINetworkLimitTemplate));
            this.uiGridPanelNetworkLimit = new Renvaren.UIElements.UIGridPanel();
            this.uiLabelLimit = new Renvaren.UIElements.UILabel();
            this.uiLabelMarginLambda1 = new Renvaren.UIElements.UILabel();
            this.uiLabelMarginLambda2 = new Renvaren.UIElements.UILabel();
            this.uiImageLengthResult = new Renvaren.UIElements.UIImage();
            this.uiImageMarginResult = new Renvaren.UIElements.UIImage();
            this.imageListExPassFail = new Renvaren.Controls.ImageListEx();
            this.SuspendLayout();
            // 
            // uiGridPanelNetworkLimit
            // 
            this.uiGridPanelNetworkLimit.Children.Add(this.uiLabelLimit, 0, 0);
            this.uiGridPanelNetworkLimit.Children.Add(this.uiLabelMarginLambda1, 1, 0);
            this.uiGridPanelNetworkLimit.Children.Add(this.uiLabelMarginLambda2, 2, 0);
            this.uiGridPanelNetworkLimit.Children.Add(this.uiImageLengthResult, 3, 0);
            this.uiGridPanelNetworkLimit.Children.Add(this.uiImageMarginResult, 4, 0);
            this.uiGridPanelNetworkLimit.Columns.Add(new Renvaren.UIElements.GridLinePosition(80, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelNetworkLimit.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelNetworkLimit.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelNetworkLimit.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelNetworkLimit.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelNetworkLimit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 253, 40);
            this.uiGridPanelNetworkLimit.Name = "uiGridPanelNetworkLimit";
            this.uiGridPanelNetworkLimit.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiLabelLimit
            // 
            this.uiLabelLimit.AutoSize = false;
            this.uiLabelLimit.DataBindings.Add(new Renvaren.UIElements.ElementBinding("Text", "uiLabelLimit", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, false));
            this.uiLabelLimit.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.uiLabelLimit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 5, 2, 86, 0, 86, 38);
            this.uiLabelLimit.Name = "uiLabelLimit";
            this.uiLabelLimit.TextAlignment = Renvaren.Drawing.Alignment.MiddleRight;
            // 
            // uiLabelMarginLambda1
            // 
            this.uiLabelMarginLambda1.AutoSize = false;
            this.uiLabelMarginLambda1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.uiLabelMarginLambda1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 43, 40);
            this.uiLabelMarginLambda1.Name = "uiLabelMarginLambda1";
            this.uiLabelMarginLambda1.TabIndex = 1;
            this.uiLabelMarginLambda1.Text = "1.50";
            this.uiLabelMarginLambda1.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelMarginLambda2
            // 
            this.uiLabelMarginLambda2.AutoSize = false;
            this.uiLabelMarginLambda2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.uiLabelMarginLambda2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 43, 40);
            this.uiLabelMarginLambda2.Name = "uiLabelMarginLambda2";
            this.uiLabelMarginLambda2.TabIndex = 2;
            this.uiLabelMarginLambda2.Text = "1.50";
            this.uiLabelMarginLambda2.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiImageLengthResult
            // 
            this.uiImageLengthResult.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Zoom;
            this.uiImageLengthResult.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 43, 40);
            this.uiImageLengthResult.Name = "uiImageLengthResult";
            this.uiImageLengthResult.TabIndex = 3;
            // 
            // uiImageMarginResult
            // 
            this.uiImageMarginResult.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Zoom;
            this.uiImageMarginResult.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 43, 40);
            this.uiImageMarginResult.Name = "uiImageMarginResult";
            this.uiImageMarginResult.TabIndex = 4;
            // 
            // UINetworkLimitTemplate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Children.Add(this.uiGridPanelNetworkLimit);
            this.Size = new System.Drawing.Size(253, 40);
            this.ResumeLayout();

        }
        #endregion
    }
}
