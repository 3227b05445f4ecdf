using System;
using System.Text;

namespace Sigma.Model.Labeling
{
	//Incremental Labeling
	//A0-A9 then B0-B9 then ... Z9 then AA0-AA9 then ...Zc
	//Digits 0-9, Lowercase letters: a-z, UPPERCASE LETTERS:A-Z  	
    public class IncrementalLabelGenerator : ILabelGenerator
	{
		/// <summary>
		/// Returns the label after s_current, or an empty string once s_current already equals
		/// s_end. Start, current and end are read position by position, so they are expected to
		/// have the same length.
		/// </summary>
		public string generateNextLabel (string s_start, string s_current, string s_end)
		{
			StringBuilder sb = new StringBuilder();
			char[] c_start = s_start.ToCharArray();
			char[] c_end = s_end.ToCharArray();
			char[] c_current = s_current.ToCharArray();
			
			int index = c_start.Length - 1;
			
			// The loop only acts as a guard: it runs its body at most once, so each call advances
			// the label by a single step.
			while(!new string(c_current).Equals(new string(c_end))) {
				sb.Append(incrementCharArray(index,c_current, c_start, c_end));
				//prevent this code looping back to s_start and resume searching for rest of string
				break;
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Walks right to left and bumps the rightmost position whose character class matches the
		/// end label. A position that has reached its end value is reset from the start label and
		/// the carry moves one place left.
		/// </summary>
		private string incrementCharArray(int start_index, char[] c_arr_incre, char[] c_arr_start, char[] c_arr_end)
		{
			StringBuilder sb = new StringBuilder();
			// Positions where current and end differ in class (digit against letter, lower against
			// upper) are skipped as fixed text.
			while(start_index >= 0) {
				if ((Char.IsLower(c_arr_incre[start_index]) && Char.IsLower(c_arr_end[start_index])) ||
				    (Char.IsUpper(c_arr_incre[start_index])) && Char.IsUpper(c_arr_end[start_index])) {					
					// Letters count up to the end label's letter at the same position and then
					// roll over, e.g. with end "C5", "B5" is followed by "C0".
					if (!c_arr_incre[start_index].Equals(c_arr_end[start_index])) { //a,a,a,a
						c_arr_incre[start_index]++;
						sb.Append(new string(c_arr_incre));
					} else {
						revertToStartCharBackwards(start_index, c_arr_incre, c_arr_start);
						sb.Append(incrementCharArray(start_index-1, c_arr_incre, c_arr_start, c_arr_end));
					}
					break;
				} else if (Char.IsDigit(c_arr_incre[start_index]) && Char.IsDigit(c_arr_end[start_index])) {
					// When a digit further left can still move, this digit runs the full 0-9
					// range. For example, with end "25" the label after "19" is "20".
					if (checkAdjacentIsDigit(start_index, c_arr_incre, c_arr_start, c_arr_end)) {
						if (c_arr_incre[start_index] == '9') {
							c_arr_incre[start_index] = '0';
							sb.Append(incrementCharArray(start_index-1, c_arr_incre, c_arr_start, c_arr_end));
						} else { // not to 9 yet
							c_arr_incre[start_index]++;
							sb.Append(new string(c_arr_incre));
						}
					} else if (!c_arr_incre[start_index].Equals(c_arr_end[start_index]) && c_arr_incre[start_index] < c_arr_end[start_index]) { //2 2 1
						c_arr_incre[start_index]++;
						sb.Append(new string(c_arr_incre));
					} else { //2 2 2
						revertToStartCharBackwards(start_index, c_arr_incre, c_arr_start);
						sb.Append(incrementCharArray(start_index-1, c_arr_incre, c_arr_start, c_arr_end));						
					}
					break;
				} else {
					start_index--;
				}
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Restores every position from start_index to the right end from the start label, so lower
		/// places begin again after a carry.
		/// </summary>
		private void revertToStartCharBackwards(int start_index, char[] c_arr_incre, char[] c_arr_start)
		{
			for (int index = start_index; index < c_arr_incre.Length; index++) {
				c_arr_incre[index] = c_arr_start[index];
			}
		}
		
		/// <summary>
		/// Looks left from start_index through a run of digits. It returns true as soon as one of
		/// them differs from the end label, and false when a non-digit or the start of the string
		/// is reached first.
		/// </summary>
		private bool checkAdjacentIsDigit(int start_index, char[] c_arr_incre, char[] c_arr_start, char[] c_arr_end)
		{
			for (int i = 1; i < c_arr_incre.Length; i++) {
				if (start_index - i < 0) {
					break; //reach at end of string
				}
				if (Char.IsDigit(c_arr_incre[start_index - i]) && !c_arr_incre[start_index-i].Equals(c_arr_end[start_index-i])) {
					return true;
				}
				if (!Char.IsDigit(c_arr_incre[start_index - i])) {
					return false; //cannot incre regardless its already max, or equal or less start
				}
			}
			return false;
		}
		
		//mix up characters e.g. 1121a, 
		//Similarity only allows digits vs digits, lowercase vs lowercase, uppercase vs uppercase
		/*a.) Digits vs Digits - not compared
		 * b.) Uppercase vs Uppercase - if c_start[index] > c_end[index] return false; else continue to compare this, e.g., 'A' > 'a' == ASCII 65 > 97
		 * c.) Lowercase vs Lowercase - if c_start[index] > c_end[index] return false; else continue to compare this, e.g., 'a' > 'a' == ASCII 97 > 97
		 * d.) Uppercase letter index will never equal to ints;  return false; e.g., 0 == 'A' == ASCII 48 != 65 
		 * e.) Lower case letter index will never equal to ints;  return false;  e.g., 'a' == 0 == ASCII 97 != 48
		 * f.) Uppercase letter index will never equal to lowercase; return false; e.g., 'a' == 'A' == ASCII 97 == 65
		 * */
		public bool checkLabelValidity (string s_start, string s_end)
		{
			if (s_start == string.Empty || s_end == string.Empty) {
				return false;
			}
			char[] c_start = s_start.ToCharArray();
			char[] c_end = s_end.ToCharArray();
			
			if (!c_start.Length.Equals(c_end.Length)) {
				return false;
			}
			
			for (int i = c_start.Length - 1; i >= 0; i--) {
				if (Char.IsLower(c_start[i]) && Char.IsLower(c_end[i]) || (Char.IsUpper(c_start[i]) && Char.IsUpper(c_end[i]))) {
					if (c_start[i] > c_end[i]) {
						return false;
					}
				} else if (Char.IsDigit(c_start[i]) && Char.IsDigit(c_end[i])) {
					//digits are not compared
				} else {
					if (!c_start[i].Equals(c_end[i])) {
						return false;
					}
				}
			}
			return true;
		}
	} //class
} //namespace
