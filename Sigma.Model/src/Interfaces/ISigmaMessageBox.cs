/*
 * Message box operations built on Windows Forms types: modal displays with an optional title and
 * delay, asynchronous closing with an optional time in milliseconds, OK boxes, a general box
 * returning a DialogResult, and a list picker with a nullable int result.
 */
using System.Windows.Forms;

namespace Sigma.Model.Interfaces
{
    public interface ISigmaMessageBox
    {
        void ShowModalMode(string description);

        void ShowModalMode(string title, string description);

        void ShowModalMode(string title, string description, int delay);

        void CloseAsync();

        void CloseAsync(int timeinMsec);

        void ShowMessageBoxOk(string description);

        void ShowMessageBoxOk(string title, string description, int delay);

        DialogResult ShowMessageBox(string title, string description, MessageBoxIcon icon, MessageBoxButtons button);

        int? ShowListBox(string title, string defaultText, string[] strList);
    }
}
