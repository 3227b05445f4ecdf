/*
 * Keeps one static image manager, created on first access with this class's type, through which
 * GetImage fetches bitmaps by name. Unload collects and disposes the manager, clears the field and
 * forces a garbage collection, so the next access builds a fresh one.
 */
using System;
using Renvaren.ImageManager;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;

namespace Renvaren.UIElements.Resources
{
    [DebuggerNonUserCode()]
    internal class ElementImageManager
    {
        private static ImageManager.ImageManager _imageManager;

        internal ElementImageManager()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ImageManager.ImageManager ImageManager
        {
            get
            {
                if (object.ReferenceEquals(_imageManager, null))
                    _imageManager = new ImageManager.ImageManager(typeof(ElementImageManager));
                return _imageManager;

            }
        }

        internal static Bitmap GetImage(string name)
        {
            return ImageManager.GetImage(name);
        }

        internal static void Unload()
        {
            // Even with nothing loaded, the field is cleared and a collection still runs.
            if (!object.ReferenceEquals(_imageManager, null))
            {
                _imageManager.Collect(false);
                _imageManager.Dispose();
            }
            _imageManager = null;
            GC.Collect();
        }
    }
}
