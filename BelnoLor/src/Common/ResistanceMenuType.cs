using Sigma.Model;
using Sigma.Model.Data;
namespace BelnoLor.Common
{
    /// <summary>
    /// Defines the resistance type menu
    /// </summary>
    public enum ResistanceMenuType
    {
        /// <summary>
        /// The loop resistance
        /// </summary>
        LoopResistance,
        /// <summary>
        /// The dc r u_ in pair
        /// </summary>
        DCRU_InPair,
        /// <summary>
        /// The dc r u_ p2 p
        /// </summary>
        DCRU_P2P
    };
}
