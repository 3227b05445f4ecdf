/*
 * Abstract contract for image loaders: a subclass is set up through Init and then returns images
 * picked by an index enum, with one lookup method per image list.
 */
using System.Drawing;
using System.Windows.Forms;


namespace BelnoLor.Skins
{
	/// <summary>
	/// This Class is the main class for all ImageLoader.
	/// </summary>
	public abstract class ABaseImageLoader
	{
		public const string COMMON_IMAGE_PATH = @"\ResidentFlash2\Sigma\Images\Themes\Common\";

		/// <summary>
		/// Each subclass receives the isLocal flag here and decides for itself how to use it.
		/// </summary>
		public abstract void Init(bool isLocal);

		public abstract Image GetImageFromAutotestImgList(AutotestImgIDX idx);
		public abstract Image GetImageFromCopperImgList(CopperImgIDX idx);
		public abstract Image GetImageFromFiberImgList(FiberImgIDX idx);
		public abstract Image GetImageFromNotificationImgList(NotificationImgIDX idx);
		public abstract Image GetImageFromStatusBar(StatusBarImgIDX idx);
		public abstract Image GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX idx);
		public abstract Image GetImageFromMiscImgList(MiscImgIDX idx);
		public abstract Image GetImageFromToolsImgList(ToolsImgIDX idx);
		public abstract Image GetImageFromSwitchImgList(SwitchImgIDX idx);

		/// <summary>
		/// Both autotest-fiber lookups take the same probe index enum, so one index value selects
		/// from two different lists.
		/// </summary>
		public abstract Image GetImageAutotestFiberImgList(AutotestFiberImgProbeIDX idx);
		public abstract Image GetImageSetRefFiberImgList(AutotestFiberImgProbeIDX idx);
	}
}
