/*
 * Draws a countdown bar that shrinks from full width to zero and tracks elapsed time.
 * SetTimeDuration sets how fast the bar shrinks and how often Toggle fires. StartTime begins
 * counting from the current time since level load. Pause and Resume add up paused time, which is
 * subtracted from every reading, so the bar and the clock freeze while paused.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour
{
	/// <summary>
	/// start is the time-since-level-load at which counting began. paused_seconds is the total time
	/// spent paused since then.
	/// </summary>
	private double start = -1;
	private double startTime = -1;
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;

	private bool isStarted = false;
	public bool isPaused = false;


	private float timeDelay = 0.0f;


	private float offsetx = 0;

	public Texture2D texture_gameplay_timebar_clock;
	public Texture2D texture_gameplay_timebar;
	public Texture2D texture_gameplay_timerbar_back;

	
	Rect timebar_rect;
	void Awake(){
		texture_gameplay_timebar_clock = (Texture2D)Resources.Load("GamePlay/timebar_clock");
		texture_gameplay_timebar = (Texture2D)Resources.Load("GamePlay/timebar");
		texture_gameplay_timerbar_back = (Texture2D)Resources.Load("GamePlay/timebar_back");
		// The bar's rectangle starts at full texture width in design units (960x640), converted to
		// screen pixels.
		timebar_rect = new Rect(Utils.getX(525),
		                        Utils.getY(25),
		                        Utils.getX(texture_gameplay_timebar.width),
		                        Utils.getY(texture_gameplay_timebar.height));
	}

	public void ResetTime()
	{
		timebar_rect.width = Utils.getX(texture_gameplay_timebar.width);
		start = Time.timeSinceLevelLoad;
	}
	
	/// <summary>
	/// Back plate, bar and clock are drawn in that order, so the clock face sits on top of the bar.
	/// </summary>
	void OnGUI(){
		GUI.depth=2;
		DrawBackground(520,20,texture_gameplay_timerbar_back,-5,-5);
		DrawTimeBarBackground(525,25,texture_gameplay_timebar,-5,-5);
		DrawBackground(445,0,texture_gameplay_timebar_clock,-10,-10);
	}
	
	void DrawBackground(float x,float y,Texture2D texture_,float offsetX, float offsetY){
		// The percentage offsets shrink the drawn height, for example -5 on a 40-pixel texture
		// gives offsetY -2 and a 38-unit height before scaling.
		offsetX = texture_.width * (offsetX /100);
		offsetY = texture_.height * (offsetY /100);
		GUI.DrawTexture (new Rect(Utils.getX (x),
		                          Utils.getY(y),
		                          Utils.getX (texture_.width) ,
		                          Utils.getY(texture_.height+ offsetY)),texture_);
	}
	
	void DrawTimeBarBackground(float x,float y,Texture2D texture_,float offsetX, float offsetY){
		offsetX = Utils.getX(texture_.width) * (offsetX /100);
		offsetY = Utils.getY(texture_.height) * (offsetY /100);
		
		if(!isPaused && isStarted){
			// offsetx is texture width divided by duration, so the bar empties exactly when the
			// duration has passed. For example, a 300-wide bar over 60 seconds loses 5 design
			// units per second and is 150 wide after 30 seconds. The width is not updated before
			// StartTime or while paused.
			timebar_rect.width =  Utils.getX(texture_gameplay_timebar.width) - Utils.getX(offsetx) * (float)(Time.timeSinceLevelLoad - start - paused_seconds);
		}
		GUI.DrawTexture(timebar_rect,texture_);
	}

	 /// <summary>
	 /// Restores the full bar, clears pause totals and stops the countdown. StartTime calls this
	 /// and then sets isStarted.
	 /// </summary>
	 public void reset()
	{
		ResetTime();
		isStarted = false;
		isPaused = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		start = Time.timeSinceLevelLoad ;
		startTime = 0;
	}

	public void StartTime(){
		reset();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
	}

	public void Pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}

	public void Resume()
	{
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	public void SetTimeDuration(float t){
		timeDelay = t;
		// The duration must be positive, because a zero duration gives an infinite shrink rate.
		offsetx = texture_gameplay_timebar.width / timeDelay;
	}

	public void Increment(float t)
	{
		// Moving start later removes elapsed time. If that pushes start past the current time, the
		// timer resets instead of going negative.
		start += t;
		if(start > Time.timeSinceLevelLoad)
			reset();
	}

	public void Decrement(float t)
	{
		// Moving start earlier adds elapsed time. If start would drop below zero, the timer
		// resets.
		start -= t;
		if(start < 0)
			reset();
	}

	public int GetElapsedTime()
	{
		// While paused, this returns the last value computed before the pause.
		if(!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start  - paused_seconds;
			return (int)seconds;

			
		}
		return (int)seconds;
	}

	public bool Toggle()
	{
		if(!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start  - paused_seconds;
			// Fires once per timeDelay seconds of unpaused time. startTime remembers the elapsed
			// value at the last firing. For example, with a delay of 10, it fires at 10.2 and next
			// at 20.2 or later.
			if(seconds - startTime >= timeDelay)
			{
				startTime = seconds;
				return true;
			}
			return false;

		}
		return false;
	}
}
