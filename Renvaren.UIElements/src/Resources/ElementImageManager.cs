/*
 * Keeps one lazily created ImageManager, built from this class's type and shared by all callers,
 * and hands out bitmaps by name from it. Unload collects and disposes it, then forces a garbage
 * collection; the next GetImage creates a fresh instance.
 */
namespace Renvaren.UIElements.Resources
{
	using System;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Drawing;
	using Renvaren.ImageManager;
	using System.Resources;


	[DebuggerNonUserCode()]
	class ElementImageManager
	{
		internal ElementImageManager()
		{
		}

		static private ImageManager _imageManager;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ImageManager ImageManager
		{
			get
			{
				if (object.ReferenceEquals(_imageManager, null))
				{
					_imageManager = new ImageManager(typeof(ElementImageManager));
				}
				return _imageManager;
			}
		}

		internal static Bitmap GetImage(string name)
		{
			return ImageManager.GetImage(name);
		}

		internal static void Unload()
		{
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
