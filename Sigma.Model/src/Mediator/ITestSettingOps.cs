/*
 * Contract that pushes an untyped setting with its parameter update and returns success, plus a
 * thread procedure for sending settings on connect.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Mediator
{
    public interface ITestSettingOps
    {
        bool PushManagedTestSettings(object setting, TestSettingParameterUpdate paramUpdate);
        void ThreadProcSendSettingToRemoteOnConnect();
    }
}
