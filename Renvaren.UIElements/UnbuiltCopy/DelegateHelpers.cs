using System;

namespace Renvaren.UIElements
{
	#region  ### DELEGATES ###
	/// <summary>
	/// A delegate that returns a boolean value for the name and value pair of a xml element being read.
	/// </summary>
	/// <remarks>
	/// This delegate is used when UIReader tries to decode xml element and cannot resolve it.
	/// The return value of this method must be true if the element is encoded to a supported type.
	/// </remarks>
	/// <param name="name">The name of the read element.</param>
	/// <param name="value">The value of the read element.</param>
	/// <param name="userParam">User parameter.</param>
	/// <param name="bIsAttribute">A boolean value indicating whether the element is an attribute or a tag.</param>
	/// 
	/// <returns><b>True</b> if the element encoded; otherwise <b>false</b>.</returns>
	internal delegate bool DecodeXmlPropertyDelegate(string name, string value, object userParam, bool bIsAttribute);
	#endregion
	#region ### vERSION 2 ###
	/// <summary>
	/// Encapsulates a method that has no parameters and does not return a value.
	/// </summary>
	internal delegate void Action();
	/// <summary>
	/// Encapsulates a method that has two parameters and does not return a value.
	/// </summary>
	/// <typeparam name="T1">The type of the first parameter of the method that this delegate encapsulates.</typeparam>
	/// <typeparam name="T2">The type of the second parameter of the method that this delegate encapsulates.</typeparam>
	/// <param name="arg1">The first parameter of the method that this delegate encapsulates.</param>
	/// <param name="arg2">The second parameter of the method that this delegate encapsulates.</param>
	internal delegate void Action<T1, T2>(T1 arg1, T2 arg2);
	#endregion
}
