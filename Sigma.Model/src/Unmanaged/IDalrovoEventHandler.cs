using Sigma.Model.Data;

namespace Sigma.Model.Unmanaged
{
    /// <summary>
    /// Lifecycle control for the event thread, with each call returning a SynelorError status.
    /// </summary>
    public interface IDalrovoEventHandler
    {
        SynelorError InitializeEventThread();
        SynelorError HaltEventThread();
        SynelorError ResumeEventThread();
        SynelorError StopEventThread();
    }
}
