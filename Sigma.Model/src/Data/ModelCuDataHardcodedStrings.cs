/*
 * Holds numeric limit bounds and the fixed display names for limit standards, cables, limits and
 * connectors. Because they are const, their values are compiled into each assembly that uses them,
 * so changing one means rebuilding those callers.
 */
namespace Sigma.Model.Data
{
	public class CopperConstants
	{
		/// <summary>
		/// CopperUtilities.IsLimitValueValid uses MAX and MIN as an inclusive range.
		/// </summary>
		public const short LIMIT_BOUND_MAX=120;
		public const short LIMIT_BOUND_MIN=-120;
		public const short LIMIT_PLOT_COMPRESSION_FLAG=-1001;   
	} 
	
	/// <summary>
	/// Not to be confused with ModelCuHardcodedStrings, which is for database infrastructure.
	/// </summary>
	public class ModelCuDataHardcodedStrings
	{
		/// <summary>
		/// STR_TIA and STD_TIA hold the same text "TIA".
		/// </summary>
		public const string STR_ISO="ISO";
		public const string STR_TIA="TIA";
		public const string STR_CUSTOM_LIMIT="Custom Limit";
		
		public const string STR_CABLE_GENERIC_UTP="Generic UTP";
		public const string STR_GENERIC_SHIELDED="Generic Shielded";
		public const string STR_CUSTOMIZED_CABLE="Customized Cable";

		public const string STR_CABLE_CAT_5E_UTP="CAT 5e UTP";
		public const string STR_CABLE_CAT_6_UTP="CAT 6 UTP";
		public const string STR_CABLE_CAT_6A_UTP="CAT 6A UTP";
		public const string STR_CABLE_CAT_5E_FTP="CAT 5e FTP";
		public const string STR_CABLE_CAT_6_FTP="CAT 6 FTP";
		public const string STR_CABLE_CAT_6A_FTP="CAT 6A FTP";
		public const string STR_CABLE_CAT_7_FTP="CAT 7 FTP";
		public const string STR_CABLE_CAT_7A_FTP="CAT 7A FTP";
		public const string STR_GENERIC_UNSHIELDED="Generic Unshielded";         
		public const string STR_CUSTOMIZED_CONNECTOR="Customized Connector";
		
		/// <summary>
		/// Limit names follow the pattern "&lt;standard&gt; - &lt;grade&gt; &lt;link type&gt;".
		/// Code that matches names must use these exact strings.
		/// </summary>
		public const string LIMIT_TIA_CAT5E_CHANNEL="TIA - Cat 5e Channel";
		public const string LIMIT_TIA_CAT6_CHANNEL="TIA - Cat 6 Channel";
		public const string LIMIT_TIA_CAT6A_CHANNEL="TIA - Cat 6A Channel";
		
		public const string LIMIT_ISO_CLASS_D_CHANNEL="ISO - Class D Channel";
		public const string LIMIT_ISO_CLASS_E_CHANNEL="ISO - Class E Channel";
		public const string LIMIT_ISO_CLASS_EA_CHANNEL="ISO - Class EA Channel";
		public const string LIMIT_ISO_CLASS_F_CHANNEL="ISO - Class F Channel";
		public const string LIMIT_ISO_CLASS_FA_CHANNEL="ISO - Class FA Channel";
		
		public const string LIMIT_TIA_CAT5E_LINK="TIA - Cat 5e Permanent Link";
		public const string LIMIT_TIA_CAT6_LINK="TIA - Cat 6 Permanent Link";
		public const string LIMIT_TIA_CAT6A_LINK="TIA - Cat 6A Permanent Link";
		
		/// <summary>
		/// ISO link names read "2 Connection Link", while the TIA ones read "Permanent Link".
		/// </summary>
		public const string LIMIT_ISO_CLASS_D_LINK="ISO - Class D 2 Connection Link";
		public const string LIMIT_ISO_CLASS_E_LINK="ISO - Class E 2 Connection Link";
		public const string LIMIT_ISO_CLASS_EA_LINK="ISO - Class EA 2 Connection Link";
		public const string LIMIT_ISO_CLASS_F_LINK="ISO - Class F 2 Connection Link";
		public const string LIMIT_ISO_CLASS_FA_LINK="ISO - Class FA 2 Connection Link";
		
		public const string STD_TIA="TIA"; 
		
		public const string CONN_UTP_MOD_JACK_6A="UTP Mod Jack 6A";
		public const string CONN_UTP_MOD_JACK_6="UTP Mod Jack 6";
		public const string CONN_UTP_MOD_JACK_5E="UTP Mod Jack 5E"; 
		public const string CONN_FTP_CAT7="CAT7";
		public const string CONN_FTP_CAT7A="CAT7A";
			
		/// <summary>
		/// The shielded 6A name follows a different pattern ("Shielded CAT6A") from the 6 and 5E
		/// names ("STP Mod Jack").
		/// </summary>
		public const string CONN_SHIELDED_MOD_JACK_6A="Shielded CAT6A";
		public const string CONN_SHIELDED_MOD_JACK_6="STP Mod Jack 6";
		public const string CONN_SHIELDED_MOD_JACK_5E="STP Mod Jack 5E"; 

	}//class
}//namespace
