using System;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

namespace Renvaren.Drawing
{
    /// <summary>Enables objects to suport custom background image.</summary>
    /// <example>
    /// In this example ListBoxItem supports custom rendering of background using the BackgroundImage property.
    /// <code>
    /// public class ListBoxItem : IDrawBackground
    /// {
    /// 	private BackgroundImage m_backgroundImage = new BackgroundImage();
    /// 
    /// 	#region IDrawBackground Members
    /// 
    /// 	void IDrawBackground.DrawBackground( Graphics gr, Rectangle rect )
    /// 	{
    /// 		m_backgroundImage.Draw( gr, rect );
    /// 	}
    /// 
    /// 	public event EventHandler BackgroundInvalidated;
    /// 
    /// 	#endregion
    /// 
    /// 	void InvalidateBackground()
    /// 	{
    /// 		if( BackgroundInvalidated != null )
    /// 		{
    /// 			BackgroundInvalidated( this, null );
    /// 		}	
    /// 	}
    /// 	public BackgroundImage BackgroundImage
    /// 	{
    /// 		get
    /// 		{
    /// 			return m_backgroundImage;
    /// 		}
    /// 	}
    /// 
    /// }
    /// </code></example>
    [SuppressMessage( "Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "It is draw background interface." )]
    public interface IDrawBackground
    {
        /// <summary>
        /// Draws background image.
        /// </summary>
        /// <param name="gr">The <see cref="Graphics"/> object.</param>
        /// <param name="rect">Rectangle area.</param>
        void DrawBackground(Graphics gr, Rectangle rect);

        /// <summary>Occurs when the image of the background is invalidated.</summary>
        event EventHandler BackgroundInvalidated;
    }
}
