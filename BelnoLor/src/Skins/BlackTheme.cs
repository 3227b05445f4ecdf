/*
 * Black colour scheme for the skin template: each override returns a fixed colour, a lazily built
 * gradient, or a newly built colour palette. The gradient getters store their result in base-class
 * fields, so the first call builds the GradientColor and every later call on the same theme
 * returns that same object.
 */
using System.Drawing;

using Renvaren.Drawing;

namespace BelnoLor.Skins
{
	public class BlackTheme : AbstractSkinTemplate
	{
		private const string IMG_RESOURCES_STRING = "Sigma.Images.Themes.Black."; //DO NOT DELETE

		public BlackTheme()
			: base(true)
		{
		}

		#region Colors
		protected override GradientColor getMessageBoxBackgroundGradientColor()
		{
			// Because the object is built once and then shared, any change a caller makes to the
			// returned gradient is seen by every later caller.
			if (pMsgBoxBackgroundgradientColor == null)
			{
				pMsgBoxBackgroundgradientColor = new GradientColor(Color.DarkSlateGray, Color.Black, Color.Black, Color.DarkSlateGray, FillDirection.Horizontal);
			}
			return pMsgBoxBackgroundgradientColor;
		}
		protected override GradientColor getBackgroundGradientColor()
		{
			if (pBackgroundgradientColor == null)
			{
				// Passing the same colour twice makes this background gradient a flat black.
				pBackgroundgradientColor = new GradientColor(Color.Black, Color.Black);
			}
			return pBackgroundgradientColor;
		}
		public override Color getBackgroundColor()
		{
			return Color.Black;
		}
		protected override Color getContrastingBackGroundColor()
		{
			return Color.White;
		}
		protected override GradientColor getButtonGradientColor()
		{
			if (pButtongradientColor == null)
			{
				pButtongradientColor = new GradientColor(Color.Black, FillDirection.Horizontal);
			}
			return pButtongradientColor;
		}
		protected override GradientColor getFooterButtonGradientColor()
		{
			if (pFooterButtongradientColor == null)
			{
				pFooterButtongradientColor = new GradientColor(Color.DarkSlateGray, FillDirection.Horizontal);
			}
			return pFooterButtongradientColor;
		}
		public override Color getTextColor()
		{
			return Color.White;
		}
		public override Color getTextContrastingTextColor()
		{
			return Color.Black;
		}

		public override Color getHighlightTextColor()
		{
			return Color.Cyan;
		}
		public override Color getBorderColor()
		{
			return Color.Cyan;
		}
		/// <summary>
		/// Returns the same value as getBackgroundColor.
		/// </summary>
		public override Color getTransparentImgColor()
		{
			return Color.Black;
		}
		public override Color getListViewBackgroundColor()
		{
			// RGB 64,64,64 is a dark grey, so list views sit a shade lighter than the black
			// background.
			return Color.FromArgb(64, 64, 64);
		}
		public override System.Drawing.Color[] getPlotChartColor()
		{
			// A new array is built on each call, so one caller can change its copy without
			// affecting any other caller.
			System.Drawing.Color[] tPlotChart =
				new System.Drawing.Color[10] { 
				System.Drawing.Color.Blue, 
				System.Drawing.Color.LightBlue, 
				System.Drawing.Color.Cyan, 
				System.Drawing.Color.LightCyan, 
				System.Drawing.Color.AliceBlue, 
				System.Drawing.Color.Pink,
				System.Drawing.Color.PowderBlue,
				System.Drawing.Color.PaleVioletRed,
				System.Drawing.Color.RosyBrown,
				System.Drawing.Color.Fuchsia };

			return tPlotChart;
		}
		public override System.Drawing.Color[] getLocatorChartColor()
		{
			// The six locator colours are also returned as a fresh array on every call.
			System.Drawing.Color[] tLocatorChart =
				new System.Drawing.Color[6] { 
				System.Drawing.Color.Blue,
				System.Drawing.Color.Green,
				System.Drawing.Color.White,
				System.Drawing.Color.Yellow,
				System.Drawing.Color.Aquamarine,
				System.Drawing.Color.Brown };

			return tLocatorChart;
			}
		#endregion
	}
	}
