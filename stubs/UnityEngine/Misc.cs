// Stand-in for UnityEngine.AI (NavMeshAgent, NavMeshObstacle), UnityEngine.Analytics and MissingReferenceException; values are only stored (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float radius = 0.5f;
		public bool isStopped;
		public Vector3 destination;

		/// Stores the destination; the agent does not move.
		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}
	}

	public class NavMeshObstacle : Behaviour { }
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine
{
	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}
}
