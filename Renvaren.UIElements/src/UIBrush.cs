/*
 * Holds a brush's fill, which is a solid color, a gradient or an image, along with its border
 * color and thickness and its corner settings, and raises PropertyChanged when a setter actually
 * changes one of them. The data sits in fields from UIBrushBase plus two flag sets: m_flags
 * persists, and the PendingSizeChanged bit of m_tmpFlags suppresses the event while Reset, ReadXml
 * and Move rebuild the brush in several steps. Copy and Move each take two routes. Off WinCE they
 * go through the public setters, and each setter raises its own event. On WinCE they assign the
 * fields directly, and Copy then raises one BrushProperty.All event. Scale converts pixel values
 * once, with a flag for each value that prevents a second scaling unless the caller forces it.
 * ReadXml, ReadGradient, WriteXml and Write map the brush to a "Brush" element with attributes and
 * optional Gradient and Image child elements.
 */
namespace Renvaren.UIElements
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Xml;
	using System.ComponentModel;

	//***********************************************************************
	/// <summary>
	/// Class for drawing in Renvaren.UIRectangle.
	/// </summary>
    //-----------------------------------------------------------------------
    public class UIBrush : UIBrushBase, IDisposable, IUISerializable, ICloneable, ICopyable
	{
        //-----------------------------------------------------------------------
        /// <summary>
        /// PropertyChanged event handler.
        /// </summary>
        private UIBrushEventHandler m_eventPropertyChanged;

		/// <summary>
		/// Return if 2 brushes are visually equivalent. 
		/// Warning. If you call property changed explicitly (with different property 
		/// than brush is changed) the result is not synchronizes, because internal 
		/// objects are created lazy.
		/// </summary>
		/// <param name="obj">Compared object</param>
		/// <returns>True if the specified <b>Object</b> is equal to the current <see cref="Renvaren.UIElements.UIBrush"/>.</returns>
		//-----------------------------------------------------------------------
		public override bool Equals(object obj)
		{
			// A null argument or one that is not a UIBrush yields null here and compares unequal.
			UIBrush l_Compared = obj as UIBrush;
			if (l_Compared == null)
				return false;

            // Each image brush comparison calls Equals on the non-null side, so Equals never runs
            // on a null receiver.
            if (m_imageBrush != null)
            {
                if (!m_imageBrush.Equals(l_Compared.m_imageBrush))
                    return false;
            }
            else if (l_Compared.m_imageBrush != null)
            {
                if (!(l_Compared.m_imageBrush.Equals(m_imageBrush)))
                    return false;
            }   

			// A gradient that cannot draw is skipped, so a brush holding such a gradient and a
			// brush with no gradient are compared on their colors, border and corners alone.
			if (m_gradient!=null)
			{
				if (m_gradient.CanDraw)
				{
					if (!m_gradient.Equals(l_Compared.m_gradient))
						return false;
				}
			}
			else
			{
				if (l_Compared.m_gradient != null)
				{
					if (l_Compared.m_gradient.CanDraw)
					{
						if (!l_Compared.m_gradient.Equals(m_gradient))
							return false;
					}
				}
			}
			
			// The BackColor getter falls back to the gradient's StartColor when the solid brush is
			// empty, so the start colors of two gradients are checked here as well.
			if ( (this.BackColor != l_Compared.BackColor) || (this.BorderColor != l_Compared.BorderColor) )
				return false;
			// Thickness is compared without its display scaling. For example, a border of 4 that
			// Scale doubled to 8 reads back as 4 when the scale is 2, and so it equals an unscaled
			// border of 4.
			if (this.UnscaledBorderThickness != l_Compared.UnscaledBorderThickness)	
				return false;

			// Corners are compared last by the static RoundCorner.Equals, which receives both
			// fields as they are, null included.
			return RoundCorner.Equals(this.m_corner, l_Compared.m_corner);
		}
		//***********************************************************************
		/// <summary>
		/// Creates the exact copy of this object.
		/// </summary>
		/// <returns>The System.Object and UIBrush copy of this object.</returns>
        //-----------------------------------------------------------------------
		public object Clone()
		{
			// The copy constructor goes through Copy, so a clone follows the same
			// platform-dependent rules as Copy.
			return new UIBrush(this);
		}
		//***********************************************************************
		/// <summary>
		/// Creates a new instance of the <see cref="Renvaren.UIElements.UIBrush"/> class. 
		/// </summary>
        //-----------------------------------------------------------------------
		public UIBrush() : base()
		{
		}
		//***********************************************************************
		/// <summary>
		/// Creates a new instance of the <see cref="Renvaren.UIElements.UIBrush"/> class from the specified existing UIBrush. 
		/// </summary>
        //-----------------------------------------------------------------------
		public UIBrush(UIBrush src)
		{
			// On a freshly constructed brush no handlers are attached yet, so any events that Copy
			// raises reach no one.
			Copy(src);
		}
		//***********************************************************************
		/// <summary>
		/// Creates a new instance of the <see cref="Renvaren.UIElements.UIBrush"/> class for specified background color. 
		/// </summary>
        //-----------------------------------------------------------------------
		public UIBrush(Color bkgColor) : base()
		{
			// A color with zero alpha maps to the shared empty brush rather than allocating a
			// SolidBrush, which is what makes IsEmpty-style checks against m_emptyBrush work.
			m_brush = (bkgColor.A==0) ? m_emptyBrush: new SolidBrush(bkgColor);
			
			this.SetDelegates();
		}

        /// <summary>
        /// Builds the brush entirely from the reader's current element; see ReadXml.
        /// </summary>
        internal UIBrush(UIReader reader)
		{
			this.ReadXml(reader);
		}

		internal UIBrush(Int16 borderThickness)
		{
			// The thickness is stored as given and is not marked as scaled, so a later Scale call
			// will multiply it.
			m_borderThickness = borderThickness;

			// The border pen takes the system window-frame color, and the fill is left as
			// UIBrushBase initializes it.
			this.SetPen(SystemColors.WindowFrame); 
			this.SetDelegates();
		}
		//***********************************************************************
		/// <summary>
		/// Creates a new instance of the <see cref="Renvaren.UIElements.UIBrush"/> class for specified background, border color and border thickness.
		/// </summary>
        //-----------------------------------------------------------------------
		public UIBrush(Color bkgColor, Color borderColor, int borderThickness) : base()
		{
			m_brush = (bkgColor.A==0) ? m_emptyBrush: new SolidBrush(bkgColor);
			// The cast to Int16 truncates out-of-range values. For example, 70000 becomes 4464.
			m_borderThickness = (Int16)borderThickness;

			this.SetPen(borderColor); 
			this.SetDelegates();
		}
		//***********************************************************************
		/// <summary>
		/// Creates a new instance of the <see cref="Renvaren.UIElements.UIBrush"/> class with the specified Renvaren.Drawing.GradientColor.
		/// </summary>
        //-----------------------------------------------------------------------
		public UIBrush(Renvaren.Drawing.GradientColor gradient) : base()
		{
			m_gradient = gradient;				 
			this.SetDelegates();
		}

		//***********************************************************************
		/// <summary>
		/// Releases resources.
		/// </summary>
        //-----------------------------------------------------------------------
		public virtual void Dispose()
		{
			// Resets with event suppression and without notifying, releasing the solid brush and
			// the border pen unless they are the shared defaults.
			this.Reset(false, true);
		}
		//***********************************************************************
		/// <summary>
		/// Gets whether there aren't any parameters set in the brush.
		/// </summary>
		//-----------------------------------------------------------------------
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty 
		{ 
			get 
			{ 
				// Only the bits in BrushFlags.BrushMask count, so flags outside the mask, such as
				// scaling markers, do not make a brush non-empty.
				return ((m_flags & BrushFlags.BrushMask) == BrushFlags.None); 
			}
		}

		
		
		
		//***********************************************************************
		/// <summary>
		/// Gets or sets the opacity (0-255) of the background. Use 0 for transparent and 255 for opaque. If brush is an image, uses the Graphics.DrawImage with ImageAttributes.SetColorMatrix method.
		/// </summary>
		//-----------------------------------------------------------------------
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Opacity
		{
			// When the solid brush is empty this is the alpha of the gradient's StartColor, or 0
			// for no fill.
			get { return BackColor.A;}
			set
			{
				Color l_color = BackColor;
				if (l_color.A != value) 
				{	
					// Assigning BackColor discards any gradient, so setting Opacity on a gradient
					// brush turns it into a solid brush of the old start color with the new alpha.
					BackColor = Renvaren.Drawing.ColorEx.FromArgb(value, (int)l_color.R, (int)l_color.G, (int)l_color.B);
				}
			}
		}

		//***********************************************************************
		/// <summary>
		/// Gets or sets the background color or the gradient for drawing.
		/// </summary>
        //-----------------------------------------------------------------------
		public Color BackColor
		{
			get	
			{ 
				// The solid color wins over the gradient. Only when no solid color is set does the
				// gradient's start color stand in for the background.
				if (m_brush != m_emptyBrush)
					return m_brush.Color;

				if (m_gradient != null)
					return m_gradient.StartColor;

				return Color.Transparent;
			}
			set 
			{
				BrushProperty brushProp = BrushProperty.BackColor;
				// A solid color and a gradient are exclusive. The gradient is unsubscribed before
				// it is dropped so that its later changes no longer reach this brush, and Gradiend
				// is added to the reported properties.
				if (m_gradient != null)
				{
					brushProp |= BrushProperty.Gradiend;
					m_gradient.PropertyChanged -= this.OnGradientChanged;
					m_gradient = null;
				}

				// The event is raised only when SetBackBrush reports a change to the solid brush.
				if (this.SetBackBrush(value))
					OnPropertyChanged(brushProp);
			}
		}
		//***********************************************************************
		/// <summary>
		/// Determines whether to serialize BackColor.
		/// </summary>
		/// <returns>True if brush has changed or false</returns>
		//-----------------------------------------------------------------------
		protected internal virtual bool ShouldSerializeBackColor()
		{
			// Only the solid brush's alpha is checked, so a gradient's start color is never
			// serialized as BackColor.
			return m_brush.Color.A != 0;
		}
		//***********************************************************************
		/// <summary>
		/// Gets or sets the  gradient for drawing.
		/// </summary>
        //-----------------------------------------------------------------------
		public Renvaren.Drawing.GradientColor Gradient
		{
			get	
			{	
				// Reading Gradient creates and subscribes a horizontal gradient on demand. This is
				// why Copy and ReadXml can set its members directly, and why a plain read leaves
				// m_gradient non-null afterwards.
				if (m_gradient ==	null)
				{
					m_gradient = new Renvaren.Drawing.GradientColor(Drawing.FillDirection.Horizontal);
					m_gradient.PropertyChanged += this.OnGradientChanged;
				}
				return m_gradient; 
			}
			set
			{
				// Reassigning the same instance does nothing. Otherwise the old gradient is
				// unsubscribed and the new one subscribed, so only the current gradient forwards
				// its changes.
				if (m_gradient != value) 
				{
					if (m_gradient != null)
						m_gradient.PropertyChanged -= this.OnGradientChanged;
					m_gradient = value;

					if (m_gradient != null)
						m_gradient.PropertyChanged += this.OnGradientChanged;

					
					// This is checked here as well as in OnPropertyChanged so that batch
					// operations skip the call, and with it SetDelegates, entirely.
					if ((m_tmpFlags & BrushFlagsEx.PendingSizeChanged) == BrushFlagsEx.None)
						OnPropertyChanged(BrushProperty.Gradiend);
				}
			}
		}
		//***********************************************************************
		/// <summary>
		/// Determines whether to serialize Gradient.
		/// </summary>
		//-----------------------------------------------------------------------
		protected internal bool ShouldSerializeGradient()
		{
			// Both flags must be set. A brush that has a gradient which cannot draw does not
			// serialize it.
			const BrushFlags l_Gradient = BrushFlags.HasGradient | BrushFlags.CanDrawGradient;
			return  ((m_flags & l_Gradient) == l_Gradient);
		}
		//***********************************************************************
		/// <summary>
		/// Resets Gradient to the default value (null).
		/// </summary>
		//-----------------------------------------------------------------------
		public void ResetGradient()
		{
			// Routed through the setter, so the old gradient is unsubscribed and Gradiend is
			// reported.
			Gradient = null;
		}


        //----------------------------------------------------------------------- 
		const int m_defaultBorderThickness = -1;

		/// <summary>
		/// Gets or sets the thickness of the border.
		/// </summary>
        //-----------------------------------------------------------------------
		[DefaultValue(m_defaultBorderThickness)]
		public int BorderThickness
		{
			get	{ return m_borderThickness; }
			set 
			{
				// The setter also runs when the value is unchanged but ScaledBorder is set.
				// Reassigning the same number therefore marks it as unscaled and raises the event.
				if (m_borderThickness != (Int16)value || ((m_flags & BrushFlags.ScaledBorder) != BrushFlags.None))
				{
					// Any negative value becomes the default -1, which means no border. For
					// example, -5 is stored as -1.
					if (value < 0)
						value = m_defaultBorderThickness;
                    // A thickness assigned directly counts as unscaled, so a later Scale call will
                    // scale it.
                    m_flags = (BrushFlags)((int)m_flags & ~(int)BrushFlags.ScaledBorder);

					m_borderThickness = (Int16)value;

					OnPropertyChanged(BrushProperty.BorderThickness);
				}
			}
		}

		//***********************************************************************
		/// <summary>
		/// Gets or sets the borders color.
		/// </summary>
        //-----------------------------------------------------------------------
		public Color BorderColor
		{
			get	
			{			
				Color l_color = m_borderBrush.Color;
				return (l_color.A==0) ? Color.Transparent : l_color;
			}
			set
			{
				if (this.SetPen(value))
				{
					// Off WinCE a color change on a brush with no positive border thickness has no
					// visible effect and raises no event. On WinCE the event is always raised.
					if (System.Environment.OSVersion.Platform !=	PlatformID.WinCE	&& m_borderThickness <= 0)
						return;

					OnPropertyChanged(BrushProperty.BorderColor);
				}
			}
		}
		//***********************************************************************
		/// <summary>
		/// Gets or sets a value indicating whether border is scaled. Default is false. Unused.
		/// </summary>
		//-----------------------------------------------------------------------
		[	Obsolete("Use DisableBorderScale event instead."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DoNotScaleBorders 
		{
			// Forwards to DisableBorderScale, which holds the state.
			get { return DisableBorderScale; }
			set { DisableBorderScale = value; }
		}
		
		//***********************************************************************
		/// <summary>
		/// Gets or sets a value indicating whether border is scaled.
		/// </summary>
		//-----------------------------------------------------------------------
		[DefaultValue(false)]
		public bool DisableBorderScale
		{
			get { return (m_flags & BrushFlags.DisableBorderScale) != BrushFlags.None; } 
			set 
			{
				// Only a real change of the flag adjusts the thickness, so repeated assignments do
				// not divide or multiply again.
				if (this.DisableBorderScale != value)
				{
					if (value)
					{
						//disable scale
                        m_flags = (BrushFlags)((int)m_flags | (int)BrushFlags.DisableBorderScale);
					
						// A border that Scale has already enlarged is converted back to its
						// unscaled value, but only when the thickness is positive.
						if ((m_flags & BrushFlags.ScaledBorder) != BrushFlags.None && m_borderThickness > 0)
						{
                            m_flags = (BrushFlags)((int)m_flags & ~(int)BrushFlags.ScaledBorder);

							// For example, a scaled thickness of 6 with a horizontal factor of 1.5
							// becomes 4, and the cast truncates any fraction.
							m_borderThickness = (Int16)(m_borderThickness / Constants.ScaleFactor.Width);
							if ((m_tmpFlags & BrushFlagsEx.PendingSizeChanged) == BrushFlagsEx.None)
								OnPropertyChanged(BrushProperty.BorderThickness);
						}
					}
					else
					{
						//enable scale
                        m_flags = (BrushFlags)((int)m_flags & ~(int)BrushFlags.DisableBorderScale);
					
						// Re-enabling scaling multiplies the thickness only when ScaledBorder is
						// already set and the thickness is positive. Otherwise the next Scale call
						// applies the factor.
						if ((m_flags & BrushFlags.ScaledBorder) != BrushFlags.None && m_borderThickness > 0)
						{
                            m_flags = (BrushFlags)((int)m_flags | (int)BrushFlags.ScaledBorder);

							// The multiplication uses the same horizontal factor as the division
							// above. For example, 4 times 1.5 gives 6.
							m_borderThickness = (Int16)( m_borderThickness * Constants.ScaleFactor.Width);
							if ((m_tmpFlags & BrushFlagsEx.PendingSizeChanged) == BrushFlagsEx.None)
								OnPropertyChanged(BrushProperty.BorderThickness);
						}
					}
				}
			}
		}

		//***********************************************************************
		/// <summary>
		/// Sets background to (System.Drawing.Color.Transparent), background image to null and border thickness to 0.
		/// </summary>
        //-----------------------------------------------------------------------
		public virtual void MakeNULL()
		{
			// Because the event is not suppressed, handlers receive one event listing every
			// property that was reset.
			Reset(true, false);
		}
		//***********************************************************************
		/// <summary>
		/// Resets brush.
		/// </summary>
		/// <param name="bSendEvent">Sends <see cref="Renvaren.UIElements.UIBrush.PropertyChanged"/></param>
		/// <param name="bIsDisposing">Indicates if the brush is in Dispose procedure. If so the proprty gradient can be changed directly.</param>
        //-----------------------------------------------------------------------
		private BrushProperty Reset(bool bSendEvent, bool bIsDisposing)
		{
			// The event is suppressed when the caller asks for silence or is disposing. With
			// bSendEvent false, OnPropertyChanged below still runs SetDelegates but raises
			// nothing.
			if (!bSendEvent || bIsDisposing) 
				m_tmpFlags |= BrushFlagsEx.PendingSizeChanged;

			// ResetFill clears the solid color, the gradient and the image, and reports which of
			// them were visibly set.
			BrushProperty property = ResetFill();

			// BorderThickness is reported only if a border was actually drawn, meaning its
			// thickness was positive.
			if (m_borderThickness > 0)
				property |= BrushProperty.BorderThickness;
			m_borderThickness = m_defaultBorderThickness;
			// The shared default pen is never disposed. Only a pen owned by this brush is disposed
			// and then replaced by the default.
			if (m_borderBrush != m_defaultBorderBrush)
			{
				m_borderBrush.Dispose();
				m_borderBrush = m_defaultBorderBrush;
				property |= BrushProperty.BorderColor|BrushProperty.BrushByteWiseEquality;
			}

			// Corner radius and style are reported only when they differ from their defaults of a
			// zero radius and the All style.
			if (m_corner != null)
			{
				if (m_corner.m_radius > 0)
					property |=	BrushProperty.CornerRadius;
                if (m_corner.m_style != Drawing.RoundedCornerStyles.All)
					property |=	BrushProperty.CornerStyle;
				
				m_corner.Free();
				m_corner = null;
			}
			// While disposing, no event is attempted at all, so SetDelegates is not called either.
			if (property != BrushProperty.None && !bIsDisposing)
				OnPropertyChanged(property);
			
			// The suppression bit is cleared unconditionally, so a caller that set it beforehand,
			// as ReadXml does, must set it again.
			m_tmpFlags &= ~BrushFlagsEx.PendingSizeChanged;
			// Keeps only the upper eight bits of m_flags and clears the lower eight, after the
			// checks above have read the bits they need.
			m_flags &= (BrushFlags)0xFF00;
			
			return property;
		}

        //-----------------------------------------------------------------------
		/// <summary>
		/// Resets the background, border thickness and corner properties to default value.
		/// </summary>
		//-----------------------------------------------------------------------
		public BrushProperty Reset()
		{
			// Raises one combined PropertyChanged event and returns the same set of properties to
			// the caller.
			return Reset(true, false);
		}
		//-----------------------------------------------------------------------
		/// <summary>
		/// Resets the background color to (System.Drawing.Color.Transparent), background gradient to null and background image to null.
		/// </summary>
		//-----------------------------------------------------------------------
		public BrushProperty ResetFill()
		{
			BrushProperty property = BrushProperty.None;
			
			// The shared empty brush is never disposed. Only a brush owned by this object is
			// disposed and then swapped for the shared one.
			if (m_brush != m_emptyBrush)
			{
				property |= BrushProperty.BackColor;
				
				// SolidBrush is not immutable, inherits from Brush
 				m_brush.Dispose();
				m_brush = m_emptyBrush;
			}

			// Gradiend is reported only for a drawable gradient. Clearing it through the setter
			// unsubscribes it and, unless events are suppressed, raises its own event.
			if (m_gradient != null)
			{
				if (m_gradient.CanDraw)
					property |= BrushProperty.Gradiend;
				
				Gradient = null;
			}

            // The image brush updates m_flags itself as it clears, and its result tells whether
            // anything visible was removed.
            if (m_imageBrush != null)
            {
                if (m_imageBrush.ResetAll(ref m_flags))
                    property |= BrushProperty.Image;

                m_imageBrush = null;
            }

			// The gradient flags are cleared even when no gradient was present, keeping
			// ShouldSerializeGradient false after a reset.
			m_flags &= ~(BrushFlags.HasGradient | BrushFlags.CanDrawGradient);

			return property;
		}

		//***********************************************************************
		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current <see cref="Renvaren.UIElements.UIBrush"/></returns>
        //-----------------------------------------------------------------------
		public override int GetHashCode()
		{ 
			return base.GetHashCode();
		}

		//***********************************************************************
		/// <summary>
		/// Copies an object.
		/// </summary>
		//-----------------------------------------------------------------------
		public virtual void Copy(object obj)
		{
			// obj must be a non-null UIBrush, because the result of the as-cast is used without a
			// check.
			UIBrush l_Brush = obj as UIBrush;

			// Off WinCE every value goes through the public setters and raises its own event. The
			// WinCE branch copies the fields silently and raises a single event.
			if (!UIRectangle.WinCEPlatform)
			{
				// The source's image brush is copied into this brush's own, and without a source
				// image any local image is cleared.
				if (l_Brush.m_imageBrush != null)
					ImageBrush.Copy(l_Brush.m_imageBrush, ref m_flags);
				else if (m_imageBrush != null)
					ImageBrush.ResetAll(ref m_flags);

				// The values are copied one by one into this brush's own gradient, which the
				// Gradient getter creates if needed, rather than sharing the source's instance.
				if (l_Brush.m_gradient != null)
				{
					Renvaren.Drawing.GradientColor gradient = Gradient;
					
					gradient.EndColor = l_Brush.m_gradient.EndColor;
					gradient.FillDirection = l_Brush.m_gradient.FillDirection;
					gradient.MiddleColor1 = l_Brush.m_gradient.MiddleColor1;
					gradient.MiddleColor1Offset = l_Brush.m_gradient.MiddleColor1Offset;
					gradient.MiddleColor2 = l_Brush.m_gradient.MiddleColor2;
					gradient.MiddleColor2Offset = l_Brush.m_gradient.MiddleColor2Offset;
					gradient.StartColor = l_Brush.m_gradient.StartColor;
					gradient.VistaColor = l_Brush.m_gradient.VistaColor;

				}
				else if (m_gradient != null)
				{
					m_gradient.Reset();
				}


				// DisableBorderScale is applied before BorderThickness. The thickness setter then
				// clears ScaledBorder, so the copied value is stored as unscaled.
				DisableBorderScale = l_Brush.DisableBorderScale;
				BorderThickness = l_Brush.BorderThickness;
				// CopyColor reads the colors through TypeDescriptor, so a property provided by a
				// derived type or a custom descriptor takes precedence over the plain getter.
				BackColor = CopyColor(l_Brush, "BackColor", l_Brush.BackColor);
				BorderColor = CopyColor(l_Brush, "BorderColor", l_Brush.BorderColor);
			}
			else
			{
				// Silent reset, so the fields copied below start from the defaults.
				this.Reset(false, false);

				// The source flags are taken over wholesale, including the scaling markers, so
				// values it already scaled are not scaled again.
				m_flags = l_Brush.m_flags;
				
				if (l_Brush.m_imageBrush != null)
					ImageBrush.Copy(l_Brush.m_imageBrush, ref m_flags);
				// Only a drawable gradient is copied, into a new instance built from the source's
				// gradient.
				if (l_Brush.m_gradient != null && l_Brush.m_gradient.CanDraw)
					Gradient = new Drawing.GradientColor(l_Brush.m_gradient);
				
				// The source's raw solid color is used here, not its BackColor property, so a
				// gradient start color is not turned into a solid fill.
				SetBackBrush(l_Brush.m_brush.Color.A == 0 ? Color.Transparent : l_Brush.m_brush.Color);
				SetPen(l_Brush.m_borderBrush.Color);
				m_borderThickness = l_Brush.m_borderThickness;

				if (m_corner != null)
				{
					m_corner.Free();
					m_corner = null;
				}
				// The corner is rebuilt from the source's radius and style rather than shared.
				if (l_Brush.m_corner != null)
					m_corner = new RoundCorner(l_Brush.m_corner.m_radius, l_Brush.m_corner.m_style);

				// One event covers everything copied in this branch.
				OnPropertyChanged(BrushProperty.All);
			}
		}

		internal Int16 UnscaledBorderThickness
		{
			get 
			{			
                // Only a border that Scale enlarged while scaling was enabled is divided back. A
                // disabled or never-scaled border is returned as stored.
                if ((m_flags & (BrushFlags.ScaledBorder | BrushFlags.DisableBorderScale)) == BrushFlags.ScaledBorder)
					return (Int16)(m_borderThickness / Constants.X_DPIScale);	

				return m_borderThickness;
			}
		}

		/// <summary>
		/// Scales brush. For internal use only.
		/// </summary>
		/// <param name="dx">Horizontal factor.</param>
		/// <param name="dy">Vertical factor.</param>
		/// <param name="bForce">If true, bypass 'already scaled' flags.</param>
        //-----------------------------------------------------------------------
		internal void Scale(float dx, float dy, bool bForce) 
		{
            // Each value is scaled at most once unless bForce is set. The flag is set even when
            // there is nothing to scale, so a radius added later is left unscaled.
            if (bForce || (m_flags & BrushFlags.ScaledCornerRadius) == 0)
            {
                m_flags |= BrushFlags.ScaledCornerRadius;
                if (m_corner != null && m_corner.m_radius > 0)
                    m_corner.m_radius = (Int16)(dx * m_corner.m_radius);
            }

            // ScaledBorder is set even when DisableBorderScale prevents the multiplication, which
            // is what UnscaledBorderThickness relies on.
            if (bForce || (m_flags & BrushFlags.ScaledBorder) == 0)
            {
                m_flags |= BrushFlags.ScaledBorder;
                // Only positive thicknesses are scaled, and corner radius and border both use dx.
                // For example, a border of 2 with dx 1.5 becomes 3.
                if (m_borderThickness > 0 && (m_flags & BrushFlags.DisableBorderScale) == 0)
                    m_borderThickness = (Int16)(dx * m_borderThickness);
            }

            // Image repeat blocks are scaled per axis, X and Width by dx and Y and Height by dy.
            if (bForce || (m_flags & BrushFlags.ScaledRepeatBlockCenter) == 0)
            {
                m_flags |= BrushFlags.ScaledRepeatBlockCenter;
                if (m_imageBrush != null)
                {
                    Point l_point = m_imageBrush.m_imageBrushProperties.RepeatBlockCenter;
                    Size l_size = m_imageBrush.m_imageBrushProperties.RepeatBlockSize;
                    // Center coordinates change only when positive, and sizes only when greater
                    // than 1. For example, with dx 2 a width of 10 becomes 20, while a width of 1
                    // stays 1.
                    if (l_point.X > 0)
                        l_point.X = (int)(dx * l_point.X);
                    if (l_point.Y > 0)
                        l_point.Y = (int)(dy * l_point.Y);
                    if (l_size.Width > 1)
                        l_size.Width = (int)(dx * l_size.Width);
                    if (l_size.Height > 1)
                        l_size.Height = (int)(dy * l_size.Height);

                    m_imageBrush.m_imageBrushProperties.RepeatBlockCenter = l_point;
                    m_imageBrush.m_imageBrushProperties.RepeatBlockSize = l_size;
                }
            }
        }
		/// <summary>
		/// Moves src brush to this. For internal use only.
		/// </summary>
		/// <param name="src">Source brush.</param>
        //-----------------------------------------------------------------------
		internal void Move(UIBrush src)
		{
			// Silently releases this brush's current contents before taking over src's.
			Reset(false, true);

			// Ownership of the image brush and gradient passes to this brush, and src loses its
			// references so that the objects are not released twice.
			m_flags = src.m_flags;
			m_imageBrush = src.m_imageBrush;
			src.m_imageBrush = null;

			m_gradient = src.m_gradient;
			src.m_gradient = null;

			// Off WinCE the colors are re-created through the setters. Because the BackColor
			// setter drops any gradient, the moved gradient is saved first and restored
			// afterwards.
			if (!UIRectangle.WinCEPlatform)
			{
				Renvaren.Drawing.GradientColor l_gradient = m_gradient;
				this.BackColor = CopyColor(src, "BackColor", src.BackColor);
				m_gradient = l_gradient;
				this.BorderColor = CopyColor(src, "BorderColor", src.BorderColor);
				this.BorderThickness = src.BorderThickness;
			}
			else
			{
				// On WinCE the brush objects themselves are handed over without creating new ones.
				m_brush = src.m_brush;
				m_borderBrush = src.m_borderBrush;
				m_borderThickness = src.m_borderThickness;
			}
			// src is left with the shared empty brush, the default pen and the default thickness,
			// so disposing it later does not touch the objects that were moved.
			src.m_brush = m_emptyBrush;
			src.m_borderBrush = m_defaultBorderBrush;
			src.m_borderThickness = m_defaultBorderThickness;

			// The end state was assigned partly without setters, so SetDelegates runs once more
			// explicitly.
			SetDelegates();
		}


        //-----------------------------------------------------------------------
		/// <summary>
		/// Occurs when brush property on has changed.
		/// </summary>
		//-----------------------------------------------------------------------
		public event UIBrushEventHandler PropertyChanged
		{
			add {
				UIBrushEventHandler priorHandler;
				// Reads the current handler, builds the combined delegate and publishes it only if
				// the field still holds what was read, retrying when another thread got in
				// between.
				UIBrushEventHandler testHandler = m_eventPropertyChanged;
				do
				{
					priorHandler = testHandler;
					UIBrushEventHandler combinedHandler = (UIBrushEventHandler)MulticastDelegate.Combine(priorHandler, value);
					// CompareExchange returns the value it found. A mismatch with priorHandler
					// means the combination is stale and the loop repeats.
					testHandler = System.Threading.Interlocked.CompareExchange<UIBrushEventHandler>(ref m_eventPropertyChanged, combinedHandler, priorHandler);
				} while (testHandler != priorHandler);
			}
			remove{
				UIBrushEventHandler priorHandler;
				UIBrushEventHandler testHandler = m_eventPropertyChanged;
				do
				{
					priorHandler = testHandler;
					UIBrushEventHandler combinedHandler = (UIBrushEventHandler)MulticastDelegate.Remove(priorHandler, value);
					testHandler = System.Threading.Interlocked.CompareExchange<UIBrushEventHandler>(ref m_eventPropertyChanged, combinedHandler, priorHandler);
				} while (testHandler != priorHandler);
			}
		}

		//***********************************************************************
		/// <summary>
		/// Raises the <see cref="Renvaren.UIElements.UIBrush.PropertyChanged"/> event.
		/// </summary>
        //-----------------------------------------------------------------------
		protected internal virtual void OnPropertyChanged(BrushProperty property)
		{
			// SetDelegates runs even when the event is suppressed or has no handlers, so it stays
			// in step with every change.
			SetDelegates();
			// While PendingSizeChanged is set, changes accumulate without notification, and the
			// batch operation reports them afterwards or not at all.
			if (m_eventPropertyChanged != null && (m_tmpFlags & BrushFlagsEx.PendingSizeChanged) == BrushFlagsEx.None)
				m_eventPropertyChanged(this, new UIBrushEventArgs(property));
		}

		/// <summary>
		/// Gets whether a handler is attached to the PropertyChanged event.
		/// </summary>
		internal bool HasPropertyChangedEvent
		{
			get { return m_eventPropertyChanged != null; }
		}



		//***********************************************************************
		/// <summary>
		/// Reads from xml reader.
		/// </summary>
        //-----------------------------------------------------------------------
		public virtual void ReadXml(UIReader reader)
		{			
			// Captured before moving to the attributes, because once the reader sits on an
			// attribute it no longer describes the element itself.
			bool bIsEmptyElement = reader.IsEmptyElement;				 
			// Reset clears the suppression bit when it finishes, so the bit is set again on the
			// next line for the whole read.
			this.Reset(false, true);
			this.m_tmpFlags |= BrushFlagsEx.PendingSizeChanged;
			
			while (reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					// Attributes are applied in document order, so attributes after UseDefine
					// override values copied from the defined brush.
					case "UseDefine":
					{
						object l_obj = reader.GetStackObject(reader.Value);
						UIBrush l_brush = l_obj as UIBrush;
						if (l_brush!=null)
							Copy(l_brush);
						break;
					}
					case "BackColor":
						SetBackBrush(reader.ToColor(reader.Value));		
						break;
					case "BorderColor":
						SetPen(reader.ToColor(reader.Value)); 
						break;
					case "DoNotScaleBorders":		//July2006 - DoNotScaleBorders replaced by DisableBorderScale
					case "DisableBorderScale":
						DisableBorderScale = (Convert.ToInt32(reader.Value)==1);
						break;
					case "BorderThickness":
						// The thickness is stored raw. When the reader does not scale borders, it
						// is marked as already scaled so that Scale leaves it unchanged.
						m_borderThickness = (Int16)Convert.ToInt32(reader.Value);
						if (! reader.m_bScaleBorders ) m_flags |= BrushFlags.ScaledBorder;
						break;
					// The gradient attributes go through the Gradient getter, which creates a
					// horizontal gradient the first time one is needed.
					case "FillDirection":
						Gradient.FillDirection = (Drawing.FillDirection)Enum.Parse(typeof(Drawing.FillDirection), reader.Value, false);
						break;
					case "StartColor":
						Gradient.StartColor = reader.ToColor(reader.Value);
						break;
					case "MiddleColor1":
						Gradient.MiddleColor1 = reader.ToColor(reader.Value);
						break;
					case "MiddleColor2":
						Gradient.MiddleColor2 = reader.ToColor(reader.Value);
						break;
					case "EndColor":
						Gradient.EndColor = reader.ToColor(reader.Value);
						break;
					case "MiddleColor1Offset":
						Gradient.MiddleColor1Offset = Convert.ToInt32(reader.Value);
						break;
					case "MiddleColor2Offset":
						Gradient.MiddleColor2Offset = Convert.ToInt32(reader.Value);
						break;
					case "VistaColor":	
						Gradient = new Drawing.GradientColor(reader.ToColor(reader.Value), Drawing.FillDirection.Horizontal);
						break;
					case "Gradient":
					{
						// A value starting with '#' is an inline color and becomes a single-color
						// horizontal gradient. Any other value names an object defined earlier in
						// the reader.
						string s = reader.Value;
						// hack for old format
						if (s[0] == '#')
						{
							Gradient = new Drawing.GradientColor(reader.ToColor(s), Drawing.FillDirection.Horizontal);
						}
						else 
						{
							// A defined gradient is copied, so changes to this brush do not alter
							// the shared definition.
							object obj = reader.GetStackObject(reader.Value);
							if (obj is Drawing.GradientColor)
							{
								Drawing.GradientColor g = new Drawing.GradientColor((Drawing.GradientColor)obj);
								Gradient = g;
							}
						}
						break;
					}
				}
			}

			// An empty element has no children. Otherwise the child elements are read until the
			// first end element.
			if (! bIsEmptyElement)
			{
				while (reader.Read())
				{
					XmlNodeType type = reader.NodeType;
					if (type == XmlNodeType.Element)
					{
						string l_Str = reader.Name;
						// Only Gradient and Image child elements are recognized. An image brush is
						// assigned directly, without an event or flag update.
						if (l_Str == "Gradient")
							Gradient = ReadGradient(reader);
						else if (l_Str == "Image")
							m_imageBrush = UIImageBrush.Create(reader);
					}
					else if (type == XmlNodeType.EndElement)
						break;			
				}
			}

			// Only after the whole element has been read are events allowed again.
			m_tmpFlags &= ~BrushFlagsEx.PendingSizeChanged;
			SetDelegates();
		}
		internal static Renvaren.Drawing.GradientColor ReadGradient(UIReader reader)
		{
			string s;

			// A UseDefine attribute that resolves to a gradient takes precedence over every other
			// attribute. If it does not resolve, reading falls through to the attributes.
			if (!string.IsNullOrEmpty(s = reader.GetAttribute("UseDefine"))) 
			{
				object obj = reader.GetStackObject(s);
				if (obj is Drawing.GradientColor)
					return new Drawing.GradientColor((Drawing.GradientColor)obj);
			}

			// A VistaColor attribute yields a single-color gradient, horizontal unless
			// FillDirection says otherwise, and the remaining color attributes are ignored.
			if (! string.IsNullOrEmpty(s = reader.GetAttribute("VistaColor")))
			{
				Drawing.FillDirection l_VistaDirection = Drawing.FillDirection.Horizontal;
				Color l_VistaColor = reader.ToColor(s);
				if (! string.IsNullOrEmpty(s = reader.GetAttribute("FillDirection")))
					l_VistaDirection = (Drawing.FillDirection)Enum.Parse(typeof(Drawing.FillDirection), s, false);
				return new Drawing.GradientColor(l_VistaColor, l_VistaDirection); 
			}

			// The defaults match what Write omits: transparent colors, offsets of 50 and the
			// horizontal direction.
			Drawing.FillDirection	l_Direction = Drawing.FillDirection.Horizontal;
			Color	l_StartColor= Color.Transparent, 
				l_MiddleColor1 = Color.Transparent, 
				l_MiddleColor2 = Color.Transparent, 
				l_EndColor = Color.Transparent;
			int	l_MiddleColor1Offset = 50, 
				l_MiddleColor2Offset = 50;

			while (reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{

					case "FillDirection":
						l_Direction = (Renvaren.Drawing.FillDirection)Enum.Parse(typeof(Renvaren.Drawing.FillDirection),reader.Value,false);
						break;

					case "StartColor":
						l_StartColor = reader.ToColor(reader.Value);
						break;
					case "MiddleColor1":
						l_MiddleColor1 = reader.ToColor(reader.Value);
						break;
					case "MiddleColor2":
						l_MiddleColor2 = reader.ToColor(reader.Value);
						break;
					case "EndColor":
						l_EndColor = reader.ToColor(reader.Value);
						break;
					case "MiddleColor1Offset":
						l_MiddleColor1Offset = Convert.ToInt32(reader.Value);
						break;
					case "MiddleColor2Offset":
						l_MiddleColor2Offset = Convert.ToInt32(reader.Value);
						break;
				}
			}

			// When neither middle color is visible, the two-color constructor is used and the
			// offsets are ignored.
			if ((l_MiddleColor1.A == 0) && (l_MiddleColor2.A == 0))
				return new Drawing.GradientColor(l_StartColor,l_EndColor,l_Direction);
			else
				return new Drawing.GradientColor(l_StartColor,l_MiddleColor1,l_MiddleColor2,l_EndColor,l_MiddleColor1Offset,l_MiddleColor2Offset,l_Direction);
		}

		//***********************************************************************
		/// <summary>
		/// Writes to xml writer.
		/// </summary>
        //-----------------------------------------------------------------------
		public virtual void WriteXml(UIWriter writer, string name)				
		{
			// The name attribute is written only when name is non-null, so an anonymous brush can
			// be written inline.
			writer.WriteStartElement("Brush");
			if (name != null)
                writer.WriteAttributeString("Name", name);

			// The solid color is written only when it is visible, which matches
			// ShouldSerializeBackColor.
			if (m_brush.Color.A != 0)
                writer.WriteAttributeString("BackColor", TypeConverterEx.ColorToString(m_brush.Color));

			// DisableBorderScale is written only when true, so the value is always "1"; ReadXml
			// treats a missing attribute as false.
			if (DisableBorderScale)
                writer.WriteAttributeString("DisableBorderScale", DisableBorderScale ? "1" : "0");

			// Color and thickness are written together whenever either differs from its default,
			// so reading back restores both.
			if (m_borderBrush.Color != m_defaultBorderColor || m_borderThickness > 0)
			{
                writer.WriteAttributeString("BorderColor", TypeConverterEx.ColorToString(m_borderBrush.Color));
                writer.WriteAttributeString("BorderThickness", m_borderThickness.ToString());
			}

			// A drawable gradient takes precedence over an image, and the image is written only
			// when no such gradient exists. The flag tells WriteImage whether image serialization
			// is blocked.
			if (m_gradient != null && m_gradient.CanDraw)
				UIBrush.Write(writer, m_gradient);

            else if (m_imageBrush != null && m_imageBrush.m_image != null)
                m_imageBrush.WriteImage(writer, (m_flags&(BrushFlags.PreventImageSerialization)) != BrushFlags.None);
			
			writer.WriteEndElement();
		}
		internal static void Write(UIWriter writer, Renvaren.Drawing.GradientColor g)
		{
			writer.WriteStartElement("Gradient");
			// Horizontal is the reading default, so it is omitted.
			if (g.FillDirection != Renvaren.Drawing.FillDirection.Horizontal)
                writer.WriteAttributeString("FillDirection", g.FillDirection.ToString());

			// A visible VistaColor is written alone and matches the short form ReadGradient
			// accepts.
			if (g.VistaColor.A != 0)
			{
                // The colors are written as ARGB hex. For example, opaque red gives ToArgb
                // 0xFFFF0000 and the string "#FFFF0000".
                writer.WriteAttributeString("VistaColor", string.Format("#{0:X}", g.VistaColor.ToArgb()));
			}
			else if (g.MiddleColor1.A == 0 && g.MiddleColor2.A == 0)
			{
				// Zero-alpha colors are omitted and read back as Color.Transparent.
				if (g.StartColor.A != 0)
                    writer.WriteAttributeString("StartColor", string.Format("#{0:X}", g.StartColor.ToArgb()));
				if (g.EndColor.A != 0)
                    writer.WriteAttributeString("EndColor", string.Format("#{0:X}", g.EndColor.ToArgb()));
			}
			else
			{					
				if (g.StartColor.A != 0)
                    writer.WriteAttributeString("StartColor", string.Format("#{0:X}", g.StartColor.ToArgb()));
				if (g.MiddleColor1.A != 0)
                    writer.WriteAttributeString("MiddleColor1", string.Format("#{0:X}", g.MiddleColor1.ToArgb()));
				if (g.MiddleColor2.A != 0)
                    writer.WriteAttributeString("MiddleColor2", string.Format("#{0:X}", g.MiddleColor2.ToArgb()));
				if (g.EndColor.A != 0)
                    writer.WriteAttributeString("EndColor", string.Format("#{0:X}", g.EndColor.ToArgb()));
                // Offsets are written only in the four-color form and only when they differ from
                // ReadGradient's default of 50.
                if (g.MiddleColor1Offset != 50)
                    writer.WriteAttributeString("MiddleColor1Offset", g.MiddleColor1Offset.ToString());
                if (g.MiddleColor2Offset != 50)
                    writer.WriteAttributeString("MiddleColor2Offset", g.MiddleColor2Offset.ToString());
			}
			writer.WriteEndElement();
		}



		void OnGradientChanged(object sender, System.EventArgs e)
		{
			// Forwards any change inside the current gradient as a Gradiend property change of
			// this brush.
			this.OnPropertyChanged(BrushProperty.Gradiend);
		}


		private static Color CopyColor(UIBrush gc, string name, Color defaultColor)
		{
			// A name with no property descriptor falls back to defaultColor.
			PropertyDescriptor pd = TypeDescriptor.GetProperties(gc)[name];
			return (pd != null) ? (Color)pd.GetValue(gc) : defaultColor;
		}

		internal void SetBrush(object col, Color border, int thickness, bool bSendNtf)
		{
			// col must be either a GradientColor or a boxed Color; anything else fails the cast to
			// Color below.
			Renvaren.Drawing.GradientColor l_gradient = col as Renvaren.Drawing.GradientColor;

			// BorderColor is always reported because the pen is always reassigned.
			BrushProperty l_changedProp = BrushProperty.BorderColor;

			// Setting a fill this way always clears the image.
			if (m_imageBrush != null)
                m_imageBrush.ResetAll(ref m_flags);

			if (l_gradient != null) 
			{
				l_changedProp |= BrushProperty.Gradiend;

				this.SetBackBrush(Color.Transparent);
				// The background is cleared first and the gradient is then assigned straight to
				// the field, not through the Gradient setter.
				m_gradient = l_gradient;
			}
			else 
			{
				l_changedProp |= BrushProperty.BackColor;

				// For a solid color the existing gradient object is reset in place rather than
				// dropped.
				if (m_gradient != null) 				 
					m_gradient.Reset();				
				
				this.SetBackBrush((Color)col);
			}		

			SetPen(border);

			// A negative thickness leaves the current border unchanged, while zero or more
			// replaces it and marks it as unscaled.
			if ( thickness >= 0 ) 
			{	
				l_changedProp |= BrushProperty.BorderThickness;

				m_flags &= ~BrushFlags.ScaledBorder;
				m_borderThickness = (Int16)thickness;
			}

			// Without notification only SetDelegates runs, keeping it in step with the new fill
			// and pen.
			if (bSendNtf) 			
				OnPropertyChanged(l_changedProp);			
			else
				SetDelegates();			
		}


		//***********************************************************************
		/// <summary>
		/// Creates a new instance of the <see cref="Renvaren.UIElements.UIBrush"/> class with the specified background image.
		/// </summary>
        //-----------------------------------------------------------------------
		public UIBrush(Image image) : base()
		{
			// The image is stored through the ImageBrush accessor, and no event or scaling flag is
			// set here.
			ImageBrush.m_image = image;
		}
		/// <summary>
		/// True if the brush is Image brush.
		/// </summary>
		public static bool IsImageBrush(UIBrush b)
		{
			// The cast to object makes this a plain reference test for null. An image brush is
			// identified by the HasImage flag, not by the presence of m_imageBrush.
			return (((object)b != null) && 
				((b.m_flags & BrushFlags.HasImage) != BrushFlags.None));
		}

		//***********************************************************************
		/// <summary>
		/// Gets or sets the background image.
		/// </summary>
		//-----------------------------------------------------------------------
		public Image Image
		{
			get 
			{
				if (m_imageBrush == null)
					return null;

				return m_imageBrush.m_image;
			}
			set
			{			
				// The event is raised only when SetImage reports a change; it also keeps m_flags
				// up to date.
				if (ImageBrush.SetImage(value, ref m_flags))
					OnPropertyChanged(BrushProperty.Image);
			}
		}

		//***********************************************************************
		/// <summary>
		/// Determines whether to serialize Image.
		/// </summary>
		//-----------------------------------------------------------------------
		protected internal bool ShouldSerializeImage()
		{
			// An image is serialized only when one is set and image serialization is not blocked.
			return ((m_flags & BrushFlags.PreventImageSerialization) == BrushFlags.None) && m_imageBrush != null && m_imageBrush.m_image != null; 
		}

		/// <summary>
		/// Resets Image to the default value (null).
		/// </summary>
		public void ResetImage()
		{
			// No image brush means nothing to reset and no event.
			bool l_ResetImage = m_imageBrush != null && m_imageBrush.ResetImage(ref m_flags);
		
			if (l_ResetImage)
				OnPropertyChanged(BrushProperty.Image);

            // The serialization block is lifted even when no image was removed.
            m_flags = (BrushFlags)((int)m_flags & ~(int)BrushFlags.PreventImageSerialization);
		}

		/// <summary>
		/// Gets or sets whether the image is shared. Reduces footprint with images used on more places (buttons etc.)
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SharedImage 
		{
			get { return (m_flags & BrushFlags.SharedImage) != BrushFlags.None; }
			set
			{
				// Only the flag is toggled. No event is raised and no image is touched.
				if (value)
                    m_flags |= BrushFlags.SharedImage;
				else
                    m_flags &= ~BrushFlags.SharedImage;
			}
		}

		//***********************************************************************
		/// <summary>
		/// Gets or sets the image brush properties.
		/// </summary>
		//-----------------------------------------------------------------------
		public ImageBrushProperties ImageBrushProperties
		{
			get 
			{
				// Without an image brush this reports Empty rather than creating one.
				if (m_imageBrush == null)				
					return Renvaren.UIElements.ImageBrushProperties.Empty;
								    
				return m_imageBrush.m_imageBrushProperties;
			}
			set 
			{	
				// No event is raised and the scaling flag is left alone, so a later Scale call may
				// still scale the assigned values.
				ImageBrush.m_imageBrushProperties = value;
			}
		}
		//***********************************************************************
		/// <summary>
		/// Gets or sets the image brush properties. The image is not scaled (even the scale flag is not set).
		/// It is very important to set the brush scale FLAG later op, or the image will be falsely scaled _again_.
		/// </summary>
		//-----------------------------------------------------------------------
		internal void SetImageBrushPropertiesAsScaled(ImageBrushProperties value)
		{
			// The flag is set first so that Scale skips these already scaled values unless forced.
			m_flags |= BrushFlags.ScaledRepeatBlockCenter;
			
			ImageBrush.m_imageBrushProperties = value;			
		}

		//***********************************************************************
		/// <summary>
		/// Determines whether to serialize ImageBrushProperties.
		/// </summary>
		//-----------------------------------------------------------------------
		protected internal bool ShouldSerializeImageBrushProperties()
		{
            // Goes through the getter, so a brush without an image brush reports Empty and is not
            // serialized.
            return (m_flags & BrushFlags.PreventImageSerialization) == BrushFlags.None &&
                this.ImageBrushProperties.IsEmpty == false;
		}

		/// <summary>
		/// Resets ImageBrushProperties to the default value (Empty).
		/// </summary>
		public void ResetImageBrushProperties()
		{
			this.ImageBrushProperties = Renvaren.UIElements.ImageBrushProperties.Empty;
		}

		//***********************************************************************
		/// <summary>
		/// Gets or sets the image brush lyout.
		/// </summary>
        //-----------------------------------------------------------------------
        public ImageLayout ImageLayout
		{
			get 
			{
				if (m_imageBrush == null)				
					return UIElements.ImageLayout.Tile;
								    
				return m_imageBrush.m_imageLyout;
			}
			set 
			{	 
				// Tile is the default, so assigning it when there is no image brush does nothing
				// and avoids creating one.
				if (m_imageBrush == null && value == UIElements.ImageLayout.Tile)
					return;

				if (ImageBrush.m_imageLyout != value)
				{
					m_imageBrush.m_imageLyout = value;
					OnPropertyChanged(BrushProperty.ImageLayout);
				}
			}
		}
		//***********************************************************************
		/// <summary>
		/// Determines whether to serialize ImageLayout.
		/// </summary>
		//-----------------------------------------------------------------------
		protected internal bool ShouldSerializeImageLayout()
		{
			// Tile is not serialized because it is what the getter reports by default.
			return m_imageBrush != null && m_imageBrush.m_imageLyout != UIElements.ImageLayout.Tile;
		}

		/// <summary>
		/// Resets ImageLayout to the default value (UIElements.ImageLayout.Tile).
		/// </summary>
		public void ResetImageLayout()
		{
			ImageLayout = Renvaren.UIElements.ImageLayout.Tile;
		}

		/// <summary>
		/// Empty brush.
		/// </summary>
		//-----------------------------------------------------------------------
		public static readonly UIBrush Empty = new UIBrush();
	}
}
