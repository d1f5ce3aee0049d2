/*
 * Wraps Flurry analytics behind one scene object. Instance finds or creates that object. Awake
 * starts a session with the key pair chosen by appType. The p* methods log custom or timed events
 * through the Flurry singleton, so Awake must have started a session first.
 */
using UnityEngine;
using System.Collections.Generic;

using Analytics;

/// <summary>
/// Sample Flurry Wrapper for Unity
/// - Initializes Flurry in Awake()
/// - Example method for sending custom events
/// </summary>

public class LANRIDORFlurry2 : MonoBehaviour
{
    static private LANRIDORFlurry2 _instance;

	[Header("Flurry Settings")]
    public AppType appType;
    [SerializeField]
    string _iosFullApiKey = string.Empty;
    [SerializeField]
    string _iosFreeApiKey = string.Empty;
    [SerializeField]
    string _androidGooglePlayApiKey = string.Empty;
    [SerializeField]
    string _androidAmazonApiKey = string.Empty;

    /// <summary>
    /// If the scene has no instance, this creates a GameObject holding one. Unity runs that
    /// component's Awake as soon as it is added.
    /// </summary>
    static public LANRIDORFlurry2 Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<LANRIDORFlurry2>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("LANRIDORFlurry2");
                    _instance = go.AddComponent<LANRIDORFlurry2>();
                }
            }

            return _instance;
        }
    }

    void Awake()
    {
        IAnalytics analytics = MonoSingleton<Flurry>.Instance;

        // Logs everything from the analytics library.
        analytics.SetLogLevel(LogLevel.All);      // Enable this to see logging
        if (appType == AppType.FREE)
        {
            analytics.StartSession(_iosFreeApiKey, _androidGooglePlayApiKey);
        }
        else
        {
            analytics.StartSession(_iosFullApiKey, _androidAmazonApiKey);
        }
    }

    /// <summary>
    /// Call this method to send a custom event log
    /// </summary>
    public void pSetEventNameKeyVal( string name, string key, string val )
    {
        // Sends one event carrying a single key/value parameter. The dictionary throws if key is
        // null.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add(key, val);
        MonoSingleton<Flurry>.Instance.LogEvent(name, dict);
    }

	/// <summary>
	/// Call this method to send a custom event log
	/// </summary>
	public void pSetEventKeyVal( string key, string val )
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add(key, val);
		// The key doubles as the event name.
		MonoSingleton<Flurry>.Instance.LogEvent(key, dict);
	}
	
	/// <summary>
	/// Call this method to send a custom event log
	/// </summary>
	public void pSetEventStr( string str )
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add(str, str);
		// Uses str as the event name, the parameter key and the parameter value.
		MonoSingleton<Flurry>.Instance.LogEvent(str, dict);
	}
	
	
	/// <summary>
	/// Begin and end calls are matched by event name.
	/// </summary>
	public void pBeginTimedEvent( string str )
	{
		MonoSingleton<Flurry>.Instance.BeginLogEvent(str);
	}
	
	public void pEndTimedEvent( string str )
	{
		MonoSingleton<Flurry>.Instance.EndLogEvent(str);
	}
	
	void Start()
	{
		FlurryAndroid.SetLogEnabled(true);
		// The timed event starts only when the loaded scene is named "Game".
		if (Application.loadedLevelName == "Game")
		{
			MonoSingleton<Flurry>.Instance.BeginLogEvent("timed-event");
		}
	}
	
    /// <summary>
    /// Conditional removes calls to this method outside editor builds. In the editor, it logs an
    /// error when condition is false.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    void Assert(bool condition, string message, Object context)
    {
        if (condition) { return; }
        Debug.LogError(message, context);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    void AssertNotNull(object target, string message, Object context)
    {
        if (target != null) { return; }
    }
}
