/*
 * Carries the downloaded map image of an asynchronous request. ImageStream rethrows the stored
 * error through RaiseExceptionIfNecessary, and Image builds a new Bitmap from that same stream on
 * every read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace Renvaren.Location.Services.Map
{
	public class DownloadMapCompletedEventArgs : AsyncCompletedEventArgs
	{
		Stream _ImageStream;
		public Stream ImageStream 
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return _ImageStream;
			}
			internal set { _ImageStream = value; }
		}
		public Bitmap Image
		{
			get
			{
				Stream stream = ImageStream;
				return stream == null ? null : new Bitmap(stream);
			}
		}
	
        internal DownloadMapCompletedEventArgs(Stream result, Exception error, object userState)
            : base(error, false, userState)
        {
			_ImageStream = result;
        }
	}
}
