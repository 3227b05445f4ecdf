/*
 * Checks that the three image buttons of the unit's wait message box end inside its client area,
 * both below and to the right, so none is cut off or needs scrolling.
 */
using System.Reflection;
using System.Windows.Forms;
using BelnoLor.Base;
using Xunit;

namespace BelnoLor.Tests
{
    public class ScreenStatesTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

        [Fact]
        public void TheUnitsMessageBoxHoldsItsButtonsWithoutScrolling()
        {
            TheUnit.Run(() =>
            {
                // The box is a private field of SigmaMessageBox, read by reflection.
                var box = Field<WXMessageBoxV2>(TheUnit.Controller.ModelMediatorFacade.SigmaMessageBox, "mWaitMessageBox");
                foreach (var name in new[] { "imageButton1", "imageButton2", "imageButton3" })
                {
                    var button = Field<Control>(box, name);
                    Assert.True(button.Bottom <= box.ClientSize.Height, name + " ends below the box");
                    Assert.True(button.Right <= box.ClientSize.Width, name + " ends right of the box");
                }
            });
        }
    }
}
