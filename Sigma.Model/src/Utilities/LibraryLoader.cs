/*
 * Loads a set of native DLLs through LibraryHelper and keeps their handles so they can all be
 * freed later; DummyLibraryLoader satisfies the same interface and does nothing.
 */
using System;
using System.Collections.Generic;
using Sigma.Model.Unmanaged;

namespace Sigma.Model.Utilities
{
    public class LibraryLoader : ILibraryLoader
    {
        struct UnmanageDllStruct
        {
            public IntPtr Intptr;
            public string DllPath;
        }

        private List<UnmanageDllStruct> mLstUnmanageDlls;
        public void LoadAllUnmanagedDll(string[] dllFilenames)
        {
            if (dllFilenames == null || dllFilenames.Length == 0)
                return;

            // Loading happens only while no list exists, so repeated calls are ignored until
            // UnLoadAllUnmanagedDll resets it to null.
            if (mLstUnmanageDlls == null)
            {
                mLstUnmanageDlls = new List<UnmanageDllStruct>();
                foreach (string dllFilename in dllFilenames)
                {
                    IntPtr intp = LibraryHelper.LoadLibrary(dllFilename);

                    // A failed load throws at once; handles already added stay in the list and are
                    // still freed by UnLoadAllUnmanagedDll.
                    if (intp == IntPtr.Zero)
                        throw new TypeLoadException();

                    UnmanageDllStruct unmanageDllStruct = new UnmanageDllStruct();
                    unmanageDllStruct.DllPath = dllFilename;
                    unmanageDllStruct.Intptr = intp;

                    mLstUnmanageDlls.Add(unmanageDllStruct);
                }
            }
        }

        public void UnLoadAllUnmanagedDll()
        {
            if (mLstUnmanageDlls != null)
            {
                foreach (UnmanageDllStruct unmanageDllStruct in mLstUnmanageDlls)
                    if (unmanageDllStruct.Intptr != IntPtr.Zero)
                        LibraryHelper.FreeLibrary(unmanageDllStruct.Intptr);

                // Dropping the list lets a later LoadAllUnmanagedDll call load again.
                mLstUnmanageDlls = null;
            }
        }
    }

    public class DummyLibraryLoader : ILibraryLoader
    {
        public void LoadAllUnmanagedDll(string[] dllFilenames)
        {
        }

        public void UnLoadAllUnmanagedDll()
        {

        }
    }
}
