using Renvaren.Drawing;
using System.Drawing;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Brush that adds corner radius and style. The corner object is created only when a corner
	/// property is first set.
	/// </summary>
	public class UIRoundedBrush : UIBrush
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UIRoundedBrush"/> class.
		/// </summary>
		public UIRoundedBrush()
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIRoundedBrush"/> class.
		/// </summary>
		/// <param name="bkgColor">Color of the BKG.</param>
		public UIRoundedBrush(Color bkgColor) : base(bkgColor)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIRoundedBrush"/> class.
		/// </summary>
		/// <param name="gradient">The gradient.</param>
		public UIRoundedBrush(GradientColor gradient) : base(gradient)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIRoundedBrush"/> class.
		/// </summary>
		/// <param name="image">The image.</param>
		public UIRoundedBrush(Image image) : base(image)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIRoundedBrush"/> class.
		/// </summary>
		/// <param name="bkgColor">Color of the BKG.</param>
		/// <param name="borderColor">Color of the border.</param>
		/// <param name="borderThickness">The border thickness.</param>
		public UIRoundedBrush(Color bkgColor, Color borderColor, int borderThickness)
			: base(bkgColor, borderColor, borderThickness)
		{}

		public UIRoundedBrush(RoundedCornerStyles cornerStyle, int cornerRadius)
		{
			m_corner = new RoundCorner((short)cornerRadius, cornerStyle);
		}

		/// <summary>
		/// Gets or sets the rounded corner radius.
		/// </summary>
		/// <value>
		/// The rounded corner radius.
		/// </value>
		[DefaultValue (0)]
		public int RoundedCornerRadius
		{
			// With no corner object, the radius reads as 0 and the style reads as Rounded, which
			// matches the serialization defaults.
			get { return m_corner != null ? m_corner.m_radius : (short)0; }
			set
			{
				if(RoundedCornerRadius != value)
				{
					// Clearing DontInvalidate makes a radius change invalidate the brush; the
					// style setter does not clear it.
					m_flags &= ~BrushFlags.DontInvalidate; // clean flag

					if(m_corner == null)
						m_corner = new RoundCorner();

					// The radius is stored as a short, so values outside the short range wrap.
					m_corner.m_radius = (short)value;
					OnPropertyChanged(BrushProperty.CornerRadius);
				}
			}
		}

		/// <summary>
		/// Gets or sets the rounded corner styles.
		/// </summary>
		/// <value>
		/// The rounded corner styles.
		/// </value>
		public RoundedCornerStyles RoundedCornerStyles
		{
			get { return m_corner != null ? m_corner.m_style : RoundedCornerStyles.All; }
			set
			{
				if(RoundedCornerStyles != value)
				{
					if(m_corner == null)
						m_corner = new RoundCorner();
					m_corner.m_style = value;
					OnPropertyChanged(BrushProperty.CornerStyle);
				}
			}
		}

		protected virtual bool ShouldSerializeRoundedCornerStyles()
		{
			return RoundedCornerStyles != RoundedCornerStyles.All;
		}

		public virtual void ResetRoundedCornerStyles()
		{
			RoundedCornerStyles = RoundedCornerStyles.All;
		}
	}
}
