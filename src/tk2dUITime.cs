using UnityEngine;

/// <summary>
/// tk2d time system
/// Handles time even if Time.scale is 0
/// </summary>
public static class tk2dUITime
{
    static double lastRealTime = 0.0f;
    /// <summary>
    /// One 60 fps frame, used until Init or Update runs.
    /// </summary>
    static float _deltaTime = 0.016666668f; // start with this as the last time
    public static float deltaTime
    {
        get { return _deltaTime; }
    }

    /// <summary>
    /// Call Init from an Awake method at -32000 to guarantee correct timing
    /// </summary>
    public static void Init()
    {
        lastRealTime = Time.realtimeSinceStartup;
        _deltaTime = Time.maximumDeltaTime;
    }

    /// <summary>
    /// Call Update every single frame (Even if Time.scale == 0)
    /// </summary>
    public static void Update()
    {
    	float realTime = Time.realtimeSinceStartup; // Time.realtimeSinceStartup does not count time when editor is paused
		if (Time.timeScale < 0.001f) // Guards against div by zero
		{
			// Real elapsed time, capped at about 0.0667 s so a long pause gives no huge step.
			_deltaTime = Mathf.Min (0.066666667f, (float)(realTime - lastRealTime));
		}
		else
		{
			// Undoes scaling: a deltaTime of 0.008 at timeScale 0.5 gives 0.016.
			_deltaTime = Time.deltaTime / Time.timeScale;
		}

        lastRealTime = realTime;
    }
}
