/*
 * Provides interchangeable ISigmaDebugger sinks that drop messages or send them to a native retail
 * message call, a text file or a UDP peer, plus a factory holding the process-wide current sink,
 * which starts as the no-op SigmaDebugger and can be swapped at any time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net.Sockets;
using System.Net;
using OpenNETCF.Net.NetworkInformation;

namespace Sigma.Model.Utilities
{
    public class DummyDebugger : ISigmaDebugger
    {
        public void WriteLine(string msg)
        {
        }
    }

    public class SigmaDebugger : ISigmaDebugger
    {
        public void WriteLine(string msg)
        {
        }
    }


    public class RetailMsgDebugger : ISigmaDebugger
    {
        Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon mDllOps;
        public RetailMsgDebugger(Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon dllOps)
        {
            this.mDllOps = dllOps;
        }
        public void WriteLine(string msg)
        {
            // Each message is prefixed with a newline and a dashed separator so entries stand
            // apart in the output.
            mDllOps.DebugRetailMsg("\n---------------" + msg);
        }
    }
    public class TextFileDebugger : ISigmaDebugger
    {
        System.IO.StreamWriter writer;
        public TextFileDebugger()
        {
            // CreateText creates or overwrites the file, so each new instance starts with an empty
            // log.
            writer = File.CreateText("\\ResidentFlash2\\debug.txt");
        }
        public void WriteLine(string msg)
        {
            writer.WriteLine("\n---------------" + System.DateTime.Now.ToShortTimeString() + " " + msg);
            // Flushing after every line keeps the file current even if the writer is never closed.
            writer.Flush();
        }
    }

    public class UdpDebugger : ISigmaDebugger
    {
        UdpClient client; 
        bool isenabled = false;
        IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
        public UdpDebugger(int port, int destPort)
        {
            //will broadcast list of IP addresses the deivice is using
            ThreadPoolHelper.StaticStart(() =>
            {
                // Runs on a pool thread and broadcasts this device's IP addresses to destPort
                // once, so a listener can learn where to send.
                using (UdpClient broadcastUdpClient = new UdpClient())
                {
                    string strIps = NetworkHelper.GetAllIpAddressString();
                    byte[] bytes = Encoding.ASCII.GetBytes(strIps);
                    broadcastUdpClient.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Broadcast, destPort));
                }
            });

            IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Any, port);
            client = new UdpClient(localEndPoint);

            ThreadPoolHelper.StaticStart(() =>
                                            {
                                                client.Receive(ref sender);
                                                // The first datagram received on port records the
                                                // peer in sender; only after that does WriteLine
                                                // send anything, and it sends to that peer.
                                                isenabled = true;//won't send data until rx'd on one of the ip's
                                                WriteLine(port.ToString());//receive port that was used
                                            });
        }
        public void WriteLine(string msg)
        {
            if (!isenabled)
                return;
            try
            {
                msg += "\n";
                // ASCII encodes one byte per character, so msg.Length equals the byte count; send
                // failures are dropped by the empty catch.
                client.Send(Encoding.ASCII.GetBytes(msg), msg.Length, sender);
            }
            catch
            {

            }
        }
        /// <summary>
        /// The finalizer closes the socket when the instance is collected.
        /// </summary>
        ~UdpDebugger()
        {
            client.Close();
        }
    }

    public class DebuggerFactory
    {
        static ISigmaDebugger mISigmaDebugger = new SigmaDebugger();
        public static void ChangeISigmaDebugger(ISigmaDebugger i)
        {
            // Replaces the sink returned by DefaultDebugger for all later callers.
            mISigmaDebugger = i;
        }
        public static ISigmaDebugger DefaultDebugger
        {
            get
            {
                return mISigmaDebugger;
            }
        }
    }
    public class NetworkHelper
    {
        public static List<IPAddress> GetAllIpAddressList()
        {
            List<IPAddress> lstIpAdd = new List<IPAddress>();
            // Collects the current IP address of each network interface; GetAllIpAddressString
            // joins them one per line.
            foreach (INetworkInterface a in NetworkInterface.GetAllNetworkInterfaces())
            {
                lstIpAdd.Add(a.CurrentIpAddress);
            }
            return lstIpAdd;
        }

        public static string GetAllIpAddressString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (IPAddress i in GetAllIpAddressList())
            {
                sb.Append(i.ToString() + "\n");
            }

            return sb.ToString();
        }
    }
}
