/*
 * Holds the application-wide current theme, creating a default UITheme on first read if none has
 * been set or loaded. Load replaces the theme only when UIReader returns a UITheme, then hands it
 * the resources that were read; any other result leaves the current theme unchanged. Save writes
 * out the current theme.
 */
using System;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Themes
{
	public static class UIThemeManager
	{
		private static UITheme m_currentTheme;
		public static UITheme CurrentTheme
		{
			get
			{
				if (m_currentTheme == null)
				{
					m_currentTheme = new UITheme();
				}
				return m_currentTheme;
			}
			set
			{
				m_currentTheme = value;
			}
		}

		internal static Colors ThemeStyle => CurrentTheme.m_colors;

		public static void Load(string path)
		{
			int startTime = Environment.TickCount;
			UIResources resources;
			Object thm = UIReader.Load(path, out resources);
			if (thm is UITheme)
			{
				m_currentTheme = (UITheme)thm;
				m_currentTheme.SetImageStack(resources);
			}
		}

		public static void Load(System.IO.Stream s)
		{
			int startTime = Environment.TickCount;
			UIResources resources;
			Object thm = UIReader.Load(s, out resources);
			if (thm is UITheme)
			{
				m_currentTheme = (UITheme)thm;
				m_currentTheme.SetImageStack(resources);
			}
		}

		public static void Save(string path)
		{
			CurrentTheme.Save(path);
		}

		/// <summary>
		/// Shared ResourceImages instance, created once on first read.
		/// </summary>
		private static ResourceImages m_resourceImages;
		internal static ResourceImages ResourceImages
		{
			get
			{
				if (m_resourceImages == null)
				{
					m_resourceImages = new ResourceImages();
				}
				return m_resourceImages;
			}
		}
	}
}
