/*
 * Declares the event delegate signature that drive-detection events are raised through.
 */
using System;
using System.Windows.Forms;

namespace ZALRONEX.MPO
    {
    public delegate void DriveDetectorEventHandler(Object sender, DriveDetectorEventArgs e);
    }
