/*
 * Locator view state: margin type, result type from a worst-margin value, a peak counter with a
 * settable maximum, and peak finding over lists of float arrays built from CopperLocatorManaged
 * data.
 */
using System.Collections.Generic;
using Sigma.Model.Data;

namespace Sigma.Model.ViewMind
{
    public interface ILocatorViewMind
    {
        void SetMarginType(MarginType m);
        MarginType GetMarginType();
        ResultType GetResultType(float worstmarginFloat);

        void ResetPeakCtr();
        void SetPeakCtrMax(int p);
        void IncreamentPeakCtr();
        int GetPeakCtr();
        int FindPeakIndex(List<float[]> floatData, int idx);
        void LocatorPeakFromData(SigmaTestResult s);
        List<float[]> GetArrayFloatListLocatorData(CopperLocatorManaged c, MarginType t);
    }
}
