/*
 * Loads a set of unmanaged DLLs by filename and unloads all of them together.
 */
using System;

namespace Sigma.Model.Utilities
{
    public interface ILibraryLoader
    {
        void LoadAllUnmanagedDll(String[] dllFilenames);
        void UnLoadAllUnmanagedDll();
    }
}
