// Stand-in: the arguments of DriveDetectorEventHandler, which no file held; nothing in the
// program raises or reads them, so they carry only the drive the event is about.
using System;

namespace ZALRONEX.MPO
    {
    public class DriveDetectorEventArgs : EventArgs
        {
        /// <summary>The drive that arrived or was removed, e.g. "E:\".</summary>
        public String Drive { get; set; }
        }
    }
