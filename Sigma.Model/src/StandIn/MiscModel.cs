// Stand-in for smaller model parts that no file of the project holds, written from their callers:
// the probe wrapper, the copper crossover rule, profile comparison, the rules lookup of a result,
// the fiber XML plot report, the idle / TCP communication links and the WebDAV file transfer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Renvaren.Net;
using Sigma.Model.Data;
using Sigma.Model.Driver;
using Sigma.Model.Network;
using Sigma.Model.Rules;
using Sigma.Model.Utilities;

namespace Sigma.Model.Calibration
{
    public static class Constants
    {
        public const int MILLISECOND_IN_SECOND = 1000;
    }
}

namespace Sigma.Model.Driver
{
    /// <summary>
    /// The probe fitted to this unit, as the device library reports it in the device information.
    /// </summary>
    public class ProbeWrapperV1 : IProbeWrapper
    {
        /// <summary>
        /// Starts as no probe and changes only in RefreshProbe; getProbeID calls RefreshProbe on
        /// first use, so callers never see this starting value.
        /// </summary>
        private SYNELOR_ProbeType mProbe = SYNELOR_ProbeType.PROBE_NO_PROBE;
        /// <summary>
        /// Set after the first device read and never cleared, so a probe swapped later shows only
        /// after another RefreshProbe call.
        /// </summary>
        private bool mRead;

        /// <summary>
        /// Reads the device information on the first call only and returns the cached probe type
        /// after that.
        /// </summary>
        public SYNELOR_ProbeType getProbeID()
        {
            if (!mRead) RefreshProbe();
            return mProbe;
        }

        /// <summary>
        /// On fiber and MPO units the fiber probe details are refreshed before the device
        /// information is marshalled, so the read that follows comes after that refresh. The probe
        /// type is then taken from the near-end device information.
        /// </summary>
        public void RefreshProbe()
        {
            IUnitInfo info = IUnitInfoFactory.GetDefaultIUnitInfo();
            if (info.UnitTypeOnBootUp == UnitInfoOnBootUp.Fiber || info.UnitTypeOnBootUp == UnitInfoOnBootUp.MPO)
            {
                Sigma.Model.FiberWare.FiberWarePinvoke.refreshFiberProbeDetails_Wr();
            }
            // The probe type is an enum value copied into mProbe inside the block, before the
            // marshaller is disposed.
            using (UnmanagedDataMarshaller<DualDeviceInfo> m = new UnmanagedDataMarshaller<DualDeviceInfo>(false, UnmanageDataMarshallerTypeE.DualDeviceInfo))
            {
                mProbe = m.GetStructure().nearEndDeviceInfo.probeInfo.probeType;
            }
            mRead = true;
        }

        public bool IsFiberProbe()
        {
            // A probe counts when FiberDictionary classes it as either multimode or single mode.
            return FiberDictionary.IsMMProbe(getProbeID()) || FiberDictionary.IsSMProbe(getProbeID());
        }

        public bool IsMPOProbe()
        {
            SYNELOR_ProbeType p = getProbeID();
            // Transmit and receive MPO probes both count.
            return p == SYNELOR_ProbeType.PROBE_MPO_TX || p == SYNELOR_ProbeType.PROBE_MPO_RX;
        }

        public bool IsCopperProbe()
        {
            // Anything fitted that is neither fiber nor MPO counts as copper, so a probe type that
            // FiberDictionary does not class and that is not one of the two MPO types is treated
            // as copper.
            return IsProbePresent() && !IsFiberProbe() && !IsMPOProbe();
        }

        /// <summary>
        /// The newer Cat 6A link probe.
        /// </summary>
        public bool IsSparrowLinkProbe()
        {
            // Compares with one exact type; IsLinkProbe covers every type whose name ends in
            // "_LINK".
            return getProbeID() == SYNELOR_ProbeType.PROBE_CAT6A_NEW_LINK;
        }

        public bool IsLinkProbe()
        {
            // Goes by the enum member's name. PROBE_CAT6A_NEW_LINK ends in "_LINK" and counts. The
            // match is ordinal, so case matters, and renaming an enum member changes the result.
            return getProbeID().ToString().EndsWith("_LINK", StringComparison.Ordinal);
        }

        public bool IsProbePresent()
        {
            // Because getProbeID reads the device first, PROBE_NO_PROBE here means the device
            // reported none.
            return getProbeID() != SYNELOR_ProbeType.PROBE_NO_PROBE;
        }

        public bool IsFiberSMProbe()
        {
            return FiberDictionary.IsSMProbe(getProbeID());
        }

        public bool IsFiberMMorMMEFProbe()
        {
            return FiberDictionary.IsMMProbe(getProbeID());
        }

        public bool IsFiberMMEFProbe()
        {
            return FiberDictionary.IsMMEFProbe(getProbeID());
        }
    }

    public static class ProbeWrapperFactory
    {
        /// <summary>
        /// One instance for the whole process, so the cached probe is shared: a RefreshProbe by any
        /// caller is seen by all.
        /// </summary>
        private static readonly IProbeWrapper sWrapper = new ProbeWrapperV1();

        public static IProbeWrapper GetDefaultWrapperFactory()
        {
            return sWrapper;
        }
    }
}

namespace Sigma.Model.Data
{
    public static class ProfileUtilities
    {
        /// <summary>
        /// The copper settings still hold the profile's limit, cable and connector.
        /// </summary>
        public static bool IsSame(ProfileData p, TestSettingsDataCu s)
        {
            // Either side null gives false. Otherwise six fields are compared after trimming both
            // sides; the profile's own name and every other copper setting are ignored. The nested
            // limit, cable and connector records must be set, as GetContainer does.
            if (p == null || s == null) return false;
            return StringHelper.IsEqualTrimBothStrings(p.limitDbData.LimitName, s.limitDbData.LimitName)
                && StringHelper.IsEqualTrimBothStrings(p.limitDbData.LimitStd, s.limitDbData.LimitStd)
                && StringHelper.IsEqualTrimBothStrings(p.cableDbData.Name, s.cableDbData.Name)
                && StringHelper.IsEqualTrimBothStrings(p.cableDbData.Manufacturer, s.cableDbData.Manufacturer)
                && StringHelper.IsEqualTrimBothStrings(p.connectorDbData.Name, s.connectorDbData.Name)
                && StringHelper.IsEqualTrimBothStrings(p.connectorDbData.Manufacturer, s.connectorDbData.Manufacturer);
        }
    }

    public static class SigmaTestResultUtility
    {
        /// <summary>
        /// The display rules stored with a copper result (set up after the autotest or when the
        /// result is read back).
        /// </summary>
        public static RulesCopperShowDetailsonGuiData getRulesFromSigmaTestResult(SigmaTestResult s)
        {
            // The rules are built once and stored on the result, so later calls return the same
            // object without rebuilding. If the update leaves the field null, null is returned.
            if (s.cuTestResultFullManaged.postCopperRules == null)
            {
                SigmaTestResultUtilityCopper.UpdateCopperRulesFromData(s);
            }
            return s.cuTestResultFullManaged.postCopperRules;
        }
    }

    /// <summary>
    /// Reads and writes the fiber plot report kept with a fiber result: the configuration values
    /// the plots need, as a small XML document.
    /// </summary>
    public static class FiberXMLFormat
    {
        /// <summary>
        /// Writes the elements in a fixed order under a FiberReport root and encodes the text as
        /// UTF-8. Only numeric values are written.
        /// </summary>
        public static byte[] writeFiberXMLReport(FiberTestResultConfigurationManaged c)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<FiberReport>");
            sb.AppendFormat("<Wavelength1>{0}</Wavelength1>", c.wavelength1);
            sb.AppendFormat("<Wavelength2>{0}</Wavelength2>", c.wavelength2);
            // The refractive index uses the invariant culture, so its decimal separator is always
            // a point, e.g. 1.4682 is written "1.4682". This matches the invariant parse in
            // readFiberXMLReport.
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<RefractiveIndex>{0}</RefractiveIndex>", c.fRefractiveIndex);
            // The four calibration values share one element, comma separated in this order:
            // wavelength 1 local to remote, wavelength 1 remote to local, then the same two for
            // wavelength 2. readFiberXMLReport splits on the commas and needs exactly four parts.
            sb.AppendFormat("<Cali>{0},{1},{2},{3}</Cali>", c.caliData.dbm_Wavelength1_LocalToRemote, c.caliData.dbm_Wavelength1_RemoteToLocal,
                c.caliData.dbm_Wavelength2_LocalToRemote, c.caliData.dbm_Wavelength2_RemoteToLocal);
            sb.Append("</FiberReport>");
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        /// <summary>
        /// Only fields whose element is present and parses are overwritten; the rest of c keeps the
        /// values it came in with.
        /// </summary>
        public static void readFiberXMLReport(byte[] report, ref FiberTestResultConfigurationManaged c)
        {
            // A null or empty report returns at once and leaves c untouched, before any XML
            // parsing.
            if (report == null || report.Length == 0) return;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // Text that is not well-formed XML makes LoadXml throw; nothing in this method catches
            // it.
            doc.LoadXml(Encoding.UTF8.GetString(report));
            System.Xml.XmlNode root = doc.DocumentElement;
            short s;
            float f;
            // A bare name in SelectSingleNode matches only direct children of the root.
            System.Xml.XmlNode n = root.SelectSingleNode("Wavelength1");
            if (n != null && short.TryParse(n.InnerText, out s)) c.wavelength1 = s;
            n = root.SelectSingleNode("Wavelength2");
            if (n != null && short.TryParse(n.InnerText, out s)) c.wavelength2 = s;
            n = root.SelectSingleNode("RefractiveIndex");
            if (n != null && float.TryParse(n.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) c.fRefractiveIndex = f;
            n = root.SelectSingleNode("Cali");
            if (n != null)
            {
                string[] v = n.InnerText.Split(',');
                // A value with other than four parts, e.g. "1,2,3", is ignored entirely, and the
                // old calibration values stay.
                if (v.Length == 4)
                {
                    // Unlike the checks above, a part that fails to parse is still written:
                    // TryParse sets its out value to 0, so "x,-21,-19,-22" stores 0 for the first
                    // value.
                    short.TryParse(v[0], out c.caliData.dbm_Wavelength1_LocalToRemote);
                    short.TryParse(v[1], out c.caliData.dbm_Wavelength1_RemoteToLocal);
                    short.TryParse(v[2], out c.caliData.dbm_Wavelength2_LocalToRemote);
                    short.TryParse(v[3], out c.caliData.dbm_Wavelength2_RemoteToLocal);
                }
            }
        }
    }
}

namespace Sigma.Model.ViewMind
{
    /// <summary>
    /// Crossover test of the copper settings. Every crossover wiring kind can be chosen with any
    /// limit; the crossover test is greyed out only when the limit offers no kind, else on or off
    /// as stored (the kinds are chosen in the crossover menu once it is on).
    /// </summary>
    public class CopperCrossover : ICopperCrossover
    {
        /// <summary>
        /// The six wiring kinds that count as a crossover choice; a mask with none of these bits
        /// means the limit offers nothing.
        /// </summary>
        private const CrossOverOptions ALL_OPTIONS = CrossOverOptions.CrossOverType0 | CrossOverOptions.CrossOverType1
            | CrossOverOptions.CrossOverType2 | CrossOverOptions.CrossOverType3 | CrossOverOptions.CrossOverType4
            | CrossOverOptions.CrossOverType5;

        /// <summary>
        /// With every kind available the masked value is never zero, so the result follows the
        /// stored setting. ENABLED stays ENABLED, and any other stored value, including a stored
        /// grey-out, reads as DISABLED.
        /// </summary>
        public CrossOverE GetCrossOverStatus(TestSettingsDataCu c)
        {
            if ((GetAvailableCrossoverOptionsforlimit(c) & ALL_OPTIONS) == 0)
            {
                return CrossOverE.GRAYED_OUT_AND_DISABLED;
            }
            return c.Crossover == CrossOverE.ENABLED ? CrossOverE.ENABLED : CrossOverE.DISABLED;
        }

        public CrossOverOptions ModifyCrossoverOptionsforlimit(TestSettingsDataCu c)
        {
            // Keeps only the stored kinds the limit offers. Stored Type0|Type2 comes back
            // unchanged, and any bits outside the six kinds are cleared.
            return c.Crossoveroptions & GetAvailableCrossoverOptionsforlimit(c);
        }

        public CrossOverOptions GetAvailableCrossoverOptionsforlimit(TestSettingsDataCu c)
        {
            // Does not look at the settings: every limit offers all six kinds.
            return ALL_OPTIONS;
        }
    }
}

namespace Sigma.Model.Communications
{
    /// <summary>
    /// A communication link that is not connected: it sends nothing and never receives.
    /// </summary>
    public class DummyBaseCommInterface : ABaseCommInterface
    {
        /// <summary>
        /// Starts nothing, so IsRunning holds only what a caller sets.
        /// </summary>
        public override void RunThread()
        {
        }

        /// <summary>
        /// Data written here is dropped.
        /// </summary>
        public override void WriteData(string data)
        {
        }

        public override void StopThread()
        {
        }

        public override bool IsRunning { get; set; }

        /// <summary>
        /// Always reports no hardware, so callers see this link as unavailable.
        /// </summary>
        public override bool GetHardwareStatus()
        {
            return false;
        }
    }

    /// <summary>
    /// TCP server link of the cloud / remote control (SCPI): one client at a time on the port of
    /// the interface data; each received text line is handed to the notification sink.
    /// </summary>
    public class CommTcpServer : ABaseCommInterface
    {
        /// <summary>
        /// Created by RunThread and stopped and cleared by StopThread.
        /// </summary>
        private TcpListener mListener;
        /// <summary>
        /// The single current client, replaced on every accept and cleared by closeClient.
        /// </summary>
        private TcpClient mClient;
        /// <summary>
        /// Set by the accept thread and read by WriteData from other threads.
        /// </summary>
        private NetworkStream mPeer;

        public override bool IsRunning { get; set; }

        public override bool GetHardwareStatus()
        {
            // Only asks whether any network interface is up; it does not check the listener or a
            // client.
            return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
        }

        public override void RunThread()
        {
            // A second call while running, or a call without interface data, does nothing, so at
            // most one listener is opened this way.
            if (IsRunning || protCommInterfaceData == null)
            {
                return;
            }
            // Listens on every local address on the configured port; Start throws if the port
            // cannot be bound, and IsRunning then stays false.
            mListener = new TcpListener(IPAddress.Any, protCommInterfaceData.Port);
            mListener.Start();
            // The accept loop runs on its own thread because AcceptTcpClient blocks until a client
            // connects.
            ThreadHelper.CreateThread(new DelegateVoidReturnVoidParam(acceptRunner), true).Start();
            IsRunning = true;
        }

        private void acceptRunner()
        {
            try
            {
                // Checked only between clients, so clearing IsRunning alone does not end a blocked
                // accept or read. StopThread also closes the stream and the listener for that.
                while (IsRunning)
                {
                    // Blocks here. When the listener is stopped this call throws, and the catches
                    // below end the thread quietly.
                    mClient = mListener.AcceptTcpClient();
                    mPeer = mClient.GetStream();
                    // ReadLine splits the input on line breaks and hands each line over without
                    // its terminator.
                    StreamReader reader = new StreamReader(mPeer);
                    string data;
                    do
                    {
                        try
                        {
                            data = reader.ReadLine();
                        }
                        catch (IOException)
                        {
                            // A read error, such as the client dropping or StopThread closing the
                            // stream, ends this client only. The loop then closes it and waits for
                            // the next.
                            break;
                        }
                        // ReadLine returns null when the client closes its side, which ends the
                        // inner loop. Without a sink the line is still consumed but goes nowhere.
                        if (data != null && protINetworkNotification != null)
                        {
                            protINetworkNotification.NotifyString(data);
                        }
                    } while (data != null);
                    // Frees the client before the next accept, so the fields never hold a
                    // connection from an earlier client.
                    closeClient();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Each field is closed and then set to null, so a second call finds nothing left to close.
        /// </summary>
        private void closeClient()
        {
            if (mPeer != null)
            {
                mPeer.Close();
                mPeer = null;
            }
            if (mClient != null)
            {
                mClient.Close();
                mClient = null;
            }
        }

        public override void WriteData(string data)
        {
            // Copied to a local first, so closeClient clearing the field on another thread between
            // the check and the write cannot cause a null reference. A stream closed in the
            // meantime can still make Write throw.
            NetworkStream peer = mPeer;
            if (peer != null)
            {
                // Each message ends with a newline so a line-reading peer gets it as one line;
                // "OK" is sent as "OK\n". With no client connected the data is dropped.
                byte[] buffer = StringHelper.ConvertStringToByte(data + "\n");
                peer.Write(buffer, 0, buffer.Length);
                peer.Flush();
            }
        }

        public override void StopThread()
        {
            // Cleared first, so when the accept thread's blocked call fails it leaves the loop
            // instead of accepting again.
            IsRunning = false;
            closeClient();
            if (mListener != null)
            {
                // Stopping the listener makes the pending AcceptTcpClient throw, which ends
                // acceptRunner.
                mListener.Stop();
                mListener = null;
            }
        }
    }
}

namespace Sigma.Model.Network
{
    /// <summary>
    /// File transfer to and from a WebDAV server (the Renvaren.Net WebDAV client).
    /// </summary>
    public class RescoWebDav : INetworkFileTransfer
    {
        /// <summary>
        /// Each request waits at most 60 000 ms, that is 60 s; a request still running then counts
        /// as failed.
        /// </summary>
        private const int TIMEOUT_MS = 60000;
        /// <summary>
        /// Null until SetNetworkCredential runs; every transfer checks it and reports failure while
        /// it is null.
        /// </summary>
        private WebDavClient mClient;
        private string mBaseUrl = string.Empty;

        public void SetNetworkCredential(NetworkCredentialData n)
        {
            string server = StringHelper.SafeTrimmer(n.Server);
            string port = StringHelper.SafeTrimmer(n.Portno);
            mBaseUrl = (server.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? server : "http://" + server)
                + (port.Length > 0 ? ":" + port : "") + "/";
            // A new client replaces any earlier one, so changed credentials take effect from the
            // next transfer.
            mClient = new WebDavClient(mBaseUrl, n.Login, n.Password);
        }

        /// <summary>
        /// Roots the path at "/" with backslashes turned into forward slashes: Results\a.txt and
        /// /Results/a.txt both give /Results/a.txt, several leading slashes collapse to one, and
        /// null gives "/".
        /// </summary>
        private string url(string path)
        {
            // The client takes paths below its base address, not whole URLs.
            return "/" + (path ?? string.Empty).TrimStart('/').Replace('\\', '/');
        }

        /// <summary>
        /// srcfiles and destFiles are parallel, destFiles[i] being the remote path of srcfiles[i].
        /// Files go one at a time and the loop stops at the first failure. Progress is i of count
        /// before each file and count of count at the end, even after a failure. Done always
        /// follows with the overall result, unless opening a local file throws first.
        /// </summary>
        public void UploadFile(INetworkObserverUpdate o, List<string> srcfiles, List<string> destFiles)
        {
            bool ok = mClient != null;
            for (int i = 0; ok && i < srcfiles.Count; i++)
            {
                o.SetProgress(i, srcfiles.Count, 0, 0);
                // The stream stays open until wait returns, that is until the upload finishes or
                // times out.
                using (FileStream fs = File.OpenRead(srcfiles[i]))
                {
                    ok = wait(r => mClient.BeginUpload(fs, url(destFiles[i]), r, null));
                }
            }
            o.SetProgress(srcfiles.Count, srcfiles.Count, 0, 0);
            o.Done(ok);
        }

        public void DownloadFile(INetworkObserverUpdate i, string path, List<string> src, List<string> dst)
        {
            // Without a client ok starts false, the loop is skipped and Done(false) is reported.
            bool ok = mClient != null;
            for (int k = 0; ok && k < src.Count; k++)
            {
                // The remote file path plus "/" plus src[k] is written to the local file dst[k];
                // the two lists run in parallel.
                string local = dst[k];
                ok = wait(r => mClient.BeginDownload(url(path + "/" + src[k]), ar =>
                {
                    // The local file is created only for a successful response that has a stream.
                    // A success without a stream still counts as success, though no file is
                    // written.
                    if (ar.Succeeded && ar.Stream != null)
                    {
                        using (FileStream fs = File.Create(local))
                        {
                            ar.Stream.CopyTo(fs);
                        }
                    }
                    // The waiting thread is signalled only after the copy ends, so wait returns
                    // once the file has been written.
                    r(ar);
                }, null));
            }
            // no progress for downloads: the LBT copy's observer shows none and refuses it
            i.Done(ok);
        }

        /// <summary>
        /// Keeps file names only and drops subfolders. ok becomes true only when the listing
        /// callback reports no exception within the timeout. The names are reported either way, an
        /// empty list on failure, and Done follows.
        /// </summary>
        public void GetFiles(INetworkObserverUpdate observerUpdateGetFiles, string path)
        {
            List<string> names = new List<string>();
            bool ok = false;
            if (mClient != null)
            {
                using (ManualResetEvent done = new ManualResetEvent(false))
                {
                    mClient.BeginEnumFolder(url(path), er =>
                    {
                        if (er.Exception == null)
                        {
                            ok = true;
                            NetFile f;
                            while ((f = er.GetNextFile()) != null)
                            {
                                if (!f.IsDirectory) names.Add(f.Name);
                            }
                        }
                        done.Set();
                    }, null);
                    // Returns after the callback's Set or after 60 s, whichever comes first.
                    done.WaitOne(TIMEOUT_MS);
                }
            }
            observerUpdateGetFiles.EnumCallBackSetListString(names);
            observerUpdateGetFiles.Done(ok);
        }

        /// <summary>
        /// Starts one request and waits for its result.
        /// </summary>
        private static bool wait(Action<NetAsyncCallback> start)
        {
            // Stays false unless the callback runs and reports success, so a timeout and a failure
            // both give false.
            bool ok = false;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // start must begin exactly one request and pass this callback on; the callback
                // records the outcome and wakes the waiting thread.
                start(ar =>
                {
                    ok = ar.Succeeded;
                    done.Set();
                });
                // On timeout returns false without waiting further for the request.
                if (!done.WaitOne(TIMEOUT_MS)) return false;
            }
            return ok;
        }
    }
}
