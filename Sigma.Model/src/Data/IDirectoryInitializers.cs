/*
 * Initializes, recreates and lists a set of directories.
 */
namespace Sigma.Model.Data
{
    public interface IDirectoryInitializers
    {
        void InitDirectories();
        void RecreateDirectories();
        string[] GetDirectories();
    }
}
