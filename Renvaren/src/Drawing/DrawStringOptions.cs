using System;

namespace Renvaren.Drawing
{
    /// <summary>
    /// Options used when drawing a string.
    /// </summary>
    [Flags]
    public enum DrawStringOptions
    {
        /// <summary>No options.</summary>
        None = 0,

        /// <summary>Text is not clipped.</summary>
        NoClip = 1,

        /// <summary>Text is not wrapped.</summary>
        NoWrap = 2,

        /// <summary>Text is drawn from right to left.</summary>
        RightToLeft = 4,

        /// <summary>Ellipsis is drawn when the text does not fit.</summary>
        DrawEllipsis = 8,

        /// <summary>Selected text is restricted to the start.</summary>
        RestrictSelectedTextToStart = 16,

        /// <summary>No ellipsis is drawn, even where the text does not fit.</summary>
        IgnoreEllipsis = 32,

        /// <summary>The text is drawn for a balloon tooltip.</summary>
        Balloon = 64,

        /// <summary>The font is scaled vertically with the drawing.</summary>
        FontScaleY = 128
    }
}
