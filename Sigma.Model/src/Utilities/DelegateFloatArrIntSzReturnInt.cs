namespace Sigma.Model.Utilities
{
    /// <summary>
    /// Delegate type for a callback that takes a float array and an int size and returns an int.
    /// </summary>
    public delegate int DelegateFloatArrIntSzReturnInt(float[] arr, int sz);
}
