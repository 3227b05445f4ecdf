/*
 * Names five resource types, valued 0 to 4 in declaration order.
 */
namespace ZALRONEX.MPO
    {
    public enum VMPO_ZalronexResourceTypeE
        {
        THM,
        TLM,
        PFRXML,
        HM,
        LM
        };
    }
