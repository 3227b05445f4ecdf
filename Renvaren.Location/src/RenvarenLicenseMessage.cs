/*
 * Holds one internal static method that takes two strings and returns without acting on them.
 */
namespace Renvaren.Location
{
    using System.Windows.Forms;

	internal class RenvarenLicenseMessage
	{
		internal static void ShowEvaluationMessage(string component, string text) { }
	}
}
