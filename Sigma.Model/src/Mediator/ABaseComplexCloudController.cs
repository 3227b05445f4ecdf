/*
 * Abstract base for a cloud controller. Subclasses supply starting, stopping, progress checks,
 * config listing and loading, and access to the comm interface. The base holds a comm interface
 * field that starts as a dummy.
 */
using Sigma.Model.Communications;

namespace Sigma.Model.Mediator
{
    public abstract class ABaseComplexCloudController
    {
        /// <summary>
        /// Replaces only the protected field with a new dummy. Subclasses decide whether
        /// CommInterface reads that field.
        /// </summary>
        public void SetDummyCommInterface()
        {
            protCommInterface = new DummyBaseCommInterface();
        }
        protected ABaseCommInterface protCommInterface = new DummyBaseCommInterface();
        public abstract ABaseCommInterface CommInterface { get; set; }
        public abstract CommInterfaceType GetCommInterface();
        public abstract void Start();
        public abstract void Stop();
        public abstract bool IsInProgress();
        public abstract string[] GetConfigList();
        public abstract bool LoadConfig(string fullpathFileName);
    }
}
