/*
 * Tracks elapsed time since level load minus paused time, without drawing anything. Reads only
 * advance while started and not paused. StartTimer is ignored while the timer is running, Stop
 * clears it, and Toggle reports each elapsed interval.
 */
using UnityEngine;

public class Timer:MonoBehaviour
{
	double start = -1;
	double startTime = -1;
	double seconds = -1;
	double start_paused_seconds = -1;
	double paused_seconds = -1;
	float timeDelay = 0.0f;

	public bool isStarted = false;
	public bool isPaused = false;


	public Timer (){
	}

	public void reset()
	{
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		// seconds is not cleared here, so readings after a reset keep returning the last value
		// until the timer starts again.
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}

	public void Stop(){
		reset ();
		isPaused = false;
		isStarted = false;
	}
	
	public void StartTimer()
	{
		// Calling this again while running does not restart the count; call Stop first.
		if (isStarted)
						return;
		reset ();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
		
	}

	
	public void pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	public void resume()
	{
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}
	
	public void SetTimeDuration (float t)
	{
		timeDelay = t;
	}
	
	public void Increment (float t)
	{
		// Moving start later removes elapsed time; if start would pass the current time, the timer
		// resets.
		start += t;
		if (start > Time.timeSinceLevelLoad)
			reset ();
	}
	
	public void Decrement (float t)
	{
		start -= t;
		if (start < 0)
			reset ();
	}
	
	public int GetElapsedTime ()
	{
		// Before the first start, this returns the initial -1.
		if (!isPaused && isStarted) {
						seconds = Time.timeSinceLevelLoad - start - paused_seconds;
						return (int)seconds;
				}
		return (int)seconds;
	}
	
	public float GetElapsedSeconds ()
	{
		if (!isPaused && isStarted) {
						seconds = Time.timeSinceLevelLoad - start - paused_seconds;
						return (float)seconds;
				}
		return (float)seconds;
	}
	
	public bool Toggle ()
	{
		if (!isPaused && isStarted) {
						seconds = Time.timeSinceLevelLoad - start - paused_seconds;
						// Fires once per timeDelay seconds of running time. With a delay of 2, it
						// fires at 2.0, then when elapsed minus the last firing time reaches 2
						// again.
						if (seconds - startTime >= timeDelay) {
								startTime = seconds;
								return true;
						}
						return false;

				}
		return false;
	}


}
