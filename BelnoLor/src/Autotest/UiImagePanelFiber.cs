/*
 * Draws the fiber setup picture, with length, connection and splice labels over it. SetProperty
 * applies the theme styles, shows the connection and splice counts only when isLinkVal is false,
 * and writes the length in metres or in converted feet. It then selects one image from the
 * calibration method, rx method, test direction and probe type. UiImagePanelFiberData carries all
 * of these inputs; GetContainer returns a fresh instance with defaults, which callers fill before
 * passing it in. SectionView exposes the panel through IReferenceSection.
 */
using System;
using Renvaren.UIElements;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Skins;

namespace BelnoLor.Autotest
{
    public partial class UiImagePanelFiber : UIUserPanel, IReferenceSection
    {
        public UiImagePanelFiber()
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
            //カラーテーマを設定
            data.themeManager.applyUIImageTheme(this.uiImgFiberConf);
            data.themeManager.applyUILabelRegularTheme(this.uilblLength);
            data.themeManager.applyUILabelRegularTheme(this.uilblConnection);
            data.themeManager.applyUILabelRegularTheme(this.uilblSplices);

            //Link値が無効なら
            if (!data.isLinkVal)
            {
                //Link値は表示しない
                this.uilblConnection.Text = data.langMgr.GetString(LanguageKey.CON) + ":" + data.numConnection.ToString();
                // Each count label is the localized prefix, a colon and the number, so numSplices
                // 3 ends in ":3". Both labels are made visible together.
                this.uilblSplices.Text = data.langMgr.GetString(LanguageKey.SPL) + ":" + data.numSplices.ToString();
                this.uilblConnection.Visible = true;
                this.uilblSplices.Visible = true;
            }
            else
            {
                // When link values are active, both count labels are hidden and their earlier text
                // is left unchanged.
                this.uilblConnection.Visible = false;
                this.uilblSplices.Visible = false;
            }

            //単位付きのテキストを作る
            if (data.lengthUnit == LengthUnit.Metric)
            {
                // length is treated as metres. F2 keeps two decimals, so 12.5 gives "12.50m". The
                // imperial branch converts to feet first and appends "ft", also with no space.
                this.uilblLength.Text = data.length.ToString("F2") + "m";
            }
            else
            {
                this.uilblLength.Text = ConversionUtility.ConvertMeterToFeet(data.length).ToString("F2") + "ft";
            }

            //カレントアイテムのCalibMehod、テスト方式、Recieve方式を取得
            CalibMethod calibmethod = data.calibmethod;
            TestMethod testmethod = data.testmethod;
            RxMethod rxMethod = data.rxMethod;

            //カレントアイテムのプローブを取得
            SYNELOR_ProbeType probe = data.probeType;

            //テストドのロケーションIDXとテストベースid
            AutotestFiberImgProbeIDX testidx = AutotestFiberImgProbeIDX.Fiber_1L_MM;

            //probeによって分ける
            bool multi = (probe == SYNELOR_ProbeType.PROBE_FIBER_EF_MM) ? true : false;
            // Each flag is true for exactly one enum value. A probe, rx method or test method
            // outside the named values leaves every flag in its group false, so no branch below
            // matches it.
            bool mm = (probe == SYNELOR_ProbeType.PROBE_FIBER_MM) ? true : false;
            bool sm = (probe == SYNELOR_ProbeType.PROBE_FIBER_SM) ? true : false;
            bool method3 = (rxMethod == RxMethod.Method_3) ? true : false;
            bool method12 = (rxMethod == RxMethod.Method_12) ? true : false;
            bool unidir = (testmethod == TestMethod.SingleDirection) ? true : false;
            bool bidir = (testmethod == TestMethod.BiDirection) ? true : false;

            // Only the three jumper calibration methods choose an image, and they are handled
            // identically. Any other calibration method, or any combination with no matching flag,
            // keeps the starting Fiber_1L_MM index.
            switch (calibmethod)
            {
                case CalibMethod.OneJumper:
                case CalibMethod.ThreeJumper:
                case CalibMethod.TwoJumper:
                    // Method_3 selects the 1L images and Method_12 the 1R images. Within each,
                    // single-direction picks the plain variant and bidirectional the _Bi variant.
                    // For example, TwoJumper with Method_12, BiDirection and a single-mode probe
                    // gives Fiber_1R_SM_Bi.
                    if (method3)
                    {
                        if (unidir)
                        {
                            if (mm)
                            {
                                testidx = AutotestFiberImgProbeIDX.Fiber_1L_MM;
                            }
                            else if (sm)
                            {
                                testidx = AutotestFiberImgProbeIDX.Fiber_1L_SM;
                            }
                            else if (multi)
                            {
                                testidx = AutotestFiberImgProbeIDX.Fiber_1L_MMEF;
                            }
                        }
                        else if (bidir)
                        {
                            if (mm)
                            {
                                testidx = AutotestFiberImgProbeIDX.Fiber_1L_MM_Bi;
                            }
                            else if (sm)
                            {
                                testidx = AutotestFiberImgProbeIDX.Fiber_1L_SM_Bi;
                            }
                            else if (multi)
                            {
                                testidx = AutotestFiberImgProbeIDX.Fiber_1L_MMEF_Bi;
                            }
                        }
                    }
                    else if (method12)
                    {
                        if (unidir)
                        {
                            if (mm)
                            {
                                testidx = AutotestFiberImgProbeIDX.Fiber_1R_MM;
                            }
                            else if (sm)
                            {
                                testidx = AutotestFiberImgProbeIDX.Fiber_1R_SM;
                            }
                            else if (multi)
                            {
                                testidx = AutotestFiberImgProbeIDX.Fiber_1R_MMEF;
                            }
                        }
                        else if (bidir)
                        {
                            if (mm)
                            {
                                testidx = AutotestFiberImgProbeIDX.Fiber_1R_MM_Bi;
                            }
                            else if (sm)
                            {
                                testidx = AutotestFiberImgProbeIDX.Fiber_1R_SM_Bi;
                            }
                            else if (multi)
                            {
                                testidx = AutotestFiberImgProbeIDX.Fiber_1R_MMEF_Bi;
                            }
                        }
                    }
                    break;
                // The image is still set after the switch, using the fallback index, and it is
                // looked up through the theme manager.
                default: break;
            }
            //タイプ別イメージの設定
            this.uiImgFiberConf.Image = data.themeManager.GetImageAutotestFiberImgList(testidx);
        }

        /// <summary>
        /// このセクションのビューを返す
        /// </summary>
        /// <returns></returns>
        public UIUserPanel SectionView
        {
            // Returns the panel itself, so it can be placed wherever an IReferenceSection view is
            // expected.
            get { return this; }
        }
    }

    /// <summary>
    /// このセクションのセットすべき情報
    /// </summary>
    public class UiImagePanelFiberData
    {
        /// <summary>
        /// Unfilled fields describe a metric, one-jumper, single-direction, Method_12 setup.
        /// themeManager and langMgr start null. SetProperty always dereferences themeManager, but
        /// dereferences langMgr only when isLinkVal is false.
        /// </summary>
        public AbstractSkinTemplate themeManager = null;
        public ABaseLanguageManager langMgr = null;
        public float length = 0;
        public LengthUnit lengthUnit = LengthUnit.Metric;
        public bool isLinkVal = false;
        public String strLimitSettingValue;
        public Int16 numConnection = 0;
        public Int16 numSplices = 0;
        public CalibMethod calibmethod = CalibMethod.OneJumper;
        public TestMethod testmethod = TestMethod.SingleDirection;
        public SYNELOR_ProbeType probeType;
        public RxMethod rxMethod = RxMethod.Method_12;
        /// <summary>
        /// setRefData feeds the four power labels of UIAutotestFiberReferenceBottomSection; this
        /// panel's SetProperty does not read it.
        /// </summary>
        public FiberCaliData setRefData;

        /// <summary>
        /// このクラスの新しいインスタンスを返す
        /// </summary>
        /// <returns></returns>
        public static UiImagePanelFiberData GetContainer()
        {
            // Each call returns an independent container holding the field defaults above.
            return new UiImagePanelFiberData();
        }
    }
}
