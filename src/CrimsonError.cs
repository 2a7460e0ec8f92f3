/*
 * Logging wrapper: errors go both to the Error event log and the Unity console, warnings only to
 * the console.
 */
using UnityEngine;
using SelbeDor.SelfMonitoring.Errors;
public class CrimsonError  {

	public static void LogError( System.Object message )
	{
		// ToString is called on message directly, so a null message throws here before anything
		// reaches the console.
		Error.LogEvent(message.ToString());
		Debug.LogError(message);
	}

	public static void LogWarning(System.Object message)
	{
		Debug.LogWarning(message);
	}
}
