/*
 * Talks to the probe's stream driver through DeviceIoControl and assembles 256-byte calibration
 * images for the probe ROM. Every device call first goes through OpenProbeDevice, which opens the
 * driver once and caches the handle in a static field shared by all methods; most calls then pass
 * a 4-byte operation code and return 0 on success, 1 if the device could not be opened and 2 if
 * the control call failed. Receiver readings are fitted to a slope and intercept by
 * calculate_slope_intercept, which is reached through WriteTxtFile. WriteCalData then serializes
 * slopes, averages, time and attenuation data into current_CalData at running offsets, appends a
 * checksum and writes one ROM block chosen by current_config_cal and the temperature count. Nearly
 * all state is static, so configurations A and B and every instance share the same buffers and
 * counters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Data;
using System.IO;



namespace Sigma.Model.Driver.Firmware
{
    public class ProbeInterface : DeviceInterface
    {

        /// <summary>
        /// Counts 8-byte samples seen by WriteTxtFile_SamplingData; being static, it persists
        /// across calls and instances.
        /// </summary>
        protected static int sample_no = 0;
        /// <summary>
        /// Five Int16 averages per configuration, stored by WriteTxtFile at temperature index times
        /// 2; the Append methods copy the whole 10 bytes into the ROM image.
        /// </summary>
        protected static byte[] average_temperaturesA = new byte[10];
        protected static byte[] average_temperaturesB = new byte[10];

        protected int for_initialise;

        //--------->Probe block IOCTL operation
        //blkno - 1  : get probeId 
        //blkno - 2  : get probecount   
        //blkno - 3  : get serial no
        //blkno - 4  : set probeId
        //blkno - 5  : set probecount
        //blkno - 6  : set serial no
        //blkno - 7  : get temperature
        //blkno - 8  : read ROM block
        //blkno - 9  : write ROM block

        protected const uint PBASE = 2200;

        /// <summary>
        /// Passed to the Append methods, which reassign their parameters locally, so these arrays
        /// stay as allocated.
        /// </summary>
        protected static byte[] slope = new byte[4];
        protected static byte[] intercept = new byte[4];
        protected static byte[] avgtemp = new byte[20];            //valid temperatures * (16bit size)  20.

        protected static int probeId;
        protected static int probeSNo;
        /// <summary>
        /// 256-byte image of one ROM block; WriteCalData replaces it with the caller's array by
        /// reference, so later appends write into that caller's array.
        /// </summary>
        protected static byte[] current_CalData = new byte[256];   //value is changed in writecalibration      
        /// <summary>
        /// CalculateCheckSum replaces this with a 4-byte array, so four bytes are copied after each
        /// checksummed range even though it starts with two.
        /// </summary>
        protected static byte[] checksum = new byte[2];
        protected static SYSTEMTIME stime_beforeCal = new SYSTEMTIME();

        /// <summary>
        /// Selects the configuration the calibration code works on, 0 for A and 1 for B; with any
        /// other value WriteCalData writes nothing and returns 0.
        /// </summary>
        protected static int current_config_cal = 0;
        protected static int count_voltage_configA = 0;
        protected static int count_voltage_configB = 0;
        /// <summary>
        /// Temperature row for config A (and B below); WriteCalData treats 0 as the first write and
        /// 4 as the final write, and calculate_slope_intercept fits only while it is below
        /// MaxNoTemperatures.
        /// </summary>
        protected static int count_temperature_configA = 0;
        protected static int count_temperature_configB = 0;
        protected static Boolean calflag_configA = false;
        protected static Boolean calflag_configB = false;
        protected static Boolean configflag_A = false;
        protected static Boolean configflag_B = false;
        protected static Int16 blkcount = 1;
        protected static byte[] adcData = new byte[8];
        protected static byte[] temperature = new byte[2];/*adc values and temperature*/
        protected static byte[] CalData_configA = new byte[131]; 
        protected static byte[] CalData_configB = new byte[131];
        protected static byte[] CalData_EEPROM_configA = new byte[256];
        protected static byte[] CalData_EEPROM_configB = new byte[256];
        protected static Int16 tempresult;
        protected static int countbytes_configA = 0;/*number of counts for bytes stored*/
        protected static int countbytes_configB = 0;
        /// <summary>
        /// Running write offsets into current_CalData; each Append method advances them and
        /// WriteCalData resets them to 0 once a block is built.
        /// </summary>
        protected static int countbytes_eeprom_configA = 0;
        protected static int countbytes_eeprom_configB = 0;

        protected static int att_index_configA = 0;    /*index of values according to attenuation*/
        protected static int att_index_configB = 0;
        protected static Boolean writeflag = false;
        //save power meter data sent by handheld and send to probe for writing in eeprom
        protected static int[,] receiver_configA = new int[MaxNoTemperatures, MaxAttLevels];
        /// <summary>
        /// Receiver readings per temperature row and attenuation level; with MaxNoTemperatures at 1
        /// each table has a single row, which calculate_slope_intercept reads as its x values.
        /// </summary>
        protected static int[,] receiver_configB = new int[MaxNoTemperatures, MaxAttLevels];

        /// <summary>
        /// Column 0 holds the fitted slope and column 1 the intercept for each temperature row; the
        /// Append methods serialize them as floats.
        /// </summary>
        protected static float[,] slope_attn_results_configA = new float[MaxNoTemperatures, 2];
        protected static float[,] slope_attn_results_configB = new float[MaxNoTemperatures, 2];

        protected static int x_cordinate = 0;    //storing rows to write the data to the table
        protected static int y_cordinate = 0;    //storing columns to write the data to the table 

        protected static int temperature_index = 0;  //storing temperature index, where the row data is for which tempertaure(+20,+65,-10)

        /// <summary>
        /// C# allows a constant to be declared after its first use above; it caps both the table
        /// rows and the rows that carry real slope data.
        /// </summary>
        protected const int MaxNoTemperatures = 1;  //25 deg
        protected static float[] verify_cal = new float[MaxAttLevels];

        /// <summary>
        /// Matches the 13 entries of attvalues and attenuation, and the 13 bytes each copy of
        /// attvalues takes in the ROM image.
        /// </summary>
        protected const int MaxAttLevels = 13;
        /// <summary>
        /// Attenuation steps matching the dB labels below; AppendAttValuesToCalDataArray copies
        /// them twice into the ROM image.
        /// </summary>
        protected static byte[] attvalues = {0, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24};
        protected string[] attenuation = {"0db", "2db", "4db", "6db", "8db", "10db", "12db", "14db", "16db", "18db", "20db", "22db", "24db"};
        /// <summary>
        /// Copied as-is, 4 bytes, right after the two attenuation tables in the ROM image.
        /// </summary>
        protected static byte[] powerdbm = new byte[4];
        protected static Boolean verify_flag = false;
        /// <summary>
        /// Length is 13 / 4 = 3 by integer division.
        /// </summary>
        protected static float[] measuredRecv = new float[MaxAttLevels / 4];
        protected static string resultTxA = "PASS";
        protected static string resultTxB = "PASS";
        protected static int verifyAttIndex = 0;
        protected static int verify_configA = 0;
        protected static int verify_configB = 0;
        protected static byte[] probeinfo = new byte[4]; /*useful for checking probe count and write probe id to eeprom*/
        protected static byte[] serialinfo = new byte[16];       /*database value*/

        /// <summary>
        /// Shared driver handle, opened lazily by OpenProbeDevice and reused by every later call.
        /// </summary>
        protected static IntPtr hDevProbe = (IntPtr)INVALID_HANDLE_VALUE; //photoprobe device handle
        /// <summary>
        /// Sequential layout mirrors the Win32 SYSTEMTIME of eight 16-bit fields so GetSystemTime
        /// can fill it by reference; the field order must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        };

        /// <summary>
        /// Reads 16 bytes of probe information with a null input buffer and no operation code;
        /// returns 0 on success, 1 if the device cannot be opened and 2 if the control call fails.
        /// </summary>
        protected static int ReadProbeInfo(byte[] probeInfo)
        {
            if (OpenProbeDevice() == 0)
                return 1;

            // Read operations use PBASE as the function number of the control code, while the
            // write operations below use 2201.
            UInt32 dwControlCode = CTL_CODE(FILE_DEVICE_STREAMS, PBASE, METHOD_NEITHER, FILE_ANY_ACCESS);

            // A zero result from the control call counts as failure; the length passed for
            // probeInfo is 16 bytes.
            if (DeviceIoControl(hDevProbe, dwControlCode, null, 0, probeInfo, 16) == 0)
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Sends operation code 1, serialized by BitConverter as 4 bytes, and reads a 4-byte reply
        /// into probeInfo.
        /// </summary>
        protected static int ReadProbeIdInfo(byte[] probeInfo)
        {
            if (OpenProbeDevice() == 0)
                return 1;
            UInt32 dwControlCode = CTL_CODE(FILE_DEVICE_STREAMS, PBASE, METHOD_NEITHER, FILE_ANY_ACCESS);
            UInt32 operation = 1;
            byte[] operationBytes = BitConverter.GetBytes(operation);

            if (DeviceIoControl(hDevProbe, dwControlCode, operationBytes, 4, probeInfo, 4) == 0)
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Operation 2 with a 4-byte reply, using the same return codes as the other reads.
        /// </summary>
        protected static int ReadProbeCount(byte[] probeInfo)
        {
            if (OpenProbeDevice() == 0)
                return 1;
            UInt32 dwControlCode = CTL_CODE(FILE_DEVICE_STREAMS, PBASE, METHOD_NEITHER, FILE_ANY_ACCESS);
            UInt32 operation = 2;
            byte[] operationBytes = BitConverter.GetBytes(operation);


            if (DeviceIoControl(hDevProbe, dwControlCode, operationBytes, 4, probeInfo, 4) == 0)
            {
                return 2;
            }
            return 0;
        }


        /// <summary>
        /// Operation 3 with a 16-byte reply, so probeInfo should hold at least 16 bytes.
        /// </summary>
        protected static int ReadProbeSerialInfo(byte[] probeInfo)
        {
            if (OpenProbeDevice() == 0)
                return 1;
            UInt32 dwControlCode = CTL_CODE(FILE_DEVICE_STREAMS, PBASE, METHOD_NEITHER, FILE_ANY_ACCESS);
            UInt32 operation = 3;
            byte[] operationBytes = BitConverter.GetBytes(operation);

            if (DeviceIoControl(hDevProbe, dwControlCode, operationBytes, 4, probeInfo, 16) == 0)
            {
                return 2;
            }
            return 0;
        }




        /// <summary>
        /// Operation 6 under function 2201; the 16 bytes to write are passed in the output-buffer
        /// argument.
        /// </summary>
        protected static int WriteProbeSerialInfo(byte[] probeInfo)
        {
            if (OpenProbeDevice() == 0)
                return 1;
            UInt32 dwControlCode = CTL_CODE(FILE_DEVICE_STREAMS, 2201, METHOD_NEITHER, FILE_ANY_ACCESS);
            UInt32 operation = 6;
            byte[] operationBytes = BitConverter.GetBytes(operation);
            if (DeviceIoControl(hDevProbe, dwControlCode, operationBytes, 4, probeInfo, 16) == 0)
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Operation 5 under function 2201, sending the first 4 bytes of probeInfo.
        /// </summary>
        protected static int WriteProbeCount(byte[] probeInfo)
        {
            if (OpenProbeDevice() == 0)
                return 1;
            UInt32 dwControlCode = CTL_CODE(FILE_DEVICE_STREAMS, 2201, METHOD_NEITHER, FILE_ANY_ACCESS);
            UInt32 operation = 5;
            byte[] operationBytes = BitConverter.GetBytes(operation);
            if (DeviceIoControl(hDevProbe, dwControlCode, operationBytes, 4, probeInfo, 4) == 0)
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Operation 4 under function 2201, sending the first 4 bytes of probeInfo.
        /// </summary>
        protected static int WriteProbeId(byte[] probeInfo)
        {
            if (OpenProbeDevice() == 0)
                return 1;
            UInt32 dwControlCode = CTL_CODE(FILE_DEVICE_STREAMS, 2201, METHOD_NEITHER, FILE_ANY_ACCESS);
            UInt32 operation = 4;
            byte[] operationBytes = BitConverter.GetBytes(operation);
            if (DeviceIoControl(hDevProbe, dwControlCode, operationBytes, 4, probeInfo, 4) == 0)
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Operation 7 returns a 4-byte raw temperature, which AppendAttValuesToCalDataArray
        /// divides by 256 before scaling to hundredths.
        /// </summary>
        protected static int ReadProbeTemparature(byte[] probeTemparature)
        {
            if (OpenProbeDevice() == 0)
                return 1;
            UInt32 dwControlCode = CTL_CODE(FILE_DEVICE_STREAMS, PBASE, METHOD_NEITHER, FILE_ANY_ACCESS);
            UInt32 operation = 7;
            byte[] operationBytes = BitConverter.GetBytes(operation);

            if (DeviceIoControl(hDevProbe, dwControlCode, operationBytes, 4,
                probeTemparature, 4) == 0)
            {
                return 2;
            }
            return 0;
        }


        /// <summary>
        /// Returns 1 when the handle is usable and 0 when opening fails; a failed open leaves the
        /// handle invalid so the next call tries again, and a good handle is reused without
        /// reopening.
        /// </summary>
        protected static int OpenProbeDevice()
        {
            string deviceName = "PRB1:";
            //Photoprobe
            if (hDevProbe == (IntPtr)INVALID_HANDLE_VALUE)
            {
                UInt32 dwDesiredAccess = GENERIC_READ | GENERIC_WRITE;
                // Opens the driver by its stream name for read and write, with no sharing, and
                // only if the device already exists.
                hDevProbe = CreateFile(deviceName, dwDesiredAccess, 0, IntPtr.Zero, OPEN_EXISTING, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);

                if (hDevProbe == (IntPtr)INVALID_HANDLE_VALUE)
                {
                    return 0;
                }
            }
            return 1;
        }

        /// <summary>
        /// Builds and writes one ROM block from CalData based on the configuration and its
        /// temperature count. A count of 0 writes block 1 (A) or 3 (B) with a checksum over bytes
        /// 0-78. A count of 4 appends slopes and averages, plus time and attenuation data for B,
        /// and writes block 2 or 4. Any other count returns 2.
        /// </summary>
        protected static int WriteCalData(byte[] CalData)
        {
            byte Counter = 1;/*probe ROM block number to write*/

            int i = 0;
            int blocks_to_write = 0;
            // Aliases the caller's array, so all the clearing and appending below modifies CalData
            // itself; it must hold 256 bytes.
            current_CalData = CalData;
            bool write = false;

            if (current_config_cal == 0)
            {
                if (count_temperature_configA == 0)//called for first time when onlymeasured voltage is available
                {

                    Counter = 1;
                    write = true;
                    blocks_to_write = 1;
                    // Bytes 237-255 are zeroed and the 4-byte checksum lands at 79-82, so bytes
                    // 83-236 are sent exactly as the caller supplied them.
                    for (i = 237; i < 256; i++)
                        current_CalData[i] = Convert.ToByte(0);/*clear the trailing bytes */

                    CalculateCheckSum(current_CalData, 79);
                    checksum.CopyTo(current_CalData, 79);/*copy calculated checksum value for configA 1st measurement*/

                    countbytes_eeprom_configA = 0;/*reset byte counter for configA*/
                }
                else if (count_temperature_configA == 4)//called last when attenuation and temperature data is available
                {

                    Counter = 2;
                    write = true;
                    blocks_to_write = 1;
                    for (i = 208; i < 256; i++)
                        current_CalData[i] = Convert.ToByte(0);/*clear the trailing bytes */

                    // With the offset at 0, slope/intercept pairs fill bytes 0-39 and the averages
                    // leave the offset at 50; the checksum of bytes 0-205 then lands at 206-209,
                    // after the clearing, so it covers bytes 208-209.
                    AppendMCtoCalDataArray_configA(slope, intercept);/*slope and intercept for configA measurement*/
                    AppendavgTempToCalDataArray_configA();
                    CalculateCheckSum(current_CalData, 206);/*Checksum for bytes 0-205*/
                    checksum.CopyTo(current_CalData, 206);/*copy calculated checksum value*/



                    countbytes_eeprom_configA = 0;/*reset byte counter for configA*/

                }
                else
                {
                    return 2;
                }

            }

            // Tested separately from the config A branch; since current_config_cal holds one
            // value, at most one of the two branches runs.
            if (current_config_cal == 1)///specfic for configB
            {
                if (count_temperature_configB == 0)//called for first time when only measured voltage is available
                {

                    Counter = 3;
                    write = true;
                    blocks_to_write = 1;
                    for (i = 237; i < 256; i++)
                        current_CalData[i] = Convert.ToByte(0);/*clear the trailing bytes */

                    CalculateCheckSum(current_CalData, 79);
                    checksum.CopyTo(current_CalData, 79);/*copy calculated checksum value for configB 1st measurement*/


                    countbytes_eeprom_configB = 0;/*reset byte counter for configB*/

                }
                else if (count_temperature_configB == 4)//called last when attenuation and temperature data is available
                {

                    Counter = 4;
                    write = true;
                    blocks_to_write = 1;
                    for (i = 208; i < 256; i++)
                        current_CalData[i] = Convert.ToByte(0);/*clear the trailing bytes */

                    AppendMCtoCalDataArray_configB(slope, intercept);/*slope and intercept for configB measurement*/
                    AppendavgTempToCalDataArray_configB();
                    // With the offset at 50, GetTime fills bytes 50-57 and the 36-byte attenuation
                    // record takes 58-93; the checksum of bytes 0-227 lands at 228-231.
                    GetTime(countbytes_eeprom_configB);
                    AppendAttValuesToCalDataArray(countbytes_eeprom_configB + 8);
                    CalculateCheckSum(current_CalData, 228);/*Checksum for bytes 0-227*/
                    checksum.CopyTo(current_CalData, 228);/*copy calculated checksum value*/

                    countbytes_eeprom_configB = 0;/*reset byte counter for configB*/

                }
                else
                {
                    return 2;
                }

            }

            if (write == true)
            {
                write = false;
                // Counter selects the ROM block; on failure the write is retried once and the
                // retry's status is returned without a further log call.
                int result = WriteProbeROMBlock(current_CalData, Counter);
                if (result != 0)
                {
                    Write_log("write probe fail\r\n", current_config_cal);
                    return ProbeInterface.WriteProbeROMBlock(current_CalData, Counter);
                }
                else
                {
                    Write_log("write probe success\r\n", current_config_cal);
                }

            }
            return 0;
        }

        /// <summary>
        /// Zeroes the whole 256-byte image, puts the time at bytes 0-7 and the attenuation record
        /// from byte 8, then writes ROM block 7, ignoring the write status.
        /// </summary>
        protected static void WriteCalRev_AttValuesToProbe()
        {
            int i = 0;
            for (i = 0; i < 256; i++)
                current_CalData[i] = 0;

            GetTime(0);
            AppendAttValuesToCalDataArray(8);
            ProbeInterface.WriteProbeROMBlock(current_CalData, 7);
        }



        /// <summary>
        /// Writes 8 bytes starting at index: a fixed two-byte value, then day, month and year as
        /// 16-bit values in machine byte order; for index 50 these occupy 50-51, 52-53, 54-55 and
        /// 56-57.
        /// </summary>
        protected static void GetTime(int index)
        {
            byte[] temp = new byte[2];
            temp[0] = 3;
            temp[1] = 0;
            SYSTEMTIME stime = new SYSTEMTIME();
            GetSystemTime(ref stime);
            temp.CopyTo(current_CalData, index);
            index += 2;
            temp = BitConverter.GetBytes(stime.wDay);
            temp.CopyTo(current_CalData, index);
            index += 2;
            temp = BitConverter.GetBytes(stime.wMonth);
            temp.CopyTo(current_CalData, index);
            index += 2;
            temp = BitConverter.GetBytes(stime.wYear);
            temp.CopyTo(current_CalData, index);

        }

        /// <summary>
        /// Reads 256 bytes into dest using operation 8; nBlock goes in the input-length position of
        /// the call rather than inside the input buffer.
        /// </summary>
        protected static int ReadProbeROMBlock(byte[] dest, int nBlock)
        {

            if (OpenProbeDevice() == 0)
                return 1;
            UInt32 dwControlCode = CTL_CODE(FILE_DEVICE_STREAMS, PBASE, METHOD_NEITHER, FILE_ANY_ACCESS);
            UInt32 blockno = 8;
            byte[] blkNo = BitConverter.GetBytes(blockno);


            if (DeviceIoControl(hDevProbe, dwControlCode, blkNo, nBlock, dest, 256) == 0)
            {
                return 2;
            }
            return 0;
        }


        /// <summary>
        /// Writes 256 bytes of source using operation 9 under function 2201, again with nBlock in
        /// the input-length position; source must hold at least 256 bytes.
        /// </summary>
        protected static int WriteProbeROMBlock(byte[] source, int nBlock)
        {
            if (OpenProbeDevice() == 0)
                return 1;
            UInt32 dwControlCode = CTL_CODE(FILE_DEVICE_STREAMS, 2201, METHOD_NEITHER, FILE_ANY_ACCESS);
            UInt32 blockno = 9;
            byte[] blkNo = BitConverter.GetBytes(blockno);


            // Each block is first appended to a flash file, created if missing, so the file grows
            // by 256 bytes per call whether or not the device write succeeds.
            FileStream fs = System.IO.File.Open(@"\ResidentFlash2\PROBEWRITE.dat", FileMode.Append, FileAccess.Write);
            fs.Write(source, 0, 256);
            fs.Close();
            if (DeviceIoControl(hDevProbe, dwControlCode, blkNo, nBlock, source, 256) == 0)
            {
                return 2;
            }

            return 0;
        }



        /// <summary>
        /// Adds the first no_of_bytes bytes as unsigned values into an int and stores it as 4 bytes
        /// in machine order; for example, bytes 10, 20 and 30 give 60, stored as 60, 0, 0, 0 on a
        /// little-endian device.
        /// </summary>
        protected static void CalculateCheckSum(byte[] CalData, int no_of_bytes)
        {
            int i = 0;
            int checkSum = 0;
            for (i = 0; i < no_of_bytes; i++)
                checkSum += CalData[i];

            checksum = BitConverter.GetBytes(checkSum);

        }

        /// <summary>
        /// Appends five slope/intercept float pairs of 8 bytes each at the config A offset, which
        /// advances by 40; only rows below MaxNoTemperatures carry fitted values, so the other four
        /// pairs are zeros.
        /// </summary>
        protected static void AppendMCtoCalDataArray_configA(byte[] slope, byte[] intercept)
        {
            int i = 0;
            float temp_slope = 0, temp_intercept = 0;
            for (i = 0; i < 5; i++)        /*5 values 20,37,<20,>37,-20 deg C */
            {
                temp_slope = i < MaxNoTemperatures ? slope_attn_results_configA[i, 0] : 0;
                // Reassigning the parameter changes only the local reference, and the array passed
                // in is left as it was.
                slope = BitConverter.GetBytes(temp_slope);
                slope.CopyTo(current_CalData, countbytes_eeprom_configA);/*start index is 0*/
                countbytes_eeprom_configA += 4;

                temp_intercept = i < MaxNoTemperatures ? slope_attn_results_configA[i, 1] : 0;
                intercept = BitConverter.GetBytes(temp_intercept);
                intercept.CopyTo(current_CalData, countbytes_eeprom_configA);
                countbytes_eeprom_configA += 4;
            }
        }

        /// <summary>
        /// Uses the same 40-byte layout as the config A version, but with config B's results and
        /// offset.
        /// </summary>
        protected static void AppendMCtoCalDataArray_configB(byte[] slope, byte[] intercept)
        {
            int i = 0;
            float temp_slope = 0, temp_intercept = 0;

            for (i = 0; i < 5; i++)          /*5 values 20,37,<20,>37,-20 deg C*/
            {
                temp_slope = i < MaxNoTemperatures ? slope_attn_results_configB[i, 0] : 0;
                slope = BitConverter.GetBytes(temp_slope);
                slope.CopyTo(current_CalData, countbytes_eeprom_configB);/*start index is 0*/
                countbytes_eeprom_configB += 4;

                temp_intercept = i < MaxNoTemperatures ? slope_attn_results_configB[i, 1] : 0;
                intercept = BitConverter.GetBytes(temp_intercept);
                intercept.CopyTo(current_CalData, countbytes_eeprom_configB);
                countbytes_eeprom_configB += 4;

            }

        }

        /// <summary>
        /// Each pass copies all 10 bytes of the averages but advances the offset by only 2, so
        /// later copies land over earlier ones and the offset ends 10 bytes further on.
        /// </summary>
        protected static void AppendavgTempToCalDataArray_configA()
        {
            //save 5 avgTemps for config A
            int i = 0;
            for (i = 0; i < 5; i++)
            {
                average_temperaturesA.CopyTo(current_CalData, countbytes_eeprom_configA);
                countbytes_eeprom_configA += 2;
            }
        }

        /// <summary>
        /// Works like the config A version, using config B's averages and offset.
        /// </summary>
        protected static void AppendavgTempToCalDataArray_configB()
        {
            int i = 0;

            for (i = 0; i < 5; i++)
            {
                average_temperaturesB.CopyTo(current_CalData, countbytes_eeprom_configB);
                countbytes_eeprom_configB += 2;
            }
        }

        /// <summary>
        /// Writes a 36-byte attenuation record at index: the bytes 1 and 13 (the level count), the
        /// probe temperature in hundredths as an Int16, the attenuation table twice, powerdbm, and
        /// the last ADC channel's two bytes.
        /// </summary>
        protected static void AppendAttValuesToCalDataArray(int index)
        {
            float temp;
            Int16 tempresult;
            byte[] rawTemperatureBytes = new byte[4];
            byte[] storedTemperatureBytes = new byte[2];

            current_CalData[index++] = 1;
            current_CalData[index++] = MaxAttLevels;
            // The read status is not checked; if the read fails, the zeroed buffer gives a stored
            // temperature of 0.
            ProbeInterface.ReadProbeTemparature(rawTemperatureBytes);


            // Assembles a little-endian 32-bit value and scales it by 1/256 and then by 100; for
            // example, raw bytes 00 19 00 00 give 6400, then 25.0, then 2500.
            temp = rawTemperatureBytes[3] << 24 | rawTemperatureBytes[2] << 16 | rawTemperatureBytes[1] << 8 | rawTemperatureBytes[0];
            temp /= 256;
            temp *= 100;
            tempresult = (Int16)temp;
            storedTemperatureBytes = System.BitConverter.GetBytes(tempresult);
            storedTemperatureBytes.CopyTo(current_CalData, index);
            index += 2;


            attvalues.CopyTo(current_CalData, index);
            index += 13;
            attvalues.CopyTo(current_CalData, index);
            index += 13;
            powerdbm.CopyTo(current_CalData, index);
            index += 4;
            // Channel 3's two bytes sit at positions 6 and 7 of adcData once Read_Data_forPower
            // has filled all four channels.
            Read_Data_forPower();
            current_CalData[index++] = adcData[6];
            current_CalData[index++] = adcData[7];
        }

        /// <summary>
        /// Reads two ADC bytes for each of channels 0-3 into adcData at twice the channel number; a
        /// status of 1 is logged, but the buffer is reused across channels and still copied, so
        /// that slot takes whatever the buffer last held.
        /// </summary>
        protected static void Read_Data_forPower()
        {
            byte[] ChanNo = new byte[1];
            byte[] channelAdcBytes = new byte[2];
            int j;
            int status;
            for (j = 0; j < 4; j++)
            {
                ChanNo[0] = (byte)j;
                status = DeviceInterface.ReadFiberDeviceChannelADC(ChanNo, channelAdcBytes);
                if (status == 1)
                {
                    Write_log("Read adc failed\r\n", current_config_cal);
                }
                else
                {
                    Write_log("Read adc success\r\n", current_config_cal);
                }
                adcData[j * 2] = channelAdcBytes[0];
                adcData[j * 2 + 1] = channelAdcBytes[1];
            }

        }

        /// <summary>
        /// Opens the log file in append mode, which creates it if absent, and then closes it.
        /// </summary>
        protected static void Write_log(String msg, int config)
        {
            string logpath = @"\ResidentFlash\BT_log.txt";
            FileStream fs2 = new FileStream(logpath, FileMode.Append);

            fs2.Close();
        }


        /// <summary>
        /// Takes the current configuration's temperature index, stores sumaverage times 100 as an
        /// Int16 in that configuration's averages array, then runs the slope/intercept fit; the
        /// named text file under ResidentFlash is opened for append and closed.
        /// </summary>
        protected static void WriteTxtFile(String filename, byte[] CalData, int position, int no_of_bytes)
        {
            String fileDirPath = @"\ResidentFlash\";
            String filepath = fileDirPath + filename + ".txt";
            Int16 tempresult;
            int i = 0;
            byte[] result = new byte[4];
            float sumaverage = 0;
            int temp_index = 0;
            int current_flag = 0;

            if (current_config_cal == 0)
            {
                temp_index = count_temperature_configA;
                current_flag = 0;
            }
            else if (current_config_cal == 1)
            {
                temp_index = count_temperature_configB;
                current_flag = 1;
            }

            FileStream fs = new FileStream(filepath, FileMode.Append);


            for (i = 0; i < (MaxAttLevels * 10); i += 10)
            {
            }


            sumaverage /= MaxAttLevels;

            tempresult = (Int16)(sumaverage * 100);
            result = BitConverter.GetBytes(tempresult);


            // Index 2 stores at bytes 4-5 of the 10-byte array; an index above 4 makes CopyTo
            // throw because the 2 bytes would not fit.
            if (current_flag == 0)
            { result.CopyTo(average_temperaturesA, temp_index * 2); }/*storing average for config A*/
            else if (current_flag == 1)
            { result.CopyTo(average_temperaturesB, temp_index * 2); } /*storing average for config B*/

            sumaverage = 0;
            calculate_slope_intercept();
            fs.Close();

        }

        /// <summary>
        /// Least-squares fit of attenuation in dB (y) against the 13 receiver values (x) for the
        /// current configuration's temperature row: slope = (N·Σxy − Σx·Σy) / (N·Σx² − (Σx)²) and
        /// intercept = (Σy − slope·Σx) / N.
        /// </summary>
        protected static void calculate_slope_intercept()
        {

            int SumIj = 156;//sum of attenuation values (0+2+4+6+8+10+12+14+16+18+20+22+24)
            float N = 13;//number of attenuation levels
            int i = 0;
            long SumJ = 0; //sum of receiver values
            long SumjjVal = 0;//sum of squared receiver values
            long SumLjVj = 0;//sum of receiver values times attenuation values

            int[] voltage_in_dB = new int[MaxAttLevels]{0,2,4,6,8,10,12,14,16,18,20,22,24};

            double NUM_Slope;
            double NUM_Intercept;

            // Only rows below MaxNoTemperatures, which means only row 0, are fitted; otherwise the
            // stored results stay unchanged.
            if ((current_config_cal == 0 ? count_temperature_configA : count_temperature_configB) >= MaxNoTemperatures)
                return;

            // Math.Abs is applied to each running total after every addition.
            for (i = 0; i < MaxAttLevels; i++)
            {
                if (current_config_cal == 0)
                    SumJ = Math.Abs(SumJ + receiver_configA[count_temperature_configA, i]);
                if (current_config_cal == 1)
                    SumJ = Math.Abs(SumJ + receiver_configB[count_temperature_configB, i]);
            }
            for (i = 0; i < MaxAttLevels; i++)
            {
                if (current_config_cal == 0)
                    SumjjVal = Math.Abs(SumjjVal + (receiver_configA[count_temperature_configA, i] * receiver_configA[count_temperature_configA, i]));
                if (current_config_cal == 1)
                    SumjjVal = Math.Abs(SumjjVal + (receiver_configB[count_temperature_configB, i] * receiver_configB[count_temperature_configB, i]));
            }
            for (i = 0; i < MaxAttLevels; i++)
            {
                if (current_config_cal == 0)
                    SumLjVj = Math.Abs(SumLjVj + (receiver_configA[count_temperature_configA, i] * voltage_in_dB[i]));
                if (current_config_cal == 1)
                    SumLjVj = Math.Abs(SumLjVj + (receiver_configB[count_temperature_configB, i] * voltage_in_dB[i]));
            }

            // Example: if the receiver values equal the attenuations, Σx = 156 and Σx² = Σxy =
            // 2600, so slope = (33800 − 24336) / (33800 − 24336) = 1 and intercept = (156 − 156) /
            // 13 = 0; if all 13 receiver values are equal, the denominator is 0 and the float
            // division gives NaN or infinity instead of throwing.
            NUM_Slope = ((N * SumLjVj) - (SumJ * SumIj)) / ((N * SumjjVal) - (SumJ * SumJ));
            NUM_Intercept = ((SumIj - (NUM_Slope * SumJ)) / N);

            if (current_config_cal == 0)
            {
                slope_attn_results_configA[count_temperature_configA, 0] = (float)NUM_Slope;
                slope_attn_results_configA[count_temperature_configA, 1] = (float)NUM_Intercept;
            }
            if (current_config_cal == 1)
            {
                slope_attn_results_configB[count_temperature_configB, 0] = (float)NUM_Slope;
                slope_attn_results_configB[count_temperature_configB, 1] = (float)NUM_Intercept;
            }
        }

        /// <summary>
        /// Creates the file if needed, reopens it for append and closes it; a 4-byte input is
        /// assembled little-endian and scaled by 1/256, while an 8-byte input only increments
        /// sample_no.
        /// </summary>
        protected static void WriteTxtFile_SamplingData(String filename, byte[] CalData, int position, int no_of_bytes)
        {
            String fileDirPath = @"\ResidentFlash\";
            String filepath = fileDirPath + filename + ".txt";
            float result;

            if (!File.Exists(filepath))
            {
                FileStream fs = new FileStream(filepath, FileMode.Append);
                fs.Close();

            }
            FileStream fs2 = new FileStream(filepath, FileMode.Append);

            if (no_of_bytes == 4) /*copper power meter value in dB*/
            {
                result = CalData[3] << 24 | CalData[2] << 16 | CalData[1] << 8 | CalData[0];
                result = result / 256;
            }
            else if (no_of_bytes == 8) /*fiber power meter value*/
            {
                sample_no += 1;
            }

            
            fs2.Close();

        }

        /// <summary>
        /// Reads one status byte through function 2204 with no input; unlike the other reads, both
        /// an open failure and a failed call return 1.
        /// </summary>
        protected static int ReadProbeStatusInfo(byte[] probeStatusInfo)
        {
            if (OpenProbeDevice() == 0)
            {
                return 1;
            }

            UInt32 dwControlCode = CTL_CODE(FILE_DEVICE_STREAMS, 2204, METHOD_NEITHER, FILE_ANY_ACCESS);
            if (DeviceIoControl(hDevProbe, dwControlCode, null, 0, probeStatusInfo, 1) == 0)
            {
                return 1;
            }
            return 0;
        }

    }

}
