/*
 * Disposable contract for applying audio settings and playing an audio file by name.
 */
using System;

namespace Sigma.Model.Mediator
{

	public interface IAudioControllerOps : IDisposable
    {
        void SetAudioSettings();

        void PlayAudio(string filename);
    }

}
