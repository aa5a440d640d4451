// Stand-in for the Java class com.dortevik.utils.fileutils.DiskUtils, which AndroidJavaClass calls by
// name: this machine's disk sizes. Internal storage is the drive of the current directory, external
// storage the drive of the user's home (or temp) folder. The "Long" methods answer bytes, the others
// text such as "12.3 GB".
using System;
using System.Globalization;
using System.IO;

namespace com.dortevik.utils.fileutils
{
	public static class DiskUtils
	{
		public static string getTotalInternalMemorySize() { return Format(getTotalInternalMemorySizeLong()); }
		public static string getTotalExternalMemorySize() { return Format(getTotalExternalMemorySizeLong()); }
		public static string getAvailableInternalMemorySize() { return Format(getAvailableInternalMemorySizeLong()); }
		public static string getAvailableExternalMemorySize() { return Format(getAvailableExternalMemorySizeLong()); }

		public static long getTotalInternalMemorySizeLong() { return Internal().TotalSize; }
		public static long getTotalExternalMemorySizeLong() { return External().TotalSize; }
		public static long getAvailableInternalMemorySizeLong() { return Internal().AvailableFreeSpace; }
		public static long getAvailableExternalMemorySizeLong() { return External().AvailableFreeSpace; }

		static DriveInfo Internal() { return DriveOf(Directory.GetCurrentDirectory()); }

		static DriveInfo External()
		{
			string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			return DriveOf(string.IsNullOrEmpty(home) || !Directory.Exists(home) ? Path.GetTempPath() : home);
		}

		/// <summary>The mounted drive whose root is the longest prefix of the path.</summary>
		static DriveInfo DriveOf(string path)
		{
			char sep = Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(path).TrimEnd(sep) + sep;
			DriveInfo best = null;
			foreach (DriveInfo drive in DriveInfo.GetDrives())
			{
				string root = drive.RootDirectory.FullName.TrimEnd(sep) + sep;
				if (full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && (best == null || root.Length > best.RootDirectory.FullName.TrimEnd(sep).Length + 1) && drive.IsReady)
					best = drive;
			}
			return best ?? new DriveInfo(Path.GetPathRoot(full));
		}

		static string Format(long bytes)
		{
			string[] units = { "B", "KB", "MB", "GB" };
			double size = bytes;
			int unit = 0;
			for (; size >= 1024 && unit < units.Length - 1; unit++) size /= 1024;
			return size.ToString("0.0", CultureInfo.InvariantCulture) + " " + units[unit];
		}
	}
}
