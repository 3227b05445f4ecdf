// Stand-in for InTheHand.Net (32feet.NET), not the real library: the members the program calls.
// The Bluetooth radio is a USB dongle, and the unit has one dongle at a time: the radio is there
// only with WEX_BLUETOOTH=1 (as btdrt's stand-in says). It remembers its name and mode, and no
// remote device is ever discovered or connects.
using System;
using System.Net.Sockets;
using System.Threading;

namespace InTheHand.Net.Bluetooth
{
    public enum RadioMode
    {
        PowerOff = 0,
        Connectable = 1,
        Discoverable = 2,
    }

    /// <summary>
    /// The state btdrt's BthGetHardwareStatus reports (Windows CE's HCI_HARDWARE_* values).
    /// NoRadio is the same state as NotPresent.
    /// </summary>
    public enum HardwareStatus
    {
        Unknown = 0,
        NotPresent = 1,
        Initializing = 2,
        Running = 3,
        Shutdown = 4,
        Error = 5,
        NoRadio = NotPresent,
    }

    public sealed class BluetoothAddress
    {
        public static readonly BluetoothAddress None = new BluetoothAddress(0);

        private readonly long mAddress;

        public BluetoothAddress(long address)
        {
            mAddress = address;
        }

        public override string ToString()
        {
            return mAddress.ToString("X12");
        }
    }

    /// <summary>
    /// The unit's one radio; null when there is none.
    /// </summary>
    public sealed class BluetoothRadio
    {
        private static readonly BluetoothRadio sPrimary = new BluetoothRadio();
        private readonly object mLock = new object();
        private RadioMode mMode = RadioMode.Connectable;
        private string mName = "Bluetooth";

        private BluetoothRadio()
        {
        }

        public static BluetoothRadio PrimaryRadio
        {
            get { return Environment.GetEnvironmentVariable("WEX_BLUETOOTH") == "1" ? sPrimary : null; }
        }

        public RadioMode Mode
        {
            get { lock (mLock) { return mMode; } }
            set { lock (mLock) { mMode = value; } }
        }

        public string Name
        {
            get { lock (mLock) { return mName; } }
            set { lock (mLock) { mName = value; } }
        }
    }
}

namespace InTheHand.Net.Sockets
{
    using InTheHand.Net.Bluetooth;

    /// <summary>
    /// A client end of an RFCOMM link. The stand-in never gets connected, so it has no stream.
    /// </summary>
    public class BluetoothClient : IDisposable
    {
        private string mPin;

        public BluetoothClient()
        {
        }

        public void SetPin(string pin)
        {
            mPin = pin;
        }

        public NetworkStream GetStream()
        {
            throw new InvalidOperationException("The Bluetooth client is not connected.");
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Listens for RFCOMM connections to one service. No remote device reaches the stand-in
    /// radio, so AcceptBluetoothClient waits until Stop is called and then throws, as a stopped
    /// listener does.
    /// </summary>
    public class BluetoothListener
    {
        private readonly Guid mService;
        private readonly ManualResetEvent mStopped = new ManualResetEvent(false);
        private bool mActive;

        public BluetoothListener(Guid service)
        {
            mService = service;
        }

        public string ServiceName { get; set; }

        public void SetPin(BluetoothAddress device, string pin)
        {
        }

        public void Start()
        {
            mStopped.Reset();
            mActive = true;
        }

        public void Stop()
        {
            mActive = false;
            mStopped.Set();
        }

        public BluetoothClient AcceptBluetoothClient()
        {
            if (!mActive)
            {
                throw new InvalidOperationException("The listener is not started.");
            }
            mStopped.WaitOne();
            throw new SocketException((int)SocketError.Interrupted);
        }
    }
}
