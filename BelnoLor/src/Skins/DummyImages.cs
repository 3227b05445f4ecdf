/*
 * Stands in for an image loader by answering every image request, whatever the index, with one
 * shared 1x1 bitmap created in the constructor; Init does nothing, so no setup or files are
 * needed.
 */
using System.Drawing;

namespace BelnoLor.Skins
{
    public class DummyImages : ABaseImageLoader
    {
        /// <summary>
        /// The single bitmap handed out by every getter, so all callers receive the same object.
        /// </summary>
        private Image img;

        public DummyImages()
            : base()
        {
            // Created once here; disposing or drawing on a returned image therefore affects every
            // later result.
            img = new Bitmap( 1, 1 );
        }

        public override void Init( bool isLocal )
        {

        }

        public override Image GetImageFromAutotestImgList( AutotestImgIDX idx )
        {
            return this.img;
        }

        public override Image GetImageFromCopperImgList( CopperImgIDX idx )
        {
            return this.img;
        }

        public override Image GetImageFromFiberImgList( FiberImgIDX idx )
        {
            return this.img;
        }

        public override Image GetImageFromNotificationImgList( NotificationImgIDX idx )
        {
            return this.img;
        }

        public override Image GetImageFromStatusBar( StatusBarImgIDX idx )
        {
            return this.img;
        }

        public override Image GetImageFromFooterButtonImgList( AbstractSkinTemplate.FooterButtonImgIDX idx )
        {
            return this.img;
        }

        public override Image GetImageFromMiscImgList( MiscImgIDX idx )
        {
            return this.img;
        }

        public override Image GetImageFromToolsImgList( ToolsImgIDX idx )
        {
            return this.img;
        }

        public override Image GetImageFromSwitchImgList( SwitchImgIDX idx )
        {
            return this.img;
        }

        public override Image GetImageAutotestFiberImgList( AutotestFiberImgProbeIDX idx )
        {
            return this.img;
        }

        public override Image GetImageSetRefFiberImgList( AutotestFiberImgProbeIDX idx )
        {
            return this.img;
        }

    }
}
