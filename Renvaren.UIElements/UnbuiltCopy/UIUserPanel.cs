/*
 * Holds three independent public types: a panel that rescales itself to the current screen DPI,
 * the event data for a scroll-position change, and a brush with optional rounded corners.
 * UIUserPanel applies scaling when its outermost layout suspension ends: ResumeLayout calls
 * PerformAutoScale, which scales by the ratio of the current DPI to the stored AutoScaleDimensions
 * and then stores the current DPI so the same ratio is not applied twice. UIRoundedBrush keeps a
 * lazily created corner record whose radius and style changes raise brush property notifications.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
    public class UIUserPanel : UIPanel
    {
        public UIUserPanel()
            : base()
        {
        }

        #region AutoScale
        /// <summary>
        /// Empty dimensions mean no reference DPI, which makes AutoScaleFactor 1 on both axes.
        /// </summary>
        SizeF m_autoScaleDimensions = SizeF.Empty;
        /// <summary>
        /// Only Dpi mode leads to any scaling; the default Inherit does not.
        /// </summary>
        AutoScaleMode m_autoScaleMode = AutoScaleMode.Inherit;

        public override void ResumeLayout()
        {
            // A counter of 1 means this call releases the outermost suspension, so scaling runs
            // once, before base.ResumeLayout; the repaint afterwards happens only once fully
            // resumed.
            if (m_layoutSuspend == 1)
                PerformAutoScale(true, false);
            base.ResumeLayout();
            if (m_layoutSuspend == 0)
                this.Invalidate();
        }

        /// <summary>
        /// The factor goes into the first, the second or both arguments of Scale according to
        /// included and excluded, and an unused argument stays SizeF.Empty; ResumeLayout passes
        /// (true, false).
        /// </summary>
        private void PerformAutoScale(bool included, bool excluded)
        {
            bool suspended = false;

            try
            {

                // > Support auto scale mode for Dpi


                if (m_autoScaleMode == AutoScaleMode.Dpi)
                {
                    // Layout of the whole tree stays suspended while scaling and is resumed in
                    // finally even if Scale throws; the suspended flag keeps a non-Dpi call from
                    // resuming what it never suspended.
                    SuspendAllLayout(this);
                    suspended = true;

                    //performAutoScale includes or excludes self

                    SizeF includedFactor = SizeF.Empty;
                    SizeF excludedFactor = SizeF.Empty;
                    SizeF factor = this.AutoScaleFactor;

                    if (included)
                        includedFactor = factor;
                    if (excluded)
                        excludedFactor = factor;

                    // Scale
                    Scale(includedFactor, excludedFactor);

                    // Storing the current DPI as the reference makes the next factor 1: 96 stored
                    // and 144 current scale by 1.5 once, and later resumes compute 144 / 144 = 1.
                    m_autoScaleDimensions = CurrentAutoScaleDimensions;
                }
            }
            finally
            {
                if (suspended)
                    ResumeAllLayout(this);
            }

        }
        #endregion


        /// <summary>
        /// Autoscale Settings
        /// Auto scale mode for panel
        /// </summary>
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public AutoScaleMode AutoScaleMode
        {
            get { return m_autoScaleMode; }
            set
            {
                // Any mode other than None, Inherit or Dpi is rejected.
                if (value != AutoScaleMode.None 
                    && value != AutoScaleMode.Inherit
                    && value != AutoScaleMode.Dpi)
                        throw new ArgumentException();
                
                if (m_autoScaleMode != value)
                    m_autoScaleMode = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public SizeF AutoScaleDimensions
        {
            get { return m_autoScaleDimensions; }
            set
            {
                // Zero is accepted and, on both axes, turns scaling off; negative values throw.
                if ((value.Width < 0.0f) || (value.Height < 0.0f))
                    throw new ArgumentException();
                m_autoScaleDimensions = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SizeF CurrentAutoScaleDimensions
        {
            get
            {
                //always actual dpi height/width
                if (m_autoScaleMode == AutoScaleMode.Dpi)
                {
                    // Dpi mode returns the live device DPI; other modes return the stored
                    // dimensions, so AutoScaleFactor works out to 1 outside Dpi mode.
                    Size actual = Renvaren.Drawing.GraphicsEx.CurrentDpi;
                    return new SizeF(actual.Width, actual.Height);

                }
                else
                {
                    return m_autoScaleDimensions;
                }
            }

        }

        protected SizeF AutoScaleFactor
        {
            get
            {
                float factorW = 1.0f;
                float factorH = 1.0f;

                // Each axis divides current by stored dimensions; nothing stored leaves both
                // factors at 1.
                if (!m_autoScaleDimensions.IsEmpty)
                {
                    SizeF currDim = CurrentAutoScaleDimensions;

                    factorW = currDim.Width / (float)m_autoScaleDimensions.Width;
                    factorH = currDim.Height / (float)m_autoScaleDimensions.Height;

                }
                return new SizeF(factorW, factorH);
            }
        }
        internal override void SetDefaultAppearance(UIElementAppearance p, Themes.UIStyle style)
        {
            //none by def
        }
    }

    /// <summary>
    /// Values are set once in the constructor and only exposed through getters.
    /// </summary>
    public class UIScrollPositionChangedEvent : EventArgs
    {
        private Orientation m_orientation;
        private ScrollType m_type;
        private int m_newPos;

        public UIScrollPositionChangedEvent(ScrollType type, Orientation orientation, int newPos)
        {
            m_orientation = orientation;
            m_newPos = newPos;
            m_type = type;
        }

        public ScrollType ScrollType
        {
            get { return m_type; }
        }

        /// <summary>
        /// Gets orientation.
        /// </summary>
        /// <value>The orientation.</value>
        public Orientation Orientation
        {
            get { return m_orientation; }
        }

        /// <summary>
        /// Gets current position.
        /// </summary>
        /// <value>The current position.</value>
        public int CurrentPosition
        {
            get { return m_newPos; }
        }
    }
    /// <summary>
    /// Corner data lives in m_corner, created by the corner-style constructor or when a corner
    /// property is first changed; without it the radius reads 0 and the style All.
    /// </summary>
    public class UIRoundedBrush : UIBrush
    {
        public UIRoundedBrush()
            : base()
        {

        }
        ///<summary>
        ///Creates UIRoundedBrush with the specified Background Color
        ///
        ///</summary>
        ///<param name="bkgColor">Color to use as the Background.</param>
        public UIRoundedBrush(Color bkgColor)
            : base(bkgColor)
        {

        }
        ///<summary>
        ///Creates UIRoundedBrush with the specified Background Gradient
        ///
        ///</summary>
        ///<param name="gradient">Gradient to use as the Background</param>
        public UIRoundedBrush(Renvaren.Drawing.GradientColor gradient)
            : base(gradient)
        {

        }
        ///<summary>
        ///Creates UIRoundedBrush with the specified Background Image
        ///
        ///</summary>
        ///<param name="image">Image to use as the Background.</param>
        public UIRoundedBrush(Image image)
            : base(image)
        {

        }
        ///<summary>
        ///Creates UIRoundedBrush with the specified Background Color, Border
        ///Color and Border Thickness
        ///
        ///</summary>
        ///<param name="bkgColor">Color to use as the Background.</param>
        ///<param name="borderColor">Color to use as the Border Color.</param>
        ///<param name="borderThickness">Int32 value to use as the Border Thickness.</param>
        public UIRoundedBrush (Color bkgColor, Color borderColor, int borderThickness) : base(bkgColor,borderColor,borderThickness)
        {
            
        }

        /// <summary>
        /// The radius is narrowed to short, so values outside that range wrap; the base constructor
        /// used here is the parameterless one.
        /// </summary>
        public UIRoundedBrush(Renvaren.Drawing.RoundedCornerStyles cornerStyle, int cornerRadius)
        {
            m_corner = new RoundCorner((short)cornerRadius, cornerStyle);
        }
        
        /// <summary>
        /// Gets or sets the round corner radius.
        /// </summary>
        /// <value>The round corner radius.</value>
        [DefaultValue(0)]
        public int RoundedCornerRadius
        {
            get { return m_corner == null ? 0 : m_corner.m_radius; }
            set
            {
                if (RoundedCornerRadius != value)
                {
                    // An actual change clears NoRoundedCorners before storing the radius, narrowed
                    // to short as in the constructor, and reports CornerRadius.
                    m_flags &= ~BrushFlags.NoRoundedCorners;

                    if (m_corner == null)
                        m_corner = new RoundCorner();
                    m_corner.m_radius = (short)value;
                    OnPropertyChanged(BrushProperty.CornerRadius);
                }
            }
        }

        /// <summary>
        /// Gets or sets the round corner style.
        /// </summary>
        /// <value>The round corner style.</value>
        public Renvaren.Drawing.RoundedCornerStyles RoundedCornerStyles
        {
            get { return m_corner == null ? Renvaren.Drawing.RoundedCornerStyles.All : m_corner.m_style; }
            set
            {
                if (RoundedCornerStyles != value)
                {
                    if (m_corner == null)
                        m_corner = new RoundCorner();
                    m_corner.m_style = value;
                    OnPropertyChanged(BrushProperty.CornerStyle);
                }
            }
        }

        /// <summary>
        /// All is the implied default on both sides: a brush without corner data reads as All, is
        /// not serialized, and Reset returns to it.
        /// </summary>
        protected virtual bool ShouldSerializeRoundedCornerStyles()
        {
            return RoundedCornerStyles != Renvaren.Drawing.RoundedCornerStyles.All;
        }

        public virtual void ResetRoundedCornerStyles()
        {
            RoundedCornerStyles = Renvaren.Drawing.RoundedCornerStyles.All;
        }

    }
}
