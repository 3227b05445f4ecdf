/*
 * Forwards device events from the native layer to observers. InitializeEventThread creates a named
 * event and starts a background thread that waits on it, reads the event id from the copper or
 * fiber native library when signalled, and passes it to the observable subject. Halt and Resume
 * toggle a flag the thread polls, and StopEventThread ends the loop, waits for the thread and
 * closes the handle; a socket-driven variant reads event ids from a TCP client instead.
 */
using System;
using System.Threading;

using Sigma.Model.Data;
using Sigma.Model.Utilities;
using Sigma.Model.ObserverPattern;

namespace Sigma.Model.Unmanaged
{
    public class DalrovoEventHandlerV1: IDalrovoEventHandler
    {
        private const int QUEUE_EVT_SIZE = 30;

        private const string STR_PSIBERWARE_EVENT_TRIGGER_TO_GUI = "GUI Triggered";
        /// <summary>
        /// Set by the control methods and polled by the worker loops: stop ends the loops, halt
        /// makes EventCheckerThread idle in 500 ms sleeps without consuming events.
        /// </summary>
        private bool bStopEventThread = false;
        private bool bHaltEventThread = false;
        private IntPtr handleDalrovoEvtToGui = IntPtr.Zero;
        private Thread eventThread = null;
        private IObserveableSubjectDalrovoEvent mObservableSubject;
        private bool mIsCopper;

        System.Net.Sockets.Socket connection;
        System.Net.Sockets.NetworkStream socketStream;
        System.IO.BinaryWriter writer;
        System.IO.BinaryReader reader;

        /// <summary>
        /// isCopper picks which native library supplies event ids; a null subject is rejected at
        /// once with NullReferenceException.
        /// </summary>
        public DalrovoEventHandlerV1(IObserveableSubjectDalrovoEvent observableSubject, bool isCopper)
        {
            mIsCopper = isCopper;
            if (observableSubject == null)
            {
                throw new NullReferenceException();
            }
            mObservableSubject = observableSubject;
        }

        private void EventCheckerThread()
        {
            while (!bStopEventThread)
            {
                if (bHaltEventThread)
                {
                    Thread.Sleep(500);
                }
                else
                {
                    // A zero return means the event was signalled; on the 2000 ms timeout the loop
                    // just rechecks the stop and halt flags, which bounds how long StopEventThread
                    // waits.
                    if (0 == EventHelper.WaitForSingleObject(handleDalrovoEvtToGui, 2000))
                    {
                        int Eventid = 0;
                        // The event is reset before the id is fetched, so a signal raised while
                        // this iteration is still notifying is kept for the next wait.
                        EventHelper.ResetEvent(handleDalrovoEvtToGui);
                        if (mIsCopper)
                        {
                            DalrovoWarePinvoke.getEventID(out Eventid);
                        }
                        else
                        {
                            Sigma.Model.FiberWare.FiberWarePinvoke.getEventID(out Eventid);
                        }

                        // The raw integer is cast to DalrovoEventId with no range check, so
                        // observers can receive values outside the enum.
                        mObservableSubject.NotifyObservers((DalrovoEventId)(Eventid));

                    }

                }
            }
        }

        /// <summary>
        /// Accepts one TCP client on a fixed local endpoint, replies OK, then reads four-byte
        /// integers and notifies each as an event id, pausing 100 ms between reads. Any exception
        /// ends the session silently; the finally block closes the streams and socket and waits 5
        /// seconds before listening again, and the outer loop has no exit.
        /// </summary>
        private void SocketDummyEventCheckerThread()
        {
            System.Net.Sockets.TcpListener listener = null;

            int psibEvent;

            // ## For PSIBERWARE DUMMY
            while (true)
            {
                try
                {
                    listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Parse("192.168.0.209"), 1579);
                    listener.Start();

                    connection = listener.AcceptSocket();
                    socketStream = new System.Net.Sockets.NetworkStream(connection);
                    writer = new System.IO.BinaryWriter(socketStream);
                    reader = new System.IO.BinaryReader(socketStream);
                    writer.Write("OK");

                    while (!bStopEventThread)
                    {
                            psibEvent = reader.ReadInt32();
                            mObservableSubject.NotifyObservers((DalrovoEventId)(psibEvent));
                            Thread.Sleep(100);
                      }
                    }
                catch
                {
                }
                //Close up connection
                finally
                {
                    if (listener.Server.Connected)
                    {
                        listener.Server.Close();
                    }

                    writer.Close();
                    reader.Close();
                    socketStream.Close();
                    connection.Close();
                    Thread.Sleep(5000);
                }
            }
            // ## END
        }

        /// <summary>
        /// Method implements IDalrovoEventHandler's functions
        /// Call this function BEFORE user start doing Autotest. This function takes about 2 seconds.
        /// </summary>
        /// <returns></returns>
        public SynelorError InitializeEventThread()
        {
            // Only one event thread may exist: a second call before StopEventThread returns
            // ERROR_CREATE_THREAD and leaves the running thread alone.
            if (null == eventThread)
            {
                // create handle upon initialization
                if (IntPtr.Zero == handleDalrovoEvtToGui)
                {
                    handleDalrovoEvtToGui = EventHelper.CreateEvent(IntPtr.Zero, false, false, STR_PSIBERWARE_EVENT_TRIGGER_TO_GUI);
                }

                // Failure to create the handle is reported by throwing, not by an error code.
                if (handleDalrovoEvtToGui == IntPtr.Zero)
                {
                    TraceLoggerFactory.GetITraceLogger().WriteString("Event Thread Not Initialized!");
                    throw new Exception("Event Thread Not Initialized!");
                }

                bStopEventThread = false;
                bHaltEventThread = false;
                eventThread = new Thread(new ThreadStart(EventCheckerThread));
                eventThread.Name = "EventThreadChecker";
                // Runs in the background so the thread does not keep the process alive if
                // StopEventThread is never called.
                eventThread.IsBackground = true;
                eventThread.Start();
                return SynelorError.SYNELOR_NO_ERROR;
            }
            return SynelorError.ERROR_CREATE_THREAD;
        }

        /// <summary>
        /// Method implements IDalrovoEventHandler's functions
        /// Halts the event thread. Immediate.
        /// </summary>
        /// <returns></returns>
        public SynelorError HaltEventThread()
        {
            // The thread keeps running and sleeping; a signal raised while halted stays set on the
            // event and is handled after resume.
            bHaltEventThread = true;
            return SynelorError.SYNELOR_NO_ERROR;
        }

        /// <summary>
        /// Method implements IDalrovoEventHandler's functions
        /// Resumes the event thread. Immediate.
        /// </summary>
        /// <returns></returns>
        public SynelorError ResumeEventThread()
        {
            bHaltEventThread = false;
            return SynelorError.SYNELOR_NO_ERROR;
        }

        /// <summary>
        /// Method implements IDalrovoEventHandler's functions
        /// Call this function before exiting application. You cannot exit application until the thread exits gracefully.
        /// </summary>
        /// <returns></returns>
        public SynelorError StopEventThread()
        {
            // Join can block for up to one 2000 ms wait plus any observer work; when no thread was
            // started the handle is left as it is.
            bStopEventThread = true;
            if (null != eventThread)
            {
                eventThread.Join(); //Wait for thread to exit
                eventThread = null;
                // The handle field is cleared after closing, so a later InitializeEventThread
                // creates a new event.
                MemoryMappedFileHelper.CloseHandle(handleDalrovoEvtToGui);
                handleDalrovoEvtToGui = IntPtr.Zero;
            }

            return SynelorError.SYNELOR_NO_ERROR;
        }
    }

}
