/*
 * Single call that generates the initialized files when they are needed.
 */
namespace Sigma.Model.Data
{
    public interface IFileInitializer
    {
        void GenerateInitializedFilesIfNeeded();
    }
}
