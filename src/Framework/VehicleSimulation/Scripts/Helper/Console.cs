/*
 * Static logging front end over UnityEngine.Debug. Twenty public overloads cover five levels, each
 * with or without a category and a Unity object context, and all forward to LogInternal.
 * LogInternal initializes on first use and returns early for levels ranking above the current
 * verbosity. It sends the rest to Debug.Log, LogWarning or LogError with the given context.
 */
using UnityEngine;

using System.Reflection;
using System.Text;

public static class Console {
	#region constants
	const bool SHOW_CATEGORY_NAME = true;
	const string VERBOSITY_LEVEL_KEY = "ed_console_verb_lvl";
	#endregion

	#region internal_variables
	/// <summary>
	/// Messages whose level compares greater than this are dropped; only Initialize assigns it.
	/// </summary>
	private static ConsoleLogLevel s_verbosity;
	private static MethodBase s_unityLogError = null;			// reflection.MethodInfo of Debug.LogPlayerBuildError
	private static bool s_initialized = false;
	private static StringBuilder s_outputMessage = new StringBuilder();
	#endregion

	#region properties
	/// <summary>
	/// Read-only view; no public member changes the verbosity.
	/// </summary>
	public static ConsoleLogLevel currentVerbosity {
		get {
			return s_verbosity;
		}
	}
	#endregion

	#region methods_static

	/// <summary>
	/// Runs from LogInternal on the first log call. It fixes verbosity at Warning and looks up a
	/// non-public static Debug method by reflection; GetMethod yields null if no such method
	/// exists.
	/// </summary>
	private static void Initialize () {
		s_verbosity = ConsoleLogLevel.Warning;
		s_unityLogError = typeof(UnityEngine.Debug).GetMethod ("LogPlayerBuildError", BindingFlags.Static | BindingFlags.NonPublic);
		s_initialized = true;
	}

	#region non_context
	// non-context methods:
	public static void LogDebug (object message) {
		// message.ToString() is called before LogInternal, so a null message throws
		// NullReferenceException here.
		LogInternal (message.ToString(), ConsoleLogLevel.Debug, ConsoleCategory.Default, null);
	}
	public static void LogMessage (object message) {
		LogInternal (message.ToString(), ConsoleLogLevel.Message, ConsoleCategory.Default, null);
	}
	public static void LogWarning (object message) {
		LogInternal (message.ToString(), ConsoleLogLevel.Warning, ConsoleCategory.Default, null);
	}
	public static void LogError (object message) {
		LogInternal (message.ToString(), ConsoleLogLevel.Error, ConsoleCategory.Default, null);
	}
	public static void LogCritical (object message) {
		LogInternal (message.ToString(), ConsoleLogLevel.Critical, ConsoleCategory.Default, null);
	}
	#endregion

	#region context_unity
	// UnityEngine.Object as context methods:
	public static void LogDebug (object message, Object context) {
		// Context is passed on to Debug so the editor can highlight that object when the log entry
		// is selected.
		LogInternal (message.ToString(), ConsoleLogLevel.Debug, ConsoleCategory.Default, context);
	}
	public static void LogMessage (object message, Object context) {
		LogInternal (message.ToString(), ConsoleLogLevel.Message, ConsoleCategory.Default, context);
	}
	public static void LogWarning (object message, Object context) {
		LogInternal (message.ToString(), ConsoleLogLevel.Warning, ConsoleCategory.Default, context);
	}
	public static void LogError (object message, Object context) {
		LogInternal (message.ToString(), ConsoleLogLevel.Error, ConsoleCategory.Default, context);
	}
	public static void LogCritical (object message, Object context) {
		LogInternal (message.ToString(), ConsoleLogLevel.Critical, ConsoleCategory.Default, context);
	}
	#endregion

	#region category
	// Category as context methods
	public static void LogDebug (object message, ConsoleCategory category) {
		// Category overloads pass a null context.
		LogInternal (message.ToString(), ConsoleLogLevel.Debug, category, null);
	}
	public static void LogMessage (object message, ConsoleCategory category) {
		LogInternal (message.ToString(), ConsoleLogLevel.Message, category, null);
	}
	public static void LogWarning (object message, ConsoleCategory category) {
		LogInternal (message.ToString(), ConsoleLogLevel.Warning, category, null);
	}
	public static void LogError (object message, ConsoleCategory category) {
		LogInternal (message.ToString(), ConsoleLogLevel.Error, category, null);
	}
	public static void LogCritical (object message, ConsoleCategory category) {
		LogInternal (message.ToString(), ConsoleLogLevel.Critical, category, null);
	}
	#endregion

	#region category_unity
	// Category combinations:
	public static void LogDebug (object message, ConsoleCategory category, Object context) {
		LogInternal (message.ToString(), ConsoleLogLevel.Debug, category, context);
	}
	public static void LogMessage (object message, ConsoleCategory category, Object context) {
		LogInternal (message.ToString(), ConsoleLogLevel.Message, category, context);
	}
	public static void LogWarning (object message, ConsoleCategory category, Object context) {
		LogInternal (message.ToString(), ConsoleLogLevel.Warning, category, context);
	}
	public static void LogError (object message, ConsoleCategory category, Object context) {
		LogInternal (message.ToString(), ConsoleLogLevel.Error, category, context);
	}
	public static void LogCritical (object message, ConsoleCategory category, Object context) {
		LogInternal (message.ToString(), ConsoleLogLevel.Critical, category, context);
	}
	#endregion

	private static void LogInternal(string msg, ConsoleLogLevel verbosity, ConsoleCategory category, Object context) {
		// Lazy setup means callers never need to initialize the console before logging.
		if (!s_initialized) {
			Initialize ();
		}
		// Filtering relies on the numeric order of ConsoleLogLevel: equal to or below the current
		// verbosity passes, above it returns.
		if (verbosity > currentVerbosity) {
			return;
		}

		// Message and Debug share Debug.Log; Critical and Error share Debug.LogError; any other
		// level value logs nothing.
		switch (verbosity) {
			case ConsoleLogLevel.Message:
			case ConsoleLogLevel.Debug:
				UnityEngine.Debug.Log(msg, context);
				break;
			case ConsoleLogLevel.Warning:
				UnityEngine.Debug.LogWarning(msg, context);
				break;
			case ConsoleLogLevel.Critical:
			case ConsoleLogLevel.Error:
				UnityEngine.Debug.LogError(msg, context);
				break;
		}
	}

	/// <summary>
	/// Cached by FormatFileName; -1 means not yet computed.
	/// </summary>
	private static int dataPathWOAssetsLength = -1;

	/// <summary>
	/// Strips the project folder prefix from a path: dataPath ends in "Assets", so its length minus
	/// 6 is the prefix length. Example: dataPath "/p/Proj/Assets" (14 chars) gives 8, and
	/// "/p/Proj/Assets/A.cs" becomes "Assets/A.cs".
	/// </summary>
	private static string FormatFileName(string file) {
		if (dataPathWOAssetsLength < 0) {
			// length of dataPath minus length of "Assets"
			dataPathWOAssetsLength = UnityEngine.Application.dataPath.Length - "Assets".Length;
		}
		// Null paths, or paths no longer than the prefix, return an empty string instead of
		// reaching Remove with an out-of-range count.
		if (file == null || file.Length <= dataPathWOAssetsLength) {
			return string.Empty;
		}

		// remove dataPath (minus length of "Assets")
		return file.Remove(0, ((UnityEngine.Application.dataPath.Length - "Assets".Length)));
	}

	#endregion
}
