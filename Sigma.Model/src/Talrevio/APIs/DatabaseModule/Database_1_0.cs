/*
 * Declares the SQL Server Compact schema text for a results table, together with the scale factors
 * and connection state that this part of the Database_1_0 class keeps as it implements IDatabase.
 * Most string constants are one column definition each, written as a column name, a space and a
 * SQL type, which is the form a CREATE TABLE or ALTER TABLE ADD clause expects. TEST_RESULT_TABLE
 * and AUTOTEST_IDX are bare names with no type. The columns fall into common, copper, fiber and
 * inspection groups, and bulk data such as sweeps, plots, limits and images goes into image
 * columns as raw bytes. The numeric constants pair a multiplier for writing with a divider for
 * reading, so fractional values can be kept in integer columns. The three instance fields start as
 * null and keep a connection string, a SqlCeConnection and a DbVersion across calls on the same
 * instance.
 */
using System;

using System.Data.SqlServerCe;





using ProtoBuf;

namespace Talrevio.APIs.DatabaseModule
{
    public partial class Database_1_0 : IDatabase
    {
        // consts
        private const short DATABASE_SIZE = 4091; //the max size of the database

        /// <summary>
        /// Table name with no type, unlike the column constants; it goes into SQL text as an
        /// identifier, so renaming it points statements at a different table rather than renaming
        /// the stored one.
        /// </summary>
        private const string TEST_RESULT_TABLE = "TestResult";

        /// <summary>
        /// Declared as float so that dividing an integer read back from the database gives a
        /// fraction: a stored 123 divided by FLOAT_DIVIDER gives 12.3, whereas 123 divided by a
        /// short 10 is integer division and gives 12.
        /// </summary>
        private const float FLOAT_DIVIDER = 10;

        // to be used to multiply the short or float for storing it into DB and divide for getting the
        // float value from it
        private const short DB_SHORT_MULTIPLIER = 10;
        /// <summary>
        /// Two-digit scaling for integer columns: 1.25 times 100 stores 125. In C#, short times
        /// short gives an int, and an int divided by this short is integer division, so reading 125
        /// back needs a float or double conversion first to get 1.25 rather than 1. In a smallint
        /// column this factor limits the unscaled value to −327.68 through 327.67, compared with
        /// −3276.8 through 3276.7 for DB_SHORT_MULTIPLIER.
        /// </summary>
        private const short DB_SHORT_MULTIPLIER_TwoDigit = 100;
        /// <summary>
        /// Three-digit float scaling: 0.125 times 1000 gives 125. The product is a float, and above
        /// 16,777,216 (2^24) not every whole number can be represented, so values above about
        /// 16,777 may not scale to an exact integer.
        /// </summary>
        private const float DB_FLOAT_MULTIPLIER_ThreeDigit = 1000;
        /// <summary>
        /// Equal to DB_FLOAT_MULTIPLIER_ThreeDigit so that a round trip restores the value: 125
        /// divided by 1000 gives back 0.125. Changing only one of the pair would rescale every
        /// value read back.
        /// </summary>
        private const float DB_FLOAT_DIVIDER_ThreeDigit = 1000;

        /// <summary>
        /// Version-style column definitions; a tinyint accepts only 0 through 255, so each part
        /// stored in it must fit that range.
        /// </summary>
        private const string MAJOR = "Major tinyint";
        private const string MINOR = "Minor tinyint";
        /// <summary>
        /// Bit columns hold only 0 or 1 (or null), so these two act as flags.
        /// </summary>
        private const string BETA = "Beta bit";
        private const string CONVERTED = "Converted bit";

        /// <summary>
        /// Byte values whose names parallel the MAJOR, MINOR, BETA and CONVERTED definitions above.
        /// The values 1 and 11 fit a tinyint and 0 fits a bit, so any replacement must stay within
        /// 0 to 255 for the first two and be 0 or 1 for the last two.
        /// </summary>
        private const byte bMAJOR = 1;
        private const byte bMINOR = 11;
        private const byte bBETA = 0;
        private const byte bCONVERTED = 0;
        /// <summary>
        /// Type fragment padded with a space on each side, so it can sit between a column name and
        /// any following text without the words running together, as in "Name" + STR_TINYINT +
        /// "NULL".
        /// </summary>
        private const string STR_TINYINT = " tinyint ";

        // Coulmn names in TestResult table
        #region ------ Autotest Mandatory Field ------
        //mandatory fields
        public const String AUTOTEST_ID = "Autotest_ID nvarchar(50)";      
        /// <summary>
        /// Public, so other classes can read it, and as a C# const its text is copied into calling
        /// assemblies at compile time, so changing it means recompiling them. IDENTITY makes the
        /// engine assign the value on insert and PRIMARY KEY keeps it unique and non-null, so
        /// inserts normally leave this column out. It is the only key constraint among these
        /// definitions.
        /// </summary>
        public const String AUTOTEST_ID_AUTO_INC = "Autotest_ID_AutoInc INT IDENTITY NOT NULL PRIMARY KEY";            
        /// <summary>
        /// A bare name with no SQL type, unlike its neighbours, so it cannot be placed in a column
        /// list as a definition.
        /// </summary>
        private const String AUTOTEST_IDX = "Autotest_IDX";  
        public const String TEST_TYPE = "Test_Type nvarchar(20)";            
        /// <summary>
        /// Ends in a trailing space, like STR_TINYINT, so text appended after it stays a separate
        /// token; as a tinyint it holds a code from 0 to 255 beside the text Test_Type.
        /// </summary>
        public const string TEST_TYPE_ENUM = "Test_Type_E tinyint ";
        public const String DEVICE_TYPE = "Device_Type nvarchar(30)";           
        /// <summary>
        /// At 255 characters, the widest of the mandatory text columns.
        /// </summary>
        private const String CABLE_LABEL = "Cable_Label nvarchar(255)";            
        /// <summary>
        /// nvarchar(4) stores at most four characters, which bounds every result string written
        /// here and in the other nvarchar(4) result columns.
        /// </summary>
        private const String OVERALL_RESULT = "Overall_Result nvarchar(4)";
        /// <summary>
        /// Tinyint counterpart of OVERALL_RESULT, with the same trailing space as TEST_TYPE_ENUM,
        /// so a numeric code from 0 to 255 can sit beside the text form.
        /// </summary>
        private const string OVERALL_RESULT_ENUM = "Overall_Result_E tinyint ";
        #endregion

        #region ------ Optional Fields ------
        //Optional fields
        private const string SITE = "Site nvarchar(40)";
        private const string SITE_ADDRESS = "Site_Address nvarchar(100)";
        private const string SITE_CONTACT = "Site_Contact nvarchar(60)";
        /// <summary>
        /// At 300 characters, the widest text column in the table.
        /// </summary>
        private const string SITE_NOTES = "Site_Notes nvarchar(300)";
        /// <summary>
        /// The only datetime column; Set_Ref_Date further down is kept as text instead.
        /// </summary>
        private const string TIME_STAMP = "Time_Stamp datetime";
        /// <summary>
        /// Operator, limit and standard text share a 40-character cap.
        /// </summary>
        private const string OPERATOR = "Operator nvarchar(40)";
        private const string LIMIT = "Limit nvarchar(40)";
        private const string STANDARD = "Standard nvarchar(40)";
        /// <summary>
        /// SQL accepts the space between nvarchar and (20) in this definition and the next, but
        /// code that splits these strings on spaces gets three tokens instead of two; the column
        /// name is still everything before the first space.
        /// </summary>
        private const string LIMITFILE_VERSION = "Limitfile_Version nvarchar (20)";
        private const string LIMIT_DESCRIPTION = "Limit_Description nvarchar (150)";
        private const string LICENSE = "License nvarchar(40)";
        private const string DOCUMENT_NAME = "Document_Name nvarchar(40)";
        private const string MEASUREMENT = "Measurement nvarchar(40)";
        /// <summary>
        /// Deleted and Recertified are three-character text columns rather than bits, so they
        /// compare as strings, not as 0 or 1.
        /// </summary>
        private const string DELETED = "Deleted nvarchar(3)";
        private const string RECERTIFIED = "Recertified nvarchar(3)";

        #endregion

        /// <summary>
        /// Image column for binary data of varying length; the database treats its contents as
        /// opaque bytes.
        /// </summary>
        private const string PROTOBUF_TEST_RESULT = "Serialized_TestRes image";

        #region ------ Copper: Optional Fields ------

        //COPPER Optional fields
        private const string LOCAL_TESTER_TYPE = "Local_Tester_Type nvarchar(20)";
        private const string LOCAL_TESTER_SN = "Local_Tester_SN nvarchar(20)";
        /// <summary>
        /// The calibration-due field is nvarchar(20) like the other tester fields, so any date
        /// stored in it is kept and compared as text.
        /// </summary>
        private const string LOCAL_TESTER_CALDUE = "Local_Tester_CalDue nvarchar(20)";

        /// <summary>
        /// The remote tester fields mirror the local ones in name and size.
        /// </summary>
        private const string REMOTE_TESTER_TYPE = "Remote_Tester_Type nvarchar(20)";
        private const string REMOTE_TESTER_SN = "Remote_Tester_SN nvarchar(20)";
        private const string REMOTE_TESTER_CALDUE = "Remote_Tester_CalDue nvarchar(20)";

        private const string LOCAL_SOFTWARE_VER = "Local_Software_Ver nvarchar(20)";

        private const string LOCAL_PROBE_NAME = "Local_Probe_Name nvarchar(20)";
        private const string LOCAL_PROBE_SN = "Local_Probe_SN nvarchar(20)";
        /// <summary>
        /// Probe counts are smallint, −32768 through 32767, unlike the text fields around them.
        /// </summary>
        private const string LOCAL_PROBE_COUNT = "Local_Probe_Count smallint";

        private const string REMOTE_PROBE_NAME = "Remote_Probe_Name nvarchar(20)";
        private const string REMOTE_PROBE_SN = "Remote_Probe_SN nvarchar(20)";
        private const string REMOTE_PROBE_COUNT = "Remote_Probe_Count smallint";

        /// <summary>
        /// Location fields from Building through Position share a 40-character limit.
        /// </summary>
        private const string BUILDING = "Building nvarchar(40)";
        private const string FLOOR = "Floor nvarchar(40)";
        private const string ROOM = "Room nvarchar(40)";

        private const string RACK = "Rack nvarchar(40)";
        private const string PATCH_PANEL = "Patch_Panel nvarchar(40)";
        private const string BUNDLE = "Bundle nvarchar(40)";
        private const string PATHWAY = "Pathway nvarchar(40)";
        private const string POSITION = "Position nvarchar(40)";

        /// <summary>
        /// All cable and connector description fields are nvarchar(40).
        /// </summary>
        private const string CABLE_NAME = "Cable_Name nvarchar(40)";
        private const string CABLE_MANUFACTURER = "Cable_Manufacturer nvarchar(40)";
        private const string CABLE_TYPE = "Cable_Type nvarchar(40)";
        private const string CABLE_PERFORM_GRADE = "Cable_Perform_Grade nvarchar(40)";

        private const string CONNECTOR_NAME = "Connector_Name nvarchar(40)";
        private const string CONNECTOR_MANUFACTURER = "Connector_Manufacturer nvarchar(40)";
        private const string CONNECTOR_SHIELD = "Connector_Shield nvarchar(40)";
        private const string CONNECTOR_PERFORM_GRADE = "Connector_Perform_Grade nvarchar(40)";

        /// <summary>
        /// Pair count and pairing are text of up to 20 characters, while NVP and impedance below
        /// are smallint numbers.
        /// </summary>
        private const string CABLE_PAIRS = "Cable_Pairs nvarchar(20)";
        private const string CABLE_PAIRING = "Cable_Pairing nvarchar(20)";
        /// <summary>
        /// smallint takes whole numbers only, so a fractional NVP or impedance has to be scaled or
        /// rounded before it is written.
        /// </summary>
        private const string CABLE_NVP = "Cable_NVP smallint";
        private const string CABLE_IMPEDANCE = "Cable_Impedance smallint";

        /// <summary>
        /// Three int columns that each hold parameters or options as one 32-bit value.
        /// </summary>
        private const string COPPER_TEST_PARAMS = "Copper_Test_Params int";
        private const string CROSSOVER_OPTIONS = "Crossover_Options int";
        private const string COPPER_TEST_OPTIONS = "Copper_Test_Options int";
        #endregion

        #region ------ Copper: Mandatory fields ------
        //Copper mandatory fields begin here
        // Insertion Loss
        private const string IL_RESULT = "IL_Result nvarchar(4)";
        /// <summary>
        /// Each test group pairs an nvarchar(4) result with a smallint margin. The margin takes
        /// whole numbers only, so a fractional value must be scaled first: −2.4 times
        /// DB_SHORT_MULTIPLIER is stored as −24.
        /// </summary>
        private const string IL_MARGIN = "IL_Margin smallint";

        // Return Loss
        private const string RL_RESULT = "RL_Result nvarchar(4)";
        private const string RL_MARGIN = "RL_Margin smallint";

        // NEXT        
        private const string NEXT_RESULT = "NEXT_Result nvarchar(4)";
        /// <summary>
        /// The same result-and-margin pair repeats for NEXT, ACRF, ACRN and their PS forms, eight
        /// groups in all counting IL and RL.
        /// </summary>
        private const string NEXT_MARGIN = "NEXT_Margin smallint";

        // ACRF        
        private const string ACRF_RESULT = "ACRF_Result nvarchar(4)";
        private const string ACRF_MARGIN = "ACRF_Margin smallint";

        // ACRN    
        private const string ACRN_RESULT = "ACRN_Result nvarchar(4)";
        private const string ACRN_MARGIN = "ACRN_Margin smallint";

        // PSNEXT        
        private const string PSNEXT_RESULT = "PSNEXT_Result nvarchar(4)";
        private const string PSNEXT_MARGIN = "PSNEXT_Margin smallint";

        // PSACRF
        private const string PSACRF_RESULT = "PSACRF_Result nvarchar(4)";
        private const string PSACRF_MARGIN = "PSACRF_Margin smallint";

        // PSACRN    
        private const string PSACRN_RESULT = "PSACRN_Result nvarchar(4)";
        private const string PSACRN_MARGIN = "PSACRN_Margin smallint";

        // Wiremap
        private const string WMAP_P1 = "Wmap_P1 nvarchar(40)";
        /// <summary>
        /// Wiremap has nine text columns, P1 to P8 and Shield, then the same nine again with an R
        /// suffix, followed by one result column: nineteen in all.
        /// </summary>
        private const string WMAP_P2 = "Wmap_P2 nvarchar(40)";
        private const string WMAP_P3 = "Wmap_P3 nvarchar(40)";
        private const string WMAP_P4 = "Wmap_P4 nvarchar(40)";
        private const string WMAP_P5 = "Wmap_P5 nvarchar(40)";
        private const string WMAP_P6 = "Wmap_P6 nvarchar(40)";
        private const string WMAP_P7 = "Wmap_P7 nvarchar(40)";
        private const string WMAP_P8 = "Wmap_P8 nvarchar(40)";
        private const string WMAP_SHIELD = "Wmap_Shield nvarchar(40)";
        /// <summary>
        /// First of the R-suffixed set, in the same order and size as P1 through Shield.
        /// </summary>
        private const string WMAP_P1R = "Wmap_P1R nvarchar(40)";
        private const string WMAP_P2R = "Wmap_P2R nvarchar(40)";
        private const string WMAP_P3R = "Wmap_P3R nvarchar(40)";
        private const string WMAP_P4R = "Wmap_P4R nvarchar(40)";
        private const string WMAP_P5R = "Wmap_P5R nvarchar(40)";
        private const string WMAP_P6R = "Wmap_P6R nvarchar(40)";
        private const string WMAP_P7R = "Wmap_P7R nvarchar(40)";
        private const string WMAP_P8R = "Wmap_P8R nvarchar(40)";
        private const string WMAP_SHIELDR = "Wmap_ShieldR nvarchar(40)";
        /// <summary>
        /// One result for the whole wiremap group.
        /// </summary>
        private const string WMAP_RESULT = "Wmap_Result nvarchar(4)";

        // Shield Measurement
        
        private const string SHIELDMEAS_LOCAL = "Shieldmeas_Local float";
        /// <summary>
        /// SQL float is an 8-byte double, so these readings are written from a .NET double without
        /// scaling, unlike the smallint columns.
        /// </summary>
        private const string SHIELDMEAS_REMOTE = "Shieldmeas_Remote float";
        private const string RESULT_SHIELDMEAS_LOCAL = "Result_Shieldmeas_Local nvarchar(4)";
        private const string RESULT_SHIELDMEAS_REMOTE = "Result_Shieldmeas_Remote nvarchar(4)";
        /// <summary>
        /// Overall shield result, stored beside the separate local and remote results.
        /// </summary>
        private const string RESULT_SHIELDMEAS_OVERALL = "Result_Shieldmeas_Overall nvarchar(4)";

        // Length
        private const string LENGTH_PAIR_12 = "Length_Pair_12 smallint";
        /// <summary>
        /// Per-pair lengths use the four pair labels 12, 36, 45 and 78, the same labels the DC
        /// resistance, DCRU in-pair and delay groups use below.
        /// </summary>
        private const string LENGTH_PAIR_36 = "Length_Pair_36 smallint";
        private const string LENGTH_PAIR_45 = "Length_Pair_45 smallint";
        private const string LENGTH_PAIR_78 = "Length_Pair_78 smallint";
        /// <summary>
        /// Overall length is int rather than smallint, so unlike the per-pair columns it is not
        /// capped at 32767.
        /// </summary>
        private const string OVERALL_LENGTH = "Overall_Length int";

        private const string LENGTH_PAIR_RESULT_12 = "Length_Pair_Result_12 nvarchar(4)";
        private const string LENGTH_PAIR_RESULT_36 = "Length_Pair_Result_36 nvarchar(4)";
        private const string LENGTH_PAIR_RESULT_45 = "Length_Pair_Result_45 nvarchar(4)";
        private const string LENGTH_PAIR_RESULT_78 = "Length_Pair_Result_78 nvarchar(4)";
        /// <summary>
        /// Four per-pair results plus an overall result, five nvarchar(4) columns.
        /// </summary>
        private const string OVERALL_LENGTH_RESULT = "Overall_Length_Result nvarchar(4)";

        // DC Resistance (DCR)
        private const string DC_RES_PAIR_12 = "DC_Res_Pair_12 smallint";
        private const string DC_RES_PAIR_36 = "DC_Res_Pair_36 smallint";
        private const string DC_RES_PAIR_45 = "DC_Res_Pair_45 smallint";
        private const string DC_RES_PAIR_78 = "DC_Res_Pair_78 smallint";
        /// <summary>
        /// Delta is kept beside the four per-pair resistances and has its own result column below.
        /// </summary>
        private const string DC_RES_DELTA = "DC_Res_Delta smallint";

        private const string DC_RES_PAIR_RESULT_12 = "DC_Res_Pair_Result_12 nvarchar(4)";
        private const string DC_RES_PAIR_RESULT_36 = "DC_Res_Pair_Result_36 nvarchar(4)";
        private const string DC_RES_PAIR_RESULT_45 = "DC_Res_Pair_Result_45 nvarchar(4)";
        private const string DC_RES_PAIR_RESULT_78 = "DC_Res_Pair_Result_78 nvarchar(4)";
        private const string DC_RES_DELTA_RESULT = "DC_Res_Delta_Result nvarchar(4)";
        /// <summary>
        /// The SQL column name is spelled Overall_DC_Resistence_Result, which differs from the
        /// constant name; statements must use that exact text.
        /// </summary>
        private const string OVERALL_DC_RESISTANCE_RESULT = "Overall_DC_Resistence_Result nvarchar(4)";

        // DCRU
        private const string OVERALL_DCRU_INP_RESULT = "Overall_DCRU_InP_Result nvarchar(4)";
        /// <summary>
        /// Two overall DCRU results, one for the P2P set and one for the InP set that follow.
        /// </summary>
        private const string OVERALL_DCRU_P2P_RESULT = "Overall_DCRU_P2P_Result nvarchar(4)";

        // DCRU  P2P
        private const string DCRU_P2P_PER_PAIR_RESULT_1236 = "DCRU_P2P_Per_Pair_Result_1236 nvarchar(4)";
        /// <summary>
        /// The six P2P labels 1236, 1245, 1278, 3645, 3678 and 4578 are every way to choose two of
        /// the four pairs 12, 36, 45 and 78, so each P2P set has six columns.
        /// </summary>
        private const string DCRU_P2P_PER_PAIR_RESULT_1245 = "DCRU_P2P_Per_Pair_Result_1245 nvarchar(4)";
        private const string DCRU_P2P_PER_PAIR_RESULT_1278 = "DCRU_P2P_Per_Pair_Result_1278 nvarchar(4)";
        private const string DCRU_P2P_PER_PAIR_RESULT_3645 = "DCRU_P2P_Per_Pair_Result_3645 nvarchar(4)";        
        private const string DCRU_P2P_PER_PAIR_RESULT_3678 = "DCRU_P2P_Per_Pair_Result_3678 nvarchar(4)";
        private const string DCRU_P2P_PER_PAIR_RESULT_4578 = "DCRU_P2P_Per_Pair_Result_4578 nvarchar(4)";
        /// <summary>
        /// Overall result for the Per set; the Val set below ends with its own overall result.
        /// </summary>
        private const string DCRU_P2P_PER_PAIR_RESULT_OVERALL = "DCRU_P2P_Per_Pair_Result_Overall nvarchar(4)";

        private const string DCRU_P2P_VAL_PAIR_RESULT_1236 = "DCRU_P2P_Val_Pair_Result_1236 nvarchar(4)";
        private const string DCRU_P2P_VAL_PAIR_RESULT_1245 = "DCRU_P2P_Val_Pair_Result_1245 nvarchar(4)";
        private const string DCRU_P2P_VAL_PAIR_RESULT_1278 = "DCRU_P2P_Val_Pair_Result_1278 nvarchar(4)";
        private const string DCRU_P2P_VAL_PAIR_RESULT_3645 = "DCRU_P2P_Val_Pair_Result_3645 nvarchar(4)";
        private const string DCRU_P2P_VAL_PAIR_RESULT_3678 = "DCRU_P2P_Val_Pair_Result_3678 nvarchar(4)";
        private const string DCRU_P2P_VAL_PAIR_RESULT_4578 = "DCRU_P2P_Val_Pair_Result_4578 nvarchar(4)";
        private const string DCRU_P2P_VAL_PAIR_RESULT_OVERALL = "DCRU_P2P_Val_Pair_Result_Overall nvarchar(4)";

        /// <summary>
        /// smallint values for the same six combinations, in the same order as the result columns.
        /// </summary>
        private const string DCRU_P2P_PER_PAIR_1236 = "DCRU_P2P_Per_Pair_1236 smallint";
        private const string DCRU_P2P_PER_PAIR_1245 = "DCRU_P2P_Per_Pair_1245 smallint";
        private const string DCRU_P2P_PER_PAIR_1278 = "DCRU_P2P_Per_Pair_1278 smallint";
        private const string DCRU_P2P_PER_PAIR_3645 = "DCRU_P2P_Per_Pair_3645 smallint";
        private const string DCRU_P2P_PER_PAIR_3678 = "DCRU_P2P_Per_Pair_3678 smallint";
        private const string DCRU_P2P_PER_PAIR_4578 = "DCRU_P2P_Per_Pair_4578 smallint";

        /// <summary>
        /// Val numeric set, with the same six combinations and order.
        /// </summary>
        private const string DCRU_P2P_VAL_PAIR_1236 = "DCRU_P2P_Val_Pair_1236 smallint";
        private const string DCRU_P2P_VAL_PAIR_1245 = "DCRU_P2P_Val_Pair_1245 smallint";
        private const string DCRU_P2P_VAL_PAIR_1278 = "DCRU_P2P_Val_Pair_1278 smallint";
        private const string DCRU_P2P_VAL_PAIR_3645 = "DCRU_P2P_Val_Pair_3645 smallint";        
        private const string DCRU_P2P_VAL_PAIR_3678 = "DCRU_P2P_Val_Pair_3678 smallint";
        private const string DCRU_P2P_VAL_PAIR_4578 = "DCRU_P2P_Val_Pair_4578 smallint";

        // DCRU InP
        private const string DCRU_INP_PER_PAIR_RESULT_12 = "DCRU_InP_Per_Pair_Result_12 nvarchar(4)";
        /// <summary>
        /// InP uses the four single pairs rather than combinations, so each set has four columns,
        /// plus an overall column for the result sets.
        /// </summary>
        private const string DCRU_INP_PER_PAIR_RESULT_36 = "DCRU_InP_Per_Pair_Result_36 nvarchar(4)";
        private const string DCRU_INP_PER_PAIR_RESULT_45 = "DCRU_InP_Per_Pair_Result_45 nvarchar(4)";
        private const string DCRU_INP_PER_PAIR_RESULT_78 = "DCRU_InP_Per_Pair_Result_78 nvarchar(4)";
        private const string DCRU_INP_PER_PAIR_RESULT_OVERALL = "DCRU_InP_Per_Pair_Result_Overall nvarchar(4)";

        private const string DCRU_INP_VAL_PAIR_RESULT_12 = "DCRU_InP_Val_Pair_Result_12 nvarchar(4)";
        private const string DCRU_INP_VAL_PAIR_RESULT_36 = "DCRU_InP_Val_Pair_Result_36 nvarchar(4)";
        private const string DCRU_INP_VAL_PAIR_RESULT_45 = "DCRU_InP_Val_Pair_Result_45 nvarchar(4)";
        private const string DCRU_INP_VAL_PAIR_RESULT_78 = "DCRU_InP_Val_Pair_Result_78 nvarchar(4)";
        private const string DCRU_INP_VAL_PAIR_RESULT_OVERALL = "DCRU_InP_Val_Pair_Result_Overall nvarchar(4)";

        /// <summary>
        /// smallint Per values matching the InP result columns.
        /// </summary>
        private const string DCRU_INP_PER_PAIR_12 = "DCRU_InP_Per_Pair_12 smallint";
        private const string DCRU_INP_PER_PAIR_36 = "DCRU_InP_Per_Pair_36 smallint";
        private const string DCRU_INP_PER_PAIR_45 = "DCRU_InP_Per_Pair_45 smallint";
        private const string DCRU_INP_PER_PAIR_78 = "DCRU_InP_Per_Pair_78 smallint";

        /// <summary>
        /// Val numeric set for the four InP pair labels.
        /// </summary>
        private const string DCRU_INP_VAL_PAIR_12 = "DCRU_InP_Val_Pair_12 smallint";
        private const string DCRU_INP_VAL_PAIR_36 = "DCRU_InP_Val_Pair_36 smallint";
        private const string DCRU_INP_VAL_PAIR_45 = "DCRU_InP_Val_Pair_45 smallint";
        private const string DCRU_INP_VAL_PAIR_78 = "DCRU_InP_Val_Pair_78 smallint";

        // RTDelay
        private const string RTDELAY_PAIR_12 = "RTDelay_Pair_12 smallint";
        /// <summary>
        /// Per-pair delay values plus a skew value, all smallint.
        /// </summary>
        private const string RTDELAY_PAIR_36 = "RTDelay_Pair_36 smallint";
        private const string RTDELAY_PAIR_45 = "RTDelay_Pair_45 smallint";
        private const string RTDELAY_PAIR_78 = "RTDelay_Pair_78 smallint";
        private const string RTDELAY_SKEW = "RTDelay_Skew smallint";

        /// <summary>
        /// Per-pair delay results in the same 12, 36, 45, 78 order as the values.
        /// </summary>
        private const string RTDELAY_PAIR_RESULT_12 = "RTDelay_Pair_Result_12 nvarchar(4)";
        private const string RTDELAY_PAIR_RESULT_36 = "RTDelay_Pair_Result_36 nvarchar(4)";
        private const string RTDELAY_PAIR_RESULT_45 = "RTDelay_Pair_Result_45 nvarchar(4)";
        private const string RTDELAY_PAIR_RESULT_78 = "RTDelay_Pair_Result_78 nvarchar(4)";
        private const string RTDELAY_SKEW_RESULT = "RTDelay_Skew_Result nvarchar(4)";
        /// <summary>
        /// Overall delay result, kept beside the per-pair and skew results.
        /// </summary>
        private const string RTDELAY_RESULT = "RTDelay_Result nvarchar(4)";

        // Volume
        private const string TOTAL_FREQ_POINTS = "Total_Freq_Points int";
        /// <summary>
        /// Point counts and the limit frequency are int; the sweep itself goes into an image column
        /// as raw bytes.
        /// </summary>
        private const string TOTAL_FREQ_POINTS_DISPLAY = "Total_Freq_Points_Display int";
        private const string MAX_LIMIT_FREQ = "Max_Limit_Freq int";
        private const string SWEEP_FREQUENCY = "Sweep_Frequency image";

        /// <summary>
        /// From here the per-pair and pair-combination data are image columns. The database stores
        /// them as bytes and does not interpret them, so the writer and the reader must agree on
        /// the byte layout.
        /// </summary>
        private const string PLOTS_STREAM = "Plots_Stream image";
        private const string LOCAL_IL_FPAIRWISE = "Local_IL_F_Pairwise image";
        private const string LOCAL_IL_PHASE_FPAIRWISE = "Local_IL_PHASE_F_Pairwise image";
        private const string LOCAL_RL_FPAIRWISE = "Local_RL_F_Pairwise image";
        private const string LOCAL_RL_PHASE_FPAIRWISE = "Local_RL_Phase_F_Pairwise image";
        private const string LOCAL_NEXT_FPAIR_COMBO = "Local_NEXT_F_Pair_Combo image";   
        private const string LOCAL_NEXT_PHASE_FPAIR_COMBO = "Local_NEXT_Phase_F_Pair_Combo image";   
        private const string LOCAL_ACRF_FPAIR_COMBO = "Local_ACRF_F_Pair_Combo image";   
        private const string LOCAL_PSNEXT_PAIRWISE_RF = "Local_PSNEXT_Pairwise_RF image";
        private const string LOCAL_PSACRF_PAIRWISE_RF = "Local_PSACRF_Pairwise_RF image";
        private const string LOCAL_PSACRN_PAIRWISE_RF = "Local_PSACRN_Pairwise_RF image";

        /// <summary>
        /// These SQL names end in _RF and drop the underscore in FPair, unlike the NEXT and ACRF
        /// columns above; queries must use the SQL text as written.
        /// </summary>
        private const string LOCAL_ACRN_FPAIR_COMBO = "Local_ACRN_FPair_Combo_RF image";
        private const string LOCAL_TCL_FPAIRWISE = "Local_TCL_F_Pairwise image";
        private const string LOCAL_ELTCTL_FPAIRWISE = "Local_ELTCTL_F_Pairwise image";
        /// <summary>
        /// The remote set mirrors the local set, with eleven columns against the local thirteen: it
        /// has no IL and IL phase columns.
        /// </summary>
        private const string REMOTE_RL_FPAIRWISE = "Remote_RL_F_Pairwise image";
        private const string REMOTE_RL_PHASE_FPAIRWISE = "Remote_RL_Phase_F_Pairwise image";
        private const string REMOTE_NEXT_FPAIR_COMBO = "Remote_NEXT_F_Pair_Combo image"; 
        private const string REMOTE_NEXT_PHASE_FPAIR_COMBO = "Remote_NEXT_Phase_F_Pair_Combo image";   
        private const string REMOTE_ACRF_FPAIR_COMBO = "Remote_ACRF_F_Pair_Combo image";   
        private const string REMOTE_PSNEXT_PAIRWISE_RF = "Remote_PSNEXT_Pairwise_RF image";
        private const string REMOTE_PSACRF_PAIRWISE_RF = "Remote_PSACRF_Pairwise_RF image";
        private const string REMOTE_PSACRN_PAIRWISE_RF = "Remote_PSACRN_Pairwise_RF image";
        private const string REMOTE_ACRN_FPAIR_COMBO = "Remote_ACRN_FPair_Combo_RF image";
        private const string REMOTE_TCL_FPAIRWISE = "Remote_TCL_F_Pairwise image";
        private const string REMOTE_ELTCTL_FPAIRWISE = "Remote_ELTCTL_F_Pairwise image";

        #region ------ Copper: Plots ------

        //Insertion Loss Worst Plot
        private const string IL_W_PLOT_DEVICE = "IL_W_Plot_Device nvarchar(6)";
        /// <summary>
        /// Each worst-plot group uses the same eight columns: Device as nvarchar(6), Pair_ID as
        /// int, F_W_Margin as float, N_W_Margin_Freq as int, and four image columns for the Loc and
        /// Rem per-plot margin and frequency data.
        /// </summary>
        private const string IL_W_PLOT_PAIR_ID = "IL_W_Plot_Pair_ID int";
        private const string IL_F_W_MARGIN = "IL_F_W_Margin float";
        private const string IL_N_W_MARGIN_FREQ = "IL_N_W_Margin_Freq int";
        private const string IL_LOC_F_W_MARGIN_PER_PLOT = "IL_Loc_F_W_Margin_Per_Plot image";
        private const string IL_LOC_F_W_MARGIN_FREQ_PER_PLOT = "IL_Loc_F_W_Margin_Freq_Per_Plot image";
        private const string IL_REM_F_W_MARGIN_PER_PLOT = "IL_Rem_F_W_Margin_Per_Plot image";
        private const string IL_REM_F_W_MARGIN_FREQ_PER_PLOT = "IL_Rem_F_W_Margin_Freq_Per_Plot image";
        /// <summary>
        /// Only the IL group has this ninth column; the other seven worst-plot groups end at the
        /// Rem per-plot frequency.
        /// </summary>
        private const string IL_F_W_VALUEATWORSTMARGIN = "IL_F_W_ValueAtWorstMargin float";

        // Return Loss Worst Plots
        private const string RL_W_PLOT_DEVICE = "RL_W_Plot_Device nvarchar(6)";
        private const string RL_W_PLOT_PAIR_ID = "RL_W_Plot_Pair_ID int";
        private const string RL_F_W_MARGIN = "RL_F_W_Margin float";
        private const string RL_N_W_MARGIN_FREQ = "RL_N_W_Margin_Freq int";
        private const string RL_LOC_F_W_MARGIN_PER_PLOT = "RL_Loc_F_W_Margin_Per_Plot image";
        private const string RL_LOC_F_W_MARGIN_FREQ_PER_PLOT = "RL_Loc_F_W_Margin_Freq_Per_Plot image";
        private const string RL_REM_F_W_MARGIN_PER_PLOT = "RL_Rem_F_W_Margin_Per_Plot image";
        private const string RL_REM_F_W_MARGIN_FREQ_PER_PLOT = "RL_Rem_F_W_Margin_Freq_Per_Plot image";

        // NEXT Worst Plots
        private const string NEXT_W_PLOT_DEVICE = "NEXT_W_Plot_Device nvarchar(6)";
        /// <summary>
        /// Same eight-column layout as IL, without ValueAtWorstMargin; the float margin here keeps
        /// fractions directly, unlike the smallint margins earlier.
        /// </summary>
        private const string NEXT_W_PLOT_PAIR_ID = "NEXT_W_Plot_Pair_ID int";
        private const string NEXT_F_W_MARGIN = "NEXT_F_W_Margin float";
        private const string NEXT_N_W_MARGIN_FREQ = "NEXT_N_W_Margin_Freq int";
        private const string NEXT_LOC_F_W_MARGIN_PER_PLOT = "NEXT_Loc_F_W_Margin_Per_Plot image";
        private const string NEXT_LOC_F_W_MARGIN_FREQ_PER_PLOT = "NEXT_Loc_F_W_Margin_Freq_Per_Plot image";
        private const string NEXT_REM_F_W_MARGIN_PER_PLOT = "NEXT_Rem_F_W_Margin_Per_Plot image";
        private const string NEXT_REM_F_W_MARGIN_FREQ_PER_PLOT = "NEXT_Rem_F_W_Margin_Freq_Per_Plot image";

        // PSNEXT Worst Plots
        private const string PSNEXT_W_PLOT_DEVICE = "PSNEXT_W_Plot_Device nvarchar(6)";
        private const string PSNEXT_W_PLOT_PAIR_ID = "PSNEXT_W_Plot_Pair_ID int";
        private const string PSNEXT_F_W_MARGIN = "PSNEXT_F_W_Margin float";
        private const string PSNEXT_N_W_MARGIN_FREQ = "PSNEXT_N_W_Margin_Freq int";
        private const string PSNEXT_LOC_F_W_MARGIN_PER_PLOT = "PSNEXT_Loc_F_W_Margin_Per_Plot image";
        private const string PSNEXT_LOC_F_W_MARGIN_FREQ_PER_PLOT = "PSNEXT_Loc_F_W_Margin_Freq_Per_Plot image";
        private const string PSNEXT_REM_F_W_MARGIN_PER_PLOT = "PSNEXT_Rem_F_W_Margin_Per_Plot image";
        private const string PSNEXT_REM_F_W_MARGIN_FREQ_PER_PLOT = "PSNEXT_Rem_F_W_Margin_Freq_Per_Plot image";

        // ACRF Worst Plots
        private const string ACRF_W_PLOT_DEVICE = "ACRF_W_Plot_Device nvarchar(6)";
        private const string ACRF_W_PLOT_PAIR_ID = "ACRF_W_Plot_Pair_ID int";
        private const string ACRF_F_W_MARGIN = "ACRF_F_W_Margin float";
        private const string ACRF_N_W_MARGIN_FREQ = "ACRF_N_W_Margin_Freq int";
        private const string ACRF_LOC_F_W_MARGIN_PER_PLOT = "ACRF_Loc_F_W_Margin_Per_Plot image";
        private const string ACRF_LOC_F_W_MARGIN_FREQ_PER_PLOT = "ACRF_Loc_F_W_Margin_Freq_Per_Plot image";
        private const string ACRF_REM_F_W_MARGIN_PER_PLOT = "ACRF_Rem_F_W_Margin_Per_Plot image";
        private const string ACRF_REM_F_W_MARGIN_FREQ_PER_PLOT = "ACRF_Rem_F_W_Margin_Freq_Per_Plot image";

        // PSACRF Worst Plots
        private const string PSACRF_W_PLOT_DEVICE = "PSACRF_W_Plot_Device nvarchar(6)";
        private const string PSACRF_W_PLOT_PAIR_ID = "PSACRF_W_Plot_Pair_ID int";
        private const string PSACRF_F_W_MARGIN = "PSACRF_F_W_Margin float";
        private const string PSACRF_N_W_MARGIN_FREQ = "PSACRF_N_W_Margin_Freq int";
        private const string PSACRF_LOC_F_W_MARGIN_PER_PLOT = "PSACRF_Loc_F_W_Margin_Per_Plot image";
        private const string PSACRF_LOC_F_W_MARGIN_FREQ_PER_PLOT = "PSACRF_Loc_F_W_Margin_Freq_Per_Plot image";
        private const string PSACRF_REM_F_W_MARGIN_PER_PLOT = "PSACRF_Rem_F_W_Margin_Per_Plot image";
        private const string PSACRF_REM_F_W_MARGIN_FREQ_PER_PLOT = "PSACRF_Rem_F_W_Margin_Freq_Per_Plot image";

        // ACRN Worst Plots
        private const string ACRN_W_PLOT_DEVICE = "ACRN_W_Plot_Device nvarchar(6)";
        private const string ACRN_W_PLOT_PAIR_ID = "ACRN_W_Plot_Pair_ID int";
        private const string ACRN_F_W_MARGIN = "ACRN_F_W_Margin float";
        private const string ACRN_N_W_MARGIN_FREQ = "ACRN_N_W_Margin_Freq int";
        private const string ACRN_LOC_F_W_MARGIN_PER_PLOT = "ACRN_Loc_F_W_Margin_Per_Plot image";
        private const string ACRN_LOC_F_W_MARGIN_FREQ_PER_PLOT = "ACRN_Loc_F_W_Margin_Freq_Per_Plot image";
        private const string ACRN_REM_F_W_MARGIN_PER_PLOT = "ACRN_Rem_F_W_Margin_Per_Plot image";
        private const string ACRN_REM_F_W_MARGIN_FREQ_PER_PLOT = "ACRN_Rem_F_W_Margin_Freq_Per_Plot image";

        // PSACRN Worst Plots
        private const string PSACRN_W_PLOT_DEVICE = "PSACRN_W_Plot_Device nvarchar(6)";
        /// <summary>
        /// Last of the eight worst-plot groups, which run in the order IL, RL, NEXT, PSNEXT, ACRF,
        /// PSACRF, ACRN, PSACRN.
        /// </summary>
        private const string PSACRN_W_PLOT_PAIR_ID = "PSACRN_W_Plot_Pair_ID int";
        private const string PSACRN_F_W_MARGIN = "PSACRN_F_W_Margin float";
        private const string PSACRN_N_W_MARGIN_FREQ = "PSACRN_N_W_Margin_Freq int";
        private const string PSACRN_LOC_F_W_MARGIN_PER_PLOT = "PSACRN_Loc_F_W_Margin_Per_Plot image";
        private const string PSACRN_LOC_F_W_MARGIN_FREQ_PER_PLOT = "PSACRN_Loc_F_W_Margin_Freq_Per_Plot image";
        private const string PSACRN_REM_F_W_MARGIN_PER_PLOT = "PSACRN_Rem_F_W_Margin_Per_Plot image";
        private const string PSACRN_REM_F_W_MARGIN_FREQ_PER_PLOT = "PSACRN_Rem_F_W_Margin_Freq_Per_Plot image";


        #endregion

        #region ------ Copper: Pass/Fail Profile ------

        /// <summary>
        /// Grade and interface are text of up to 20 characters.
        /// </summary>
        private const string LIMIT_GRADE = "Limit_Grade nvarchar(20)";
        private const string LIMIT_INTERFACE = "Limit_Interface nvarchar(20)";

        /// <summary>
        /// One image column of limit data for each of the eight measurement groups, matching the
        /// eight worst-plot groups.
        /// </summary>
        private const string FLIMITS_IL = "F_Limits_IL image";
        private const string FLIMITS_NEXT = "F_Limits_NEXT image";
        private const string FLIMITS_PSNEXT = "F_Limits_PSNEXT image";
        private const string FLIMITS_RL = "F_Limits_RL image";
        private const string FLIMITS_ACRF = "F_Limits_ACRF image";
        private const string FLIMITS_PSACRF = "F_Limits_PSACRF image";
        private const string FLIMITS_ACRN = "F_Limits_ACRN image";
        private const string FLIMITS_PSACRN = "F_Limits_PSACRN image";
        /// <summary>
        /// The limit columns from here on are float, so they keep fractions directly rather than
        /// through a multiplier.
        /// </summary>
        private const string LIMIT_DELAY = "Limit_Delay float";
        private const string LIMIT_DELAY_SKEW = "Limit_Delay_Skew float";

        private const string LIMIT_LENGTH = "Limit_Length float";
        private const string LIMIT_RES_UBAL = "Limit_Res_Ubal float";
        private const string LIMIT_DCRU_INP_VAL = "Limit_DCRU_InP_Val float";
        private const string LIMIT_DCRU_INP_PER = "Limit_DCRU_InP_Per float";
        private const string LIMIT_DCRU_P2P_VAL = "Limit_DCRU_P2P_Val float";
        /// <summary>
        /// Val and Per limits exist for both DCRU forms, four columns in all, matching the InP and
        /// P2P sets.
        /// </summary>
        private const string LIMIT_DCRU_P2P_PER = "Limit_DCRU_P2P_Per float";
          
        #endregion
      
        /// <summary>
        /// Four text columns of up to 30 characters; the SQL names use Result, without the trailing
        /// s found in the constant names.
        /// </summary>
        private const string FOUR_WORST_MEAS_RESULTS_1 = "Four_Worst_Meas_Result_1 nvarchar(30)";     
        private const string FOUR_WORST_MEAS_RESULTS_2 = "Four_Worst_Meas_Result_2 nvarchar(30)";     
        private const string FOUR_WORST_MEAS_RESULTS_3 = "Four_Worst_Meas_Result_3 nvarchar(30)";     
        private const string FOUR_WORST_MEAS_RESULTS_4 = "Four_Worst_Meas_Result_4 nvarchar(30)";     

        // Min Values
        private const string RESISTANCE_VALUE_OVERALL = "Resistance_Value_Overall float";
        /// <summary>
        /// The overall resistance and DCRU values are float, while the two Per overall values are
        /// smallint.
        /// </summary>
        private const string DCRU_INP_VALUE_OVERALL = "DCRU_InP_Value_Overall float";
        private const string DCRU_P2P_VALUE_OVERALL = "DCRU_P2P_Value_Overall float";
        private const string DCRU_INP_PER_OVERALL = "DCRU_InP_Per_Overall smallint";
        private const string DCRU_P2P_PER_OVERALL = "DCRU_P2P_Per_Overall smallint";


        //Copper Mandatory fields end here
        #endregion


        #region ------ Copper: Locator ------
        // copper locators

        private const string I_NEXT_LOCATOR_PT_NUMBER = "I_NEXT_Locator_Pt_Number int";
        /// <summary>
        /// NEXT and RL locators share one layout: an int point number, an int peak, and image
        /// columns for position and data.
        /// </summary>
        private const string I_NEXT_LOCATOR_PEAK = "I_NEXT_Locator_Peak int";
        private const string F_NEXT_LOCATOR_POSITION = "F_NEXT_Locator_Position image";
        private const string F_NEXT_LOCATOR_DATA = "F_NEXT_Locator_Data image";
        private const string I_RL_LOCATOR_PT_NUMBER = "I_RL_Locator_Pt_Number int";
        private const string I_RL_LOCATOR_PEAK = "I_RL_Locator_Peak int";
        private const string F_RL_LOCATOR_POSITION = "F_RL_Locator_Position image";
        private const string F_RL_LOCATOR_DATA = "F_RL_Locator_Data image";

        #endregion


        #region ------ Fiber Attributes ------

        // Coulmn names in TestResult table
        private const string PROP_DELAY = "Propagational_Delay int";
        /// <summary>
        /// Two spaces separate the name from int here; SQL accepts this, but code that splits on a
        /// single space gets an empty token between them.
        /// </summary>
        private const string FIBER_LENGTH = "Fiber_Length  int";
        private const string FIBER_TEST_PARAMS = "Fiber_Test_Params int";

       
        #endregion

        #region ------ Fiber Specific Results ------
        // W1 results for 1 jumper and 1 bucket
        private const string F1_W1_L2R_DATA = "F1_W1_L2R_Data smallint";
        /// <summary>
        /// Fiber results repeat a six-column block of data, margin and result in both the L2R and
        /// R2L directions, once for each combination of F1 or F2 with W1 or W2: four blocks, 24
        /// columns.
        /// </summary>
        private const string F1_W1_L2R_MARGIN = "F1_W1_L2R_Margin smallint";
        private const string F1_W1_L2R_RESULT = "F1_W1_L2R_Result nvarchar(4)";
        private const string F1_W1_R2L_DATA = "F1_W1_R2L_Data smallint";
        private const string F1_W1_R2L_MARGIN = "F1_W1_R2L_Margin smallint";
        private const string F1_W1_R2L_RESULT = "F1_W1_R2L_Result nvarchar(4)";

        // W2 results for 1 jumper and 1 bucket
        private const string F1_W2_L2R_DATA = "F1_W2_L2R_Data smallint";
        private const string F1_W2_L2R_MARGIN = "F1_W2_L2R_Margin smallint";
        private const string F1_W2_L2R_RESULT = "F1_W2_L2R_Result nvarchar(4)";
        private const string F1_W2_R2L_DATA = "F1_W2_R2L_Data smallint";
        private const string F1_W2_R2L_MARGIN = "F1_W2_R2L_Margin smallint";
        private const string F1_W2_R2L_RESULT = "F1_W2_R2L_Result nvarchar(4)";

        // W1 results for 2 jumper and 1 bucket
        private const string F2_W1_L2R_DATA = "F2_W1_L2R_Data smallint";
        /// <summary>
        /// The F2 blocks keep the same column order and types as the F1 blocks.
        /// </summary>
        private const string F2_W1_L2R_MARGIN = "F2_W1_L2R_Margin smallint";
        private const string F2_W1_L2R_RESULT = "F2_W1_L2R_Result nvarchar(4)";
        private const string F2_W1_R2L_DATA = "F2_W1_R2L_Data smallint";
        private const string F2_W1_R2L_MARGIN = "F2_W1_R2L_Margin smallint";
        private const string F2_W1_R2L_RESULT = "F2_W1_R2L_Result nvarchar(4)";

        // W2 results for 2 jumper and 1 bucket
        private const string F2_W2_L2R_DATA = "F2_W2_L2R_Data smallint";
        private const string F2_W2_L2R_MARGIN = "F2_W2_L2R_Margin smallint";
        private const string F2_W2_L2R_RESULT = "F2_W2_L2R_Result nvarchar(4)";
        private const string F2_W2_R2L_DATA = "F2_W2_R2L_Data smallint";
        private const string F2_W2_R2L_MARGIN = "F2_W2_R2L_Margin smallint";
        private const string F2_W2_R2L_RESULT = "F2_W2_R2L_Result nvarchar(4)";

        // Fiber Specific results
        private const string CONNECTORS = "Connectors smallint";
        /// <summary>
        /// Counts and per-item losses are smallint; Length_Limit is int.
        /// </summary>
        private const string SPLICES = "Splices smallint";
        private const string CONNECTOR_LOSS = "Connector_Loss smallint";
        private const string SPLICE_LOSS = "Splice_Loss smallint";
        private const string LENGTH_LIMIT = "Length_Limit int";
        /// <summary>
        /// The reference date and method fields are text of up to 30 characters, not datetime.
        /// </summary>
        private const string SET_REF_DATE = "Set_Ref_Date nvarchar(30)";
        private const string CALIBRATION_METHOD = "Calibration_Method nvarchar(30)";
        private const string TEST_METHOD = "Test_Method nvarchar(30)";
        private const string RX_CONFIG = "Rx_Config nvarchar(30)";
        /// <summary>
        /// Wavelengths are whole-number smallint values; the refractive index is float, so it keeps
        /// its decimals.
        /// </summary>
        private const string WAVELENGTH_1 = "Wavelength_1 smallint";
        private const string WAVELENGTH_2 = "Wavelength_2 smallint";
        private const string REFRACTIVE_INDEX = "Refractive_Index float";
        /// <summary>
        /// Four loss limits, two SM and two MM, each smallint.
        /// </summary>
        private const string LOSS_LIMIT_SM1 = "Loss_Limit_SM1 smallint";
        private const string LOSS_LIMIT_SM2 = "Loss_Limit_SM2 smallint";
        private const string LOSS_LIMIT_MM1 = "Loss_Limit_MM1 smallint";
        private const string LOSS_LIMIT_MM2 = "Loss_Limit_MM2 smallint";
        /// <summary>
        /// W1 and W2 worst margins, smallint like the per-direction margins above.
        /// </summary>
        private const string W1_WORST_MARGIN = "W1_Worst_Margin smallint";
        private const string W2_WORST_MARGIN = "W2_Worst_Margin smallint";
        private const string FIBER_LENGTH_RESULT = "Fiber_Length_Result nvarchar(4)";
        

        // Network Results
        private const string ABS_POWER = "Abs_Power float";
        /// <summary>
        /// Absolute and relative power are float; NL_Active is int, and the limit results are image
        /// bytes.
        /// </summary>
        private const string REL_POWER = "Rel_Power float";
        private const string NL_ACTIVE = "NL_Active int";
        private const string NETWORK_LIMIT_RESULTS = "Network_Limit_Results image";

        //MPO
        private const string MPO_LOSS_LIMIT = "MPO_Loss_Limit smallint";
        /// <summary>
        /// The base MPO set holds the channel selector, connection map, reference and overall
        /// result columns, which have no W2 form.
        /// </summary>
        private const string MPO_CHANNEL_SELECTOR = "MPO_Channel_Selector smallint";
        private const string MPO_WAVELENGTH = "MPO_Wavelength smallint";
        private const string MPO_POWER = "MPO_Power image";
        private const string MPO_LOSS = "MPO_Loss image";
        private const string MPO_MARGIN = "MPO_Margin image";
        private const string MPO_IND_RESULT = "MPO_Ind_Result image";
        /// <summary>
        /// The only nvarchar(4) result in the MPO set; the per-channel results are image bytes.
        /// </summary>
        private const string MPO_OVERALL_RESULT = "MPO_Overall_Result nvarchar(4)";
        private const string MPO_CONNECTION_MAP = "MPO_Connection_Map image";
        private const string MPO_CONNECTION_MAP_RESULT = "MPO_Connection_Map_Result image";
        private const string MPO_CONNECTION_MAP_ERROR = "MPO_Connection_Map_Error smallint";
        /// <summary>
        /// Polarity and reference method are limited to five characters.
        /// </summary>
        private const string MPO_CONNECTION_MAP_POLARITY = "MPO_Connection_Map_Polarity nvarchar(5)";
        private const string MPO_REFERENCE_MAP = "MPO_Reference_Map image";
        private const string MPO_REFERENCE_METHOD = "MPO_Reference_Method nvarchar(5)";
        private const string MPO_REFERENCE_SCHEME = "MPO_Reference_Scheme nvarchar(40)";

        /// <summary>
        /// The W2 set repeats six of the base columns: loss limit, wavelength, power, margin, loss
        /// and Ind_Result.
        /// </summary>
        private const string MPO_LOSS_LIMIT_W2 = "MPO_Loss_Limit_W2 smallint";
        private const string MPO_WAVELENGTH_W2 = "MPO_Wavelength_W2 smallint";
        private const string MPO_POWER_W2 = "MPO_Power_W2 image";
        private const string MPO_MARGIN_W2 = "MPO_Margin_W2 image";
        private const string MPO_LOSS_W2 = "MPO_Loss_W2 image";
        private const string MPO_IND_RESULT_W2 = "MPO_Ind_Result_W2 image";
        
        #endregion

        #region ------ Fiber: Inspection Image Results ------
        // Inspection image
        private const string CENTER_XH = "Center_XH int";
        /// <summary>
        /// Inspection fields come in an H set and an L set, each with a center X and Y, a width, a
        /// height and an image column.
        /// </summary>
        private const string CENTER_YH = "Center_YH int";
        private const string WIDTH_H = "Width_H int";
        /// <summary>
        /// The SQL names are spelled Heigth_H and Heigth_L, and queries must match that spelling
        /// exactly.
        /// </summary>
        private const string HEIGHT_H = "Heigth_H int";
        private const string IMAGE_HIGH = "Image_High image";
        private const string CENTER_XL = "Center_XL int";
        private const string CENTER_YL = "Center_YL int";
        private const string WIDTH_L = "Width_L int";
        private const string HEIGHT_L = "Heigth_L int";
        private const string IMAGE_LOW = "Image_Low image";
        /// <summary>
        /// Pixel scale and feature sizes are int; feature data and the IP report are image bytes,
        /// with the report size kept separately in Size_IP_Report.
        /// </summary>
        private const string NM_PER_PIXEL_H = "NM_Per_Pixel_High int";
        private const string NM_PER_PIXEL_L = "NM_Per_Pixel_low int";
        private const string SIZE_FEATURE_H = "Size_Feature_H int";
        private const string SIZE_FEATURE_L = "Size_Feature_L int";
        private const string FEATURE_L = "Feature_L image";
        private const string FEATURE_H = "Feature_H image";
        private const string SIZE_IP_REPORT = "Size_IP_Report int";
        private const string IP_REPORT = "IP_Report image";
        /// <summary>
        /// The diameters are float; Num_Zone is an int count stored next to the Zone_Detail image.
        /// </summary>
        private const string CLADDING_DIAM = "Cladding_Diam float";
        private const string CORE_DIAM = "Core_Diam float";
        private const string NUM_ZONE = "Num_Zone int";
        private const string ZONE_DETAIL = "Zone_Detail image";
        /// <summary>
        /// Text column of up to five characters.
        /// </summary>
        private const string FIP = "FIP nvarchar(5)";

        #endregion


        //Private Data Members
        private string mConnectionString = null;
        /// <summary>
        /// Starts null. A SqlCeConnection is disposable and lives here as instance state rather
        /// than per call, so the code that opens it must also close and dispose it.
        /// </summary>
        private SqlCeConnection mConnection = null;
        /// <summary>
        /// Starts null like the other two fields, so code that reads it before it is assigned gets
        /// null.
        /// </summary>
        private DbVersion mDbVersion = null;
    }
}
