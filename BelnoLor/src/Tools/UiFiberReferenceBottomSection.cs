/*
 * Fills a reference-results panel from a UiImagePanelFiberData: it themes the labels, shows one or
 * two direction columns depending on the receive method, labels the wavelengths by probe type and
 * prints stored power values as dBm. The designer part builds the grid in the constructor, which
 * must happen before SetProperty uses those labels.
 */
using Renvaren.UIElements;
using Sigma.Controller;
using Sigma.Model;
using Sigma.Model.Data;
using BelnoLor.Autotest;
using BelnoLor.Skins;

namespace BelnoLor.Tools
{
    public partial class UIFiberReferenceBottomSection : UIUserPanel, IReferenceSection
    {
        public UIFiberReferenceBottomSection()
            : base()
        {
            InitializeComponent();               
        }

        public void SetProperty(BelnoLor.Autotest.UiImagePanelFiberData data)
        {
            // The grid labels get the regular theme with false, while the remarks label uses the
            // overload without that argument.
            data.themeManager.applyUILabelRegularTheme(uiLabelAbsoluteLR, false);
            data.themeManager.applyUILabelRegularTheme(uiLabelAbsoluteRL, false);
            data.themeManager.applyUILabelRegularTheme(uiLabelLRHigh, false);
            data.themeManager.applyUILabelRegularTheme(uiLabelLRLow, false);
            data.themeManager.applyUILabelRegularTheme(uiLabelRemarks);
            data.themeManager.applyUILabelRegularTheme(uiLabelRLHigh, false);
            data.themeManager.applyUILabelRegularTheme(uiLabelRLLow, false);
            data.themeManager.applyUILabelRegularTheme(uiLabelWavelengthHigh, false);
            data.themeManager.applyUILabelRegularTheme(uiLabelWavelengthLow, false);

            SYNELOR_ProbeType p = data.probeType;

            // OLTS keeps only the local-to-remote column, titled Absolute; any other method makes
            // the R-L column visible again, which undoes an earlier OLTS call on the same panel.
            if (data.rxMethod == RxMethod.OLTS)
            {
                // OLTS
                uiLabelAbsoluteLR.Text = "Absolute";                

                uiLabelAbsoluteRL.Visible = false;
                uiLabelRLLow.Visible = false;
                uiLabelRLHigh.Visible = false;
            }
            else
            {
                // OTDR
                uiLabelAbsoluteLR.Text = "Absolute\r\nL-R";                
                
                uiLabelAbsoluteRL.Visible = true;
                uiLabelRLLow.Visible = true;
                uiLabelRLHigh.Visible = true;
            }

            // Only single-mode probes get 1310 and 1550 nm; every other probe type falls through
            // to 850 and 1300 nm.
            if (p == SYNELOR_ProbeType.PROBE_FIBER_SM)
            {
                // SM
                uiLabelWavelengthLow.Text = string.Format("{0} nm", 1310);
                uiLabelWavelengthHigh.Text = string.Format("{0} nm", 1550);
            }
            else
            {
                // MM, MM EF
                uiLabelWavelengthLow.Text = string.Format("{0} nm", 850);
                uiLabelWavelengthHigh.Text = string.Format("{0} nm", 1300);
            }

            // Stored values are hundredths of a dBm: a raw 1234 shows as 12.34 dBm, and -50 shows
            // as -0.50 dBm.
            uiLabelLRLow.Text = string.Format("{0:0.00} dBm", ((double)data.setRefData.dbm_Wavelength1_LocalToRemote) / 100);
            uiLabelLRHigh.Text = string.Format("{0:0.00} dBm", ((double)data.setRefData.dbm_Wavelength2_LocalToRemote) / 100);
                       
            // These are filled even when OLTS has hidden them.
            uiLabelRLLow.Text = string.Format("{0:0.00} dBm", ((double)data.setRefData.dbm_Wavelength1_RemoteToLocal) / 100);
            uiLabelRLHigh.Text = string.Format("{0:0.00} dBm", ((double)data.setRefData.dbm_Wavelength2_RemoteToLocal) / 100);                        
        }

        /// <summary>
        /// Returns the panel itself to satisfy IReferenceSection.
        /// </summary>
        public Renvaren.UIElements.UIUserPanel SectionView
        {
            get { return this; }
        }
    }
}
