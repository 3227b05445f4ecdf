using System;
using System.Drawing;

using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// UIElement appearance for individual element states.
	/// </summary>
	internal class UIElementAppearance : UIAppearance
	{
		/// <summary>
		/// 'Empty' appearance.
		/// </summary>
		public static readonly UIElementAppearance Invalid = new UIElementAppearance();

		/// <summary>
		/// Disabled state background and text.
		/// </summary>
		public UIAppearance Disabled;
        /// <summary>
       	/// Focused state background and text.
        /// </summary>
        public UIAppearance Focused;
		/// <summary>
		/// Pressed state background and text.
		/// </summary>
		public UIAppearance Pressed;

		/// <summary>
		/// Style of the element, that this appearance belongs to.
		/// </summary>
		public UIStyle Style;

		/// <summary>
		/// Stays Default until the internal setter changes it; only the getter and that setter
		/// touch it.
		/// </summary>
		private AppearanceStyle m_appearanceStyle = AppearanceStyle.Default;
        /// <summary>
        /// Cached largest border thickness over the Normal, Disabled and Pressed brushes; -1 means
        /// stale and forces a recompute on the next read.
        /// </summary>
        internal int m_maxAvailableBorder = -1;

		/// <summary>
		/// Default ctor.
		/// </summary>
		private UIElementAppearance() {}

		/// <summary>
		/// Ctor. for themes.
		/// </summary>
		/// <param name="owner">Parent element.</param>
		public UIElementAppearance(UIStyle owner):base(new UIBrush(), new UIText())
		{
			// The themes constructor starts with a new brush and text of its own, while the state
			// appearances stay null until first requested.
			Style = owner;
		}
		
		/// <summary>
		/// Copy ctor.
		/// </summary>
		/// <param name="src">Source appearance to copy from.</param>
		public UIElementAppearance(UIElementAppearance src):base(src,true)
		{
			// Style is shared by reference, but each existing state appearance is rebuilt through
			// the UIAppearance copy constructor, so states that were null stay null.
			Style = src.Style;
			if (src.Disabled != null)
				Disabled = new UIAppearance(src.Disabled, false);
			if (src.Focused != null)
				Focused = new UIAppearance(src.Focused, false);
			if (src.Pressed != null)
				Pressed = new UIAppearance(src.Pressed, false);
		}

        /// <summary>
        /// Any assigned value is ignored and only invalidates the cache, so the next read
        /// recomputes it.
        /// </summary>
        public int MaxAvailableBorder
        {
            get
            {
                // Negative thicknesses are clamped to 0, so a computed value is never below 0 and
                // the cache stays valid. For example, Normal 2, Disabled absent and Pressed 5 give
                // 5.
                if (m_maxAvailableBorder < 0)
                {
                    m_maxAvailableBorder = (m_brush != null) ? m_brush.BorderThickness : 0;
                    if (m_maxAvailableBorder < 0) m_maxAvailableBorder = 0;
                    int val;
                    // Focused is not included in the maximum; only Disabled and Pressed can raise
                    // it above the Normal border.
                    if (Disabled != null && Disabled.m_brush != null && (val = Disabled.m_brush.BorderThickness) > m_maxAvailableBorder)
                        m_maxAvailableBorder = val;
                    if (Pressed != null && Pressed.m_brush != null && (val = Pressed.m_brush.BorderThickness) > m_maxAvailableBorder)
                        m_maxAvailableBorder = val;
                }
                return m_maxAvailableBorder;
            }
            set
            {
                m_maxAvailableBorder = -1;
            }
        }

		/// <summary>
		/// Dispose owned resources.
		/// </summary>
		public override void Dispose()
		{
			// A null Normal brush marks an appearance that is empty or already disposed, such as
			// Invalid; in that case nothing is disposed, including the state appearances.
			if (m_brush != null)
			{
				base.Dispose();
				if (Disabled!=null)Disabled.Dispose();
				if (Focused!=null)Focused.Dispose();
				if (Pressed!=null)Pressed.Dispose();
			}
		}

	    public void Scale(float dx, float dy, bool bForce)
	    {
            // Skips scaling while the brush carries the ScaleCacheChanged flag, unless bForce is
            // set. A null brush always scales so that the states are still handled.
            if (m_brush == null || (m_brush.m_flags & BrushFlags.ScaleCacheChanged) == 0 || bForce)
	        {
	            DoScale(dx, dy, bForce);
                UIAppearance.Scale(ref Disabled, dx, dy, bForce);
                UIAppearance.Scale(ref Focused, dx, dy, bForce);
                UIAppearance.Scale(ref Pressed, dx, dy, bForce);
                // The border thicknesses scale along with the brushes, so the cached maximum has
                // to be recomputed.
                m_maxAvailableBorder = -1;
	        }
	    }	

		/// <summary>
		/// Create a copy of this object.
		/// </summary>
		/// <returns>New UIElementAppearance object with the same content.</returns>
		public UIElementAppearance Clone()
		{
			return new UIElementAppearance(this);
		}

		/// <summary>
		/// Move content of a source appearance to this one.
		/// </summary>
		/// <param name="src">Source appearance.</param>
		internal void Move(UIElementAppearance src)
		{
			// The base part moves first, then each state, and the border cache is invalidated last
			// because every brush may have changed.
			base.Move(src);
			UIAppearance.Move(ref Disabled, src.Disabled);
			UIAppearance.Move(ref Focused, src.Focused);
			UIAppearance.Move(ref Pressed, src.Pressed);
			m_maxAvailableBorder = -1;
		}

		/// <summary>
		/// Copy content of a source appearance to this one.
		/// </summary>
		/// <param name="src">Source appearance.</param>
		internal void Copy(UIElementAppearance src)
		{
			base.Copy(src);
			UIAppearance.Copy(ref Disabled, src.Disabled);
			UIAppearance.Copy(ref Focused, src.Focused);
			UIAppearance.Copy(ref Pressed, src.Pressed);
			m_maxAvailableBorder = -1;
		}

		/// <summary>
		/// A null brush is never written. With a style entry for propertyName, only a brush that
		/// differs from the style's brush is written; without a style or an entry, the brush is
		/// always written.
		/// </summary>
		internal bool ShouldSerialize(UIBrush brush, string propertyName)
		{
            if (UIBrushBase.IsNull(brush))
			{
				return false;
			}
			if (Style != null)
			{
				UIBrushStyle bstyle;
				if((bstyle = Style.GetBrushStyle(propertyName)) != null ) 
					return !brush.Equals(bstyle.Brush);
			} 
			return true;			
		}

        /// <summary>
        /// Restores the brush to the style's brush when one exists and otherwise makes it NULL.
        /// Either way the border cache goes stale.
        /// </summary>
        internal void Reset(UIBrush brush, string propertyName)
        {
	        if (Style != null) 
	        {
		        UIBrushStyle bstyle;
		        if((bstyle = Style.GetBrushStyle(propertyName)) != null ) 
			        brush.Copy(bstyle.Brush);
		        else
			        brush.MakeNULL();
	        } else
		        brush.MakeNULL();
	        m_maxAvailableBorder = -1;
        }

		/// <summary>
		/// Check, if the previously set background brush should be serialized.
		/// </summary>
		/// <param name="state">Element state, whose background is checked.</param>
		/// <returns>true if the background differs from the one specified by the element's style. false otherwise.</returns>
		public bool ShouldSerializeBrush(ElementState state)
		{
			// With no style there is nothing to compare against, so the brush always counts as
			// changed.
			if (Style == null) return true;

			UIAppearance A = this.Appearance(state);
			UIAppearance B = this.Style.UIBaseAppearance.Appearance(state);
			
			// Equal references cover the case where both are null as well as a state object shared
			// with the style.
			if (object.ReferenceEquals(A,B)) return false;					// if both appearances are null

			if (A!=null && B==null && A.m_brush != null && A.m_brush.IsEmpty) return false; // empty brusches not serialized

			if (A!=null && B!=null) 
			{
				UIBrush bA = A.m_brush;
				UIBrush bB = B.m_brush;
				if (bB == null) 
					bB = new UIBrush((short) -1);										// null values of brush and text are not serialized
				
				// Reaching here with A null and B present returns true, so an absent state that
				// the style defines counts as changed.
				if (bA!=null && bB!=null && bA.Equals(bB)) return false;
			}
			return true;
		}


		/// <summary>
		/// Set the background brush for the specified state from the style.
		/// </summary>
		/// <param name="state">Element state. Use BaseAppearance for state == ElementState.Normal.</param>
		public void SetBrushFromStyle(ElementState state)
		{
			UIAppearance A = Appearance(state);

			if (Style != null)
			{
				UIAppearance B;

				// A missing state appearance in the style counts the same as having no style, and
				// falls through to a reset.
				if ((B = Style.UIBaseAppearance.Appearance(state)) != null)
				{
					UIAppearance.CopyBrush(ref A, B);
					m_maxAvailableBorder = -1;
					return;
				}
			}
			// if the base style was null or the requested style doesn't exist,
			// the brush is reset
			UIAppearance.ResetBrush(A);
			m_maxAvailableBorder = -1;
		}

		/// <summary>
		/// Check, if the text specified in current appearance is differs from the correspondig text in the style.
		/// </summary>
		/// <param name="state">Element state, whose text is checked.</param>
		/// <returns>true if the text format references differ. false otherwise.</returns>
		public bool TextChanged(ElementState state)
		{
			// The same comparison rules as ShouldSerializeBrush, applied to text: a missing style
			// text compares as a new UIText.
			if (Style == null) return true;

			UIAppearance A = Appearance(state);
			UIAppearance B = Style.UIBaseAppearance.Appearance(state);

			if (object.ReferenceEquals(A, B)) return false;					//if both appearances are null
			if (A != null && B == null && A.m_text != null && A.m_text.IsEmpty) return false; //empty texts not serialized

			if (A!=null && B!=null) 
			{
				UIText tA = A.m_text;
				UIText tB = B.m_text;
				if (tB == null) tB = new UIText();				// null values of brush and text are not serialized
				if (tA!=null && tB!=null && tA.Equals(tB)) return false;
			}
			return true;
		}
		
		/// <summary>
		/// Set the text format reference for the specified state from the style.
		/// </summary>
		/// <param name="state">Element state. Use BaseAppearance for state == ElementState.Normal.</param>
		public void SetTextFromStyle(ElementState state)
		{
			UIAppearance A = Appearance(state);

			if (Style != null)
			{
				UIAppearance B;

				if ((B = Style.UIBaseAppearance.Appearance(state)) != null)
				{
					UIAppearance.CopyText(ref A, B);
					return;
				}
			}
			// if the base style was null or the requested style doesn't exist,
			// the reference to a text is nulled
			UIAppearance.ResetText(A);
		}

		/// <summary>
		/// Get <see cref="UIAppearance" /> for the give state without creating one.
		/// </summary>
		/// <param name="state">Requested element state.</param>
		/// <returns>An existing appearance corresponding to state. May return null.</returns>
		public UIAppearance Appearance(ElementState state)
		{
            // Any state other than Normal, Disabled or Focused maps to Pressed.
            switch (state)
            {
                case ElementState.Normal:
                    return this;
                case ElementState.Disabled:
                    return Disabled;
                case ElementState.Focused:
                    return Focused;
                default:
                    return Pressed;
            }
		}

		/// <summary>
		/// Get <see cref="UIAppearance" /> for the give state. Creates a new appearance for state if necessary.
		/// </summary>
		/// <param name="state">Requested element state.</param>
		/// <returns>An appeareance, corresponding to the required state. Creates a new appearance if none existed.</returns>
		public UIAppearance ValidAppearance(ElementState state)
		{
			// Creates the state appearance on first use, so callers that write to it never get
			// null. Normal is always this object.
			switch (state)
			{
				case ElementState.Normal:
					return this;
				case ElementState.Disabled:
					if (Disabled!=null)return Disabled;
					return (Disabled=new UIAppearance());
				case ElementState.Focused:
                    if (Focused != null) return Focused;
                    return (Focused = new UIAppearance());
				default:
					if (Pressed!=null)return Pressed;
					return (Pressed = new UIAppearance());
			}
		}

		/// <summary>
		/// Set the text <see cref="UIText" /> for the state.
		/// </summary>
		/// <param name="state">Element state to which the text should correspond.</param>
		/// <param name="txt">Text to set to the new appearance. May be null.</param>
		public void SetText(ElementState state, UIText txt)
		{
			// The text reference is stored as given, without copying; null is allowed.
			UIAppearance A = ValidAppearance(state);
			A.m_text = txt;
		}

		/// <summary>
		/// Set the background of all states to a transparent brush.
		/// </summary>
		public void SetTransparent()
		{
			ResetBrush();
			UIAppearance.ResetBrush(Disabled);
			UIAppearance.ResetBrush(Focused);
			UIAppearance.ResetBrush(Pressed);
			m_maxAvailableBorder = -1;
		}

		/// <summary>
		/// Set the background brush for the specified state.
		/// </summary>
		/// <param name="state">Element state, to which the brush will correspond.</param>
		/// <param name="stateBkgnd">Background brush.</param>
		public void SetBackground(ElementState state, UIBrush stateBkgnd)
		{
			UIAppearance A = ValidAppearance(state);
			// The brush is stored by reference, so changes made to it afterwards bypass the border
			// cache that is invalidated below.
			A.m_brush = stateBkgnd;
			m_maxAvailableBorder = -1;
		}

		public AppearanceStyle AppearanceStyle
		{
			get { return m_appearanceStyle; }
			internal set { m_appearanceStyle = value; }
		}

		internal void Write(UIWriter writer)
		{
			// Requires Style to be set, since it is dereferenced without a null check. Each state
			// is written against the style's matching state, which may be null.
			UIElementAppearance defAppearance = Style.UIBaseAppearance;
			Write(writer, defAppearance, ElementState.Normal);
			if (Disabled != null)
				Disabled.Write(writer, defAppearance.Disabled, ElementState.Disabled);
			if (Focused != null)
				Focused.Write(writer, defAppearance.Focused, ElementState.Focused);
			if (Pressed != null)
				Pressed.Write(writer, defAppearance.Pressed, ElementState.Pressed);
		}

		/// <summary>
		/// Unlike Write, no style is used for comparison, so every existing state is written in
		/// full.
		/// </summary>
		internal void WriteAll(UIWriter writer)
		{
			Write(writer, ElementState.Normal);
			if (this.Disabled != null)
				Disabled.Write(writer, ElementState.Disabled);
			if (Focused != null)
				Focused.Write(writer, ElementState.Focused);
			if (this.Pressed != null)
				Pressed.Write(writer, ElementState.Pressed);
		}
	}
}
