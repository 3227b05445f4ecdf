using System.Drawing;
using System.Reflection;
using Renvaren.UIElements;
using Xunit;

namespace BelnoLor.Tests
{
    /// <summary>
    /// The cloud login screen's "save password" box shows whether it is ticked.
    /// </summary>
    public class CloudLoginTests
    {
        static bool samePixels(Bitmap a, Bitmap b)
        {
            if (a.Size != b.Size) return false;
            for (int x = 0; x < a.Width; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
            return true;
        }

        [Fact]
        public void SavePasswordBoxLooksTickedOnlyWhenChecked()
        {
            TheUnit.Run(() =>
            {
                object view = TheUnit.Field<object>("uiToolsNetworkFileTransfer");
                var box = (UICheckBox)view.GetType().GetField("uiCheckBoxSavePwd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                Bitmap on = box.CheckedBoxImage, off = box.UncheckedBoxImage;
                // Without images the box draws its own tick; with images they must differ.
                Assert.True(on == null && off == null || on != null && off != null && !samePixels(on, off));
            });
        }
    }
}
