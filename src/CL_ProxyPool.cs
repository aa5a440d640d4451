/*
 * Calls Java static methods on Android through cached AndroidJavaClass handles; both CallStatic
 * overloads go through getClass.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps one AndroidJavaClass per Java class name and calls its static methods.
/// </summary>
public class CL_ProxyPool {
	private static Dictionary<string, AndroidJavaClass> _classes = new Dictionary<string, AndroidJavaClass>();

	/// <summary>
	/// A name not yet seen is built and stored, so later calls with it reuse that one instance;
	/// entries are never removed.
	/// </summary>
	private static AndroidJavaClass getClass(string className) {
		AndroidJavaClass javaClass;
		if(!_classes.TryGetValue(className, out javaClass)) {
			javaClass = new AndroidJavaClass(className);
			_classes[className] = javaClass;
		}
		return javaClass;
	}

	public static void CallStatic(string className, string methodName, params object[] args) {
		getClass(className).CallStatic(methodName, args);
	}

	public static T CallStatic<T>(string className, string methodName, params object[] args) {
		return getClass(className).CallStatic<T>(methodName, args);
	}
}
