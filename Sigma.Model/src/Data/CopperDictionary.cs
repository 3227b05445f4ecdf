/*
 * Converts between copper test grade values and text: TestLimitGrade values become short display
 * labels, and trimmed, upper-cased names are parsed into TestLimitGrade and CableConnectorType
 * values. The parsers accept fixed spellings and throw a general Exception for anything else, so a
 * bad field in input data stops the caller.
 */
using System; 
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{   
	public class CopperDictionary
	{
		/// <summary>
		/// Returns the X in ISO-X.
		/// </summary>
		/// <param name="t"></param>
		/// <returns></returns>
		public static string GetStringFromTestLimitGradeForDataAndLbtView(TestLimitGrade t)
		{
			string strRet=null;
			switch(t)
			{
					case TestLimitGrade.LIMIT_CAT_3:
						strRet="3";
						break;
					case TestLimitGrade.LIMIT_CAT_5:
						strRet="5";
						break;
					case TestLimitGrade.LIMIT_CAT_5E:
						strRet="5e";
						break;
					case TestLimitGrade.LIMIT_CAT_6:
						strRet="6";
						break;
					case TestLimitGrade.LIMIT_CAT_6A:
						strRet="6A";
						break;
					case TestLimitGrade.LIMIT_CAT_7:
						strRet="7";
						break;
					case TestLimitGrade.LIMIT_CAT_7A:
						strRet="7A";
						break; 
					// Both Cat 8 variants give the same label "8", so the label cannot tell them
					// apart.
					case TestLimitGrade.LIMIT_CAT_8_1:
                    case TestLimitGrade.LIMIT_CAT_8_2:
						strRet="8";
						break;
					
					case TestLimitGrade.LIMIT_CLASS_C:
						strRet="C";
						break;
					case TestLimitGrade.LIMIT_CLASS_D:
						strRet="D";
						break;
					case TestLimitGrade.LIMIT_CLASS_E:
						strRet="E";
						break;
					case TestLimitGrade.LIMIT_CLASS_EA:
						strRet="EA";
						break;
					case TestLimitGrade.LIMIT_CLASS_F:
						strRet="F";
						break;
					// LIMIT_CLASS_FA and LIMIT_CLASS_FA_1600 both give "FA".
					case TestLimitGrade.LIMIT_CLASS_FA:
					case TestLimitGrade.LIMIT_CLASS_FA_1600:
						strRet="FA";
						break; 
						
					case TestLimitGrade.AS_10BASE_T:
						strRet="10BT";
						break;
					case TestLimitGrade.AS_100BASE_TX:
						strRet="100BTX";
						break;
					case TestLimitGrade.AS_1000BASE_T:
						// LIMIT 1000BASE-T yields "1000B", which stays distinct from the "1000BTX"
						// label of the TX grade.
						strRet="1000B";
						break;
					case TestLimitGrade.AS_1000BASE_TX:
						strRet="1000BTX";
						break;
					// Grades not listed here, such as COAX or LIMIT_CLASS_I, fall back to the enum
					// member's name from ToString.
					default:
						strRet=t.ToString();
						break;
			}//switch
			return StringHelper.SafeTrimmer(strRet);
		}
		
		public static TestLimitGrade GetTestLimitGradeFromString(string strGrade)
		{
			// Matching ignores case and surrounding spaces: " cat5e " becomes "CAT5E" and returns
			// LIMIT_CAT_5E.
			string st=StringHelper.SafeTrimmer(strGrade).ToUpper();
			switch(st)
			{
				case "CAT3":
					return TestLimitGrade.LIMIT_CAT_3;
				case "CAT5":
					return TestLimitGrade.LIMIT_CAT_5;
				case "CAT5E":
						return TestLimitGrade.LIMIT_CAT_5E;
				case "CAT6":
					return TestLimitGrade.LIMIT_CAT_6;
				case "CAT6A":
					return TestLimitGrade.LIMIT_CAT_6A;
				case "CAT7":
					return TestLimitGrade.LIMIT_CAT_7;
				case "CAT7A":
					return TestLimitGrade.LIMIT_CAT_7A;
				// Cat 8 grades are accepted with or without the dot, e.g. "cat8.1" and "CAT81"
				// both give LIMIT_CAT_8_1.
				case "CAT81":
                case "CAT8.1":
					return TestLimitGrade.LIMIT_CAT_8_1;
                case "CAT82":
                case "CAT8.2":
                    return TestLimitGrade.LIMIT_CAT_8_2;

				case "CLASSEA":
					return TestLimitGrade.LIMIT_CLASS_EA;
				
				//classic test limits 
				case "CLASSC":
					return TestLimitGrade.LIMIT_CLASS_C;
				case "CLASSD":
					return TestLimitGrade.LIMIT_CLASS_D;
				case "CLASSE":
					return TestLimitGrade.LIMIT_CLASS_E;
				case "CLASSF":
					return TestLimitGrade.LIMIT_CLASS_F;
				case "CLASSFA":
					return TestLimitGrade.LIMIT_CLASS_FA;
				case "CLASSFA1600":
					return TestLimitGrade.LIMIT_CLASS_FA_1600;
				case "CLASS1":
				case "CLASSI":
					return TestLimitGrade.LIMIT_CLASS_I;
				case "CLASS2":
				case "CLASSII":
					return TestLimitGrade.LIMIT_CLASS_II;
				
				case "COAX":
					return TestLimitGrade.COAX;
				
				// Each Ethernet grade takes three spellings: underscore, the enum-style "AS_"
				// prefix, or a hyphen, e.g. "10base-t".
				case "10BASE_T":
				case "AS_10BASE_T":
				case "10BASE-T":
					return TestLimitGrade.AS_10BASE_T;
				case "100BASE_TX":
 				case "AS_100BASE_TX":
 				case "100BASE-TX":
					return TestLimitGrade.AS_100BASE_TX;
				case "1000BASE_TX":
 				case "AS_1000BASE_TX":
 				case "1000BASE-TX":
					return TestLimitGrade.AS_1000BASE_TX;
				case "1000BASE_T":
 				case "AS_1000BASE_T":
 				case "1000BASE-T":
					return TestLimitGrade.AS_1000BASE_T;
				
				// Labels produced by GetStringFromTestLimitGradeForDataAndLbtView, such as "5e" or
				// "C", are not in this list, so feeding them back here throws.
				default:
					throw new Exception("TestLimitNot Supported");
			}//switch
		}//GetTestLimitGradeFromString
		
		
	    public static CableConnectorType GetCableConnectorTypeFromString(string strCableType)
		{
			string st=StringHelper.SafeTrimmer(strCableType).ToUpper();
			switch(st)
			{
				// "UNSPECIFIED" is treated as unshielded; "FTP" counts as shielded.
				case "UNSHIELDED":
				case "UNSPECIFIED":
				case "UTP":
					return CableConnectorType.Unshielded;
				case "SHIELDED":
				case "FTP":
					return CableConnectorType.Shielded;
				case "COAX":
					return CableConnectorType.Coax;
				
				// Any other cable or connector type text throws, which ends the calling CSV load.
				default:
					throw new Exception("CableConnectorType Supported");
			}//switch
		}//GetCableConnectorTypeFromString
		
	}//class
}//namespace
