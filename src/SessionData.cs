/*
 * Serializable record of one session's user name, device, and start and end times, all stored as
 * strings.
 */
using System;

[Serializable]
public class SessionData
{
	public string userName;
	public string device;
	public string startTime;
	public string endTime;

	public SessionData(string userName, string device, string startTime, string endTime)
	{
		this.userName = userName;
		this.device = device;
		this.startTime = startTime;
		this.endTime = endTime;
	}
}
