/*
 * Declares the view call that redraws the tone generator tools for a given state.
 */
using Sigma.Model.Data;

namespace BelnoLor
{
    public interface IViewToneOps
    {
        void UpdateToolsToneGenGui(bool Tonegenstate);
    }
}
