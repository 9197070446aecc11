/*
 * Counts seconds down, but only while a caller invokes Update every frame and only in the Running
 * state. The timer becomes Finished once the remaining time reaches zero or goes below. A new
 * timer starts Stopped, so StartTimer is needed before it counts. The optional Unity object lets
 * owners tell timers apart.
 */
using System;
using UnityEngine;

public class SimpleTimer
{

    public enum TimerState { Running, Paused, Finished, Stopped };
    
    private TimerState _timerState = TimerState.Stopped;
    private float _timeToWait;
    private UnityEngine.Object _assosiatedObj;


    public SimpleTimer(float secs)
    {
        this._timeToWait = secs;
    }


    public SimpleTimer(float secs, UnityEngine.Object obj)
    {
        this._timeToWait = secs;
        this._assosiatedObj = obj;
    }


    public UnityEngine.Object AssosiatedObj
    {
        get
        {
            return this._assosiatedObj;
        }
    }

    
    public void StartTimer()
    {
        this._timerState = TimerState.Running;
    }


    public void Update()
    {
        if (this._timerState == TimerState.Running)
        {
            // Each call subtracts one frame's time, so a 2 s timer at 60 fps finishes after about
            // 120 calls.
            this._timeToWait -= Time.deltaTime;
            if (this._timeToWait <= 0)
            {
                _timerState = TimerState.Finished;
            }
        }
    }


    public void StopTimer()
    {
        // Remaining time is cleared, so a later StartTimer finishes on the next Update.
        this._timeToWait = 0;
        this._timerState = TimerState.Stopped;
    }


    public void PauseTimer(bool val)
    {
        if (val)
        {
            this._timerState = TimerState.Paused;
        }
        else
        {
            // Passing false sets Running from any state, including Stopped or Finished.
            this._timerState = TimerState.Running;
        }
    }


    public float GetTimeLeft()
    {
        // A paused timer still reports its remaining seconds.
        if (this._timerState != TimerState.Stopped && this._timerState != TimerState.Finished)
        {
            return this._timeToWait;
        }
        else
        {
            return 0;
        }
    }


    public TimerState GetTimerState()
    {
        return this._timerState;
    }


    public bool IsFinished()
    {
        return this._timerState == TimerState.Finished;
    }


    public bool IsStopped()
    {
        return this._timerState == TimerState.Stopped;
    }

}
