/*
 * Keeps the instance that last ran Awake in a static, and sends each logged action and label as
 * one custom event named by the category.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour
{
	public static AnalyticsManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public void LogEvents(string category, string action, string label)
	{
		Analytics.CustomEvent(category, new Dictionary<string, object> { { action, label } });
	}
}
