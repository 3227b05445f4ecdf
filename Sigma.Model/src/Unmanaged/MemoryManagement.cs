/*
 * Native interop types: a struct of eight 16-bit date and time fields, and flag enums. The enum
 * values match the Win32 page protection, file share, creation disposition, generic access,
 * file-mapping access and file attribute constants.
 */
using System;

namespace Sigma.Model.Unmanaged
{
    /// <summary>
    /// Field order and 16-bit width match the Win32 SYSTEMTIME layout. C# structs default to
    /// sequential layout, so this marshals as-is.
    /// </summary>
    public struct SystemTimeNative
    {
        public short wYear;
        public short wMonth;
        public short wDayOfWeek;
        public short wDay;
        public short wHour;
        public short wMinute;
        public short wSecond;
        public short wMilliseconds;
    }

    // Memory management
    [Flags]
    public enum MemoryProtection : uint
    {
        /// <summary>
        /// Win32 PAGE_* and SEC_* values; a mapping protection combines one page flag with SEC
        /// flags, e.g. PageReadWrite | SecCommit = 0x8000004.
        /// </summary>
        PageNoAccess = 0x1,
	    PageReadOnly = 0x2,
	    PageReadWrite = 0x4,
	    PageWriteCopy = 0x8,
	    SecImage = 0x1000000,
	    SecReserve = 0x4000000,
	    SecCommit = 0x8000000,
	    SecNoCache = 0x10000000,
    }

    [Flags]
    internal enum Win32FileShare : uint
    {
        /// <summary>
        /// Share bits combine, so sharing for both read and write is 0x3.
        /// </summary>
        FILE_SHARE_READ	= 0x00000001,
	    FILE_SHARE_WRITE = 0x00000002,
	    FILE_SHARE_DELETE = 0x00000004,
    }

    [Flags]
    internal enum Win32FileMode : uint
    {
        /// <summary>
        /// Win32 CreateFile creation dispositions, each passed as a single value per call.
        /// </summary>
        CREATE_NEW        = 1,
        CREATE_ALWAYS     = 2,
        OPEN_EXISTING    = 3,
        OPEN_ALWAYS       = 4,
        TRUNCATE_EXISTING = 5,
    }

    [Flags]
    internal enum Win32FileAccess : uint
    {
	    /// <summary>
	    /// The generic rights occupy the top four bits; GENERIC_READ | GENERIC_WRITE = 0xC0000000.
	    /// </summary>
	    GENERIC_READ = 0x80000000,
	    GENERIC_WRITE = 0x40000000,
	    GENERIC_EXECUTE = 0x20000000,
	    GENERIC_ALL = 0x10000000,
    }

    [Flags]
    internal enum Win32FileMapAccess : uint
    {
	    /// <summary>
	    /// In Win32, FILE_MAP_WRITE grants read/write access, so a read-write view uses WRITE
	    /// rather than READ | WRITE.
	    /// </summary>
	    FILE_MAP_ALL_ACCESS	  = 0xf001f, //0x001 | 0x002 | 0x004 | 0x008 | 0x010 | 0x20000 | 0x40000 | 0xF0000
	    FILE_MAP_READ         = 0x00004,
	    FILE_MAP_WRITE        = 0x00002,
	    FILE_MAP_COPY         = 0x00001,
    }

    [Flags]
    enum Win32FileAttributes : uint
    {
	    /// <summary>
	    /// Win32 FILE_ATTRIBUTE_* bits, which combine; e.g. HIDDEN | SYSTEM = 0x6.
	    /// </summary>
	    FILE_ATTRIBUTE_READONLY = 0x00000001,
	    FILE_ATTRIBUTE_HIDDEN = 0x00000002,
	    FILE_ATTRIBUTE_SYSTEM = 0x00000004,
	    FILE_ATTRIBUTE_DIRECTORY = 0x00000010,
	    FILE_ATTRIBUTE_ARCHIVE = 0x00000020,
	    FILE_ATTRIBUTE_DEVICE = 0x00000040,
	    FILE_ATTRIBUTE_NORMAL = 0x00000080,
	    FILE_ATTRIBUTE_TEMPORARY = 0x00000100,
	    FILE_ATTRIBUTE_SPARSE_FILE = 0x00000200,
	    FILE_ATTRIBUTE_REPARSE_POINT = 0x00000400,
	    FILE_ATTRIBUTE_COMPRESSED = 0x00000800,
	    FILE_ATTRIBUTE_OFFLINE = 0x00001000,
	    FILE_ATTRIBUTE_NOTCONTENTINDEXED = 0x00002000,
	    FILE_ATTRIBUTE_ENCRYPTED = 0x00004000
    } 
}
