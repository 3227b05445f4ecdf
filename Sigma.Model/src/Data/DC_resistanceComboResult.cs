using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Each float covers one pair combination, one for each of the six pairs of wire pairs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DC_resistanceComboResult
    {
        public float fPair12_36;	//box top(12/36)
        public float fPair12_45;	//box middle(12/45)
        public float fPair12_78;	//box middle(12/78)
        public float fPair36_45;	//box middle(36/45)
        public float fPair36_78;	//box middle(36/78)
        public float fPair45_78;	//box bottom(45/78)
    }
}
