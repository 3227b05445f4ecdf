/*
 * Moves files between the device and an HTTP server whose IP, port and login come from stored
 * network credentials. It verifies credentials, uploads files, fetches a list of label list names
 * and downloads chosen ones. Each request goes to an .ashx handler at a URL built by
 * GetandConstructServerAdr, with the user name and password in the query string. Results are
 * reduced to HttpFileTransferError values, turned into localized text by GetErrorMsg and shown in
 * a message box. The multi-file methods store their INetworkObserverUpdate in fields before
 * calling the per-file helpers, and Upload reports progress through that stored observer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using Sigma.Model.Mediator;
using Sigma.Model.Utilities;
using System.IO;
using Sigma.Model.Localization;
using Sigma.Model.Data;

namespace Sigma.Model.Network
{
    /// <summary>
    /// Shape of the JSON reply to the GetLbt request. In GetLbtList, status 1 means lbtnames holds
    /// the names, 0 maps to AUTHEN_FAILED and 2 maps to FILE_NOT_FOUND.
    /// </summary>
    public class lbtout
    {
        public int status;
        public List<String> lbtnames;
    }

    public class NetworkHttpFileTransfer
    {
        private INetworkObserverUpdate mIObserverUpdateUpload;
        private INetworkObserverUpdate mObserverUpdateGetFiles;
        private INetworkObserverUpdate mObserverUpdateDownload;
        private SigmaModelMediatorFacade mAbstractActionController;

        public NetworkHttpFileTransfer(SigmaModelMediatorFacade aAbstractActionController)
        {
            this.mAbstractActionController = aAbstractActionController;
        }

        /// <summary>
        /// Records one failed upload. Because it is a struct, each Add stores a copy, so one
        /// instance reused across the loop still yields separate entries.
        /// </summary>
        struct ErrorStatus
        {
            public string filename;
            public HttpFileTransferError Error;
            public string ErrorMsg;
        }

        /// <summary>
        /// Picks a localized message by operation first and by error second. AUTHEN_FAILED and
        /// FIELDS_EMPTY share texts across operations, while each operation has its own success and
        /// unknown texts. An op value with no case returns string.Empty.
        /// </summary>
        public string GetErrorMsg(HttpFileTransferError error, HttpFTOp op)
        {
            string HttpFileTransferMessage = string.Empty;
            switch (op)
            {
                case HttpFTOp.DL_LBT:
                    switch (error)
                    {
                        case HttpFileTransferError.NO_ERROR:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_DL_SUCCESS);
                            break;
                        case HttpFileTransferError.AUTHEN_FAILED:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_AUTHEN_FAILED);
                            break;
                        case HttpFileTransferError.FILE_NOT_FOUND:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_FILE_NOT_FOUND);
                            break;
                        case HttpFileTransferError.FIELDS_EMPTY:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_EMPTY);
                            break;
                        case HttpFileTransferError.UNKNOWN_ERROR:
                        // Download has no FILESIZE_ERROR case, so that value, like any other
                        // unlisted one, gets the unknown-error text here.
                        default:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_UNKNOWN);
                            break;
                    }
                    break;

                case HttpFTOp.UL_WSD:
                    switch (error)
                    {
                        case HttpFileTransferError.NO_ERROR:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_UL_WSD_SUCCESS);
                            break;
                        case HttpFileTransferError.AUTHEN_FAILED:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_AUTHEN_FAILED);
                            break;
                        case HttpFileTransferError.FIELDS_EMPTY:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_EMPTY);
                            break;
                        case HttpFileTransferError.FILESIZE_ERROR:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_SIZE_ERROR_FILE);
                            break;
                        case HttpFileTransferError.UNKNOWN_ERROR:
                        default:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_UL_WSD_UNKNOWN);
                            break;
                    }
                    break;

                case HttpFTOp.Auth_Cred:
                    switch (error)
                    {
                        case HttpFileTransferError.NO_ERROR:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_CLOUD_SUCCESS);
                            break;
                        case HttpFileTransferError.AUTHEN_FAILED:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_AUTHEN_FAILED);
                            break;
                        case HttpFileTransferError.FIELDS_EMPTY:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_EMPTY);
                            break;
                        case HttpFileTransferError.FILESIZE_ERROR:
                        case HttpFileTransferError.UNKNOWN_ERROR:
                        default:
                            HttpFileTransferMessage = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_CLOUD_UNKNOWN);
                            break;
                    }
                    break;
            }
            return HttpFileTransferMessage;
        }

        /// <summary>
        /// The IP text is trimmed and parsed, so only a numeric address is accepted, and the port
        /// text is appended as given. A host name or malformed IP shows the invalid-IP message and
        /// returns null.
        /// </summary>
        public string GetandConstructServerAdr(string ip, string portno)
        {
            try
            {
                return "http://" + IPAddress.Parse((StringHelper.SafeTrimmer(ip))).ToString() + ":" + portno + "/";
            }
            catch
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_INVALIDIP));
                return null;
            }
        }

        public HttpFileTransferError AuthenticateCloudCred(NetworkCredentialData n)
        {
            string ServerAdr = GetandConstructServerAdr(n.Server, n.Portno);
            string username = n.Login;
            string password = n.Password;
            string url = ServerAdr;
            HttpFileTransferError HFError = HttpFileTransferError.NO_ERROR;
            string outrx = "";

            // An invalid IP makes ServerAdr null, not empty, so this check passes. The request
            // built from it then throws inside the try, and the result is UNKNOWN_ERROR.
            if (ServerAdr == string.Empty || username == string.Empty || password == string.Empty)
            {
                return HttpFileTransferError.FIELDS_EMPTY;
            }

            try
            {
                url = url + "authentication.ashx?GetInfo=" + username + ":" + password;

                System.Net.WebRequest myReq = System.Net.WebRequest.Create(url);
                using (System.Net.WebResponse webResp = myReq.GetResponse())
                {

                    outrx = new System.IO.StreamReader(webResp.GetResponseStream(), System.Text.Encoding.Default).ReadToEnd();

                    webResp.Close();
                }

                // The handler answers in plain text: TRUE or FALSE, compared after trimming and
                // ignoring case. Any other body, or any exception during the request, counts as
                // UNKNOWN_ERROR.
                if (outrx.Trim().ToUpper() == "TRUE")
                {
                    HFError = HttpFileTransferError.NO_ERROR;
                }
                else if (outrx.Trim().ToUpper() == "FALSE")
                {
                    HFError = HttpFileTransferError.AUTHEN_FAILED;
                }
                else
                {
                    HFError = HttpFileTransferError.UNKNOWN_ERROR;
                }
            }
            catch (Exception)
            {
                HFError = HttpFileTransferError.UNKNOWN_ERROR;
            }
            
            return HFError;
        }
        
        /// <summary>
        /// Uploads the files in list order, first turning each entry into its full site path. It
        /// ends with one summary message and one Done call. An empty list shows the select-file
        /// message and Done(false) instead.
        /// </summary>
        public void Uploadmultipewsd(INetworkObserverUpdate o, List<String> files)
        {
             mIObserverUpdateUpload = o;
            if (files.Count != 0)
            {
                List<String> lst = files;
                List<String> failed_lst = new List<String>();

                List<ErrorStatus> et = new List<ErrorStatus>();
                ErrorStatus es = new ErrorStatus();

                string siteFileName = string.Empty;
                string message = string.Empty;
                for (int i = 0; i < lst.Count; i++)
                {
                    siteFileName = Sigma.Model.Utilities.FilenameTransformer.GetSiteFullName(lst[i]);
                    // Passing i + 1 and the list count lets progress show which file of how many
                    // is being sent, for example file 2 of 3.
                    HttpFileTransferError UplRes = Upload(siteFileName, i + 1, lst.Count);
                    switch (UplRes)
                    {
                        case HttpFileTransferError.NO_ERROR:
                            break;
                        case HttpFileTransferError.AUTHEN_FAILED:
                        case HttpFileTransferError.FIELDS_EMPTY:
                        case HttpFileTransferError.UNKNOWN_ERROR:
                        case HttpFileTransferError.FILE_NOT_FOUND:
                        case HttpFileTransferError.FILESIZE_ERROR:
                            es.Error = UplRes;
                            es.filename = siteFileName;
                            et.Add(es);
                            // A missing or oversized file is recorded and skipped. A credential,
                            // empty-field or unknown error is recorded and sets i to the count,
                            // which ends the loop so no later file is tried.
                            if (UplRes != HttpFileTransferError.FILE_NOT_FOUND && UplRes != HttpFileTransferError.FILESIZE_ERROR)
                                i = lst.Count;
                            break;
                    }
                }

                // Two or more failures get one generic message rather than per-file text. Exactly
                // one failure shows its specific message. No failures shows success and gives the
                // only Done(true).
                if (et.Count > 1)
                {
                    message = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_SELECT_MORE_THAN_ONE_FILE);
                    mIObserverUpdateUpload.Done(false);
                }
                else if (et.Count == 1)
                {
                    message = GetErrorMsg(et[0].Error, HttpFTOp.UL_WSD);
                    mIObserverUpdateUpload.Done(false);
                }
                else
                {
                    message = GetErrorMsg(HttpFileTransferError.NO_ERROR, HttpFTOp.UL_WSD);
                    mIObserverUpdateUpload.Done(true);
                }
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(message);
            }
            else
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_FILE_SELECT));
                mIObserverUpdateUpload.Done(false);
            }
        }

        /// <summary>
        /// Sends one file to FileUpload.ashx as a chunked POST in 4096-byte blocks. Success is
        /// judged by the server echoing back the byte count it received. Credentials are read from
        /// storage again on every call, and progress goes to mIObserverUpdateUpload, which
        /// Uploadmultipewsd sets.
        /// </summary>
        public HttpFileTransferError Upload(string wsdpath, int currentcount, int totalcount)
        {
            NetworkCredentialData n = mAbstractActionController.NetworkViewMind.NetworkCredentialStorage.FetchData(); 
            string ServerAdr = GetandConstructServerAdr(n.Server, n.Portno);
            string username = n.Login;
            string password = n.Password;
            if (ServerAdr == string.Empty || username == string.Empty || password == string.Empty)
            {
                return HttpFileTransferError.FIELDS_EMPTY;
            }

            string filename = string.Empty;
            string url = ServerAdr;
            string outrx = "";
            HttpFileTransferError HFError = HttpFileTransferError.NO_ERROR;
            int sizeOfFile = 0;
            int no_of_bytes_read = 0;
            int buffersize = 4096;

            try
            {
                // Checking first returns FILE_NOT_FOUND, which the caller skips past. An exception
                // here would instead become UNKNOWN_ERROR and stop the batch.
                if (!File.Exists(wsdpath))
                {
                    return HttpFileTransferError.FILE_NOT_FOUND;
                }

                filename = FileHelper.GetOnlyTheNameOnTheFileName(wsdpath,true,false);
                url = url + "FileUpload.ashx?myfile=" + filename + ":" + username + ":" + password;
                int readCount = 1;
                int bytesSent = 0;
                int bufferSize = buffersize;
                byte[] buffer = new byte[bufferSize];

                HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                webRequest.SendChunked = true;
                webRequest.Method = "POST";
                webRequest.AllowWriteStreamBuffering = false;

                using (FileStream fs = File.OpenRead(wsdpath))
                {
                    webRequest.ContentLength = fs.Length;
                    // A file longer than 27000000 bytes is refused before the request stream is
                    // opened, so nothing is sent for it.
                    if (fs.Length > 27000000)
                    {
                        fs.Close();
                        return HttpFileTransferError.FILESIZE_ERROR;
                    }

                    Stream rs = webRequest.GetRequestStream();
                    sizeOfFile = (int)fs.Length;
                    // sizeOfFile / 100 is integer division, done before conversion to float. A
                    // 1000000-byte file gives 10000; 10000 / 4096 truncates to 2, so progress
                    // fires every 8192 bytes. A file under 409600 bytes gives 0, which falls back
                    // to every 4096 bytes.
                    float onePercentOfSize = sizeOfFile / 100;
                    int progressInterval = (int)(onePercentOfSize / buffersize);
                    progressInterval = progressInterval == 0 ? 4096 : progressInterval * buffersize;

                    while (readCount != 0)
                    {
                        readCount = fs.Read(buffer, 0, buffersize);
                        if (readCount > 0)
                        {
                            rs.Write(buffer, 0, readCount);
                            
                            no_of_bytes_read += readCount;
                            // A final partial block leaves the running total off the interval, so
                            // the last progress report can come before the full size is reached.
                            if (no_of_bytes_read % progressInterval == 0)
                            {
                                mIObserverUpdateUpload.SetProgress(currentcount, totalcount, no_of_bytes_read, sizeOfFile);
                            }
                        }
                    }
                    rs.Close();
                    fs.Close();
                }

                using (System.Net.WebResponse webResp = webRequest.GetResponse())
                {   
                    outrx = new System.IO.StreamReader(webResp.GetResponseStream(), System.Text.Encoding.Default).ReadToEnd();
                    webResp.Close();
                }

                // The server replies with the number of bytes it stored, and a match with
                // no_of_bytes_read means success. FALSE means rejected credentials, and any other
                // reply counts as unknown.
                if (no_of_bytes_read.ToString() == outrx.Trim())
                {
                    HFError = HttpFileTransferError.NO_ERROR;
                }
                else if (outrx.Trim().ToUpper() == "FALSE")
                {
                    HFError = HttpFileTransferError.AUTHEN_FAILED;
                }
                else
                {
                    HFError = HttpFileTransferError.UNKNOWN_ERROR;
                }

            }
            catch (Exception)
            {
                HFError = HttpFileTransferError.UNKNOWN_ERROR;
            }

            return HFError;
        }

        /// <summary>
        /// Requests the user's label list names from FileDownload.ashx as JSON. On status 1 it
        /// passes them to the observer's EnumCallBackSetListString. On any failure it sets the
        /// touch-lens and event restriction flag to true, calls Done(false), shows the DL_LBT
        /// message and goes back to the previous UI state. On success it only calls Done(true).
        /// </summary>
        public HttpFileTransferError GetLbtList(INetworkObserverUpdate observerUpdateGetFiles)
        {
            mObserverUpdateGetFiles = observerUpdateGetFiles;
            NetworkCredentialData n = mAbstractActionController.NetworkViewMind.NetworkCredentialStorage.FetchData(); 
            string RLbtServerAdr = GetandConstructServerAdr(n.Server, n.Portno);
            string LbtUserName = n.Login;
            string LbtPassword = n.Password;
            if (RLbtServerAdr == string.Empty || LbtUserName == string.Empty || LbtPassword == string.Empty)
            {
                return HttpFileTransferError.FIELDS_EMPTY;
            }

            string url = RLbtServerAdr;
            List<String> lst = new List<String>();
            lbtout oj = new lbtout();
            string recbtnames = string.Empty;
            HttpFileTransferError HFError = HttpFileTransferError.NO_ERROR;
            int status = 0;

            ASCIIEncoding encoding = new ASCIIEncoding();

            try
            {
                url = url + "FileDownload.ashx?GetLbt=" + LbtUserName + ":" + LbtPassword;

                System.Net.WebRequest myReq = System.Net.WebRequest.Create(url);

                System.Net.WebResponse webResp = myReq.GetResponse();
                recbtnames = new System.IO.StreamReader(webResp.GetResponseStream(), System.Text.Encoding.Default).ReadToEnd();

                oj = JsonSerializerFactory.DefaultJsonSerializer.Deserialize<lbtout>(recbtnames);
                webResp.Close();

                status = oj.status;
                // A status other than 0, 1 or 2 leaves HFError at NO_ERROR. The call is then
                // reported as successful, but no list is passed to the observer.
                if (status == 1)
                {
                    lst = oj.lbtnames; //Dumping the list of strings from Json to List<string>
                    mObserverUpdateGetFiles.EnumCallBackSetListString(lst);
                    HFError = HttpFileTransferError.NO_ERROR;
                }
                else if (status == 0)
                {
                    HFError = HttpFileTransferError.AUTHEN_FAILED;
                }
                else if (status == 2)
                {
                    HFError = HttpFileTransferError.FILE_NOT_FOUND;
                }
            }
            catch (Exception)
            {
                HFError = HttpFileTransferError.UNKNOWN_ERROR;
            }          

            if (HFError != HttpFileTransferError.NO_ERROR)
            {
                mAbstractActionController.AutotestRestrictions.SetTouchlensAndEventRestrictionFlag(true);
                observerUpdateGetFiles.Done(false);
                string message = mAbstractActionController.NetworkHttpFileTransfer.GetErrorMsg(HFError, HttpFTOp.DL_LBT);
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(message);
                mAbstractActionController.StateMachineController.BackPrevUIState();
            }
            else
                observerUpdateGetFiles.Done(true);

            return HFError;
        }

        /// <summary>
        /// Streams one named file from FileDownload.ashx into localfilepath in 1024-byte blocks.
        /// Nothing is caught here: the finally block closes the response and both streams, and any
        /// exception propagates to DownloadMultiplelbt.
        /// </summary>
        public void Downloadlbt(string Filename, string localfilepath)
        {
            NetworkCredentialData n = mAbstractActionController.NetworkViewMind.NetworkCredentialStorage.FetchData(); 
            string LbtDLurl = GetandConstructServerAdr(n.Server, n.Portno);
            LbtDLurl = LbtDLurl + "FileDownload.ashx?GetLbtFile=" + Filename;
            
            System.Net.WebResponse response = null;
            Stream stream = null;
            Stream fileStream = null;
            int count = 0;
            try
            {
                
                System.Net.WebRequest myReq = System.Net.WebRequest.Create(LbtDLurl);      
                response = myReq.GetResponse();
                if (response != null)
                {
                    stream = response.GetResponseStream();
                    fileStream = System.IO.File.Create(localfilepath);
                    Byte[] buffer = new Byte[1024];
                    int bytesRead;
                    do
                    {
                        bytesRead = stream.Read(buffer, 0, buffer.Length);
                        // The last read returns 0, writes nothing and ends the loop. count is the
                        // total number of bytes written.
                        fileStream.Write(buffer, 0, bytesRead);
                        count += bytesRead;
                    }
                    while (bytesRead > 0);
                }
            }        
            finally        
            {            
                if (response != null)
                    response.Close();            
                if (stream != null) 
                    stream.Close();          
                if (fileStream != null) 
                    fileStream.Close();
            }
        }

        /// <summary>
        /// Checks each name before downloading it into the Label List folder. The first invalid
        /// name or failed download jumps to the catch, so files already written stay on disk and a
        /// single Done(false) with the unknown-error text is reported.
        /// </summary>
        public void DownloadMultiplelbt(INetworkObserverUpdate o, List<string> files)
        {
            mObserverUpdateDownload = o;
            try
            {
                if (files.Count != 0)
                {
                    foreach (string recbt in files)
                    {
                        if (!IsPlainFileName(recbt))
                        {
                            throw new ArgumentException("Invalid label list file name");
                        }
                        Downloadlbt(recbt, @"\ResidentFlash2\SigmaData\Label List\" + @"\" + recbt);
                    }
                    mObserverUpdateDownload.Done(true);
                    mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(GetErrorMsg(HttpFileTransferError.NO_ERROR, HttpFTOp.DL_LBT));
                }
                else
                {
                    mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.LanguageMgrController.GetString(LanguageKey.HTTP_NO_FILES));
                    mObserverUpdateDownload.Done(false);
                }              
            }
            catch
            {
                mObserverUpdateDownload.Done(false);
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(GetErrorMsg(HttpFileTransferError.UNKNOWN_ERROR, HttpFTOp.DL_LBT));
            }
        }

        /// <summary>
        /// Rejects null or empty names, names containing a backslash, slash or colon, and "." or
        /// "..". The name is therefore used as a single path segment: "a.lbt" passes, while
        /// "sub\a.lbt" or ".." fails.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name.IndexOfAny(new char[] { '\\', '/', ':' }) < 0
                && name != "." && name != "..";
        }
    }
}
