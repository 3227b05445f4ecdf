using System.Drawing;

namespace Renvaren.Drawing.Imaging
{
    /// <summary>
    /// Draws a line of text.
    /// </summary>
    internal interface IDrawText
    {
        void DrawText(Brush brush, string line, int x, int y, int width, int height, int textIndex);
    }

    /// <summary>
    /// Basic image copy and fill operations.
    /// </summary>
    internal interface IImagePrimitives
    {
        /// <summary>
        /// This overload takes only a destination point; the one below takes a destination
        /// rectangle.
        /// </summary>
        void Copy(int dstX, int dstY, Rectangle srcRect);
        void Copy(Rectangle destRect, Rectangle srcRect);
        void Fill(Rectangle r, int imgX, int imgY);
        void Fill(Rectangle r, Color col);
    }
}
