/*
 * Appends timestamped lifecycle entries to eventLog.txt in the application data folder: start,
 * enable, disable, quit, and a repeating uptime entry. Each entry is written straight to the file,
 * with nothing buffered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

public class EventLog : MonoBehaviour
{
	private const string LOGPATH = "/eventLog.txt";
	[SerializeField]
	private float m_logTimeInterval = 1800; //unit: seconds

	void Awake()
	{
		string path = Application.dataPath + LOGPATH;
		// A blank line separates this run's entries from those of earlier runs.
		File.AppendAllText(path, "\n");
		LogEvent("Start", "Event log system started");

		StartCoroutine(LogTimeInterval());

	}
	void OnApplicationQuit()
	{
		LogEvent("Quit", "OnApplicationQuit called");
	}
	void OnEnable()
	{
		LogEvent("Enable", "Event log system enabled (OnEnable)"); 
	}
	void OnDisable()
	{
		LogEvent("Disable", "Event log system disabled (OnDisable)"); 
	}
	private IEnumerator LogTimeInterval()
	{
		// Logs once at once and then every m_logTimeInterval seconds, by default 1800, which is 30
		// minutes. Unity stops this coroutine when the object is deactivated.
		while (true)
		{
			LogEvent("Interval Event", "Realtime since startup: " + Time.realtimeSinceStartup.ToString("0.0s"));
			yield return new WaitForSeconds(m_logTimeInterval);
		}
	}
	private void LogEvent(string name, string info)
	{

		DateTime now		= DateTime.Now;
		float	globalTimer = Time.time;

		// Pairs local wall-clock time with Time.time, the scaled game time since start.
		string eventContent = "\n[" + now.ToShortDateString() + " " + now.ToShortTimeString() + "] Up: " + globalTimer.ToString("0.0s") +
				                ": " + name + ": " + info;

		string path = Application.dataPath + LOGPATH;
		File.AppendAllText(path, eventContent);
	}
}
