namespace Sigma.Model.Utilities
{
    /// <summary>
    /// Delegate type for a callback that takes a string and returns nothing.
    /// </summary>
    public delegate void DelegateVoidReturnStringParam(string str);
}
