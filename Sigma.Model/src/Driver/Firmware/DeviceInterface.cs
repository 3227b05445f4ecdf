/*
 * Wraps Windows CE coredll.dll calls to drive one stream device that is opened by name and sent
 * numbered control requests built with CTL_CODE. Every command method first calls OpenFPGADevice,
 * which opens the device once and caches the handle in the static hDevFpga. The method then packs
 * its arguments into a small byte array and passes it through DeviceIoControl with METHOD_NEITHER.
 * Results come back as int codes: 0 means success, and small nonzero values mark an open, event or
 * control failure. Two named events are created when first needed and kept in static fields, so
 * every instance and subclass shares them and the one device handle.
 */
namespace Sigma.Model.Driver.Firmware
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// 
    /// </summary>
    public class DeviceInterface
    {
        /// <summary>
        /// 
        /// </summary>
        protected enum AllocationType : uint
        {
            /// <summary>
            /// Flag values for VirtualAlloc's flAllocationType argument; they are separate bits
            /// that can be ORed, for example COMMIT | RESERVE to reserve and commit a region in one
            /// call.
            /// </summary>
            COMMIT = 0x1000,
            RESERVE = 0x2000,
            RESET = 0x80000,
            LARGE_PAGES = 0x20000000,
            PHYSICAL = 0x400000,
            TOP_DOWN = 0x100000,
            WRITE_WATCH = 0x200000,
        }

        /// <summary>
        /// 
        /// </summary>
        protected enum MemoryProtection : uint
        {
            /// <summary>
            /// Page protection values for VirtualAlloc's flProtect argument; each base value from
            /// NOACCESS to EXECUTE_WRITECOPY is a single bit, and one of them is chosen at a time.
            /// </summary>
            EXECUTE = 0x10,
            EXECUTE_READ = 0x20,
            EXECUTE_READWRITE = 0x40,
            EXECUTE_WRITECOPY = 0x80,
            NOACCESS = 0x01,
            READONLY = 0x02,
            READWRITE = 0x04,
            WRITECOPY = 0x08,
            /// <summary>
            /// The three modifier flags are ORed onto one base protection value rather than used
            /// alone; for example, READWRITE | NOCACHE_Modifierflag gives 0x204.
            /// </summary>
            GUARD_Modifierflag = 0x100,
            NOCACHE_Modifierflag = 0x200,
            WRITECOMBINE_Modifierflag = 0x400,
        }

        #region Constants
        /// <summary>
        /// 
        /// </summary>
        protected const int INVALID_HANDLE_VALUE = -1;

        /// <summary>
        /// 
        /// </summary>
        protected const int INFINITE = 0x7fffffff;

        /// <summary>
        /// 
        /// </summary>
        protected const uint GENERIC_READ = 0x80000000;

        /// <summary>
        /// 
        /// </summary>
        protected const uint GENERIC_WRITE = 0x40000000;

        /// <summary>
        /// 
        /// </summary>
        protected const uint METHOD_BUFFERED = 0;

        /// <summary>
        /// 
        /// </summary>
        protected const uint METHOD_IN_DIRECT = 1;

        /// <summary>
        /// 
        /// </summary>
        protected const uint METHOD_OUT_DIRECT = 2;

        /// <summary>
        /// 
        /// </summary>
        protected const uint METHOD_NEITHER = 3;

        /// <summary>
        /// 
        /// </summary>
        protected const uint FILE_WRITE_ACCESS = 0x00000002;

        /// <summary>
        /// 
        /// </summary>
        protected const uint FILE_DEVICE_STREAMS = 30;

        /// <summary>
        /// 
        /// </summary>
        protected const uint FILE_ANY_ACCESS = 0;

        /// <summary>
        /// 
        /// </summary>        
        protected const uint FBASE = 2100;

        /// <summary>
        /// 
        /// </summary>
        protected const uint CREATE_NEW = 1;

        /// <summary>
        /// 
        /// </summary>
        protected const uint CREATE_ALWAYS = 2;

        /// <summary>
        /// 
        /// </summary>
        protected const uint OPEN_EXISTING = 3;

        /// <summary>
        /// 
        /// </summary>
        protected const uint OPEN_ALWAYS = 4;

        /// <summary>
        /// 
        /// </summary>
        protected const uint TRUNCATE_EXISTING = 5;

        /// <summary>
        /// 
        /// </summary>
        protected const uint OPEN_FOR_LOADER = 6;

        /// <summary>
        /// 
        /// </summary>
        protected const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

        /// <summary>
        /// Events SIGMA Uart driver sets up to indicate receiving data
        /// </summary>
        protected const string MEAS_DATA_RX_EVENT = "MeasDataReceived";
        /// <summary>
        /// Name that UpdateInfoUponReceiveEvent passes to CreateEvent. Because the event is named,
        /// the call opens the kernel event another component already created under this name, or
        /// creates it if none exists, so both sides share one object.
        /// </summary>
        protected const string UART_DATA_RX_EVENT = "UartDataReceived";

        #endregion Constants

        #region External Function Call Definitions

        /// <summary>
        /// Control external API calls
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="dwIoControlCode"></param>
        /// <param name="lpInBuffer"></param>
        /// <param name="nInBufferSize"></param>
        /// <param name="lpOutBuffer"></param>
        /// <param name="nOutBufferSize"></param>
        /// <param name="lpBytesReturned"></param>
        /// <param name="lpOverlapped"></param>
        /// <returns></returns>

        [DllImport("coredll.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
        private static extern int DeviceIoControlCE(
            int hDevice,
            uint dwIoControlCode,
            byte[] lpInBuffer,
            int nInBufferSize,
            byte[] lpOutBuffer,
            int nOutBufferSize,
            ref int lpBytesReturned,
            IntPtr lpOverlapped);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="lpFileName"></param>
        /// <param name="dwDesiredAccess"></param>
        /// <param name="dwShareMode"></param>
        /// <param name="lpSecurityAttributes"></param>
        /// <param name="dwCreationDisposition"></param>
        /// <param name="dwFlagsAndAttributes"></param>
        /// <param name="hTemplateFile"></param>
        /// <returns></returns>
        [DllImport("coredll.dll", EntryPoint = "CreateFile", SetLastError = true)]
        private static extern IntPtr CreateFileCE(
            string lpFileName,
            uint dwDesiredAccess,
            uint dwShareMode,
            IntPtr lpSecurityAttributes,
            uint dwCreationDisposition,
            uint dwFlagsAndAttributes,
            IntPtr hTemplateFile);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fFile"></param>
        /// <param name="lpBuffer"></param>
        /// <param name="nNumberOfBytesToWrite"></param>
        /// <param name="lpNumberOfBytesWritten"></param>
        /// <param name="lpOverlapped"></param>
        /// <returns></returns>
        [DllImport("coredll.dll", EntryPoint = "WriteFile", SetLastError = true)]
        private static extern bool WriteFileCE(
            IntPtr fFile,
            byte[] lpBuffer,
            uint nNumberOfBytesToWrite,
            out uint lpNumberOfBytesWritten,
            IntPtr lpOverlapped);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fFile"></param>
        /// <param name="lpBuffer"></param>
        /// <param name="nNumberOfBytesToWrite"></param>
        /// <param name="lpNumberOfBytesWritten"></param>
        /// <param name="lpOverlapped"></param>
        /// <returns></returns>
        [DllImport("coredll.dll", EntryPoint = "ReadFile", SetLastError = true)]
        private static extern bool ReadFileCE(
            IntPtr fFile,
            byte[] lpBuffer,
            uint nNumberOfBytesToWrite,
            out uint lpNumberOfBytesWritten,
            IntPtr lpOverlapped);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Handle"></param>
        /// <param name="Wait"></param>
        /// <returns></returns>
        [DllImport("coredll.dll", EntryPoint = "WaitForSingleObject", SetLastError = true)]
        private static extern int WaitForSingleObjectCE(
            IntPtr Handle,
            int Wait);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="hProcess"></param>
        /// <returns></returns>
        [DllImport("coredll.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern int CloseHandleCE(IntPtr hProcess);

        /// <summary>
        /// Obtain an event object
        /// </summary>
        /// <param name="lpEventAttributes"></param>
        /// <param name="bManualReset"></param>
        /// <param name="bIntialState"></param>
        /// <param name="lpName"></param>
        /// <returns>IntPtr.Zero if function fails</returns>
        [DllImport("coredll.dll", EntryPoint = "CreateEvent", SetLastError = true)]
        protected static extern IntPtr CreateEvent(
            IntPtr lpEventAttributes,
            [In, MarshalAs(UnmanagedType.Bool)] bool bManualReset,
            [In, MarshalAs(UnmanagedType.Bool)] bool bIntialState,
            [In, MarshalAs(UnmanagedType.BStr)] string lpName);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="lpAddress"></param>
        /// <param name="dwSize"></param>
        /// <param name="flAllocationType"></param>
        /// <param name="flProtect"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll", EntryPoint = "VirtualAlloc", SetLastError = true)]
        private static extern IntPtr VirtualAlloc(
            IntPtr lpAddress,
            UIntPtr dwSize,
            AllocationType flAllocationType,
            MemoryProtection flProtect);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="lpSystemTime"></param>
        [DllImport("coredll.dll", EntryPoint = "GetSystemTime")]
        protected static extern void GetSystemTime(ref ProbeInterface.SYSTEMTIME lpSystemTime);
        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="controlCode"></param>
        /// <param name="inBuffer"></param>
        /// <param name="inSize"></param>
        /// <param name="outBuffer"></param>
        /// <param name="outSize"></param>
        /// <returns></returns>
        protected static int DeviceIoControl(
            IntPtr hDevice,
            uint controlCode,
            byte[] inBuffer,
            int inSize,
            byte[] outBuffer,
            int outSize)
        {
            int retVal;
            // The driver's count of bytes written back is collected here but not returned, so
            // callers learn only success or failure and must know the output size from the request
            // itself.
            int returnedSize = 0;
            // The handle is narrowed to int to match the imported signature. The result is the
            // Win32 BOOL, nonzero on success and 0 on failure, which is what every command method
            // below tests against 0. No OVERLAPPED structure is passed, so the call blocks until
            // the driver finishes.
            retVal = DeviceIoControlCE((int)hDevice, controlCode, inBuffer, inSize, outBuffer, outSize, ref returnedSize, IntPtr.Zero);
            return retVal;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="lpFileName"></param>
        /// <param name="dwDesiredAccess"></param>
        /// <param name="dwShareMode"></param>
        /// <param name="lpSecurityAttributes"></param>
        /// <param name="dwCreationDisposition"></param>
        /// <param name="dwFlagsAndAttributes"></param>
        /// <param name="hTemplateFile"></param>
        /// <returns></returns>
        protected static IntPtr CreateFile(
            string lpFileName,
            uint dwDesiredAccess,
            uint dwShareMode,
            IntPtr lpSecurityAttributes,
            uint dwCreationDisposition,
            uint dwFlagsAndAttributes,
            IntPtr hTemplateFile)
        {
            IntPtr retVal;
            // A pass-through: on failure the result equals INVALID_HANDLE_VALUE (-1), and the
            // error code stays available through the last-error value because the import sets
            // SetLastError.
            retVal = CreateFileCE(lpFileName, dwDesiredAccess, dwShareMode, lpSecurityAttributes, dwCreationDisposition, dwFlagsAndAttributes, hTemplateFile);
            return retVal;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fFile"></param>
        /// <param name="lpBuffer"></param>
        /// <param name="nNumberOfBytesToWrite"></param>
        /// <param name="numberOfBytesWritten"></param>
        /// <param name="lpOverlapped"></param>
        /// <returns></returns>
        protected static bool WriteFile(
            IntPtr fFile,
            byte[] lpBuffer,
            uint nNumberOfBytesToWrite,
            out uint numberOfBytesWritten,
            IntPtr lpOverlapped)
        {
            // Returns true on success; numberOfBytesWritten holds how many bytes the device
            // accepted, which can be fewer than requested.
            return WriteFileCE(fFile, lpBuffer, nNumberOfBytesToWrite, out numberOfBytesWritten, lpOverlapped);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fFile"></param>
        /// <param name="lpBuffer"></param>
        /// <param name="nNumberOfBytesToWrite"></param>
        /// <param name="numberOfBytesWritten"></param>
        /// <param name="lpOverlapped"></param>
        /// <returns></returns>
        protected static bool ReadFile(
            IntPtr fFile,
            byte[] lpBuffer,
            uint nNumberOfBytesToWrite,
            out uint numberOfBytesWritten,
            IntPtr lpOverlapped)
        {
            // Returns true on success; numberOfBytesWritten receives the number of bytes actually
            // read, which can be 0 without the call failing.
            return ReadFileCE(fFile, lpBuffer, nNumberOfBytesToWrite, out numberOfBytesWritten, lpOverlapped);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Handle"></param>
        /// <param name="Wait"></param>
        /// <returns></returns>
        protected static int WaitForSingleObject(
            IntPtr Handle,
            int Wait)
        {
            // Returns 0 when the object was signaled; any other result, such as the timeout value,
            // is passed back unchanged.
            return WaitForSingleObjectCE(Handle, Wait);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="hProcess"></param>
        /// <returns></returns>
        protected static int CloseHandle(IntPtr hProcess)
        {
            // Returns nonzero on success and 0 on failure, in the Win32 BOOL style.
            return CloseHandleCE(hProcess);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="DeviceType"></param>
        /// <param name="Function"></param>
        /// <param name="Method"></param>
        /// <param name="Access"></param>
        /// <returns></returns>
        protected static uint CTL_CODE(uint DeviceType,
            uint Function,
            uint Method,
            uint Access)
        {
            // Puts DeviceType in bits 16 and up, Access in bits 14-15, Function in bits 2-13 and
            // Method in bits 0-1. For example, CTL_CODE(30, 2101, 3, 0) is 30<<16 = 1966080, plus
            // 2101<<2 = 8404, plus 3, giving 1974487 (0x001E20D7). Function values above 4095
            // would spill into the Access bits.
            return ((((DeviceType) << 16) | ((Access) << 14) | ((Function) << 2) | (Method)));
        }

        /// <summary>
        /// 
        /// </summary>
        protected uint access = (GENERIC_READ | GENERIC_WRITE);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="txPair"></param>
        /// <param name="rxPair"></param>
        /// <param name="gain"></param>
        /// <returns></returns>
        protected static int Start_DMA_Receive(uint index, int txPair, int rxPair, uint gain)
        {
            uint controlCode;
            byte[] inBuffer;
            // Seven bytes go to the driver: bytes 0-3 carry index least significant byte first,
            // and bytes 4-6 carry the low byte of txPair, rxPair and gain.
            byte[] outBuffer = new byte[7];
            byte[] retBuffer = new byte[0];

            // The index is split by repeated division and remainder. For index 0x12345678 the
            // bytes end up as [0]=0x78, [1]=0x56, [2]=0x34, [3]=0x12, which is little-endian
            // order.
            outBuffer[3] = (byte)(index / 0x1000000);
            index %= 0x1000000;
            outBuffer[2] = (byte)(index / 0x10000);
            index %= 0x10000;
            outBuffer[1] = (byte)(index / 0x100);
            index %= 0x100;
            outBuffer[0] = (byte)(index);
            // inBuffer and outBuffer now refer to the same array, so the bytes written to
            // positions 4-6 after this line are still part of what is sent.
            inBuffer = outBuffer;

            // Only the low 8 bits survive the mask: a pair value of 0x1FF is sent as 0xFF, and a
            // negative int keeps its low byte in two's complement.
            outBuffer[4] = (byte)(txPair & 0xFF);
            outBuffer[5] = (byte)(rxPair & 0xFF);
            outBuffer[6] = (byte)(gain & 0xFF);

            // The event is created once and reused on later calls. CreateEvent is asked for an
            // auto-reset, initially unsignaled event, so each signal releases one waiter and then
            // clears itself.
            if (measDataRxEvent == IntPtr.Zero)
            {
                measDataRxEvent = CreateEvent(IntPtr.Zero, false, false, MEAS_DATA_RX_EVENT);
            }

            // Checked again because CreateEvent returns IntPtr.Zero on failure. Code 3 is reported
            // before the device is opened, so a missing event never lets the request reach the
            // driver.
            if (measDataRxEvent == IntPtr.Zero)
            {
                return 3;
            }

            // The return codes follow the order of the steps: 3 for the event, 1 for the open, 2
            // for the control request and 0 for success.
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 1), METHOD_NEITHER, FILE_ANY_ACCESS);
            // All seven bytes are sent and no output is requested, because retBuffer is empty and
            // its size is 0.
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 7, retBuffer, 0) == 0)
            {
                return 2;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        protected static IntPtr hDevFpga = (IntPtr)INVALID_HANDLE_VALUE;

        /// <summary>
        /// Event SIGMA DLL sets up for Uart driver to set when data ready
        /// </summary>
        protected static IntPtr measDataRxEvent = IntPtr.Zero;
        /// <summary>
        /// Handle of the named event for UpdateInfoUponReceiveEvent; it stays zero until that
        /// method first creates it. Like measDataRxEvent, it is static and so shared by every
        /// caller.
        /// </summary>
        protected static IntPtr UartDataRxEvent = IntPtr.Zero;


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected static int OpenFPGADevice()
        {
            // CreateFile receives this name, so the string must match the name under which the
            // stream driver is registered.
            string fpgaName = "WEX1:";

            // The handle is opened only once. After a success, every later call skips CreateFile
            // and reuses the cached static handle.
            if (hDevFpga == (IntPtr)INVALID_HANDLE_VALUE)
            {
                // Share mode 0 asks for exclusive access, so no second handle can share the device
                // while this one is held. OPEN_ALWAYS opens the device if it exists and otherwise
                // asks to create it.
                hDevFpga = CreateFile(fpgaName, GENERIC_READ | GENERIC_WRITE, 0, IntPtr.Zero, OPEN_ALWAYS, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
                // On failure hDevFpga stays at INVALID_HANDLE_VALUE, so the next command method
                // retries the open instead of using a bad handle.
                if (hDevFpga == (IntPtr)INVALID_HANDLE_VALUE)
                {
                    return 0;
                }
            }

            // Returns 1 for an open handle and 0 for failure, the reverse of the 0-is-success
            // codes that the command methods return.
            return 1;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="srcIndex"></param>
        /// <param name="dstIndex"></param>
        /// <returns></returns>
        protected static int CopyPhyMem(byte[] srcIndex, byte[] dstIndex)
        {
            uint controlCode;

            // Uses the same codes as Start_DMA_Receive without the event step: 1 for an open
            // failure, 2 for a control failure and 0 for success.
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 2), METHOD_NEITHER, FILE_ANY_ACCESS);
            // Both sizes are 0, so the driver receives only the two array addresses. The driver
            // decides how many bytes it reads from srcIndex or writes into dstIndex, and the
            // caller must size both arrays for that.
            if (DeviceIoControl(hDevFpga, controlCode, srcIndex, 0, dstIndex, 0) == 0)
            {
                return 2;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected static int WriteBinFile()
        {
            uint controlCode;
            byte[] inBuffer;
            // Two bytes are sent; nothing is written into the array before the call, so both are
            // zero.
            byte[] outBuffer = new byte[2];
            byte[] retBuffer = new byte[0];

            inBuffer = outBuffer;


            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            // Function number FBASE + 6, with no output expected back.
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 6), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 2, retBuffer, 0) == 0)
            {
                return 2;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="devType"></param>
        /// <returns></returns>
        protected static int SetDeviceType(byte[] devType)
        {
            uint controlCode;
            byte[] retBuffer = new byte[0];

            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 13), METHOD_NEITHER, FILE_ANY_ACCESS);
            // Only the first byte of devType is passed (size 1), so devType must hold at least one
            // element; any further bytes are not part of this request.
            if (DeviceIoControl(hDevFpga, controlCode, devType, 1, retBuffer, 0) == 0)
            {
                return 2;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected static int SetupWiremap(ushort data)
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] outBuffer = new byte[2];
            byte[] retBuffer = new byte[0];

            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }

            // Function number FBASE + 4. The bytes are filled in after the code is built, and they
            // still reach the driver because both buffer names refer to the same array.
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 4), METHOD_NEITHER, FILE_ANY_ACCESS);
            // data is stored low byte first: 0x0102 gives [0]=0x02 and [1]=0x01.
            outBuffer[1] = (byte)(data / 0x100);
            data %= 0x100;
            outBuffer[0] = (byte)(data);
            // Unlike the earlier methods, a control failure here returns 1, the same code as an
            // open failure, so callers cannot tell the two apart.
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 2, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="AdcData"></param>
        /// <returns></returns>
        protected static int ReadWiremapChannelADC(byte[] AdcData)
        {

            uint controlCode;
            // A single zero byte is sent as the request.
            byte[] outBuffer = new byte[1];
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }

            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 5), METHOD_NEITHER, FILE_ANY_ACCESS);
            // The driver is given a two-byte output size for AdcData, so the caller must pass an
            // array of at least two elements.
            if (DeviceIoControl(hDevFpga, controlCode, outBuffer, 1, AdcData, 2) == 0)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="msgType"></param>
        /// <param name="dataPattern"></param>
        /// <param name="dataSize"></param>
        /// <returns></returns>
        protected static int Transmit(byte msgType, byte dataPattern, uint dataSize)
        {
            uint controlCode;
            byte[] inBuffer;
            // Eight bytes are allocated: [0] is the pattern, [1] the message type, [2] and [3]
            // stay zero, and [4]-[7] hold dataSize least significant byte first.
            byte[] pBuffer = new byte[8];
            byte[] retBuffer = new byte[0];

            inBuffer = pBuffer;

            pBuffer[0] = dataPattern;
            pBuffer[1] = msgType;
            // For dataSize 1024 (0x400) this gives [7]=0, [6]=0, [5]=0x04 and [4]=0.
            pBuffer[7] = (byte)(dataSize / 0x1000000);
            dataSize %= 0x1000000;
            pBuffer[6] = (byte)(dataSize / 0x10000);
            dataSize %= 0x10000;
            pBuffer[5] = (byte)(dataSize / 0x100);
            dataSize %= 0x100;
            pBuffer[4] = (byte)(dataSize);

            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            // Function number FBASE + 8, sent with a request size of 6; a failure at either step
            // returns 1.
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 8), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 6, retBuffer, 0) == 0)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// GET THE NUMBER OF BYTES OF DATA PACKET AND NUMBER OF BYTES OF THE DATA PACKET
        /// </summary>
        /// <param name="recvInfo"></param>
        /// <returns></returns>
        protected static int UpdateInfoUponReceiveEvent(byte[] recvInfo)
        {            
            // Returns 1 for an open or control failure, 3 when the event cannot be created, the
            // raw wait result when the wait does not succeed, and 0 once recvInfo has been filled.
            uint controlCode;
            byte[] retBuffer = new byte[0];

            // Open FPGA device
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }

            // Open up a Rx event that UART driver will set after receiving data
            if (UartDataRxEvent == IntPtr.Zero)
            {
                // Created on the first call and kept in the static field, so later calls reuse it
                // and all callers wait on one auto-reset event.
                UartDataRxEvent = CreateEvent(IntPtr.Zero, false, false, UART_DATA_RX_EVENT);
            }

            // Receive event object is required
            if (UartDataRxEvent == IntPtr.Zero)
            {
                return 3;
            }

            int nRet;
            // Wait for data ready 
            if ((nRet = WaitForSingleObject(UartDataRxEvent, 2000)) != 0)
            {
                // The wait is limited to 2000 ms. A timeout returns the wait's own nonzero value
                // rather than 1 or 3, so callers must treat any nonzero return as failure.
                return nRet;
            }

            // Ok to read data out
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 8), METHOD_NEITHER, FILE_ANY_ACCESS);
            // Uses the same function number, FBASE + 8, as Transmit, sent with no input and a
            // 7-byte output size, so recvInfo must hold at least seven bytes.
            int funRet = DeviceIoControl(hDevFpga, controlCode, retBuffer, 0, recvInfo, 7);
            
            // Converts the Win32 BOOL to this class's convention: a nonzero driver result becomes
            // 0 and a failure becomes 1.
            return (funRet == 0) ? 1 : 0;
        }

        /// <summary>
        /// Sends function FBASE + 7 with no input or output data; returns 1 on a control failure
        /// and 0 on success.
        /// </summary>
        protected static int InitUART2Communication()
        {
            byte[] inBuffer = new byte[0];
            byte[] outBuffer = new byte[0];

            OpenFPGADevice();
            uint controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 7), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 0, outBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// Enable / Disable Fiber APIs
        protected static int EnableFiberDeviceTxA()
        {
            // The fiber methods share one shape. A one-byte request selects the target: 0 (the
            // default of a new array) for the TxA methods, 1 for TxB and 2 for Rx. The function
            // number chooses the action.
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            // FBASE + 28 is used by all three enable methods; only the request byte differs
            // between them.
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 28), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                // After a successful request the calling thread blocks for 400 ms before
                // returning; a failure returns at once without the pause.
                Thread.Sleep(400);
                return 0;
            }
        }

        protected static int EnableFiberDeviceTxB()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            // Byte value 1 selects the TxB target for the shared function number.
            outBuffer[0] = 0x1;
            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 28), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                Thread.Sleep(400);
                return 0;
            }
        }

        protected static int EnableFiberDeviceRx()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            // Value 2 selects Rx; unlike the two Tx methods, this one returns without the 400 ms
            // pause.
            outBuffer[0] = 0x2;
            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 28), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        protected static int DisableFiberDeviceTxA()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            // FBASE + 29 is the disable counterpart of FBASE + 28 and uses the same selector
            // bytes.
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 29), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                Thread.Sleep(400);
                return 0;
            }
        }

        protected static int DisableFiberDeviceTxB()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            // Selector 1 for TxB; as in the Tx enable methods, a 400 ms pause follows a success.
            outBuffer[0] = 0x1;
            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 29), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                Thread.Sleep(400);
                return 0;
            }
        }

        protected static int DisableFiberDeviceRx()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            // Selector 2 with FBASE + 29; no pause follows.
            outBuffer[0] = 0x2;
            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 29), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        protected static int InjectFiberDevicePowerTxA()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            // FBASE + 31 with selector 0. FBASE + 32 in the Stop methods below is its counterpart,
            // with the same selector values, and neither function pauses after success.
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 31), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        protected static int InjectFiberDevicePowerTxB()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            // Selector 1 for the TxB target of FBASE + 31.
            outBuffer[0] = 0x1;
            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 31), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        protected static int StopFiberDevicePowerTxA()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            // FBASE + 32 with selector 0.
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 32), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        protected static int StopFiberDevicePowerTxB()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            // Selector 1 for FBASE + 32.
            outBuffer[0] = 0x1;
            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 32), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        protected static int EnableFiberDeviceRxLoopbackToTxA()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            // FBASE + 33 with selector 0 enables the loopback; FBASE + 34 disables it, with
            // matching selector values.
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 33), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        protected static int EnableFiberDeviceRxLoopbackToTxB()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            // Selector 1 for FBASE + 33.
            outBuffer[0] = 0x1;
            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 33), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        protected static int DisableFiberDeviceRxLoopbackToTxA()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            // FBASE + 34 with selector 0.
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 34), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        protected static int DisableFiberDeviceRxLoopbackToTxB()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] retBuffer = new byte[0];
            byte[] outBuffer = new byte[1];

            // Selector 1 for FBASE + 34.
            outBuffer[0] = 0x1;
            inBuffer = outBuffer;
            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 34), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 0) == 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        protected static int ReadFiberDeviceChannelADC(byte[] deviceid, byte[] AdcData)
        {

            uint controlCode;

            if (OpenFPGADevice() == 0)
            {
                return 1;
            }

            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 35), METHOD_NEITHER, FILE_ANY_ACCESS);
            // The first byte of deviceid is the one-byte request, and the driver is given a
            // two-byte output size for AdcData. This is the same request shape as
            // ReadWiremapChannelADC, but with a caller-supplied selector and function FBASE + 35.
            if (DeviceIoControl(hDevFpga, controlCode, deviceid, 1, AdcData, 2) == 0)
            {
                return 1;
            }
            return 0;
        }

        protected static int EnableTalkSet()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] outBuffer = new byte[1];
            byte[] retBuffer = new byte[1];

            inBuffer = outBuffer;

            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            // FBASE + 43 with a zero request byte; the one-byte reply buffer is handed to the
            // driver, but its contents are dropped when the method returns.
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 43), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 1) == 0)
            {
                return 1;
            }
            return 0;
        }

        protected static int DisableTalkSet()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] outBuffer = new byte[1];
            byte[] retBuffer = new byte[1];

            inBuffer = outBuffer;

            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            // FBASE + 44 is the counterpart of EnableTalkSet's FBASE + 43, with the same one-byte
            // request and dropped one-byte reply.
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, (FBASE + 44), METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 1) == 0)
            {
                return 1;
            }
            return 0;
        }

        ///<summary>
        /// Only for Copper board (AFE board)
        /// Reset FPGA 
        ///</summary>
        protected static int ResetCopperFpga()
        {
            uint controlCode;
            byte[] inBuffer;
            byte[] outBuffer = new byte[1];
            byte[] retBuffer = new byte[1];

            inBuffer = outBuffer;

            if (OpenFPGADevice() == 0)
            {
                return 1;
            }
            // 2147 is written as a literal here, while other methods write FBASE (2100) plus an offset. It
            // is the same function-number field.
            controlCode = CTL_CODE(FILE_DEVICE_STREAMS, 2147, METHOD_NEITHER, FILE_ANY_ACCESS);
            // Same request shape as the TalkSet methods: one zero byte in and one byte out that is
            // not returned; 1 means an open or control failure.
            if (DeviceIoControl(hDevFpga, controlCode, inBuffer, 1, retBuffer, 1) == 0)
            {
                return 1;
            }
            return 0;
        }
    }
}
