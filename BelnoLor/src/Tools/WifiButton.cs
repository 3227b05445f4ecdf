/*
 * Tool buttons for the network, tone generator, bluetooth and upgrade features. Each sets its
 * label and icon when configured and, on click, moves the state machine to one fixed screen. The
 * exception is the cloud button, which picks between two states based on stored login data.
 */
using Sigma.Model.Data;
using Sigma.Model.Localization;
using BelnoLor.Skins;
using Sigma.Model.Network;


namespace BelnoLor.Tools
{
    using Renvaren.UIElements;

    internal class WifiButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                LanguageKey.LANG_WIFI);
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.Wifi);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            // Goes to the wireless network setup state; the ad hoc variant below targets a
            // separate state.
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_WirelessNetworkSetup);
        }
    }

    internal class WifiAdhocButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                LanguageKey.LANG_WIFIADHOC);
            // Shares the Wifi icon with WifiButton; only the text and the target state tell the
            // two apart.
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.Wifi);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_WirelessAdhocNetworkSetup);
        }
    }

    internal class ToneGeneratorButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            // The tone generator label comes from LANG_PINGGENERATOR.
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                LanguageKey.LANG_PINGGENERATOR);
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.ToneGen);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_ToneGenerator);
        }
    }
    
    internal class CloudTransferButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LANG_CLOUD);
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.Cloud);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            // FetchData is called on every click rather than once at configuration, so the choice
            // uses whatever the storage returns at click time.
            NetworkCredentialData NetworkCredentialData = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.FetchData();
            // When logged in, the click goes straight to the credential copy screen; otherwise it
            // goes to the cloud login screen.
            if (NetworkCredentialData.loggedin)
            {
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_Network_TestResultEnterCredentialCopy);
            }
            else
            {
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_Network_Cloudlogin);
            }
        }
    }

    internal class BluetoothButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            // The only label in this file set from a literal rather than through
            // LanguageMgrController, so it does not change with the language.
            Button.Text = "Bluetooth";
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.Bluetooth);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_BluetoothSetup);
        }
    }
    
    internal class UpgradeButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                LanguageKey.LANG_SOFTWAREUPGRADE);
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.Upgrade);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            // Reached from the copper, fiber and MPO menus, where the factories add this button
            // only on Dalrovo units.
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_Upgrade);
        }
    }
}
