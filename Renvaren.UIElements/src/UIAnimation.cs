using Renvaren.UIElements.Effects;

namespace Renvaren.UIElements {
    /// <summary>This class represents static methods used to show/hide/exchange UI elements by definning animation behavior.</summary>
    public class UIAnimation {
        private static IEffectMath m_effectMath = new LinearFunc(1.0f);
        private static int m_animDelay = 300;

        /// <summary>Gets/sets the object which provides IEffectMath implementation</summary>
        /// <remarks>Animation sequence is calculated in pre-defined time intervals. Each effect should have math class derived from IEffectMath interface which is used to calculate animation sequence.</remarks>
        public static IEffectMath DefaultEffectMath {
            get { return m_effectMath; }
            set { m_effectMath = value; }
        }

        /// <summary>Gets/sets the duration of the default animation effect.</summary>
        public static int DefaultAnimationDelay {
            get { return m_animDelay; }
            // Negative durations are stored as 0, and a duration of 0 makes every Show, Hide and
            // Exchange switch without animating.
            set { if(value < 0) value = 0; m_animDelay = value; }
        }

        /// <summary>
        /// Move and Push share one effect each, because in an exchange both elements slide.
        /// Undefined and any unlisted value return null.
        /// </summary>
        private static IAnimationEffect CreateAnimation(AnimationEffect type) {
            switch(type) {
                case AnimationEffect.MoveLeft:
                case AnimationEffect.PushLeft:
                    return new PushLeftAnimationEffect();
                case AnimationEffect.MoveRight:
                case AnimationEffect.PushRight:
                    return new PushRightAnimationEffect();
                case AnimationEffect.MoveUp:
                case AnimationEffect.PushUp:
                    return new PushUpAnimationEffect();
                case AnimationEffect.MoveDown:
                case AnimationEffect.PushDown:
                    return new PushDownAnimationEffect();
                case AnimationEffect.CoverLeft:
                    return new CoverLeftAnimationEffect();
                case AnimationEffect.CoverRight:
                    return new CoverRightAnimationEffect();
                case AnimationEffect.CoverUp:
                    return new CoverUpAnimationEffect();
                case AnimationEffect.CoverDown:
                    return new CoverDownAnimationEffect();
                case AnimationEffect.UncoverLeft:
                    return new UncoverLeftAnimationEffect();
                case AnimationEffect.UncoverRight:
                    return new UncoverRightAnimationEffect();
                case AnimationEffect.UncoverUp:
                    return new UncoverUpAnimationEffect();
                case AnimationEffect.UncoverDown:
                    return new UncoverDownAnimationEffect();
                case AnimationEffect.AlphaBlend:
                    return new AlphaBlendAnimationEffect();
            }
            return null;
        }

        /// <summary>
        /// For show and hide, Move effects become Cover when showing and Uncover when hiding,
        /// because there is no second element to push out. Every other effect maps the same way as
        /// in an exchange.
        /// </summary>
        private static IAnimationEffect CreateShowHideAnimation(AnimationEffect type, bool bShow) {
            switch(type) {
                case AnimationEffect.MoveLeft:
                    if(bShow) return new CoverLeftAnimationEffect();
                    return new UncoverLeftAnimationEffect();
                case AnimationEffect.MoveRight:
                    if(bShow) return new CoverRightAnimationEffect();
                    return new UncoverRightAnimationEffect();
                case AnimationEffect.MoveUp:
                    if(bShow) return new CoverUpAnimationEffect();
                    return new UncoverUpAnimationEffect();
                case AnimationEffect.MoveDown:
                    if(bShow) return new CoverDownAnimationEffect();
                    return new UncoverDownAnimationEffect();
            }
            return CreateAnimation(type);
        }

        /// <summary>
        /// Shared body of Show and Hide; bShow selects the direction. Asking for the state the
        /// element already has does nothing, so repeated calls never replay an animation.
        /// </summary>
        private static void Show(bool bShow, UIElement e, AnimationEffect effect, IEffectMath effectMath, int duration) {
            if(bShow == e.Visible)
                return;
            UIElement parent = e.Parent;
            // Animates only when there is a positive duration, a defined effect and a visible
            // parent that has a container to paint; otherwise the visibility is set directly with
            // no animation.
            if(duration > 0 && effect != AnimationEffect.Undefined && parent != null && parent.Visible && parent.ElementContainer != null) {
                // Updates the container first, so the source scene captured next is the current
                // screen and not an unpainted frame.
                parent.ElementContainer.Update();
                using(ElementAnimationHelper animeHelp = new ElementAnimationHelper(parent, e.Bounds)) {
                    // Order matters: capture the scene with the old visibility, flip Visible, then
                    // capture again. Swapping these steps would capture the same scene twice.
                    animeHelp.SaveBufferAsSourceScene();
                    e.Visible = bShow;
                    animeHelp.SaveBufferAsDestinationScene();
                    IAnimationEffect anime = CreateShowHideAnimation(effect, bShow);
                    animeHelp.DoAnimation(anime, duration, effectMath);
                    anime = null;
                }
            } else {
                e.Visible = bShow;
            }
        }

        /// <summary>
        /// 	<para>Shows the element using animation.</para>
        /// </summary>
        /// <param name="e">Element to show.</param>
        /// <param name="effect">Animation type effect.</param>
        /// <param name="effectMath">Animation effect math type.</param>
        /// <param name="duration">Animation delay.</param>
        public static void Show(UIElement e, AnimationEffect effect, IEffectMath effectMath, int duration) {
            Show(true, e, effect, effectMath, duration);
        }

        /// <summary>
        /// 	<para>Shows the element using animation.</para>
        /// </summary>
        /// <param name="e">Element to show.</param>
        /// <param name="effect">Animation type effect.</param>
        public static void Show(UIElement e, AnimationEffect effect) {
            Show(true, e, effect, m_effectMath, m_animDelay);
        }

        /// <summary>
        /// 	<para>Shows the element using animation.</para>
        /// </summary>
        /// <param name="e">Element to show.</param>
        public static void Show(UIElement e) {
            // The single-argument overloads default to AlphaBlend and use the shared effect math
            // and delay.
            Show(true, e, AnimationEffect.AlphaBlend, m_effectMath, m_animDelay);
        }

        /// <summary>
        /// 	<para>Hides the element using animation.</para>
        /// </summary>
        /// <param name="e">Element to hide.</param>
        /// <param name="effect">Animation type effect.</param>
        /// <param name="effectMath">Animation effect math type.</param>
        /// <param name="duration">Animation delay.</param>
        public static void Hide(UIElement e, AnimationEffect effect, IEffectMath effectMath, int duration) {
            Show(false, e, effect, effectMath, duration);
        }

        /// <summary>
        /// 	<para>Hides the element using animation.</para>
        /// </summary>
        /// <param name="e">Element to hide.</param>
        /// <param name="effect">Animation type effect.</param>
        public static void Hide(UIElement e, AnimationEffect effect) {
            Show(false, e, effect, m_effectMath, m_animDelay);
        }

        /// <summary>
        /// 	<para>Hides the element using animation.</para>
        /// </summary>
        /// <param name="e">Element to hide.</param>
        public static void Hide(UIElement e) {
            Show(false, e, AnimationEffect.AlphaBlend, m_effectMath, m_animDelay);
        }

        /// <summary>
        /// 	<para>Switches two elements using animation.</para>
        /// </summary>
        /// <param name="e1">Source element.</param>
        /// <param name="e2">Destination element.</param>
        /// <param name="effect">Animation type effect.</param>
        /// <param name="effectMath">Animation effect math type.</param>
        /// <param name="duration">Animation delay.</param>
        public static void Exchange(UIElement e1, UIElement e2, AnimationEffect effect, IEffectMath effectMath, int duration) {
            // Uses e1's parent for the capture area. The animation runs only when e2 belongs to
            // that same parent.
            UIElement parent = e1.Parent;
            // Returns early only when e1 is already hidden and e2 already shown; every other
            // starting state continues to the swap.
            if(!e1.Visible && e2.Visible)
                return;
            // e2 takes e1's grid cell and layout, so it lands exactly where e1 was, both when
            // animated and when not.
            e2.GridLocation = e1.GridLocation;
            e2.Layout = e1.Layout;
            if(duration > 0 && effect != AnimationEffect.Undefined && parent != null && parent.ElementContainer != null && parent.Visible && e2.Parent == parent) {
                parent.ElementContainer.Update();
                using(ElementAnimationHelper animeHelp = new ElementAnimationHelper(parent, e1.Bounds)) {
                    // If either scene capture fails, the visibility swap still happens. When the
                    // source capture fails, the code falls through to the plain swap below; when
                    // the destination capture fails, it returns after swapping without animating.
                    if(animeHelp.SaveBufferAsSourceScene()) {
                        e1.Visible = false;
                        e2.Visible = true;
                        if(animeHelp.SaveBufferAsDestinationScene()) {
                            IAnimationEffect anime = CreateAnimation(effect);
                            animeHelp.DoAnimation(anime, duration, effectMath);
                            anime = null;
                        }
                        return;
                    }
                }
            }
            e1.Visible = false;
            e2.Visible = true;
        }

        /// <summary>
        /// 	<para>Switches two elements using animation.</para>
        /// </summary>
        /// <param name="e1">Source element.</param>
        /// <param name="e2">Destination element.</param>
        /// <param name="effect">Animation type effect.</param>
        public static void Exchange(UIElement e1, UIElement e2, AnimationEffect effect) {
            Exchange(e1, e2, effect, m_effectMath, m_animDelay);
        }
    }
}
