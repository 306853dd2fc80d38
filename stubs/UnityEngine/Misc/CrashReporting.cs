// Stand-in for Unity 5.x Performance Reporting's UnityEngine.CrashLog.CrashReporting (Unity can't be had here): nothing is reported; Init keeps what it was given
// and prints it as one line.
namespace UnityEngine.CrashLog
{
	public static class CrashReporting
	{
		internal static string s_projectId;
		internal static string s_version;
		internal static string s_id;

		public static void Init(string projectId, string version, string id)
		{
			s_projectId = projectId;
			s_version = version;
			s_id = id;
			Debug.Log("CrashReporting started for " + projectId + ", version " + version);
		}
	}
}
