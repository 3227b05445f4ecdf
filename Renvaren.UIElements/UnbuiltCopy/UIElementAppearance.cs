using System;
using System.Drawing;
using System.Xml.Serialization;
using Renvaren.UIElements;
using Renvaren.UIElements.Design;
using Renvaren.UIElements.Internal;

namespace Renvaren.UIElements
{
    #region ### ENUM :: BrushFlags ###
    /// <summary>
    /// The low two bits (FillMask) hold a fill kind, not separate flags: 1 is solid, 2 is alpha and
    /// 3 is gradient. The higher bits are real flags.
    /// </summary>
    [Flags]
    internal enum BrushFlags : ushort
    {
        SolidBrush = 1,
        AlphaBrush = 2,
        Gradient = 3,
        FillMask = 3,
        HasRound = 16,
        HasImage = 32,
        HasBorder = 64,
        IsTransparent = 128,
        /// <summary>
        /// BrushMask covers the low byte; the scaled and shared flags sit above it.
        /// </summary>
        BrushMask = (255),
        /// <summary>
        /// NotEmpty is 99, which is FillMask, HasImage and HasBorder (3 + 32 + 64). Any of these
        /// means something is drawn.
        /// </summary>
        NotEmpty = 99,
        BorderScaled = 256,
        RepeatScaled = 512,
        RoundScaled = 1024,
        ObjectShared = 2048,
        ImageShared = 4096,
        ImageCreated = 8192,
        DisableBorderScale = 16384
    }
    #endregion

    #region ### ENUM :: BrushFlagsEx ###
    internal enum BrushFlagsEx : ushort
    {
        BorderDone = 1,
        ExternBorderDraw = 2,
        NeedClipRoundedArea = 4,
        IgnoreChangeEvent = 8,
        HasRoundClip = 16,
    }
    #endregion

    #region ### ENUM :: AppearanceStyle ###
    /// <summary>
    /// The values are sequential, not bit values: Colorized equals Default | Vista, so test them
    /// with equality, not with bit tests.
    /// </summary>
    [Flags]
    public enum AppearanceStyle
    {
        Custom = 0,
        Default = 1,
        Vista = 2,
        Colorized = 3,
        ColorizedGradient = 4,
    }
    #endregion

    #region ### ENUM :: BrushProperty ###
    public enum BrushProperty
    {
        None = 0,
        Image = 1,
        ImageLayout = 2,
        BackColor = 4,
        Border = 8,
        Gradiend = 16,
        BorderColor = 32,
        BorderThickness = 64,
        CornerRadius = 128,
        CornerStyle = 256,
        /// <summary>
        /// All is 0x0FFFFFFF and covers every property bit defined here as well as later ones.
        /// </summary>
        All = 268435455
    }
    #endregion

    #region ### .INTERFACE. ICopyable ###
    /// <summary>
    /// Represents element that can be copied.
    /// </summary>
    public interface ICopyable
    {
        /// <summary>
        /// Copies attributes from current element to a new element.
        /// </summary>
        /// <param name="srcObject">Destination element.</param>
        void Copy(object srcObject);
    }
    #endregion
    #region ### .INTERFACE. IUISerializable ###
    /// <summary>
    /// Represents an object that can be read from and written to xml.
    /// </summary>
    public interface IUISerializable
    {
        /// <summary>
        /// Reads the object from xml.
        /// </summary>
        /// <param name="reader">The reader to read from.</param>
        void ReadXml(UIReader reader);

        /// <summary>
        /// Writes the object to xml.
        /// </summary>
        /// <param name="writer">The writer to write to.</param>
        /// <param name="name">Name of the written element.</param>
        void WriteXml(UIWriter writer, string name);
    }
    #endregion
    #region ### INTERNAL INTERFACE :: IDrawText ###
    internal interface IDrawText
    {
        void DrawText(SolidBrush brush, string text, Rectangle rect);
    }
    #endregion
    #region ### INTERNAL INTERFACE :: IImagePrimitives ###
    internal interface IImagePrimitives
    {
        System.Drawing.Graphics Graphics { get; }
        void DrawImage(Image img, Rectangle destRect, Rectangle srcRect);
    }
    #endregion
}
