/*
 * Shows and hides a keyboard through InputPanel, opening it for whichever form was last passed to
 * ChangeKeyboardFormParent. The constructor keeps nothing from its CustomKeyboard argument, and
 * the language change only records the new value.
 */
namespace BelnoLor.Base
{
    using Renvaren.Controls.Keyboard;
    using Sigma.Model.Data;
    using System;
    using System.Windows.Forms;

    public class RescoFullKb : ABaseViewKeyboard, IDisposable
    {
        private Form mform;
        private LanguageID mCurrLangId;

        ~RescoFullKb()
        {
        }

        public void Dispose()
        {
        }

        // Metodes
        public RescoFullKb(CustomKeyboard k)
        {

           
        }

        public override void ChangeKeyboardFormParent(Form parent)
        {
            // ShowKeyboard hands this form to InputPanel, so set it before showing; until then the
            // field is null.
            this.mform = parent;
        }

        public override void ChangeLanguage(LanguageID langId)
        {
            // Only the stored value changes; nothing is redrawn or reloaded here.
            if (langId != this.mCurrLangId)
            {
                this.mCurrLangId = langId;
            }
        }

        public override void HideKeyboard()
        {
            InputPanel.HideKeyboard();
        }

        public override void ShowKeyboard()
        {
            InputPanel .ShowKeyboard(this.mform);
        }
    }
}
