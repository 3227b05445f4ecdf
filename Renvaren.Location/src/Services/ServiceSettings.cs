/*
 * Process-wide settings for service calls, reached through the lazily created Instance. A map
 * whose provider is Default reads DefaultProvider from here on each access.
 */
namespace Renvaren.Location.Services
{
	public class ServiceSettings
	{
		static ServiceSettings _Instance;

		public eServiceProvider DefaultProvider = eServiceProvider.Bing;
        public string Language = null;
		/// <summary>
		/// Ten thousand milliseconds is ten seconds.
		/// </summary>
		public int RequestTimeout = 10000; // time in milliseconds
		public string BingApiKey = null;
		public string GoogleApiKey = null;
		public eUnitSystems DefaultUnitSystem = eUnitSystems.Metric;

		internal ServiceSettings()
		{ }

		public static ServiceSettings Instance
		{
			get
			{
				if (_Instance == null)
					return _Instance = new ServiceSettings();
				else
					return _Instance;
			}
		}
	}
}
