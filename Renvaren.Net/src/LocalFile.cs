/*
 * Static wrappers over System.IO that the recursive transfers use to test, create and list local
 * files and folders and to open streams; each returns or throws whatever the System.IO call does.
 */
using System.IO;

namespace Renvaren.Net
{
	internal class LocalFile
	{
		public static bool FileExists(string path)
		{
			return File.Exists(path);
		}

		public static bool DirectoryExists(string path)
		{
			return Directory.Exists(path);
		}

		public static void CreateDirectory(string path)
		{
			Directory.CreateDirectory(path);
		}

		public static string[] GetFileNames(string dirPath, string mask)
		{
			return Directory.GetFiles(dirPath, mask);
		}

		public static string[] GetDirectoryNames(string dirPath, string mask)
		{
			return Directory.GetDirectories(dirPath, mask);
		}

		public static FileStream OpenFile(string path, FileMode mode, FileAccess access, FileShare share)
		{
			return System.IO.File.Open(path, mode, access, share);
		}
	}
}
