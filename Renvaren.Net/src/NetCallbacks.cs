#region Using directives


#endregion


namespace Renvaren.Net
{
    /// <summary>
    /// Represents the method that is executed when a NetRequest that is an asynchronous request completes.
    /// </summary>
    /// <param name="ar">The NetAsyncResult object that represents the completed operation.</param>
    public delegate void NetAsyncCallback(NetAsyncResult ar);
    /// <summary>
    /// Represents the method that is executed when enumeration has more results. 
    /// </summary>
    /// <param name="er">The NetEnumResult object that represents the partially completed operation.</param>
    public delegate void NetEnumCallback(NetEnumResult er);
}
