/*
 * Static wrappers that query device storage by calling static methods of a Java class through
 * CL_ProxyPool.CallStatic. The string methods return whatever text the Java side produces. Each
 * ...Bytes variant calls the same Java method name with a "Long" suffix and returns a long.
 */
using UnityEngine;

public class CL_DiskUtilsProxy {
	/// <summary>
	/// Fully qualified Java class name passed with every call. It must match the class packaged
	/// with the app.
	/// </summary>
	private const string CLASS_NAME = "com.dortevik.utils.fileutils.DiskUtils";

	private static void CallActivityFunction (string methodName, params object[] args)
	{
		CL_ProxyPool.CallStatic(CLASS_NAME, methodName, args);
	}

	private static string CallActivityFunctionString (string methodName, params object[] args)
	{
		return CL_ProxyPool.CallStatic<string>(CLASS_NAME, methodName, args);
	}

	private static long CallActivityFunctionLong (string methodName, params object[] args)
	{
		return CL_ProxyPool.CallStatic<long>(CLASS_NAME, methodName, args);
	}

	public static string TotalInternalDisk()
	{
		return CallActivityFunctionString("getTotalInternalMemorySize");
	}

	public static string TotalExternalDisk()
	{
		return CallActivityFunctionString("getTotalExternalMemorySize");
	}

	public static string TotalFreeInternalDisk()
	{
		return CallActivityFunctionString("getAvailableInternalMemorySize");
	}

	public static string TotalFreeExternalDisk()
	{
		return CallActivityFunctionString("getAvailableExternalMemorySize");
	}

	/// <summary>
	/// Total, free, internal and external sizes here match the string methods above one for one.
	/// </summary>
	public static long TotalInternalDiskBytes()
	{
		return CallActivityFunctionLong("getTotalInternalMemorySizeLong");
	}

	public static long TotalExternalDiskBytes()
	{
		return CallActivityFunctionLong("getTotalExternalMemorySizeLong");
	}

	public static long TotalFreeInternalDiskBytes()
	{
		return CallActivityFunctionLong("getAvailableInternalMemorySizeLong");
	}

	public static long TotalFreeExternalDiskBytes()
	{
		return CallActivityFunctionLong("getAvailableExternalMemorySizeLong");
	}
}
