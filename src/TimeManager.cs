/*
 * Runs a per-run countdown and a separate elapsed-time count, both advanced each frame by Update
 * once StartTimer has been called and while not paused. UpdateTime shifts the countdown by bonuses
 * or penalties, and the two formatters turn either value into a minutes:seconds string.
 */
using UnityEngine;
using System;

public class TimeManager : MonoBehaviour {

	private float currentTime;
	private float currentTimeUp;
	private bool startCounting;
	private bool isPause;

	/// <summary>
	/// [Update current time  with a positive or negative value]
	/// </summary>
	/// <param name="value">Value.</param>
	public void UpdateTime(float value)
	{
		// Negative values subtract, and only this adjustment is clamped at zero: for example, 3 +
		// (-5) gives 0.
		currentTime += value;

		if (currentTime<0)
			currentTime=0;
	}

	public void StartTimer(float maxTime)
	{
		this.currentTime = maxTime;
		startCounting = true;
	}

	void Update()
	{
		if (startCounting && !isPause)
		{
			currentTime -= Time.deltaTime;
			// StartTimer never resets the elapsed count, so it keeps growing across runs.
			currentTimeUp+=Time.deltaTime;
        }
	}
	
	/// <summary>
	/// [Pause the counter]
	/// </summary>
	public void PauseTimer()
	{
        isPause = true;
	}

	/// <summary>
	/// [Resume the counter]
	/// </summary>
	public void ResumeTimer()
	{
        isPause = false;
	}

	/// <summary>
	/// Stops timer
	/// </summary>
	public void StopTimer()
	{
		startCounting = false;
	}

	/// <summary>
	/// [Get the value of the current time in seconds]
	/// </summary>
	/// <returns>The float time.</returns>
	public float GetFloatTime()
	{
		return currentTime;
	}
	public float GetFloatTimeUp()
	{
		return currentTimeUp;
	}

	/// <summary>
	/// [Get the value of the current time in mm:ss format]
	/// </summary>
	/// <returns>The formated time.</returns>
	public string GetFormatedTime(float timeInSeconds = -1.0f)
	{
		TimeSpan span;
		// -1 means "use the stored countdown", so an explicit -1 can't be formatted.
		if (timeInSeconds == -1.0f)
			span = TimeSpan.FromSeconds(currentTime);
		else
			span = TimeSpan.FromSeconds(timeInSeconds);

		// Only the minutes and seconds fields are used, so 3725 s formats as "02:05" and 59.9 s as
		// "00:59".
		string result = string.Format("{0:D2}:{1:D2}", span.Minutes,span.Seconds);
		return result;
	}
	public string GetFormatedTimeUp(float timeInSeconds = -1.0f)
	{
		TimeSpan span;
		if (timeInSeconds == -1.0f)
			span = TimeSpan.FromSeconds(currentTimeUp);
		else
			span = TimeSpan.FromSeconds(timeInSeconds);

		string result = string.Format("{0:D2}:{1:D2}", span.Minutes,span.Seconds);
		return result;
	}
}
