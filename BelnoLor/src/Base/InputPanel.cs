/*
 * Provides one shared on-screen keyboard control that forms dock at their bottom edge, with four
 * key layouts: lower-case letters, shifted letters, digits and symbols. The static
 * InputPanelInstance property hands out a single instance and rebuilds it once it has been
 * disposed. ShowKeyboard, HideKeyboard and ToggleKeyboard move that instance into a form and
 * change its visibility. The constructor turns parallel arrays of keys and rectangles into key
 * descriptors kept in static arrays, so a rebuilt instance reuses them, and Dispose detaches them
 * again. Key-up events switch layouts, and a shift held over 500 ms latches shifted mode until
 * shift is pressed again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Controls.Keyboard;

namespace BelnoLor.Base
{
    /// <summary>
    /// InputPanel
    /// </summary>
    public class InputPanel : CustomKeyboard
    {
        /// <summary>
        /// Returns the shared panel, replacing it with a fresh instance once it has been disposed;
        /// the replacement reuses the descriptors still held in the static arrays.
        /// </summary>
        public static InputPanel InputPanelInstance
        {
            get
            {
                if (_inputPanelInstance.IsDisposed)
                {
                    _inputPanelInstance = new InputPanel();
                }
                return _inputPanelInstance;
            }
        }

        /// <summary>
        /// 显示键盘
        /// </summary>
        /// <param name="form"></param>
        public static void ShowKeyboard(Form form)
        {
            // Adding the shared control to another form's Controls moves it out of the form that
            // held it before, so only one form carries the keyboard at a time.
            form.Controls.Add(InputPanelInstance);
            InputPanelInstance.Visible = true;
            InputPanelInstance.BringToFront();
        }

        /// <summary>
        /// 隐藏键盘
        /// </summary>
        public static void HideKeyboard()
        {
            InputPanelInstance.Visible = false;
        }

        /// <summary>
        /// 切换显示隐藏键盘
        /// </summary>
        /// <param name="form"></param>
        public static void ToggleKeyboard(Form form)
        {
            // The panel is hidden only when it sits in this form and is visible; if it is on
            // another form or already hidden, it is moved here and shown.
            if (form.Controls.Contains(InputPanelInstance) && (InputPanelInstance.Visible))
            {
                HideKeyboard();
            }
            else
            {
                ShowKeyboard(form);
            }
        }

        /// <summary>
        /// Maps the active layout index straight onto InputModeType, which works only because
        /// InitializeComponent adds the layouts in the enum's order: Alpha 0, AlphaShift 1, Numeric
        /// 2, Symbols 3.
        /// </summary>
        public static InputModeType InputMode
        {
            get { return (InputModeType)InputPanelInstance.ActiveLayoutIndex; }
            set { InputPanelInstance.ActiveLayoutIndex = (int)value; }
        }

        /// <summary>
        /// Each entry is either a Keys value, sent as a key press, or a string, sent as text; entry
        /// i is drawn at AlphaKeysBounds[i], so both arrays must keep the same order and length (33
        /// here).
        /// </summary>
        private static object[] AlphaKeys = new object[]{
            System.Windows.Forms.Keys.Q, System.Windows.Forms.Keys.W, System.Windows.Forms.Keys.E, System.Windows.Forms.Keys.R,
            System.Windows.Forms.Keys.T, System.Windows.Forms.Keys.Y, System.Windows.Forms.Keys.U, System.Windows.Forms.Keys.I,
            System.Windows.Forms.Keys.O, System.Windows.Forms.Keys.P, System.Windows.Forms.Keys.A, System.Windows.Forms.Keys.S,
            System.Windows.Forms.Keys.D, System.Windows.Forms.Keys.F, System.Windows.Forms.Keys.G, System.Windows.Forms.Keys.H,
            System.Windows.Forms.Keys.J, System.Windows.Forms.Keys.K, System.Windows.Forms.Keys.L, System.Windows.Forms.Keys.ShiftKey,
            System.Windows.Forms.Keys.Z, System.Windows.Forms.Keys.X, System.Windows.Forms.Keys.C, System.Windows.Forms.Keys.V,
            System.Windows.Forms.Keys.B, System.Windows.Forms.Keys.N, System.Windows.Forms.Keys.M, System.Windows.Forms.Keys.Back,
            System.Windows.Forms.Keys.NumLock, System.Windows.Forms.Keys.Space, System.Windows.Forms.Keys.Alt, ".",
            System.Windows.Forms.Keys.Enter };

        /// <summary>
        /// Key rectangles in the same order as AlphaKeys; the rows sit at y 8, 48, 89 and 129, and
        /// each key is 31 high.
        /// </summary>
        private static Rectangle[] AlphaKeysBounds = new Rectangle[]{
            new Rectangle(2,   8, 23, 31), new Rectangle(29,   8, 23, 31), new Rectangle(57,   8, 23, 31), new Rectangle(84,   8, 23, 31),
            new Rectangle(111, 8, 23, 31), new Rectangle(138,  8, 23, 31), new Rectangle(166,  8, 23, 31), new Rectangle(193,  8, 23, 31),
            new Rectangle(220, 8, 23, 31), new Rectangle(247,  8, 23, 31), new Rectangle(16,  48, 23, 31), new Rectangle(43,  48, 23, 31), 
            new Rectangle(70, 48, 23, 31), new Rectangle(97,  48, 23, 31), new Rectangle(125, 48, 23, 31), new Rectangle(152, 48, 23, 31), 
            new Rectangle(179, 48, 23, 31), new Rectangle(206, 48, 23, 31), new Rectangle(233, 48, 23, 31), new Rectangle(3,   89, 30, 31), 
            new Rectangle(43,  89, 23, 31), new Rectangle(70, 89, 23, 31), new Rectangle(97,  89, 23, 31), new Rectangle(125, 89, 23, 31),
            new Rectangle(152, 89, 23, 31), new Rectangle(179, 89, 23, 31), new Rectangle(206, 89, 23, 31), new Rectangle(239, 89, 30, 31),
            new Rectangle(3,  129, 63, 31), new Rectangle(70, 129, 41, 31), new Rectangle(116,129, 41, 31), new Rectangle(161, 129, 41, 31),                 
            new Rectangle(207, 129, 63, 31)};

        /// <summary>
        /// 27 entries, paired index by index with NumericKeysBounds; Alt in slot 16 switches to the
        /// symbols layout and NumLock in slot 22 returns to letters.
        /// </summary>
        private static object[] NumericKeys = new object[]{
            System.Windows.Forms.Keys.D1, System.Windows.Forms.Keys.D2, System.Windows.Forms.Keys.D3, System.Windows.Forms.Keys.D4,
            System.Windows.Forms.Keys.D5, System.Windows.Forms.Keys.D6, System.Windows.Forms.Keys.D7, System.Windows.Forms.Keys.D8,
            System.Windows.Forms.Keys.D9, System.Windows.Forms.Keys.D0, "$", "!", "~", "&", "=", "#", 
            System.Windows.Forms.Keys.Alt, ".", "_", "-", "+", System.Windows.Forms.Keys.Back,
            System.Windows.Forms.Keys.NumLock, System.Windows.Forms.Keys.Space, "@", ".", System.Windows.Forms.Keys.Enter };

        private static Rectangle[] NumericKeysBounds = new Rectangle[]{
            new Rectangle(2,   8, 23, 31), new Rectangle(29,   8, 23, 31), new Rectangle(57,   8, 23, 31), new Rectangle(84,   8, 23, 31),
            new Rectangle(111, 8, 23, 31), new Rectangle(138,  8, 23, 31), new Rectangle(166,  8, 23, 31), new Rectangle(193,  8, 23, 31),
            new Rectangle(220, 8, 23, 31), new Rectangle(247,  8, 23, 31), new Rectangle(16,  48, 37, 31), new Rectangle(57,  48, 37, 31),   
            new Rectangle(98, 48, 37, 31), new Rectangle(138,  48, 37, 31), new Rectangle(179, 48, 37, 31), new Rectangle(220, 48, 37, 31),   
            new Rectangle(2, 89,  30, 31), new Rectangle(45,  89, 43, 31), new Rectangle(91, 89, 43, 31), new Rectangle(138, 89, 43, 31),   
            new Rectangle(185, 89, 43, 31), new Rectangle(239, 89, 30, 31), new Rectangle(3,  129, 63, 31), new Rectangle(70, 129, 41, 31),
            new Rectangle(116,129, 41, 31), new Rectangle(161, 129, 41, 31), new Rectangle(207, 129, 63, 31)};


        /// <summary>
        /// Uses the same 27 slots as the numeric layout with NumLock and Alt swapped, so in both
        /// layouts slot 16 flips between numeric and symbols and slot 22 (bottom left) returns to
        /// letters.
        /// </summary>
        private static object[] SymbolsKeys = new object[]{
            "`", "|", "{", "}", "?", "%", "^", "*", "/", "'", "$", "!", "~", "&", "=", "#",
            System.Windows.Forms.Keys.NumLock, ".", "_", "-", "+", System.Windows.Forms.Keys.Back,
            System.Windows.Forms.Keys.Alt, System.Windows.Forms.Keys.Space, "@", ".", System.Windows.Forms.Keys.Enter };

        private static Rectangle[] SymbolsKeysBounds = new Rectangle[]{
            new Rectangle(2,   8, 23, 31), new Rectangle(29,   8, 23, 31), new Rectangle(57,   8, 23, 31), new Rectangle(84,   8, 23, 31),
            new Rectangle(111, 8, 23, 31), new Rectangle(138,  8, 23, 31), new Rectangle(166,  8, 23, 31), new Rectangle(193,  8, 23, 31),
            new Rectangle(220, 8, 23, 31), new Rectangle(247,  8, 23, 31), new Rectangle(16,  48, 37, 31), new Rectangle(57,  48, 37, 31),   
            new Rectangle(98, 48, 37, 31), new Rectangle(138,  48, 37, 31), new Rectangle(179, 48, 37, 31), new Rectangle(220, 48, 37, 31),   
            new Rectangle(2, 89,  30, 31), new Rectangle(45,  89, 43, 31), new Rectangle(91, 89, 43, 31), new Rectangle(138, 89, 43, 31),   
            new Rectangle(185, 89, 43, 31), new Rectangle(239, 89, 30, 31), new Rectangle(3,  129, 63, 31), new Rectangle(70, 129, 41, 31),
            new Rectangle(116,129, 41, 31), new Rectangle(161, 129, 41, 31), new Rectangle(207, 129, 63, 31)};

        /// <summary>
        /// This field must stay below the key and bounds arrays, because static fields initialise
        /// in textual order and this constructor call reads those arrays; placed higher, it would
        /// pass null arrays to LoadLayout.
        /// </summary>
        private static InputPanel _inputPanelInstance = new InputPanel();

        /// <summary>
        /// These arrays are shared by every instance and stay null until the first constructor
        /// fills them. The two alpha layouts keep separate arrays because only the shifted one
        /// carries the Shift modifier.
        /// </summary>
        private static KeyDescriptor[] AlphaKeyDescriptors;
        private static KeyDescriptor[] AlphaShiftKeyDescriptors;
        private static KeyDescriptor[] NumricKeyDescriptors;
        private static KeyDescriptor[] SymbolsKeyDescriptors;

        public enum InputModeType
        {
            Alpha = 0,
            AlphaShift = 1,
            Numeric = 2,
            Symbols = 3
        }
        public InputPanel()
        {
            InitializeComponent();

            // Layout order here has to match InputModeType; the two alpha layouts share keys and
            // bounds and differ only in the shift flag.
            this.LoadLayout(this.KeyboardLayouts[0], InputPanel.AlphaKeys, InputPanel.AlphaKeysBounds, ref InputPanel.AlphaKeyDescriptors, false);
            this.LoadLayout(this.KeyboardLayouts[1], InputPanel.AlphaKeys, InputPanel.AlphaKeysBounds, ref InputPanel.AlphaShiftKeyDescriptors, true);
            this.LoadLayout(this.KeyboardLayouts[2], InputPanel.NumericKeys, InputPanel.NumericKeysBounds, ref InputPanel.NumricKeyDescriptors, false);
            this.LoadLayout(this.KeyboardLayouts[3], InputPanel.SymbolsKeys, InputPanel.SymbolsKeysBounds, ref InputPanel.SymbolsKeyDescriptors, false);

            // Starts in the lower-case letter layout.
            this.ActiveLayoutIndex = 0;

            this.Dock = DockStyle.Bottom;
            this.StretchImage = true;
        }

        /// <summary>
        /// Loads the key descriptors into the layout
        /// </summary>
        /// <param name="layout"></param>
        /// <param name="keys"></param>
        /// <param name="bounds"></param>
        /// <param name="keyDescriptors"></param>
        /// <param name="shift">whether or not the keys in the layout need an additional Shift key modifier</param>
        private void LoadLayout(Layout layout, object[] keys, Rectangle[] bounds, ref KeyDescriptor[] keyDescriptors, bool shift)
        {
            // The keys array sets the count, so bounds needs at least as many entries or bounds[i]
            // throws.
            int count = keys.Length;
            // For the first instance the array is allocated empty; for later instances it already
            // holds descriptors, and each one is added to the new layout unchanged instead of
            // being rebuilt.
            if (keyDescriptors == null)
            {
                keyDescriptors = new KeyDescriptor[count];
            }
            for (int i = 0; i < count; i++)
            {
                KeyDescriptor descriptor;
                if (keyDescriptors[i] == null)
                {
                    //create a new keydescriptor
                    descriptor = new KeyDescriptor();
                    descriptor.Bounds = bounds[i];
                    // Strings such as "." or "@" become text keys; every other entry is cast to
                    // Keys, so the arrays may hold only strings and Keys values.
                    if (keys[i] is string)
                    {
                        descriptor.KeyText = (string)keys[i];
                        descriptor.KeyValueSource = KeyDescriptor.KeyDataSource.Text;
                    }
                    else
                    {
                        Keys key = (Keys)keys[i];
                        //only letter keys get shifted
                        bool isShifted = ((shift) && (key >= System.Windows.Forms.Keys.A && key <= System.Windows.Forms.Keys.Z));
                        // Example: Keys.Q in the shifted layout becomes Keys.Q | Keys.Shift, while
                        // ShiftKey (16), Space (32) and Back stay unchanged because they fall
                        // outside A (65) to Z (90).
                        descriptor.Keys = key | (isShifted ? Keys.Shift : 0);
                        descriptor.KeyValueSource = KeyDescriptor.KeyDataSource.Key;
                    }
                    keyDescriptors[i] = descriptor;
                }
                else
                {
                    descriptor = keyDescriptors[i];
                }
                //add the keydescriptor to the layout
                layout.KeyDescriptors.Add(descriptor);
            }
        }

        /// <summary>
        /// Holds the Environment.TickCount from the last shift key-down, then briefly the elapsed
        /// milliseconds at key-up; 0 means no press is pending.
        /// </summary>
        private int tickcount = 0;
        /// <summary>
        /// While true, AlphaShift stays active across letter presses instead of reverting after one
        /// key.
        /// </summary>
        private bool enablelongshift = false;

        private void OnKeyboardKeyUp(object sender, KeyPressedEventArgs e)
        {
            // This branch runs on a shift release, or on any key release while a one-shot shift is
            // active, and then drops back to Alpha. Because of the else-if chain, a NumLock or Alt
            // release in that state only cancels the shift. Shift pressed from Numeric or Symbols
            // also lands in Alpha.
            if (((e.Key.Keys == Keys.ShiftKey) || ((InputMode == InputModeType.AlphaShift) && (!enablelongshift))))
            {
                if (InputMode == InputModeType.Alpha)
                    InputMode = InputModeType.AlphaShift;
                else
                    InputMode = InputModeType.Alpha;
                // Every shift release clears the latch first; the timing block below may set it
                // again for the same press.
                enablelongshift = false;
            }
            else if (e.Key.Keys == Keys.NumLock)
            {
                if (InputMode == InputModeType.Numeric)
                    InputMode = InputModeType.Alpha;
                else
                    InputMode = InputModeType.Numeric;
            }
            else if (e.Key.Keys == Keys.Alt)
            {
                if (InputMode == InputModeType.Symbols)
                    InputMode = InputModeType.Alpha;
                else
                    InputMode = InputModeType.Symbols;
            }

            // Timing runs after the mode switch above. Example: key-down at tick 10000 and key-up
            // at 10700 give 700, which is over 500, so the layout that just became AlphaShift
            // stays there for the letters that follow.
            if (e.Key.Keys == Keys.ShiftKey)
            {
                if (tickcount != 0)
                {
                    tickcount = Environment.TickCount - tickcount;
                }
                if (tickcount > 500)
                {
                    enablelongshift = true;
                }
                tickcount = 0;
            }
        }

        private void OnKeyboardKeyDown(object sender, KeyPressedEventArgs e)
        {
            if (e.Key.Keys == Keys.ShiftKey)
            {
                // Recorded for the long-press measurement in OnKeyboardKeyUp.
                tickcount = Environment.TickCount;
            }
        }

        /// <summary>
        /// Removes the key descriptors from the layout but keeps them in memory
        /// </summary>
        private void RemoveKeyDescriptors(Layout layout)
        {
            //remove the keydescriptors but don't dispose them
            for (int count = layout.KeyDescriptors.Count, i = 0; i < count; i++)
            {
                // The count is read once before the loop, so the loop runs exactly as many times
                // as there were descriptors at the start even though the collection shrinks.
                layout.KeyDescriptors.Remove(0);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The descriptors belong to static arrays shared by all instances. They are taken off
            // this panel's layouts rather than left with it, so the instance rebuilt by
            // InputPanelInstance can reuse them.
            if (disposing)
            {
                //remove all key descriptors from the layouts first
                RemoveKeyDescriptors(this.KeyboardLayouts[0]);
                RemoveKeyDescriptors(this.KeyboardLayouts[1]);
                RemoveKeyDescriptors(this.KeyboardLayouts[2]);
                RemoveKeyDescriptors(this.KeyboardLayouts[3]);
            }
            else
            {
                // On the finalizer path the shared arrays are cleared, so the next LoadLayout
                // builds fresh descriptors.
                InputPanel.AlphaKeyDescriptors = null;
                InputPanel.AlphaShiftKeyDescriptors = null;
                InputPanel.NumricKeyDescriptors = null;
                InputPanel.SymbolsKeyDescriptors = null;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Adds the four layouts in the order InputModeType expects and wires the key-down and
        /// key-up handlers; each layout's height of 162 matches the control's height.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            Renvaren.Controls.Keyboard.Layout layout1 = new Renvaren.Controls.Keyboard.Layout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputPanel));
            Renvaren.Controls.Keyboard.Layout layout2 = new Renvaren.Controls.Keyboard.Layout();
            Renvaren.Controls.Keyboard.Layout layout3 = new Renvaren.Controls.Keyboard.Layout();
            Renvaren.Controls.Keyboard.Layout layout4 = new Renvaren.Controls.Keyboard.Layout();
            this.SuspendLayout();    
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.KeyboardKeyUp += new Renvaren.Controls.Keyboard.KeyPressedEventHandler(this.OnKeyboardKeyUp);
            this.KeyboardKeyDown += new Renvaren.Controls.Keyboard.KeyPressedEventHandler(this.OnKeyboardKeyDown);        
            // Alpha      
            layout1.Height = 162;
            layout1.Name = "Alpha";
            layout1.Skin = ((System.Drawing.Bitmap)(resources.GetObject("Layout1.Skin")));
            layout1.SkinSelected = ((System.Drawing.Bitmap)(resources.GetObject("Layout1.SkinSelected")));
            layout1.UseSkin = Renvaren.Controls.Keyboard.SkinType.Bitmap;
            // AlphaShift       
            layout2.Height = 162;
            layout2.Name = "AlphaShift";
            layout2.Skin = ((System.Drawing.Bitmap)(resources.GetObject("Layout2.Skin")));
            layout2.SkinSelected = ((System.Drawing.Bitmap)(resources.GetObject("Layout2.SkinSelected")));
            layout2.UseSkin = Renvaren.Controls.Keyboard.SkinType.Bitmap;
            // Numeric       
            layout3.Height = 162;
            layout3.Name = "Numeric";
            layout3.Skin = ((System.Drawing.Bitmap)(resources.GetObject("Layout3.Skin")));
            layout3.SkinSelected = ((System.Drawing.Bitmap)(resources.GetObject("Layout3.SkinSelected")));
            layout3.UseSkin = Renvaren.Controls.Keyboard.SkinType.Bitmap;
            // Symbols       
            layout4.Height = 162;
            layout4.Name = "Symbols";
            layout4.Skin = ((System.Drawing.Bitmap)(resources.GetObject("Layout4.Skin")));
            layout4.SkinSelected = ((System.Drawing.Bitmap)(resources.GetObject("Layout4.SkinSelected")));
            layout4.UseSkin = Renvaren.Controls.Keyboard.SkinType.Bitmap;
            this.KeyboardLayouts.Add(layout1);
            this.KeyboardLayouts.Add(layout2);
            this.KeyboardLayouts.Add(layout3);
            this.KeyboardLayouts.Add(layout4);
            this.Name = "InputPanel";
            this.Size = new System.Drawing.Size(240, 162);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
