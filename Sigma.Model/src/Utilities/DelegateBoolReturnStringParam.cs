namespace Sigma.Model.Utilities
{
    /// <summary>
    /// Delegate type for a callback that takes a string and returns a bool.
    /// </summary>
    public delegate bool DelegateBoolReturnStringParam(string str);
}
