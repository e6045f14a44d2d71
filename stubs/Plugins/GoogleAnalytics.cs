// Stand-in for Google Analytics for Unity (GoogleAnalyticsV4, EventHitBuilder); no analytics here, events go nowhere.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogEvent(EventHitBuilder builder)
	{
	}
}

public class EventHitBuilder
{
	string eventCategory;
	string eventAction;
	string eventLabel;
	long eventValue;

	public EventHitBuilder SetEventCategory(string eventCategory)
	{
		this.eventCategory = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction)
	{
		this.eventAction = eventAction;
		return this;
	}

	public EventHitBuilder SetEventLabel(string eventLabel)
	{
		this.eventLabel = eventLabel;
		return this;
	}

	public EventHitBuilder SetEventValue(long eventValue)
	{
		this.eventValue = eventValue;
		return this;
	}
}
