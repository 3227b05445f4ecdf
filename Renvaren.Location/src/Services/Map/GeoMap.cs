/*
 * Describes a static map (image options, marker groups and a path) and turns it into a request URL
 * for Bing or Google, chosen by ServiceProvider. The URL is either opened in a browser through a
 * temporary internet shortcut file or downloaded with HttpWebRequest. The synchronous downloads
 * start the asynchronous one with a GeoRequestSyncState as the user state and block until
 * OnDownloadMapCompleted signals it. Both paths therefore share the same response handling and
 * completion event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Renvaren.Location;
using Renvaren.Location.Services;
using Renvaren.Location.Services.GeoRoute;
using Renvaren.Location.Services.Internals;
using Renvaren.Location.Services.Internals.Bing;
using Renvaren.Location.Services.Internals.Google;

namespace Renvaren.Location.Services.Map
{
	public class GeoMap
	{
		#region MapOptions
		/// <summary>
		/// Image and view settings read by both providers' URL builders; the image size and map
		/// type are set at construction, and either Center or ViewPoint selects the area shown.
		/// </summary>
		public class MapOptions
		{
			public Size ImageSize { get; set; }
			eImgFormat _Format; public eImgFormat Format { get { return _Format; } set { _Format = value; } }
			eMapType _MapType; public eMapType MapType { get { return _MapType; } set { _MapType = value; } }
			object _Center; public object Center
			{ 
				get { return _Center; }
				set
				{
					// Null also fails this test, so once set, the center can only be replaced, not
					// cleared.
					if (!(value is GeoPoint || value is Address))
						throw new ArgumentException("Unsupported center type.");

					_Center = value;
				}
			}
			public GeoArea ViewPoint { get; set; }
			#region Zoom
			/// <summary>
			/// Zoom defaults to 12 and is written into the URL unchecked.
			/// </summary>
			int _Zoom = 12;
			public int Zoom
			{
				get { return _Zoom; }
				set { _Zoom = value; }
			}
			#endregion

			public MapOptions(Size img, eMapType type)
			{
				ImageSize = img;
				MapType = type;
			}
		}
		#endregion

		static GeoMap()
		{
			RenvarenLicenseMessage.ShowEvaluationMessage("GeoMap", null);
		}

		eServiceProvider _Provider;

		/// <summary>
		/// Default is resolved from ServiceSettings.Instance on every read, so changing the global
		/// default later changes which provider this map uses.
		/// </summary>
		public eServiceProvider ServiceProvider
		{
			get
			{
				if (_Provider == eServiceProvider.Default)
					return ServiceSettings.Instance.DefaultProvider;

				return _Provider;
			}
			set { _Provider = value; }
		}

		/// <summary>
		/// The initial image size is the primary screen's working area; the Google builder writes
		/// it unchanged into the size parameter.
		/// </summary>
		private GeoMap.MapOptions _Options = new MapOptions(DefaultMapSize, eMapType.Roadmap);
		public GeoMap.MapOptions Options { get { return _Options; } set { _Options = value; } }
		public List<GeoMapMarkers> Markers { get; set; }
		GeoMapPath _Path = null;
		public GeoMapPath Path
		{
			get { return _Path; }
			set
			{
				// A null value clears the path; the check uses the
				// provider at the time of setting, so changing the provider later skips it.
				if (ServiceProvider == eServiceProvider.Bing && value != null && !(value.Route is GeoRouteResult))
					throw new ArgumentException("Bing service requires the GeoMapPath.Route property of type GeoRouteResult.");
				
				_Path = value;
			}
		}

		#region constructors
		public GeoMap(GeoPoint center, int zoom)
		{
			Options.Center = center;
			Options.Zoom = zoom;
		}

		public GeoMap(GeoArea viewpoint)
		{
			Options.ViewPoint = viewpoint;
		}

		public GeoMap(params GeoMapMarkers[] m)
		{
			AddMarkers(m);
		}
		#endregion
		#region adding pins/pushpins
		public void AddMarkers(params GeoMapMarkers[] p)
		{
			if (Markers == null)
				Markers = new List<GeoMapMarkers>();
			Markers.AddRange(p);
		}

		public void EmptyMarkers()
		{
			Markers = null;
		}

		/// <summary>
		/// Both SetPath overloads go through the Path setter, so under Bing the polyline overload
		/// throws ArgumentException.
		/// </summary>
		public void SetPath(GeoRouteResult route, Color col, Color fill, int weight)
		{
			GeoMapPath path = new GeoMapPath();
			path.Route = route;
			path.RouteColor = col;
			path.MapFill = fill;
			path.RouteWeight = weight;

			Path = path;
		}

		public void SetPath(GeoPolyline path, Color col, Color fill, int weight)
		{
			GeoMapPath tmp = new GeoMapPath();
			tmp.Route = path;
			tmp.RouteColor = col;
			tmp.MapFill = fill;
			tmp.RouteWeight = weight;

			Path = tmp;
		}
		#endregion

		#region URL parsing

		public string URL
		{
			get
			{
				// The exception is reached when the resolved provider is neither Bing nor Google,
				// for example when the settings default is itself Default.
				if (ServiceProvider == eServiceProvider.Bing)
					return Internals.Bing.Map.GetUrl(Options, Markers, Path);
				else if (ServiceProvider == eServiceProvider.Google)
					return Internals.Google.Map.GetUrl(Options, Markers, Path);

				throw new NotSupportedException();
			}
		}
		#endregion

		private static Size DefaultMapSize
		{
			get { return Screen.PrimaryScreen.WorkingArea.Size; }
		}

		#region download map
		#region Sync
		public Process ShowInBrowser()
		{
			return ShowInBrowser(null);
		}

		/// <summary>
		/// Fixed file name in the temp folder, so each call overwrites the shortcut written by the
		/// previous one.
		/// </summary>
		string _TmpUrlFile { get { return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "$maptmp.url"); } }
		/// <summary>
		/// Writes the URL into an [InternetShortcut] file and starts it. With no browser given, the
		/// shell opens the file with its associated handler; otherwise the browser receives the
		/// file path as its argument. Returns null without starting anything when the URL is empty.
		/// </summary>
		public Process ShowInBrowser(string browserExecutable)
		{
			string urlStr = URL;
			if (string.IsNullOrEmpty(urlStr))
				return null;

			ProcessStartInfo si = new ProcessStartInfo();
			si.UseShellExecute = true;

			string urlFilePath = _TmpUrlFile;
			//create temp URL file which will open in the browser
			using (FileStream tmp = File.Create(urlFilePath))
			{
				string u = string.Format("[InternetShortcut]\r\nURL={0}\r\n", urlStr);
				byte[] ua = Encoding.Default.GetBytes(u);
				tmp.Write(ua, 0, ua.Length);
			}
			if (string.IsNullOrEmpty(browserExecutable))
				si.FileName = urlFilePath;
			else
			{
				si.FileName = browserExecutable;
				si.Arguments = urlFilePath;
			}

			return Process.Start(si);
		}

		/// <summary>
		/// Blocks until the response callback completes the sync state; returns null when no URL
		/// could be built, and reading ImageStream rethrows any download error.
		/// </summary>
		public Stream DownloadMap()
		{
			GeoRequestSyncState syncState = new GeoRequestSyncState();
			if (DownloadMapAsync(syncState) == null)
				return null;
			DownloadMapCompletedEventArgs args = (DownloadMapCompletedEventArgs)syncState.WaitForCompletion();
			return args.ImageStream;
		}

		public Bitmap DownloadMapImage()
		{
			GeoRequestSyncState syncState = new GeoRequestSyncState();
			if (DownloadMapAsync(syncState) == null)
				return null;
			DownloadMapCompletedEventArgs args = (DownloadMapCompletedEventArgs)syncState.WaitForCompletion();
			return args.Image;
		}
		#endregion
		#region Async
		/// <summary>
		/// Returns null when the URL is empty; otherwise the response is handled in a callback and
		/// reported through DownloadMapCompleted.
		/// </summary>
		public IAsyncServiceRequest DownloadMapAsync(object userState)
		{
			string url = URL;

			if (!string.IsNullOrEmpty(url))
			{
				HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
				MapServiceRequest state = new MapServiceRequest() { Request = httpRequest, UserState = userState };
				httpRequest.BeginGetResponse(OnGetResponse, state);

				return state;
			}
			else
				return null;
		}

		public event EventHandler<DownloadMapCompletedEventArgs> DownloadMapCompleted;

		/// <summary>
		/// Event subscribers run first; then a waiting synchronous caller is released with the same
		/// args.
		/// </summary>
		protected void OnDownloadMapCompleted(DownloadMapCompletedEventArgs args)
		{
			if (DownloadMapCompleted != null)
				DownloadMapCompleted(this, args);

			if (args.UserState is GeoRequestSyncState)//invoked by synchronous method -> notify state
				((GeoRequestSyncState)args.UserState).SetCompleted(args);
		}

		/// <summary>
		/// The whole body is copied into memory and rewound to position 0 so it stays readable
		/// after the response is disposed. On failure, the partial buffer is closed and the error
		/// is wrapped as HTTP_REQUEST_FAILED.
		/// </summary>
		private void OnGetResponse(IAsyncResult ar)
		{
			MapServiceRequest state = (MapServiceRequest)ar.AsyncState;
			DownloadMapCompletedEventArgs args;
			MemoryStream bufferStream = null;

			try
			{
				using (HttpWebResponse response = (HttpWebResponse)state.Request.EndGetResponse(ar))
				{
					// After Abort the body is not read, and the final check below suppresses the
					// completion event.
					if (!state.Aborted)
					{
						using (Stream internetStream = response.GetResponseStream())
						{
							bufferStream = new MemoryStream();
							byte[] buffer = new byte[1024 * 8];

							int bytesRead;
							while ((bytesRead = internetStream.Read(buffer, 0, buffer.Length)) > 0)
								bufferStream.Write(buffer, 0, bytesRead);
							bufferStream.Position = 0;
						}
					}
				}

				args = new DownloadMapCompletedEventArgs(bufferStream, null, state.UserState);
			}
			catch (Exception ex)
			{
				if (bufferStream != null)
					bufferStream.Close();

				args = new DownloadMapCompletedEventArgs(null, new ServiceRequestException(ex.Message, eServiceStatus.HTTP_REQUEST_FAILED, ex), state.UserState);
			}

			if (!state.Aborted)
				OnDownloadMapCompleted(args);
		}

		class MapServiceRequest : IAsyncServiceRequest
		{
			internal bool Aborted = false;
			internal WebRequest Request;

			public object AsyncState { get { return UserState; } }
			public object UserState;

			/// <summary>
			/// The flag is set before the request is aborted so that the response callback, which
			/// the abort can trigger, already sees it.
			/// </summary>
			public void Abort()
			{
				Aborted = true;
				if (Request != null) Request.Abort();
			}
		}
		#endregion
		#endregion
	}
}
