using System;

namespace Renvaren.Core
{
	/// <summary>
	/// Version information
	/// </summary>
	public static class Version
	{
		/// <summary>
		/// Major version number
        /// </summary>
        public const int Major = 2;
        /// <summary>
        /// Minor version number
        /// </summary>
        public const int Minor = 0;

		/// <summary>
		/// Text formating of version information
		/// </summary>
		public static string VersionText()
		{
			// Produces, for example, "2.0".
			return String.Format("{0}.{1}", Major, Minor);
		}
	}
}
