/*
 * Runs a Bluetooth RFCOMM serial-port server. The constructor names the radio and makes it
 * discoverable. RunThread releases any earlier client and starts a background listener. That
 * listener accepts one client at a time, reads newline-terminated text lines and passes each to
 * protINetworkNotification. WriteData sends a line back over the current stream, and StopThread
 * closes the stream, connection, client and listener and powers the radio off. The accepted
 * connection and its stream are static fields, so all instances share them, and IsRunning stops
 * RunThread from starting a second listener.
 */
using System;
using System.Threading;
using System.IO;
using InTheHand;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Sigma.Model.Utilities;

namespace Sigma.Model.Communications
{
    public class BluetoothRfCommSpp : ABaseCommInterface
    {
        /// <summary>
        /// Service id the listener registers under; a client must connect to this same id.
        /// </summary>
        private readonly Guid SERVICE_GUID = new Guid("00001101-0000-1000-8000-00805F9B34FB");
        private const string SERVICE_NAME = "272, COMPUTER_HANDHELD_PC_PDA";	//Major Device Class Computer (Handheld PC/PDA)
        private const string PIN = "1234";
        /// <summary>
        /// Local client that carries the PIN; each RunThread call recreates it and StopThread
        /// disposes it.
        /// </summary>
        private BluetoothClient bc;
        /// <summary>
        /// The current accepted connection and its stream are static, so every instance sees the
        /// same ones; they are null until a client is accepted and again after StopThread.
        /// </summary>
        private static BluetoothClient conn;
        private static NetworkStream peer;
        

        private bool mIsRunning;
        /// <summary>
        /// Kept in a field so that StopThread, running on another thread, can stop the listener.
        /// </summary>
        private BluetoothListener mListener;
        /// <summary>
        /// SetLastError lets callers read the native error code afterwards through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("btdrt.dll", SetLastError = true)]
        public static extern Int32 BthWriteCOD(Int32 cod);
        [DllImport("btdrt.dll", SetLastError = true)]
        public static extern Int32 BthGetHardwareStatus(ref HardwareStatus pistatus);

        /// <summary>
        /// Radio setup runs only when a radio is reported; otherwise IsRunning keeps its default of
        /// false.
        /// </summary>
        public BluetoothRfCommSpp()
        {
            if (this.GetHardwareStatus())
            {
                this.init();
            }
            
        }
        public override bool GetHardwareStatus()
        {
            // status starts as NoRadio, so the method returns false unless the native call writes
            // another value; the call's own return code is not checked.
            HardwareStatus status = HardwareStatus.NoRadio;
            BthGetHardwareStatus(ref status);
            if (status != HardwareStatus.NoRadio) {
                return true;
            } else
            {
                return false;
            }
            
        }
        /// <summary>
        /// Changes the mode only when it differs from the current one, and returns true in every
        /// case, including when there is no primary radio.
        /// </summary>
        private bool setBTMode(InTheHand.Net.Bluetooth.RadioMode m)
        {
            InTheHand.Net.Bluetooth.BluetoothRadio _radio = InTheHand.Net.Bluetooth.BluetoothRadio.PrimaryRadio;
            if (_radio != null)
            {
                if (_radio.Mode != m)
                    _radio.Mode = m;
            }
            return true;
        }

        private void init()
        {
            // Any exception from the radio calls lands in the empty catch, so the constructor does
            // not throw from here.
            try
            {
                BluetoothRadio _radio = BluetoothRadio.PrimaryRadio;
                if (_radio != null)
                {
                    _radio.Name = SERVICE_NAME;
                    BthWriteCOD(0x110);
                    setBTMode(InTheHand.Net.Bluetooth.RadioMode.Discoverable);
                }

                this.IsRunning = false;
            }
            catch (Exception)
            {
            }

        }

        // This function does not block; the listener runs on its own thread.
        public override void RunThread()
        {
            // A second call while a listener thread is active returns at once and starts nothing.
            if (this.IsRunning)
            {
                return;
            }

            if (!this.GetHardwareStatus())
            {
                return;
            }
            setBTMode(InTheHand.Net.Bluetooth.RadioMode.Discoverable);

            // Releases what an earlier run left behind before a fresh client is built.
            if (bc != null)
            {
                bc.Dispose();
                bc = null;
            }
            if (peer != null)
            {
                peer.Close();
                peer = null;
            }
            if (conn != null)
            {
                conn.Dispose();
                conn = null;
            }
            bc = new BluetoothClient();
            bc.SetPin(PIN);
            
            // The listener loop runs on its own thread, so this method returns right after
            // starting it.
            ThreadHelper.CreateThread(new DelegateVoidReturnVoidParam(listenerAccept_Runner), true).Start();
            this.IsRunning = true;
        }

        // Wait for application to connect
        private void listenerAccept_Runner()
        {
            // Registers the service under the fixed id and name and applies the PIN before and
            // after Start.
            BluetoothListener blueListener = new BluetoothListener(SERVICE_GUID);
            mListener = blueListener;
            blueListener.ServiceName = SERVICE_NAME;
            bc.SetPin(PIN);
            blueListener.SetPin(BluetoothAddress.None, PIN);
            blueListener.Start();
            blueListener.SetPin(BluetoothAddress.None, PIN);
            DebuggerFactory.DefaultDebugger.WriteLine("AcceptBluetoothClient");
            bc.SetPin(PIN);
            // Outer loop: one pass per client, ending when accept fails or StopThread has cleared
            // the stream.
            do
            {
                try
                {
                    // Blocks until a client connects; any exception here ends the outer loop.
                    conn = blueListener.AcceptBluetoothClient();
                }
                catch (Exception)
                {
                    break;
                }
                peer = conn.GetStream();
                StreamReader reader = new StreamReader(peer);
                string data;
                // Forwards each received line until ReadLine returns null at end of stream or
                // throws.
                do
                {
                    try
                    {
                        data = reader.ReadLine();
                        if (data != null)
                        {
                            DebuggerFactory.DefaultDebugger.WriteLine("SCPI Received " + data);
                            protINetworkNotification.NotifyString(data);
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                } while (data != null);

                // peer is null here only if StopThread ran in the meantime, and that ends the
                // outer loop.
                if (null == peer)
                {
                    break;
                }
                // Closes this client's stream and connection but leaves conn non-null, so the loop
                // goes back to accept the next client.
                peer.Close();
                conn.Close();
                
                Thread.Sleep(50);
            } while (null != conn);

            // StopThread may already have run from another thread; its null checks skip whatever
            // is already released.
            StopThread();
            Thread.CurrentThread.Abort();
        }

        //for cmds[] from this (PC or mobile)
        //write cmd to remote PC
        public override void WriteData(String data)
        {
            // Nothing is sent while no client stream is open.
            if ((null != peer))
            {
                // The newline gives the peer one line per call, matching the ReadLine framing used
                // for input: "abc" goes out as "abc\n".
                byte[] buffer = StringHelper.ConvertStringToByte(data + "\n");
                DebuggerFactory.DefaultDebugger.WriteLine("Bluetooth Send: " + data);
                peer.Write(buffer, 0, buffer.Length);
                peer.Flush();
            }
        }

        //end thread
        public override void StopThread()
        {
            // Releases the stream, connection, client and listener in that order and nulls each
            // field, so a second call skips them.
            if (null != peer)
            {
                peer.Close();
                peer = null;
            }
            if (null != conn)
            {
                conn.Close();
                conn = null;
            }
            if (null != bc)
            {
                bc.Dispose();
                bc = null;
            }
            if (null != mListener)
            {
                // If the runner's blocked accept then throws, its catch ends the accept loop.
                mListener.Stop();
                mListener = null;
            }


            // Powers the radio off only when hardware is present; RunThread switches it back to
            // discoverable.
            if (this.GetHardwareStatus())
            {
                setBTMode(InTheHand.Net.Bluetooth.RadioMode.PowerOff);
            }

            IsRunning = false;
        }

        /// <summary>
        /// Plain read and write of mIsRunning, with no locking.
        /// </summary>
        public override bool IsRunning { 
            get{
                return this.mIsRunning;
            }
            set{
                this.mIsRunning = value;
            }
        }
    }
}
