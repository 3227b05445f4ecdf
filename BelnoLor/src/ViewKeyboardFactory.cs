/*
 * Declares the virtual keyboard contract. Keyboards are registered per KeyboardMode, a keyboard is
 * shown for a title and starting text, and the outcome comes back as KeyboardInputOutputData.
 */
using System;

using Sigma.Model.Data;

namespace BelnoLor
{
    public interface IViewKeyboardInputBox
    {
        void AddKeyBoard ( KeyboardMode k, ABaseViewKeyboard i);
        KeyboardInputOutputData ShowMultilineKeyboard ( String title , String currentText, Boolean multiline, KeyboardMode mode );
        KeyboardInputOutputData ShowMultilineKeyboard(String title, String currentText, Boolean multiline, KeyboardMode mode, int maxTextlength);
        void CloseKeyBoardInput();
        void ChangeLanguage ( LanguageID lang );
    }

    /// <summary>
    /// Base class for UserControls that wish to represent The Virtual Keyboard using a Form
    /// Handles form parenting.
    /// Needs to be subclassed for actual implementation.
    /// </summary>
    public abstract class ABaseViewKeyboard
    {
        /// <summary>
        /// Static, so one parent form is shared by every keyboard subclass, and SetParentForm
        /// changes it for all of them.
        /// </summary>
        protected static System.Windows.Forms.Form mParentForm;

        public abstract void ShowKeyboard();
        public abstract void HideKeyboard();
        public abstract void ChangeKeyboardFormParent ( System.Windows.Forms.Form parent );
        public abstract void ChangeLanguage( LanguageID langId );

        public static void SetParentForm ( System.Windows.Forms.Form f )
        {
            ABaseViewKeyboard.mParentForm = f;
        }

        /// <summary>
        /// Hands the subclass whatever form SetParentForm last stored, or null if it was never
        /// called.
        /// </summary>
        public void RevertBackToOriginalParent()
        {
            this.ChangeKeyboardFormParent ( ABaseViewKeyboard.mParentForm);
        }
    }

    /// <summary>
    /// The defaults describe a rejected entry: not accepted, empty text and no parsed number.
    /// </summary>
    public class KeyboardInputOutputData
    {
        public bool IsDataAccepted = false;
        public String DataStringTrimmed = String.Empty;
        public Nullable<Decimal> parsedNumericData = null;


    }

    public class KeyEventData
    {
        public System.Windows.Forms.Keys keys;
        public Boolean manualInput;

        public KeyEventData(System.Windows.Forms.Keys k, Boolean manualinput)
        {
            this.keys = k;
            this.manualInput = manualinput;
        }
    }

}
