using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a base class for structure pages
	/// </summary>
	public class OptionBasePage : OptionLabel
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public OptionBasePage() : base(null) { }
		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="title">Sets the Title</param>
		public OptionBasePage(string title) : base(title) { }
		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="type">Sets the Type</param>
		/// <param name="title">Sets the Title</param>
		/// <param name="subtitle">Sets the Subtitle</param>
		public OptionBasePage(OptionLabelType type, string title, string subtitle)
			: base(type, title, subtitle) { }
		/// <summary>
		/// Draws custom controls on the right. 
		/// </summary>
		protected internal override void DrawRightControl(UIPaintEventArgs e, Rectangle rect, Point pos)
		{
			Bitmap img = ArrowBitmap;
			if (img != null)
			{
				int h = rect.Height;
				int imgw = img.Width, imgh = img.Height;
				// The margin is DPI-scaled so the arrow keeps the same physical spacing from the
				// right edge.
				int rightMargin = Constants.DPIScaleX(5);
				// The arrow is centred vertically within rect.
				Rectangle rectImg = new Rectangle(rect.Right - imgw - rightMargin, rect.Top + ((h - imgh) / 2), imgw, imgh);
				GraphicsEx.DrawImageEx(e.Graphics, img, rectImg, 0, 0, imgw, imgh, null);
			}
		}
        private Bitmap m_actionImage;

        /// <summary>
        /// Get or Set the page indicator image. 
        /// </summary>
        public virtual Bitmap ArrowBitmap
        {
            get
            {
                if (m_actionImage == null)
                    ArrowBitmap = UIThemeManager.CurrentTheme.LoadImage(ResourceImagesName.ArrowRight);
                return m_actionImage;
            }
            set
            {
                m_actionImage = value;
                Invalidate();
            }
        }

        protected bool ShouldSerializeArrowBitmap()
        {
            // The image is serialized only when it differs from the theme's default arrow. The
            // check compares references.
            return m_actionImage != null && m_actionImage != UIThemeManager.CurrentTheme.LoadImage(ResourceImagesName.ArrowRight);
        }

        internal OptionBasePage m_parent;
		internal UIScrollView m_scrollView;
		internal Point m_lastScrollPos = Point.Empty;

		/// <summary>
		/// Returns the form that shows the page; null by default.
		/// </summary>
		protected internal virtual UIBaseForm GetForm(UIOptionView view) { return null; }
    }
}
