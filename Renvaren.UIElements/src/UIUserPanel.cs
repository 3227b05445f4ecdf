using System;
using System.Drawing;
using System.ComponentModel;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Implements an user defined container and gives it DPI scale abilities.
    /// </summary>
    public class UIUserPanel : UIPanel
    {
        private SizeF m_autoScaleDimensions = SizeF.Empty;
        private AutoScaleMode m_autoScaleMode = AutoScaleMode.Inherit;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UIUserPanel()
            : base()
        {
        }

        /// <summary>
        /// Resumes the layout and performs the auto scaling when the outermost layout suspension ends.
        /// </summary>
        public override void ResumeLayout()
        {
            // A count of 1 means this call ends the outermost suspension, so scaling runs once,
            // just before the base class drops the count to 0.
            if (m_layoutSuspend == 1)
                PerformAutoScale(true, false);

            base.ResumeLayout();

            // Repaints only once layout is fully resumed; nested resumes skip it.
            if (m_layoutSuspend == 0)
                Invalidate();
        }

        private void PerformAutoScale(bool included, bool excluded)
        {
            bool self = false;
            try
            {
                if (m_autoScaleMode == AutoScaleMode.Dpi)
                {
                    SuspendAllLayout(this);
                    // Records that layout was suspended here, so the finally block resumes it only
                    // in that case, even if Scale throws.
                    self = true;

                    SizeF inc = SizeF.Empty;
                    SizeF exc = SizeF.Empty;
                    SizeF scale = AutoScaleFactor;

                    // Here the factor is passed as the included argument and the excluded argument
                    // stays empty, because ResumeLayout calls this with (true, false).
                    if (included)
                        inc = scale;
                    if (excluded)
                        exc = scale;

                    Scale(inc, exc);
                    // Storing the current dimensions makes the next factor 1, so a later resume
                    // does not scale the content a second time.
                    m_autoScaleDimensions = CurrentAutoScaleDimensions;
                }
            }
            finally
            {
                if (self)
                    ResumeAllLayout(this);
            }
        }

        /// <summary>
        /// Gets or sets the mode in which the UIControl auto-scales.
        /// </summary>
        /// <remarks>
        /// Only the Inherit, Dpi and None modes are supported.
        /// In the Dpi mode, the UIControl is scaled when the layout is resumed,
        /// using the value specified by the AutoScaleDimensions property as a base for the proportional scaling.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AutoScaleMode AutoScaleMode
        {
            get
            {
                return m_autoScaleMode;
            }
            set
            {
                // Only these three modes are accepted; any other value throws.
                if (value != AutoScaleMode.Inherit &&
                    value != AutoScaleMode.Dpi &&
                    value != AutoScaleMode.None)
                    throw new ArgumentException();

                if (m_autoScaleMode != value)
                {
                    m_autoScaleMode = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the size the UIControl was designed to with the current font and resolution.
        /// </summary>
        /// <remarks>
        /// In conjunction with the AutoScaleMode property, the AutoScaleDimensions property allows the UIControl to automatically scale its size and content
        /// when the resolution changes.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SizeF AutoScaleDimensions
        {
            get
            {
                return m_autoScaleDimensions;
            }
            set
            {
                // Zero is allowed and counts as unset: AutoScaleFactor then returns 1.
                if (value.Width < 0 || value.Height < 0)
                    throw new ArgumentException();

                m_autoScaleDimensions = value;
            }
        }

        /// <summary>
        /// Gets the values the UIControl is currently using for auto scaling.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SizeF CurrentAutoScaleDimensions
        {
            get
            {
                // In Dpi mode the live screen DPI is the current value; in other modes it equals
                // the designed dimensions, which gives a factor of 1.
                if (m_autoScaleMode == AutoScaleMode.Dpi)
                {
                    Size dpi = GraphicsEx.CurrentDpi;
                    return new SizeF(dpi.Width, dpi.Height);
                }

                return m_autoScaleDimensions;
            }
        }

        /// <summary>
        /// Gets the auto scale factor of the UIControl.
        /// </summary>
        protected SizeF AutoScaleFactor
        {
            get
            {
                float fw = 1, fh = 1;
                // With no designed dimensions there is no base to compare against, so the factor
                // stays 1 x 1.
                if (!m_autoScaleDimensions.IsEmpty)
                {
                    SizeF cur = this.CurrentAutoScaleDimensions;
                    // For example, designed at 96 and running at 192 DPI gives a factor of 2.
                    fw = cur.Width / m_autoScaleDimensions.Width;
                    fh = cur.Height / m_autoScaleDimensions.Height;
                }

                return new SizeF(fw, fh);
            }
        }

        /// <summary>
        /// Internal.
        /// </summary>
        /// <param name="p">The default appearance.</param>
        /// <param name="style">The style.</param>
        internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
        {
        }
    }
}
