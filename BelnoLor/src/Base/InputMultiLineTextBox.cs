using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Sigma.Model.Data;
using BelnoLor.Skins;
using Sigma.Model.Utilities;

namespace BelnoLor.Base
{
	public partial class InputMultiLineTextBox : Form
	{
        private static BelnoLor.Skins.AbstractSkinTemplate sTheme;
        private ABaseViewKeyboard mIViewKeyboard;


        public static void SetAbstractSkinTemplate(AbstractSkinTemplate theme)
        {
            InputMultiLineTextBox.sTheme = theme;
        }

        /// <summary>
        /// The multiline argument is overridden to true, and the form shows itself and the keyboard
        /// from inside the constructor.
        /// </summary>
        public InputMultiLineTextBox( string title, string description, string current_text, ABaseViewKeyboard iViewKeyb,bool multiline, KeyboardMode keybmode, int maxTextlength)
		{
			InitializeComponent();
          
            // sTheme must be set through SetAbstractSkinTemplate before the first instance is
            // created, or initTheme dereferences null.
            this.initTheme( InputMultiLineTextBox.sTheme);

            this.mIViewKeyboard = iViewKeyb;

            // Anchors the form to the bottom of a 480-pixel screen; with the 420-pixel height it
            // starts at y = 60.
            // Mono places a form at its own default spot unless the start position is manual.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new System.Drawing.Point(0, 480-this.Size.Height);
            multiline = true; // erzwinge multiline = true

            this.uiLabelTitle.Text = title;
            this.uiTextBoxInput.Multiline = multiline;
            this.uiTextBoxInput.Text = current_text;

            this.uiTextBoxInput.TextAlignment = multiline ? Renvaren.Drawing.Alignment.TopLeft : Renvaren.Drawing.Alignment.Left;

            this.uiTextBoxInput.MaxLength = maxTextlength;

            // The keyboard is moved onto this form before Show; keyboardExit must run before Close
            // to give it back to its original parent.
            this.mIViewKeyboard.ChangeKeyboardFormParent(this);
            this.Show();
            this.mIViewKeyboard.ShowKeyboard();
            Refresh();
            
            this.uiTextBoxInput.Focus();
            // Setting the caret to the end is followed by SelectAll, so typing replaces the whole
            // current text.
            this.uiTextBoxInput.SelectionStart = this.uiTextBoxInput.Text.Length;
            this.uiTextBoxInput.SelectAll();

            this.KeyUp+=new KeyEventHandler(InputMultiLineTextBox_KeyUp);
            // Mono's ShowDialog disables every open form, this box too, as it showed itself above;
            // once shown it takes taps again, and the keys go to the text box again.
            this.VisibleChanged += delegate { if (this.Visible) { this.Enabled = true; this.uiTextBoxInput.Focus(); } };

        }

        private void initTheme(AbstractSkinTemplate theme)
        {
            theme.applyUIElementControlTheme(this.uiElementPanelControlUpper);
            theme.applyUILabelHeaderTheme(this.uiLabelTitle);
            theme.applyUIButtonTheme(this.uiButtonCancel);
            theme.applyUIButtonTheme(this.uiButtonOK);
            this.uiButtonCancel.Image = theme.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Cancel);
            this.uiButtonOK.Image = theme.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);


        }


        /// <summary>
        /// This function is used to get the Input Content
        /// </summary>
        public string InputContent
        {
            get{return this.uiTextBoxInput.Text;}
        }

        public void keyboardExit()
        {
            
            this.mIViewKeyboard.RevertBackToOriginalParent();
            this.mIViewKeyboard.HideKeyboard();
        }

        private void InputMultiLineTextBox_KeyUp(object sender, KeyEventArgs e)
        {
        }

		private void uiButtonOK_Click(object sender, UIMouseEventArgs e)
		{
			this.keyboardExit();
            DialogResult = DialogResult.OK;
			this.Close();

		}

        /// <summary>
        /// Public so it can be called from other threads; the close runs on the UI thread through
        /// ViewMethodAutoInvokeIfNeeded.
        /// </summary>
        public void Cancel()
        {
            DelegateVoidReturnVoidParam di = delegate()
            {
                this.keyboardExit();
                DialogResult = DialogResult.Cancel;
                this.Close();
            };

            ViewUtility.ViewMethodAutoInvokeIfNeeded(this, di);
        }

		private void uiButtonCancel_Click(object sender, UIMouseEventArgs e)
		{
           this.Cancel();
		}
	}
}
