// Stand-in for the model's helper classes (strings, files, directories, drives, native events and
// libraries) that no file of the project holds; written from their callers. The native helpers
// call the Windows CE system library (coredll.dll) as the rest of the model does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Sigma.Model.Utilities
{
    /// <summary>
    /// String helpers that tolerate null input. Native byte buffers hold zero-terminated ASCII.
    /// </summary>
    public static class StringHelper
    {
        public static string SafeTrimmer(this string s)
        {
            return s == null ? string.Empty : s.Trim();
        }

        public static string[] SafeTrimmerArrayString(string[] arr)
        {
            if (arr == null) return new string[0];
            string[] ret = new string[arr.Length];
            for (int i = 0; i < arr.Length; i++) ret[i] = SafeTrimmer(arr[i]);
            return ret;
        }

        /// <summary>
        /// Text of a native buffer up to its first zero byte.
        /// </summary>
        public static string ConvertByteToString(byte[] b)
        {
            if (b == null) return string.Empty;
            int len = Array.IndexOf(b, (byte)0);
            if (len < 0) len = b.Length;
            return Encoding.ASCII.GetString(b, 0, len);
        }

        /// <summary>
        /// Zero-terminated ASCII bytes of the string, for handing to the native libraries.
        /// </summary>
        public static byte[] ConvertStringToUnAllocByteArray(string s)
        {
            s = s ?? string.Empty;
            byte[] ret = new byte[s.Length + 1];
            Encoding.ASCII.GetBytes(s, 0, s.Length, ret, 0);
            return ret;
        }

        public static byte[] ConvertStringToByte(string s)
        {
            return Encoding.UTF8.GetBytes(s ?? string.Empty);
        }

        /// <summary>
        /// Copies the string into a fixed native buffer, zero-terminated and cut to fit.
        /// </summary>
        public static void SendStringToByteArray(byte[] dest, string s)
        {
            if (dest == null) return;
            Array.Clear(dest, 0, dest.Length);
            byte[] src = Encoding.ASCII.GetBytes(s ?? string.Empty);
            Array.Copy(src, dest, Math.Min(src.Length, dest.Length - 1));
        }

        public static bool StringContains(string s, string part)
        {
            return s != null && part != null && s.IndexOf(part, StringComparison.Ordinal) >= 0;
        }

        public static bool StringStartsSWith(string s, string start)
        {
            return s != null && start != null && s.StartsWith(start, StringComparison.Ordinal);
        }

        public static bool IsStringContainAllTheElementsInArray(string s, string[] elements)
        {
            foreach (string e in elements)
            {
                if (!StringContains(s, e)) return false;
            }
            return true;
        }

        /// <summary>
        /// Device paths compare alike whichever separator they were read back with (Mono gives '/').
        /// </summary>
        public static bool IsEqualIgnoreCase(string a, string b)
        {
            return string.Compare(a == null ? a : a.Replace('/', '\\'), b == null ? b : b.Replace('/', '\\'), StringComparison.OrdinalIgnoreCase) == 0;
        }

        public static bool IsEqualTrimBothStrings(string a, string b)
        {
            return SafeTrimmer(a) == SafeTrimmer(b);
        }

        public static string ReturnDefaultValueIfIsNullOrEmpty(string s, string defaultValue)
        {
            return string.IsNullOrEmpty(s) ? defaultValue : s;
        }

        public static string ReplaceString(this string s, string oldValue, string newValue)
        {
            return s == null ? string.Empty : s.Replace(oldValue, newValue);
        }

        /// <summary>
        /// Removes every one of the given parts from the string.
        /// </summary>
        public static string ReplaceString(string s, string[] oldValues, string newValue)
        {
            s = s ?? string.Empty;
            foreach (string o in oldValues)
            {
                s = s.Replace(o, newValue);
            }
            return s;
        }

        public static string[] SafeSplitter(string s, params char[] separators)
        {
            return (s ?? string.Empty).Split(separators);
        }

        public static string[] SafeSplitterRemoveWhiteSpaceEntry(string s, char separator)
        {
            return (s ?? string.Empty).Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Splits into at most count + 1 parts: the first count pieces and the rest of the string.
        /// </summary>
        public static string[] SafeSplitterRemoveWhiteSpaceEntry(string s, int count, char separator)
        {
            return (s ?? string.Empty).Split(new char[] { separator }, count + 1, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// First word of a "name type" column definition.
        /// </summary>
        public static string GetFirstValueOnSplittedString(this string s)
        {
            string[] arr = SafeSplitterRemoveWhiteSpaceEntry(s, ' ');
            return arr.Length > 0 ? arr[0] : string.Empty;
        }

        public static string Substring(string s, int length)
        {
            s = s ?? string.Empty;
            return s.Length <= length ? s : s.Substring(0, length);
        }

        /// <summary>
        /// Cuts a long text to the given length, marking the cut with "..." at the end.
        /// </summary>
        public static string Shortener(this string s, int length)
        {
            s = s ?? string.Empty;
            if (s.Length <= length || length < 4) return s;
            return s.Substring(0, length - 3) + "...";
        }

        /// <summary>
        /// Cuts a long text to the given length, keeping its start and end around "...".
        /// </summary>
        public static string ShortenerMid(this string s, int length)
        {
            s = s ?? string.Empty;
            if (s.Length <= length || length < 5) return s;
            int keep = length - 3;
            int head = (keep + 1) / 2;
            return s.Substring(0, head) + "..." + s.Substring(s.Length - (keep - head));
        }
    }

    /// <summary>
    /// File helpers; failures of the delete and copy helpers are not thrown to the caller.
    /// </summary>
    public static class FileHelper
    {
        private const string INVALID_NAME_CHARS = "\\/:*?\"<>|%";

        public static void DeleteUnconditional(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
            }
            catch
            {
            }
        }

        public static void DeleteAllFilesInDir(string dir)
        {
            if (!Directory.Exists(dir)) return;
            foreach (string f in Directory.GetFiles(dir))
            {
                DeleteUnconditional(f);
            }
        }

        public static void CreateDummyFile(string path)
        {
            CreateFilewithContents(path, string.Empty);
        }

        public static void CreateFilewithContents(string path, string contents)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir)) DirectoryHelper.CreateDirectoryIfNotExistOnly(dir);
            File.WriteAllText(path, contents ?? string.Empty);
        }

        public static string ReadAllText(string path)
        {
            return File.ReadAllText(path);
        }

        public static bool FileCopyWrapper(string source, string dest, bool overwrite)
        {
            try
            {
                File.Copy(source, dest, overwrite);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies a file into a directory, keeping its name (the device's paths use backslashes).
        /// </summary>
        public static bool CopyFile(string sourceFile, string destDir)
        {
            DirectoryHelper.CreateDirectoryIfNotExistOnly(destDir);
            return FileCopyWrapper(sourceFile, Path.Combine(destDir, Path.GetFileName(sourceFile.Replace('\\', '/'))), true);
        }

        /// <summary>
        /// Copies the named file from one directory to another.
        /// </summary>
        public static bool CopyFile(string sourceDir, string destDir, string fileName, bool overwrite)
        {
            DirectoryHelper.CreateDirectoryIfNotExistOnly(destDir);
            return FileCopyWrapper(Path.Combine(sourceDir, fileName), Path.Combine(destDir, fileName), overwrite);
        }

        public static void CopyAllFilesFromDirectoryToAnotherDirectory(string sourceDir, string destDir)
        {
            if (!Directory.Exists(sourceDir)) return;
            DirectoryHelper.CreateDirectoryIfNotExistOnly(destDir);
            foreach (string f in Directory.GetFiles(sourceDir))
            {
                FileCopyWrapper(f, Path.Combine(destDir, Path.GetFileName(f)), true);
            }
        }

        /// <summary>
        /// Names (not paths) of the files in dir matching the pattern, with or without extension,
        /// sorted when asked.
        /// </summary>
        public static List<string> GetFileList(string dir, string pattern, bool withExtension, bool sorted)
        {
            List<string> ret = new List<string>();
            if (Directory.Exists(dir))
            {
                ret = GetFileList(new List<string>(Directory.GetFiles(dir, pattern)), withExtension, sorted);
            }
            return ret;
        }

        /// <summary>
        /// Copies, from the candidate paths, the file whose name (with or without extension) is
        /// the given name into the destination directory.
        /// </summary>
        public static bool CopyFile(string fileNameOnly, string[] candidates, string destDir)
        {
            if (candidates == null) return false;
            string name = StringHelper.SafeTrimmer(fileNameOnly);
            foreach (string c in candidates)
            {
                if (string.Equals(Path.GetFileName(c), name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(c), name, StringComparison.OrdinalIgnoreCase))
                {
                    return CopyFile(c, destDir);
                }
            }
            return false;
        }

        public static List<string> GetFileList(IEnumerable<string> files, bool withExtension, bool sorted)
        {
            List<string> ret = new List<string>();
            if (files == null) return ret;
            foreach (string f in files)
            {
                ret.Add(GetOnlyTheNameOnTheFileName(f, withExtension, false));
            }
            if (sorted) ret.Sort(StringComparer.OrdinalIgnoreCase);
            return ret;
        }

        /// <summary>
        /// The file name of a path, with or without its extension, upper-cased when asked.
        /// </summary>
        public static string GetOnlyTheNameOnTheFileName(string path, bool withExtension, bool toUpper)
        {
            string name = withExtension ? Path.GetFileName(path) : Path.GetFileNameWithoutExtension(path);
            return toUpper ? name.ToUpper() : name;
        }

        public static bool Isvalidfilename(string name)
        {
            if (string.IsNullOrEmpty(StringHelper.SafeTrimmer(name))) return false;
            return name.IndexOfAny(INVALID_NAME_CHARS.ToCharArray()) < 0;
        }

        public static string RemoveInvalidCharsFromFileName(string name)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in name ?? string.Empty)
            {
                if (INVALID_NAME_CHARS.IndexOf(c) < 0) sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Makes any text usable as a file name: characters a file name cannot hold (and '%')
        /// become %XX. Decodestring reverses it.
        /// </summary>
        public static string Encodestring(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s ?? string.Empty)
            {
                if (INVALID_NAME_CHARS.IndexOf(c) >= 0 || c < ' ')
                    sb.Append('%').Append(((int)c).ToString("X2"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        public static string Decodestring(string s)
        {
            s = s ?? string.Empty;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                int code;
                if (s[i] == '%' && i + 2 < s.Length &&
                    int.TryParse(s.Substring(i + 1, 2), System.Globalization.NumberStyles.HexNumber, null, out code))
                {
                    sb.Append((char)code);
                    i += 2;
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }

    public static class DirectoryHelper
    {
        public static void CreateDirectoryIfNotExistOnly(string dir)
        {
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
        }

        public static void DeleteDirectoryUnconditional(string dir)
        {
            try
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
            catch
            {
            }
        }

        public static void ReCreateDirectoryUnconditional(string dir)
        {
            DeleteDirectoryUnconditional(dir);
            Directory.CreateDirectory(dir);
        }

        public static DirectoryInfo GetDirectoryInfo(string dir)
        {
            CreateDirectoryIfNotExistOnly(dir);
            return new DirectoryInfo(dir);
        }
    }

    /// <summary>
    /// Native named events (coredll). On Windows CE, ResetEvent is EventModify(h, EVENT_RESET).
    /// </summary>
    public static class EventHelper
    {
        private const int EVENT_RESET = 2;

        [DllImport("coredll.dll", EntryPoint = "CreateEventW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr CreateEvent(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool EventModify(IntPtr hEvent, int func);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int WaitForSingleObject(IntPtr hHandle, int dwMilliseconds);

        public static bool ResetEvent(IntPtr hEvent)
        {
            return EventModify(hEvent, EVENT_RESET);
        }
    }

    public static class MemoryMappedFileHelper
    {
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);
    }

    public static class LibraryHelper
    {
        [DllImport("coredll.dll", EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LoadLibrary(string lpLibFileName);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hLibModule);
    }

    /// <summary>
    /// Serializer the model stores its data with.
    /// </summary>
    public static class SimpleStreamSerializerFactory
    {
        public static ISimpleStreamSerializer GetDefaultSimpleStreamSerializer()
        {
            return new ProtobufBinarySerializer();
        }
    }
}

namespace Sigma.Model.Data
{
    /// <summary>
    /// Space of a drive in bytes, named as GetDiskFreeSpaceEx reports it.
    /// </summary>
    public class DriveInfoDataInBytes
    {
        public ulong lpFreeBytesAvailable;
        public ulong lpTotalNumberOfBytes;
        public ulong lpTotalNumberOfFreeBytes;
    }

    /// <summary>
    /// Space of a drive in megabytes.
    /// </summary>
    public class DriveInfoDataInMB
    {
        public float lpFreeMegBytesAvailable;
        public float lpTotalNumberOfMegBytes;
        public float lpTotalNumberOfFreeMegBytes;
        public float lpConsumedMegBytes;
    }

    /// <summary>
    /// Size and free space of a drive (the directory a storage device is mounted at).
    /// </summary>
    public static class DriveInfoHelper
    {
        private const double BYTES_PER_MB = 1024.0 * 1024.0;

        public static DriveInfoDataInBytes DriveFreeBytes(string path)
        {
            DriveInfoDataInBytes d = new DriveInfoDataInBytes();
            DriveInfo best = null;
            string full = Path.GetFullPath(path);
            foreach (DriveInfo di in DriveInfo.GetDrives())
            {
                try
                {
                    if (!di.IsReady) continue;
                    string name = di.RootDirectory.FullName;
                    if (full.StartsWith(name, StringComparison.Ordinal) &&
                        (best == null || name.Length > best.RootDirectory.FullName.Length))
                    {
                        best = di;
                    }
                }
                catch
                {
                }
            }
            if (best != null)
            {
                d.lpTotalNumberOfBytes = (ulong)best.TotalSize;
                d.lpFreeBytesAvailable = (ulong)best.AvailableFreeSpace;
                d.lpTotalNumberOfFreeBytes = (ulong)best.TotalFreeSpace;
            }
            return d;
        }

        public static DriveInfoDataInMB DriveFreeMegaBytes(string path)
        {
            return ConvertDriveInfoDataInBytesToMB(DriveFreeBytes(path));
        }

        public static DriveInfoDataInMB ConvertDriveInfoDataInBytesToMB(DriveInfoDataInBytes b)
        {
            DriveInfoDataInMB mb = new DriveInfoDataInMB();
            mb.lpTotalNumberOfMegBytes = (float)(b.lpTotalNumberOfBytes / BYTES_PER_MB);
            mb.lpFreeMegBytesAvailable = (float)(b.lpFreeBytesAvailable / BYTES_PER_MB);
            mb.lpTotalNumberOfFreeMegBytes = (float)(b.lpTotalNumberOfFreeBytes / BYTES_PER_MB);
            mb.lpConsumedMegBytes = mb.lpTotalNumberOfMegBytes - mb.lpTotalNumberOfFreeMegBytes;
            return mb;
        }
    }
}
