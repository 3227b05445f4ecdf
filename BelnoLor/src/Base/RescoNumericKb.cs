/*
 * Wraps the CustomKeyboard control passed to the constructor and shows or hides it directly,
 * starting hidden. ChangeKeyboardFormParent moves the control onto another form, and ShowKeyboard
 * docks it at that form's bottom edge above sibling controls. Language changes have no effect.
 */
namespace BelnoLor.Base
{
    using Renvaren.Controls.Keyboard;
    using Sigma.Model.Data;
    using System;
    using System.Windows.Forms;

    public class RescoNumericKb : ABaseViewKeyboard, IDisposable
    {
        private CustomKeyboard customKb;

        ~RescoNumericKb()
        {
            this.Dispose();
        }

        public void Dispose()
        {
        }

        public RescoNumericKb(CustomKeyboard k)
        {
            this.customKb = k;
            // Keeps the control hidden from construction until ShowKeyboard is called.
            this.HideKeyboard();
        }

        public override void ChangeKeyboardFormParent(Form parent)
        {
            this.customKb.Parent = parent;
        }

        public override void ChangeLanguage(LanguageID langId)
        {
        }

        public override void HideKeyboard()
        {
            this.customKb.Visible = false;
            this.customKb.Hide();
        }

        public override void ShowKeyboard()
        {
            // Docking is reapplied on every show, so the control spans the parent's bottom edge;
            // BringToFront keeps it above overlapping siblings.
            this.customKb.Dock = DockStyle.Bottom;
            this.customKb.BringToFront();
            this.customKb.Enabled = true;
            this.customKb.Visible = true;
            this.customKb.Show();
        }
    }
}
