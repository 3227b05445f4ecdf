using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.State;

namespace BelnoLor.Tests
{
    /// <summary>
    /// The program's MainForm, built once for the whole test run as the device builds it once: the
    /// device's event controller and the screens' controller are statics that the first one sets.
    /// It starts as a new device does (EULA flag there, no test or system settings files).
    /// Its screens take their messages on the one thread that built them, as on the device: tests
    /// use it through Run.
    /// </summary>
    static class TheUnit
    {
        static Thread screens;
        static readonly BlockingCollection<Action> steps = new BlockingCollection<Action>();

        /// <summary>
        /// Runs a test's steps on the screens' thread, which keeps handling the screens' messages
        /// between them.
        /// </summary>
        public static void Run(Action test)
        {
            lock (steps)
            {
                if (screens == null)
                {
                    screens = new Thread(() =>
                    {
                        while (true)
                        {
                            Action step;
                            if (steps.TryTake(out step, 20)) step();
                            else System.Windows.Forms.Application.DoEvents();
                        }
                    });
                    screens.IsBackground = true;
                    screens.SetApartmentState(ApartmentState.STA);
                    screens.Start();
                }
            }
            Exception failed = null;
            var done = new ManualResetEvent(false);
            steps.Add(() => { try { test(); } catch (Exception e) { failed = e; } done.Set(); });
            done.WaitOne();
            if (failed != null) ExceptionDispatchInfo.Capture(failed).Throw();
        }

        static MainForm form;
        public static UIStates StartState;
        public static TestSettingsDataCu StartCopperSettings;

        public static MainForm Form
        {
            get
            {
                if (form == null)
                {
                    File.WriteAllText(@"\ResidentFlash2\Sigma\EULA_FILE_FLAG.TXT", "");
                    foreach (string f in new[] { "testSettingCu.bin", "sysSettingGlobal.bin" })
                    {
                        File.Delete(@"\ResidentFlash2\Sigma\" + f);
                        File.Delete(@"\ResidentFlash2\Sigma\" + f + "protobackup");
                    }
                    form = new MainForm();
                    // the start ends when the controller is ready (the screens' thread keeps pumping)
                    PumpUntil(() => Controller.ControllerOps.IsControllerReady() && States.GetCurrentState() != UIStates.ProgressUi, 30000);
                    StartState = States.GetCurrentState();
                    StartCopperSettings = Sigma.Model.Utilities.MemoryStreamHelper.GetObjectFromArrayByte<TestSettingsDataCu>(
                        Sigma.Model.Utilities.MemoryStreamHelper.GetArrayByteFromMemory(Controller.ModelMediatorFacade.ManagedTestSetting.FetchData().TestSettingsCu));
                }
                return form;
            }
        }

        /// <summary>
        /// Handles the screens' messages until done holds or the time (ms) is up; says whether it holds.
        /// </summary>
        public static bool PumpUntil(Func<bool> done, int ms)
        {
            // the messages come first: a state left by an earlier step is not taken for the awaited one
            var w = System.Diagnostics.Stopwatch.StartNew();
            do
            {
                System.Windows.Forms.Application.DoEvents();
                if (done()) return true;
                System.Threading.Thread.Sleep(20);
            } while (w.ElapsedMilliseconds < ms);
            return done();
        }

        public static T Field<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public static AbstractGenericActionController Controller { get { return Field<AbstractGenericActionController>("mAbstractActionController"); } }

        public static IStateMachine States { get { return Field<IStateMachine>("mIStateMachineController"); } }
    }
}
