using System;
using System.Threading;
using Sigma.Model.Utilities;

namespace VELTELIX.Calibration.Model
{
	/// <summary>
	/// Runs a background thread that waits on a named engine event and raises DalrovoEvent with
	/// the event id read from the engine.
	/// </summary>
	public class DalrovoEventHandlerV1 : IDalrovoEventHandler
	{
		const int QUEUE_EVT_SIZE = 30;
		const string STR_PSIBERWARE_EVENT_TRIGGER_TO_GUI = "GUI Triggered";
		private bool bStopEventThread;
		private bool bHaltEventThread;
		public event DalrovoEventHandler DalrovoEvent;
		private IntPtr handleDalrovoEvtToGui = IntPtr.Zero;
		private Thread eventThread = null;

		public DalrovoEventHandlerV1()
		{
			
		}

		private void EventCheckerThread()
		{
			while (!bStopEventThread)
			{
				if (bHaltEventThread)
				{
					// While halted, the loop only polls the flags, so a stop request is seen
					// within about half a second.
					Thread.Sleep(500);
				}
				else
				{
					//repeatedly wait on event object with a timeout
					if (EventHelper.WaitForSingleObject(handleDalrovoEvtToGui, 2000) == 0)
					{
						//When got signal, Reset the Event Manually and Check the Buffer
						EventHelper.ResetEvent(handleDalrovoEvtToGui);
						
						int iEventID;
						//call event checking function
						DalrovoWarePinvoke.getEventID(out iEventID);
						//trigger
						if (DalrovoEvent != null)
							DalrovoEvent(this, new DalrovoEventArgs((DalrovoEventId)iEventID));						
					}
				}
			}
		}

		public SynelorError InitializeEventThread()
		{
			// Only one worker is allowed; a second call before StopEventThread returns
			// ERROR_CREATE_THREAD.
			if (eventThread == null)
			{
				//setup the event object to be signaled
				if (handleDalrovoEvtToGui == IntPtr.Zero)
				{
					// Named event, so the engine side can open and signal the same object; the
					// handle is reused if it was already created.
					handleDalrovoEvtToGui = EventHelper.CreateEvent(IntPtr.Zero, false, false, STR_PSIBERWARE_EVENT_TRIGGER_TO_GUI);
				}
				//error check to prevent crash to the GUI
				if (handleDalrovoEvtToGui == IntPtr.Zero)
				{
					throw new Exception("Event Thread Not Initialized!");
				}
				bStopEventThread = false;
				bHaltEventThread = false;
				//create the eventthread            
				eventThread = new System.Threading.Thread(EventCheckerThread);
				eventThread.Name = "EventThreadChecker";
				// Background, so the thread does not keep the process alive if StopEventThread is
				// never called.
				eventThread.IsBackground = true;
				eventThread.Start();

				return SynelorError.SYNELOR_NO_ERROR;
			}
			else
				return SynelorError.ERROR_CREATE_THREAD;
		}

		public SynelorError HaltEventThread()
		{
			// The flag is a plain field with no lock, so the worker picks it up on its next loop
			// pass, not at once.
			bHaltEventThread = true;
			return SynelorError.SYNELOR_NO_ERROR;
		}

		public SynelorError ResumeEventThread()
		{
			bHaltEventThread = false;
			return SynelorError.SYNELOR_NO_ERROR;
		}

		public SynelorError StopEventThread()
		{
			// Join can take up to the two-second wait timeout; the handle is closed only after the
			// thread has exited so the wait never uses a closed handle.
			bStopEventThread = true;
			
			if (eventThread != null)
			{
				eventThread.Join();
				eventThread = null;	
				MemoryMappedFileHelper.CloseHandle(handleDalrovoEvtToGui);
				handleDalrovoEvtToGui = IntPtr.Zero;
			}

			return SynelorError.SYNELOR_NO_ERROR;
		}
	}

	#region Event Objects

	public class DalrovoEventArgs : System.EventArgs
	{

		private DalrovoEventId _dalrovoEventArg;

		public DalrovoEventId DalrovoEvent
		{
			get { return _dalrovoEventArg; }
			set { _dalrovoEventArg = value; }
		}

		public DalrovoEventArgs(DalrovoEventId id)
		{
			this.DalrovoEvent = id;
		}
	}
	#endregion

	#region DLLIMPORT PSIBERWARE
	/// <summary>
	/// Wrapper class to prevent direct visibility of Psiberware DLL
	/// </summary>
	class DalrovoWareCalibrationWrapper
	{
		const string PATH_PSIBERWARE_DLL_CU = @"\ResidentFlash2\Sigma\DalrovoDll\MainWeXDLL.dll";

		#region Global Method

		/// <summary>Initializes WeX Manager/Engine Library Interface
		/// </summary>
		/// <param name="psi">Initialization data pointer</param>
		[System.Runtime.InteropServices.DllImport(PATH_PSIBERWARE_DLL_CU)]
		public static extern SYNELOR_Error Init(IntPtr psi);


		#endregion

		#region Calibration Method

		/// <summary>Execute Internal Management Copper Standard Calibration
		///  Executes all copper mfg calibration tasks.
		///  Moves plugs to and from the HERMES and records collected data.
		/// </summary>
		[System.Runtime.InteropServices.DllImport(PATH_PSIBERWARE_DLL_CU)]
		public static extern SYNELOR_Error performCopperCalibration(CopperCalPlug CalPlug);

		/// <summary>Execute Internal Management Copper Standard Verification
		///  Executes all the verification tests after mfg copper calibration is performed.
		///  Moves plugs to and from the HERMES and checks that the error is within specifications.
		/// </summary>
		[System.Runtime.InteropServices.DllImport(PATH_PSIBERWARE_DLL_CU)]
		public static extern SYNELOR_Error verifyCopperCalibration(CopperCalPlug CalPlug, IntPtr results);

		/// <summary>Saves the collected raw copper cal data
		/// </summary>
		[System.Runtime.InteropServices.DllImport(PATH_PSIBERWARE_DLL_CU)]
		public static extern SYNELOR_Error saveCopperCalibration();

		#endregion

	}
	#endregion
}
