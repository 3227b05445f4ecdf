/*
 * Hands out page-aligned blocks of committed memory through the Windows CE virtual memory API,
 * keeping large reserved regions and committing pieces inside them first-fit. The static
 * constructor reads the page size and sizes each reservation from the primary screen. AllocMemory
 * searches the reserved blocks for a gap, adds a new reservation when none fits, and commits
 * there; FreeMemory decommits one piece and releases its reservation once nothing in it is
 * committed. Each block keeps its committed pieces sorted by address, which the gap search depends
 * on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Renvaren.Drawing
{
    class VirtualMemoryManager : IDisposable
    {
        public static VirtualMemoryManager Instance { get; private set; }

        static VirtualMemoryManager()
        {
            Instance = new VirtualMemoryManager();
            SYSTEM_INFO sysInfo = new SYSTEM_INFO();
            GetSystemInfo(ref sysInfo);
            // A page size of 0 from GetSystemInfo falls back to 65536.
            VirtualPageSize = (uint)(sysInfo.dwPageSize > 0 ? sysInfo.dwPageSize : 65536);
            Size size = Screen.PrimaryScreen.Bounds.Size;
            // Two 4-byte-per-pixel screen-sized buffers; example: 240x320 gives 614400 bytes,
            // below the floor, so 2MB is reserved.
            uint reserveSize = AlignToNextPageSize((uint)((size.Width * size.Height) * 2 * 4));
            VirtualReserveSize = reserveSize < MinReserveSize ? MinReserveSize : reserveSize;
        }

        /// <summary>
        /// Rounds up to a whole number of pages; example with 4096-byte pages: 5000 gives 8192,
        /// 4096 stays 4096, and 0 stays 0.
        /// </summary>
        internal static uint AlignToNextPageSize(uint size)
        {
            size += (VirtualPageSize - 1);
            return size - (size % VirtualPageSize);

        }

        internal const uint MinReserveSize = 2097152; //2MB
        internal static uint VirtualPageSize { get; private set; }
        internal static uint VirtualReserveSize { get; private set; }

        private bool m_bDisposed;
        /// <summary>
        /// Reserved blocks in the order they were reserved; each holds its committed pieces sorted
        /// by address.
        /// </summary>
        List<VirtualReservedBlockInfo> m_pVirtMem = new List<VirtualReservedBlockInfo>();


        public VirtualMemoryManager()
        {
            m_bDisposed = false;
        }

        ~VirtualMemoryManager()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Works from the last block; a block with commits has each one freed, and freeing the last
        /// commit releases the block and removes it, so the outer loop always shrinks.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_bDisposed) return;
            while (m_pVirtMem.Count > 0)
            {
                VirtualReservedBlockInfo blockInfo = m_pVirtMem[m_pVirtMem.Count - 1];
                if (blockInfo.MemoryInfo.Count == 0)
                {
                    bool success = VirtualFree(blockInfo.Ptr, 0, VirtualAllocType.MEM_RELEASE);
                    if (!success) throw new InvalidOperationException("Unable to release virtual memory!");
                    m_pVirtMem.Remove(blockInfo);

                }
                else
                {
                    while (blockInfo.MemoryInfo.Count > 0)
                    {
                        FreeMemory(blockInfo, blockInfo.MemoryInfo[0]);
                    }
                }
            }

            m_bDisposed = true;
        }

        void VirtualReserve()
        {
            VirtualReserve(VirtualReserveSize);
        }

        private void VirtualReserve(uint reserveSize)
        {

            // Reserves address space only, with no access; pages become usable once AllocMemory
            // commits them.
            IntPtr pMemory = VirtualAlloc(IntPtr.Zero, reserveSize, VirtualAllocType.MEM_RESERVE, VirtualProtectType.PAGE_NOACCESS);
            if (pMemory == IntPtr.Zero)
            {
                // One forced collection and retry before reporting failure.
                GC.Collect();
                pMemory = VirtualAlloc(IntPtr.Zero, reserveSize, VirtualAllocType.MEM_RESERVE, VirtualProtectType.PAGE_NOACCESS);
                if (pMemory == IntPtr.Zero) throw new OutOfMemoryException("Unable to reserve virtual memory block!");
            }
            VirtualReservedBlockInfo blockInfo = new VirtualReservedBlockInfo(pMemory, reserveSize);
            m_pVirtMem.Add(blockInfo);
        }

        /// <summary>
        /// Returns the address of size committed bytes, or IntPtr.Zero when nothing can be
        /// committed; size 0 throws.
        /// </summary>
        public IntPtr AllocMemory(uint size)
        {
            if (size == 0) throw new ArgumentException("Invalid size argument.");

            if (m_pVirtMem.Count <= 0)
            {
                VirtualReserve();
            }
            uint newSize = AlignToNextPageSize(size);
            for (int i = 0; i < m_pVirtMem.Count; i++)
            {
                VirtualReservedBlockInfo blockInfo = m_pVirtMem[i];
                IntPtr pMem = blockInfo.Ptr;
                int j = 0;
                // Walks the sorted pieces from the block start; it stops at the first gap before a
                // piece that holds newSize, otherwise moves to the end of that piece's
                // page-aligned span.
                while (j < blockInfo.MemoryInfo.Count)
                {
                    VirtualMemoryInfo memInfo = blockInfo.MemoryInfo[j];
                    // Example with 4096-byte pages: one piece of 8192 at the block start and a
                    // request of 5000 (8192 aligned) gives pMem at start plus 8192, with j equal
                    // to 1.
                    if ((uint)pMem + newSize <= (uint)memInfo.Ptr) break;
                    pMem = (IntPtr)(uint)((uint)memInfo.Ptr + memInfo.VirtualSize);
                    j++;
                }
                // Only the last block triggers a new reservation of at least newSize; the loop
                // then reaches that new block on its next pass.
                if ((uint)pMem + newSize > (uint)blockInfo.Ptr + blockInfo.Size)
                {
                    if (i >= m_pVirtMem.Count - 1)
                    {
                        VirtualReserve(newSize > VirtualReserveSize ? newSize : VirtualReserveSize);
                    }
                }
                else
                {
                    IntPtr pMemory = VirtualAlloc(
                        pMem,
                        size,
                        VirtualAllocType.MEM_COMMIT, VirtualProtectType.PAGE_READWRITE);
                    if (pMemory == IntPtr.Zero)
                    {

                        GC.Collect();
                        pMemory = VirtualAlloc(
                            pMem,
                            size,
                            VirtualAllocType.MEM_COMMIT, VirtualProtectType.PAGE_READWRITE);
                        if (pMemory == IntPtr.Zero) return IntPtr.Zero;

                    }
                    VirtualMemoryInfo memInfo = new VirtualMemoryInfo(pMemory, size);
                    // Inserting at j keeps the pieces sorted by address for the next search.
                    blockInfo.MemoryInfo.Insert(j, memInfo);
                    return pMemory;
                }
            }
            return IntPtr.Zero;
        }

        public void FreeMemory(IntPtr memPtr)
        {
            if (m_bDisposed) return;
            // The block is the one whose reserved range contains the pointer; the piece must start
            // exactly at it, or ArgumentException is thrown.
            VirtualReservedBlockInfo blockInfo = m_pVirtMem.Find(delegate(VirtualReservedBlockInfo i) { return (uint)i.Ptr <= (uint)memPtr && (uint)i.Ptr + i.Size > (uint)memPtr; });
            if (blockInfo == null) throw new ArgumentException("Invalid memory block pointer!");
            VirtualMemoryInfo memInfo = blockInfo.MemoryInfo.Find(delegate(VirtualMemoryInfo i) { return i.Ptr == memPtr; });
            if (memInfo == null) throw new ArgumentException("Invalid memory pointer!");
            FreeMemory(blockInfo, memInfo);
        }

        private void FreeMemory(VirtualReservedBlockInfo blockInfo, VirtualMemoryInfo memInfo)
        {
            if (blockInfo != null && memInfo != null)
            {
                // Decommits the pieces pages; the reservation itself stays until it holds no
                // pieces.
                bool success = VirtualFree(memInfo.Ptr, memInfo.Size, VirtualAllocType.MEM_DECOMMIT);
                if (!success) throw new InvalidOperationException("Unable to free virtual memory!");
                blockInfo.MemoryInfo.Remove(memInfo);

                if (blockInfo.MemoryInfo.Count <= 0)
                {
                    // MEM_RELEASE needs size 0 and the base address of the reservation.
                    success = VirtualFree(blockInfo.Ptr, 0, VirtualAllocType.MEM_RELEASE);
                    if (!success) throw new InvalidOperationException("Unable to release virtual memory!");
                    m_pVirtMem.Remove(blockInfo);
                }
            }
        }

        /// <summary>
        /// One committed piece: the size requested and its page-aligned span used by the gap
        /// search.
        /// </summary>
        private class VirtualMemoryInfo
        {
            public VirtualMemoryInfo(IntPtr ptr, uint size)
            {
                m_ptr = ptr;
                m_size = size;
                m_virtualSize = AlignToNextPageSize(size);
            }

            public IntPtr Ptr { get { return m_ptr; } }
            public uint Size { get { return m_size; } }
            public uint VirtualSize { get { return m_virtualSize; } }

            private IntPtr m_ptr;
            private uint m_size;
            private uint m_virtualSize;
        }

        /// <summary>
        /// One reserved region, its size and the committed pieces within it.
        /// </summary>
        private class VirtualReservedBlockInfo
        {
            public VirtualReservedBlockInfo(IntPtr ptr, uint size)
            {
                m_ptr = ptr;
                m_size = size;
                m_memInfo = new List<VirtualMemoryInfo>();
            }

            public IntPtr Ptr { get { return m_ptr; } }
            public uint Size { get { return m_size; } }
            public List<VirtualMemoryInfo> MemoryInfo { get { return m_memInfo; } }

            private IntPtr m_ptr;
            private uint m_size;
            private List<VirtualMemoryInfo> m_memInfo;
        }

        #region Native

        /// <summary>
        /// Sequential layout so GetSystemInfo can fill the fields in their native order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct SYSTEM_INFO
        {
            public ushort wProcessorArchitecture;
            public ushort wReserved;
            public uint dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public uint dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public ushort wProcessorLevel;
            public ushort wProcessorRevision;
        }

        enum VirtualAllocType : uint
        {
            MEM_COMMIT = 0x00001000,
            MEM_RESERVE = 0x00002000,
            MEM_DECOMMIT = 0x00004000,
            MEM_RELEASE = 0x00008000,
        }

        enum VirtualProtectType
        {
            PAGE_NOACCESS = 0x00000001,
            PAGE_READWRITE = 0x00000004,
        }

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr VirtualAlloc(
            IntPtr lpAddress, uint dwSize,
            VirtualAllocType flAllocationType, VirtualProtectType flProtect);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        static extern bool VirtualFree(
            IntPtr lpAddress, uint dwSize, VirtualAllocType dwFreeType);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        static extern void GetSystemInfo(ref SYSTEM_INFO info);

        #endregion
    }
}
