/*
 * Plays an audio file by name and is released through IDisposable.
 */
using System;

namespace Sigma.Model.SigmaAudio
{
    public interface IAudioSound
        : IDisposable
    {
        void PlayAudio(string filename);
    }
}
