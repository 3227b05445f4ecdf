/*
 * Fills a bordered three-by-three grid of reference power readings, plus a remarks label, from a
 * UiImagePanelFiberData value. In the grid, column 0 holds the wavelengths, column 1 the L-R
 * values and column 2 the R-L values; row 0 holds the headers and rows 1 and 2 the low and high
 * wavelength. The constructor builds the controls. SetProperty then themes the labels, hides the
 * R-L column for RxMethod.Method_3, picks wavelength captions from the probe type and formats the
 * four stored powers. SetProperty needs data.themeManager to be non-null.
 */
using System;
using System.Windows.Forms;
using Renvaren.Controls.CommonControls;
using Renvaren.Controls.SmartGrid;
using Renvaren.Controls.OutlookControls;
using Renvaren.UIElements;
using BelnoLor.Skins;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;

namespace BelnoLor.Autotest
{
    public partial class UIAutotestFiberReferenceBottomSection : UIUserPanel, IReferenceSection
    {
        public UIAutotestFiberReferenceBottomSection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// セクションの描画に必要な変数をセットする
        /// 返り値なし
        /// </summary>
        /// <param name="data">セクションの描画に必要なデータ構造体</param>
        public void SetProperty(UiImagePanelFiberData data)
        {
            //デザイン変更
            data.themeManager.applyUILabelRegularTheme(this.uiLabelAbsoluteLR, false);
            data.themeManager.applyUILabelRegularTheme(this.uiLabelAbsoluteRL, false);
            data.themeManager.applyUILabelRegularTheme(this.uiLabelLRHigh, false);
            data.themeManager.applyUILabelRegularTheme(this.uiLabelLRLow, false);
            // Only the remarks label uses the one-argument overload; every bordered grid cell
            // passes false as the second argument.
            data.themeManager.applyUILabelRegularTheme(this.uiLabelRemarks);
            data.themeManager.applyUILabelRegularTheme(this.uiLabelRLHigh, false);
            data.themeManager.applyUILabelRegularTheme(this.uiLabelRLLow, false);
            data.themeManager.applyUILabelRegularTheme(this.uiLabelWavelengthHigh, false);
            data.themeManager.applyUILabelRegularTheme(this.uiLabelWavelengthLow, false);

            //プローブを取得
            SYNELOR_ProbeType probeType = data.probeType;

            //Setref方法
            if (data.rxMethod == RxMethod.Method_3)
            {
                // Method_3 shows a single direction: the L-R header loses its direction suffix,
                // and the whole R-L column (header plus both values) is hidden.
                this.uiLabelAbsoluteLR.Text = "Absolute";
                this.uiLabelAbsoluteRL.Visible = false;
                this.uiLabelRLLow.Visible = false;
                this.uiLabelRLHigh.Visible = false;
            }
            else
            {
                // Every other rx method restores the two-column layout, so a panel reused after a
                // Method_3 call shows the R-L column again.
                this.uiLabelAbsoluteLR.Text = "Absolute\r\nL-R";
                this.uiLabelAbsoluteRL.Visible = true;
                this.uiLabelRLLow.Visible = true;
                this.uiLabelRLHigh.Visible = true;
            }

            //波長をセット
            if(probeType == SYNELOR_ProbeType.PROBE_FIBER_SM)
            {
                // A single-mode probe shows 1310 and 1550 nm, and any other probe type gets 850
                // and 1300 nm. Either way the designer's "850nm" and "1300nm" captions are
                // replaced with text that has a space before the unit.
                this.uiLabelWavelengthLow.Text = string.Format("{0} nm", 1310);
                this.uiLabelWavelengthHigh.Text = string.Format("{0} nm", 1550);
            }
            else
            {
                this.uiLabelWavelengthLow.Text = string.Format("{0} nm", 850);
                this.uiLabelWavelengthHigh.Text = string.Format("{0} nm", 1300);
            }
            //パワーを設定
            this.uiLabelLRLow.Text = string.Format("{0:0.00} dBm", (double)data.setRefData.dbm_Wavelength1_LocalToRemote / 100.0);
            // Each stored power is cast to double and divided by 100, so it is held in hundredths
            // of a dBm; a stored -1234 prints as "-12.34 dBm". Wavelength1 fills the low row and
            // Wavelength2 the high row. The R-L texts are written even when Method_3 has hidden
            // them.
            this.uiLabelLRHigh.Text = string.Format("{0:0.00} dBm", (double)data.setRefData.dbm_Wavelength2_LocalToRemote / 100.0);
            this.uiLabelRLLow.Text = string.Format("{0:0.00} dBm", (double)data.setRefData.dbm_Wavelength1_RemoteToLocal / 100.0);
            this.uiLabelRLHigh.Text = string.Format("{0:0.00} dBm", (double)data.setRefData.dbm_Wavelength2_RemoteToLocal / 100.0);
        }

        /// <summary>
        /// このセクションのビューを返す
        /// </summary>
        /// <returns></returns>
        public UIUserPanel SectionView
        {
            // Returns the panel itself, so callers holding only IReferenceSection can place it in
            // a layout.
            get { return this; }
        }
    }
}
