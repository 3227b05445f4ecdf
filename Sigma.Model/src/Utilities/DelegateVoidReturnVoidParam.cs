namespace Sigma.Model.Utilities
{
    /// <summary>
    /// Delegate type for a callback with no parameters and no return value.
    /// </summary>
    public delegate void DelegateVoidReturnVoidParam();
}
