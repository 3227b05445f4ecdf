/*
 * Provides modal on-screen keyboard entry for the views. Keyboards are registered per
 * KeyboardMode, and a request takes the one for its mode and shows it in an InputMultiLineTextBox
 * dialog. The trimmed text, plus a parsed decimal in numeric mode, is packed into a
 * KeyboardInputOutputData. The input_textbox field acts as a single-dialog guard: while a dialog
 * is open, further requests return an empty result at once, and CloseKeyBoardInput can cancel the
 * open dialog through the controller's UI-thread invoke. After every dialog the master view is
 * force-refreshed.
 */
namespace BelnoLor.Base
{
    using System.Collections.Generic;
 
    using System.Windows.Forms;

    using Sigma.Model.Data;
    using Sigma.Controller;

    using Sigma.Model.Localization;
    using Sigma.Model.Utilities;

    public class ViewKeyboardInputBox : IViewKeyboardInputBox
    {
        private AbstractGenericActionController abstractGenericActionController;
        /// <summary>
        /// Filled through AddKeyBoard and indexed directly when a keyboard is shown, so requesting
        /// a mode with no registered keyboard throws KeyNotFoundException.
        /// </summary>
        private Dictionary<KeyboardMode, ABaseViewKeyboard> mKeyboardDictionary;
        private Control mParentForm = null;

        /// <summary>
        /// Non-null only while a dialog is open; the re-entry check and CloseKeyBoardInput both
        /// rely on it going back to null afterwards.
        /// </summary>
        InputMultiLineTextBox input_textbox = null;

        public ViewKeyboardInputBox(AbstractGenericActionController g, Control parentForm)
        {
            mParentForm = parentForm;

            abstractGenericActionController = g;

            mKeyboardDictionary = new Dictionary<KeyboardMode, ABaseViewKeyboard>();
        }

        public void AddKeyBoard(KeyboardMode k, ABaseViewKeyboard i)
        {
            // The first keyboard registered for a mode is kept, and later registrations for that
            // mode are ignored without error.
            if (!mKeyboardDictionary.ContainsKey(k))
                mKeyboardDictionary.Add(k, i);
        }

        public KeyboardInputOutputData ShowMultilineKeyboard(string title, string currentText, bool multiline, KeyboardMode mode)
        {
            // Uses an empty description and a 300-character limit.
            return this.ShowMultilineKeyboard(title, string.Empty, currentText, multiline, mode, 300);
        }

        public KeyboardInputOutputData ShowMultilineKeyboard(string title, string currentText, bool multiline, KeyboardMode mode, int maxTextlength)
        {
            return this.ShowMultilineKeyboard(title, string.Empty, currentText, multiline, mode, maxTextlength);
        }

        public void ChangeLanguage(LanguageID lang)
        {
            foreach (var item in mKeyboardDictionary.Values)
            {
                item.ChangeLanguage(lang);
            }
        }

        KeyboardInputOutputData ShowMultilineKeyboard(string title, string description, string currentText, bool multiline, KeyboardMode mode, int maxTextlength)
        {
            KeyboardInputOutputData rslt = new KeyboardInputOutputData();

            // The keyboard is looked up before the in-use check, so an unregistered mode throws
            // even when a dialog is already open.
            ABaseViewKeyboard baseviewkeyboard = mKeyboardDictionary[mode];

            // A second request while a dialog is open gets the fresh, unfilled result object.
            if (this.input_textbox != null)
            {
                //shows that it is already in use
                return rslt;
            }

            // Asks the controller's message box to close before the keyboard dialog appears.
            this.abstractGenericActionController.SigmaMessageBox.CloseAsync(1000);

            this.input_textbox = new InputMultiLineTextBox(title, description, currentText, baseviewkeyboard, multiline, mode,
            maxTextlength);

            // The box shows itself in its constructor; unlike Windows CE, Mono's ShowDialog refuses
            // a form that is already visible.
            this.input_textbox.Visible = false;
            // Only an OK result fills the result object; any other dialog result returns it
            // unfilled.
            if (input_textbox.ShowDialog() == DialogResult.OK)
            {
                string rsltString = this.input_textbox.InputContent.SafeTrimmer();

                rslt.DataStringTrimmed = rsltString;
                rslt.IsDataAccepted = true;

                //additional
                if(mode == KeyboardMode.Numeric)
                {
                    decimal tempVar;

                    // If parsing fails, IsDataAccepted is still true but parsedNumericData keeps
                    // its default; for example, "12.5" yields 12.5, while "abc" leaves it
                    // untouched.
                    bool tryparseDecimalResult = TryParserUtility.TryParse<decimal>( rsltString, out tempVar);

                    if (tryparseDecimalResult)
                    {
                        rslt.parsedNumericData = tempVar;
                    }
                }
            }

            // The dialog is disposed and the field is cleared on every path past the guard, which
            // lets the next call open a new dialog.
            this.input_textbox.Dispose();

            input_textbox = null;

            this.abstractGenericActionController.MasterView_ForceRefresh();

            return rslt;
        }

        public void CloseKeyBoardInput()
        {
            // Wrapped in a delegate so that the null check and Cancel run on the UI thread;
            // calling this with no dialog open does nothing.
            DelegateVoidReturnVoidParam xdelegate = delegate()
            {
                if (this.input_textbox != null)
                {
                    this.input_textbox.Cancel();
                    this.abstractGenericActionController.MasterView_ForceRefresh();
                }
            };

            this.abstractGenericActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(xdelegate);
        }
    }
}
