/*
 * Read-only record pairing a mapping type and DPI with an image path; all three values are fixed
 * in the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Resources;


namespace Renvaren.ImageManager
{
    internal class ImageManagerMapping
    {
        private ImageManagerMappingType m_type;
        private Size m_dpi;
        private string m_imagePath;

        public ImageManagerMapping(ImageManagerMappingType type, Size dpi, string imagePath)
        {
            m_type = type;
            m_dpi = dpi;
            m_imagePath = imagePath;
        }

        public ImageManagerMappingType Type { get { return m_type; } }
        public Size Dpi { get { return m_dpi; } }
        public string ImagePath { get { return m_imagePath; } }
    }
}
