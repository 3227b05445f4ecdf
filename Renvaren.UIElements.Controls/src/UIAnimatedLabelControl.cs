/*
 * Wraps a UIAnimatedLabel element in a control. The constructor creates the element, passes it to
 * the UIElementControl base and keeps a typed reference to it. TextFormat, AnimationType,
 * AnimationSpeed, AnimationStarted and the reset, start and stop calls all forward to that
 * reference. Text is overridden only so it can carry the designer serialization attribute, and
 * both its accessors call the base.
 */
using System.ComponentModel;

namespace Renvaren.UIElements.Controls
{
    public class UIAnimatedLabelControl : UIElementControl
    {
        /// <summary>
        /// Typed reference to the element that was handed to the base, cast once here so the
        /// forwarding members need no cast.
        /// </summary>
        private UIAnimatedLabel m_animationText;

        public UIAnimatedLabelControl()
            : base(new UIAnimatedLabel())
        {
            m_animationText = (UIAnimatedLabel)(this.UIControl);
        }

        /// <summary>
        /// DesignerSerializationVisibility.Visible tells the designer to write this value out; the
        /// override adds no behaviour of its own.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        public string TextFormat
        {
            get { return m_animationText.TextFormat; }
            set { m_animationText.TextFormat = value; }
        }

        public AnimationType AnimationType
        {
            get { return m_animationText.AnimationType; }
            set { m_animationText.AnimationType = value; }
        }

        public int AnimationSpeed
        {
            get { return m_animationText.AnimationSpeed; }
            set { m_animationText.AnimationSpeed = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool AnimationStarted
        {
            get { return m_animationText.AnimationStarted; }
        }

        public void ResetTextPosition()
        {
            m_animationText.ResetTextPosition();
        }

        public bool StartAnimation()
        {
            return m_animationText.StartAnimation();
        }

        public bool StopAnimation()
        {
            return m_animationText.StopAnimation();
        }
    }
}
