// Stand-in for the cloud file service (not the real service): an HTTP server on this machine with
// the three handlers the program's NetworkHttpFileTransfer calls.
//   authentication.ashx?GetInfo=user:password      -> TRUE or FALSE
//   FileUpload.ashx?myfile=name:user:password (POST) -> the number of bytes stored, or FALSE;
//                                                      the file goes to DIR/uploads/user/name
//   FileDownload.ashx?GetLbt=user:password         -> {"status":1,"lbtnames":[...]} (the files of
//                                                      DIR/LBT), status 0 for a bad login, 2 for none
//   FileDownload.ashx?GetLbtFile=name              -> that file of DIR/LBT
// Accounts are the lines user:password of DIR/accounts.txt.
// Start: mono CloudServer.exe PORT DIR   (listens on 127.0.0.1 only)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace CloudServer
{
    public class Server
    {
        private readonly HttpListener mListener = new HttpListener();
        private readonly string mDir;

        public Server(int port, string dir)
        {
            mDir = dir;
            Directory.CreateDirectory(Path.Combine(dir, "LBT"));
            mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            Server s = new Server(int.Parse(args[0]), args[1]);
            s.Start();
            Console.WriteLine("cloud stand-in on 127.0.0.1:" + args[0] + ", files in " + args[1]);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        public void Start()
        {
            mListener.Start();
            mListener.BeginGetContext(onRequest, null);
        }

        public void Stop()
        {
            mListener.Close();
        }

        private bool login(string user, string password)
        {
            string accounts = Path.Combine(mDir, "accounts.txt");
            return File.Exists(accounts) && File.ReadAllLines(accounts).Contains(user + ":" + password);
        }

        private void onRequest(IAsyncResult ar)
        {
            HttpListenerContext c;
            try
            {
                c = mListener.EndGetContext(ar);
                mListener.BeginGetContext(onRequest, null);
            }
            catch (Exception)
            {
                return;
            }
            byte[] answer;
            try
            {
                answer = handle(c.Request);
            }
            catch (Exception e)
            {
                c.Response.StatusCode = 500;
                answer = Encoding.UTF8.GetBytes(e.Message);
            }
            c.Response.ContentLength64 = answer.Length;
            c.Response.OutputStream.Write(answer, 0, answer.Length);
            c.Response.Close();
        }

        private byte[] handle(HttpListenerRequest r)
        {
            string page = r.Url.AbsolutePath.TrimStart('/');
            string lbtDir = Path.Combine(mDir, "LBT");
            if (page == "authentication.ashx")
            {
                string[] a = (r.QueryString["GetInfo"] ?? "").Split(new[] { ':' }, 2);
                return text(a.Length == 2 && login(a[0], a[1]) ? "TRUE" : "FALSE");
            }
            if (page == "FileUpload.ashx")
            {
                string[] a = (r.QueryString["myfile"] ?? "").Split(':');
                if (a.Length < 3 || !login(a[1], string.Join(":", a, 2, a.Length - 2)))
                    return text("FALSE");
                string folder = Path.Combine(mDir, "uploads", Path.GetFileName(a[1]));
                Directory.CreateDirectory(folder);
                using (FileStream fs = File.Create(Path.Combine(folder, Path.GetFileName(a[0]))))
                {
                    r.InputStream.CopyTo(fs);
                    return text(fs.Length.ToString());
                }
            }
            if (page == "FileDownload.ashx" && r.QueryString["GetLbt"] != null)
            {
                string[] a = r.QueryString["GetLbt"].Split(new[] { ':' }, 2);
                if (a.Length < 2 || !login(a[0], a[1]))
                    return text("{\"status\":0,\"lbtnames\":[]}");
                string[] names = Directory.GetFiles(lbtDir).Select(f => "\"" + Path.GetFileName(f) + "\"").ToArray();
                return text("{\"status\":" + (names.Length > 0 ? 1 : 2) + ",\"lbtnames\":[" + string.Join(",", names) + "]}");
            }
            if (page == "FileDownload.ashx" && r.QueryString["GetLbtFile"] != null)
            {
                return File.ReadAllBytes(Path.Combine(lbtDir, Path.GetFileName(r.QueryString["GetLbtFile"])));
            }
            throw new FileNotFoundException(page);
        }

        private static byte[] text(string s)
        {
            return Encoding.UTF8.GetBytes(s);
        }
    }
}
