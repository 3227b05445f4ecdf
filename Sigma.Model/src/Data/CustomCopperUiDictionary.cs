/*
 * Translates between the labels shown in cable setup lists and the CableConnectorType and
 * TestLimitGrade enums. Two private tables, one for cable and connector labels and one for
 * performance grades, are built as fresh arrays on every call. The list getters read labels from
 * these tables by position. The lookup methods scan the same tables for the first label equal to
 * the input after it passes through StringHelper.SafeTrimmer.
 */
using System; 
using System.Collections.Generic; 
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{     
	public class CustomCopperUiDictionary
	{
		/// <summary>
		/// Pairs one UI label with the connector type it selects; several labels can share a type,
		/// e.g. "STP" and "Shielded" both give Shielded.
		/// </summary>
		internal class stringCableTypePair
		{
			public string strCableType;
			public CableConnectorType cableConnType;

			public stringCableTypePair(string strCableType, CableConnectorType cableConnType)
			{
				this.strCableType = strCableType;
				this.cableConnType = cableConnType;
			}
		} //class stringCableTypePair

		/// <summary>
		/// The order of this table matters. getCableTypeList takes indexes 0-2 and
		/// getConnectorTypeList takes indexes 3-4.
		/// </summary>
		static stringCableTypePair[] getstringCableTypePairList()
		{         
			return new stringCableTypePair[] 
			{
				new stringCableTypePair("UTP",  CableConnectorType.Unshielded),
				new stringCableTypePair("STP",  CableConnectorType.Shielded),
				new stringCableTypePair("COAX",  CableConnectorType.Coax),
				new stringCableTypePair("Shielded",  CableConnectorType.Shielded),
				new stringCableTypePair("Unshielded",  CableConnectorType.Unshielded)
			};
		} //getstringCableTypePairList

		public static string[] getCableTypeList()
		{         
			stringCableTypePair[] cableTypePairs = getstringCableTypePairList();
			// Positions 0-2 give {"UTP", "STP", "COAX"}; reordering the table changes this list,
			// and shrinking it below three entries causes an index error here.
			return new string [] {cableTypePairs[0].strCableType, cableTypePairs[1].strCableType, cableTypePairs[2].strCableType };
		}//getCableTypeList

		public static string[] getConnectorTypeList()
		{         
			stringCableTypePair[] cableTypePairs = getstringCableTypePairList();
			// Positions 3-4 give {"Shielded", "Unshielded"}, which map to the same enum values as
			// "STP" and "UTP".
			return new string [] {cableTypePairs[3].strCableType, cableTypePairs[4].strCableType };
		}

		/// <summary>
		/// Matching is exact and case-sensitive after trimming. Unknown text throws
		/// NotSupportedException.
		/// </summary>
		public static CableConnectorType getCableConnectorTypeFromString(string str) 
		{         
			stringCableTypePair[] cableTypePairs = getstringCableTypePairList();
			// String == compares ordinally, and the scan returns the first match in table order,
			// so "COAX" gives Coax and "STP" gives Shielded.
			foreach (stringCableTypePair p in cableTypePairs) {
				if (p.strCableType==StringHelper.SafeTrimmer(str)) 
					return p.cableConnType;
			}//for
			throw new NotSupportedException();
		}//getCableConnectorTypeFromString

		#region
		/// <summary>
		/// Pairs one performance-grade label with the test limit grade it selects.
		/// </summary>
		internal class stringCablePerf 
		{
			public string strCableType;
			public TestLimitGrade limgrade; 
						
			public stringCablePerf(string strCableType, TestLimitGrade testlimgrade)
			{
				this.strCableType = strCableType;
				this.limgrade = testlimgrade;
			}		
		} //class stringCablePerf 

		/// <summary>
		/// The array order is the order of the UI list. "COAX" and "Unspecified" map to Cat 3.
		/// </summary>
		static stringCablePerf []getstringCablePerf()
		{         
			// Ten entries; "Cat 5" comes before "Cat 5e" here, so that is the order the UI list
			// shows.
			return new stringCablePerf[] 
			{
				new stringCablePerf("Cat 8", TestLimitGrade.LIMIT_CAT_8_1), //DEFAULT TIA Cat 8
				new stringCablePerf("Cat 7A", TestLimitGrade.LIMIT_CAT_7A), 
				new stringCablePerf("Cat 7", TestLimitGrade.LIMIT_CAT_7), 
				new stringCablePerf("Cat 6A", TestLimitGrade.LIMIT_CAT_6A), 
				new stringCablePerf("Cat 6", TestLimitGrade.LIMIT_CAT_6), 
				new stringCablePerf("Cat 5", TestLimitGrade.LIMIT_CAT_5), 
				new stringCablePerf("Cat 5e", TestLimitGrade.LIMIT_CAT_5E), 
				new stringCablePerf("Cat 3", TestLimitGrade.LIMIT_CAT_3), 
				new stringCablePerf("COAX", TestLimitGrade.LIMIT_CAT_3),  
				new stringCablePerf("Unspecified", TestLimitGrade.LIMIT_CAT_3)  
			};
		} //getstringCablePerf

		public static string [] getPerformanceGradeList()
		{         
			stringCablePerf[] cablePerfs = getstringCablePerf();
			// A capacity of 10 equals the table length, so the list never grows while the labels
			// are copied in table order.
			List<string> lst=new List<string>(10);
			
			foreach(stringCablePerf p in cablePerfs)
				lst.Add(p.strCableType);
			
			return  lst.ToArray();
		}

		/// <summary>
		/// Matching is exact and case-sensitive, e.g. "cat 6" throws NotSupportedException.
		/// </summary>
		public static TestLimitGrade getTestLimitGradeFromString(string str) 
		{         
			stringCablePerf[] cablePerfs = getstringCablePerf();
			// Uses the same ordinal first-match scan as the connector lookup, so "COAX" returns
			// LIMIT_CAT_3 and "Cat 5e" returns LIMIT_CAT_5E.
			foreach (stringCablePerf p in cablePerfs) {
				if (p.strCableType==StringHelper.SafeTrimmer(str)) 
					return p.limgrade;
			}//for
			throw new NotSupportedException();
		}//getTestLimitGradeFromString
		#endregion
	} //class
} //namespace
