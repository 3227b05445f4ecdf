/*
 * SetFile names the file. Segments, PredictedBase64Length and GetChunk then describe it and return
 * its numbered segments, each chunk optionally base64-encoded.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Utilities
{
    public interface IBase64FileOp
    {
        bool SetFile(string filename);
        long PredictedBase64Length
        {
            get;
        }
        int Segments
        {
            get;
        }
        string GetChunk(uint segment, bool base64);
    }
}
