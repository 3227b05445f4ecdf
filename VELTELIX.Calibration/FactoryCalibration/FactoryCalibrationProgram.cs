using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Renvaren.UIElements.Controls;
using VELTELIX.Calibration.View;

namespace VELTELIX.Calibration
{
    /// <summary>
    /// The factory calibration program: VELTELIX.Calibration's calibration view, with its presenter and the device,
    /// in a window of the unit's screen; its Exit button ends the program.
    /// </summary>
    public static class FactoryCalibrationProgram
    {
        const string APP_FOLDER = "/ResidentFlash2/Sigma/App/";

        [MTAThread]
        public static void Main()
        {
            // Started by the unit program as \ResidentFlash2\Sigma\App\FactoryCalibration.exe, Mono looks for the
            // assemblies in the unit program's working folder; they are beside this program in the device's folder.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = APP_FOLDER + new AssemblyName(e.Name).Name + ".dll";
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Run();
        }

        // Not inlined into Main: the calibration assemblies are loaded when this is compiled, after the handler above.
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Run()
        {
            Form form = new Form();
            form.ClientSize = new Size(272, 480);
            form.FormBorderStyle = FormBorderStyle.None;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = Point.Empty;
            UIElementPanelControl panel = new UIElementPanelControl();
            panel.Dock = DockStyle.Fill;
            panel.Children.Add(new UICalibrationProcessView());
            form.Controls.Add(panel);
            Application.Run(form);
        }
    }
}
