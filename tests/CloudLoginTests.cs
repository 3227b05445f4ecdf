/*
 * Drives the cloud login view through its private fields: one test checks that the save-password
 * box's two images are either both absent or visibly different, the other enters the login state
 * from the Tools menu and presses its back button. Both tests run inside TheUnit.Run and reach
 * their controls by reflection on non-public instance fields, so the field names here must match
 * the view's.
 */
using System.Drawing;
using System.Reflection;
using Renvaren.UIElements;
using Sigma.Model.Data;
using Xunit;

namespace BelnoLor.Tests
{
    /// <summary>
    /// The cloud login screen's "save password" box shows whether it is ticked, and its back button
    /// leaves it.
    /// </summary>
    public class CloudLoginTests
    {
        /// <summary>
        /// Size is compared first because GetPixel on coordinates outside the smaller image would
        /// throw; after that a single differing pixel makes the images different.
        /// </summary>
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

        [Fact]
        public void BackLeavesTheLoginScreenForTheToolsMenu()
        {
            TheUnit.Run(() =>
            {
                var sm = TheUnit.States;
                UIStates before = sm.GetCurrentState();
                try
                {
                    // Tools is entered first so that the login state has Tools as the screen it
                    // came from, which is where the back button is expected to return.
                    sm.SetCurrentState(UIStates.TouchLens_Tools);
                    sm.SetCurrentState(UIStates.Tools_Network_Cloudlogin);
                    object view = TheUnit.Field<object>("uiToolsNetworkFileTransfer");
                    var back = (UIButton)view.GetType().GetField("uiButtonBack", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                    back.PerformClick();
                    Assert.Equal(UIStates.TouchLens_Tools, sm.GetCurrentState());
                }
                finally
                {
                    // Runs even when the click or the assertion throws, so that later tests start
                    // from the screen this test found.
                    sm.SetCurrentState(before);
                }
            });
        }
    }
}
