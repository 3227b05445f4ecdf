/*
 * Delivers device events to the action controller, filtering them by two flags. EventController is
 * a lazily created singleton. Its Update call dispatches each event synchronously while holding
 * the static mLockobject, so events from different threads reach ControllerOps_ActOnEvent one at a
 * time. When eventEnableFlag is false every event is dropped; when it is true but
 * SelectEventEnableFlag is false, only keyboard up, keyboard down and the long and short power-key
 * releases get through. mThreadBackground applies the same filter to queued events, polling every
 * 500 ms while the controller is ready. SetActionController has to be called before any event
 * arrives.
 */
using System.Collections.Generic;

using Sigma.Model.Data;
using Sigma.Model.ObserverPattern;
using Sigma.Model.ViewMind;
using Sigma.Model.Utilities;
using System.Threading;

namespace Sigma.Controller
{
    public interface IEventController 
    {
        void SetActionController (AbstractGenericActionController abstractActionController);

        void StartEventMonitoring ( );

        void StopEventMonitoring ( );
    }

    public class EventController : IEventController, IObserverEvent, IEventRestriction
    {
        Thread mThread;

        bool evntThreadStarted = false;

        bool eventEnableFlag = true;
        bool SelectEventEnableFlag = true;

        //threaded call will be disable
        private const bool THREADEDCALLTOCONTROLLEREVENT = false;

        private Queue<DalrovoEventId> mQueueDalrovoEventId;

        private AbstractGenericActionController mAbstractActionController;

        /// <summary>
        /// Created on the first getUniqueInstance call and reused after that; the private
        /// constructor prevents other instances.
        /// </summary>
        private static EventController mEventController = null;
        /// <summary>
        /// One static lock guards creation of the singleton, event dispatch in Update and access to
        /// the queue.
        /// </summary>
        private static readonly object mLockobject = new object();


        private EventController()
        {

        }

        public static EventController getUniqueInstance()
        {
            lock (mLockobject)
            {
                if (mEventController == null)
                {
                    mEventController = new EventController();
                }
            }
            return mEventController;
        }


         /// <summary>
         /// ControllerOps_ActOnEvent runs with mLockobject held, so a handler on another thread
         /// that calls Update or getUniqueInstance waits until this call returns; the same thread
         /// may re-enter because Monitor locks are reentrant.
         /// </summary>
         public void Update(DalrovoEventId id)
        {
            lock (mLockobject)
            {
                if (eventEnableFlag == true)
                {
                    if (SelectEventEnableFlag)
                    {
                        this.mAbstractActionController.ControllerOps_ActOnEvent(id);
                    }
                    else
                    {
                        if (id == DalrovoEventId.DALROVO_EVT_KEYBOARD_UP
                            || id == DalrovoEventId.DALROVO_EVT_KEYBOARD_DOWN
                            || id == DalrovoEventId.DALROVO_EVT_POWER_KEY_RELEASED_LONG
                            || id == DalrovoEventId.DALROVO_EVT_POWER_KEY_RELEASED_SHORT
                            )
                        {
                            this.mAbstractActionController.ControllerOps_ActOnEvent(id);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Returns null rather than throwing when the queue is empty, which lets the polling loop
        /// skip a cycle.
        /// </summary>
        private DalrovoEventId? GetEventId()
        {
            lock (mLockobject)
            {
                if (this.mQueueDalrovoEventId.Count == 0)
                {
                    return null;
                }
                else
                {
                    return this.mQueueDalrovoEventId.Dequeue();

                }
            }
        }
        //***************************************************************
        //***************************************************************
        //IEventController
        //***************************************************************
        //***************************************************************
        public void SetActionController (AbstractGenericActionController abstractActionController)
        {
            this.mAbstractActionController = abstractActionController;
        }

        public void StartEventMonitoring ( )
        {
        }

        public void StopEventMonitoring ( )
        {
        }

        /// <summary>
        /// Checks evntThreadStarted once per cycle, so a stop takes effect after the current 500 ms
        /// sleep. Events stay queued while the controller is not ready, and at most one event is
        /// handled per cycle.
        /// </summary>
        private void mThreadBackground ( )
        {
            while (this.evntThreadStarted)
            {
                if (this.mAbstractActionController.ControllerOps.IsControllerReadyToReceiveEvents())
                {
                    DalrovoEventId? nullableEvt = GetEventId();
                    if (nullableEvt.HasValue)
                    {
                        DalrovoEventId evt = nullableEvt.Value;
                        if (eventEnableFlag == true)
                        {
                          if (SelectEventEnableFlag)
                          {
                            this.mAbstractActionController.ControllerOps_ActOnEvent(evt);
                          }
                          else
                          {
                             if (evt == DalrovoEventId.DALROVO_EVT_KEYBOARD_UP
                                || evt== DalrovoEventId.DALROVO_EVT_KEYBOARD_DOWN
                                || evt == DalrovoEventId.DALROVO_EVT_POWER_KEY_RELEASED_LONG
                                || evt == DalrovoEventId.DALROVO_EVT_POWER_KEY_RELEASED_SHORT
                                )
                             {
                                 this.mAbstractActionController.ControllerOps_ActOnEvent(evt);
                             }
                          }
                            
                        }
                    }
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// False drops every event in both Update and the polling loop, including the power-key
        /// events.
        /// </summary>
        public void SetEventEnableFlag(bool b)
        {
            eventEnableFlag = b;
        }

		/// <summary>
		/// False limits delivery to keyboard up/down and power-key releases; it has no effect while
		/// eventEnableFlag is false.
		/// </summary>
		public void SetSelectEventEnableFlag(bool b)
        {
			SelectEventEnableFlag = b;
        }
    }
}
