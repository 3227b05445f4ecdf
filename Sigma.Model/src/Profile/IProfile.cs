/*
 * Declares the cable profile standards and the UTP/FTP cable types. It also declares lookups that
 * turn a profile name into ProfileData, either by cable and probe type or from a cache.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Profile
{
    public enum ProfileStandardE 
    {
        Cat5e,
        Cat6,
        Cat6A,
        ClassD,
        ClassE,
        ClassEA,
        ClassFA,
    }

    public enum CableType
    {
        UTP,
        FTP
    }

    public interface IProfile
    {
        string[] GetStringArrayDescription(CableType stringArrayType);
        ProfileData GetProfileDataBasedFromString(string profileNameToBeTrimmed, CableType cableType, SYNELOR_ProbeType probeType);
        ProfileData GetProfileDataCached(string profileNameToBeTrimmed);
    }
}
