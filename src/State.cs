/*
 * A serializable timed state driven by its owner: Start arms it, and each Update call steps
 * through the start, update and exit stages, firing the matching UnityEvent. One call can pass
 * through several stages, so with _time 0 the first Update fires all three events and ends Done.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable] public class State
{
    private bool _enter;
    public bool exit { get; set; }
    private float _timer;
    [SerializeField] private string _name;
    [SerializeField] private float _time;
    [SerializeField] private UnityEvent onStart;
    [SerializeField] private UnityEvent onUpdate;
    [SerializeField] private UnityEvent onExit;
    private Stage _stage;

    public bool done { get { return _stage == Stage.Done; } }

    private void OnDisable()
    {
        onStart = null;
        onUpdate = null;
        onExit = null;
    }
    public void Start()
    {
        _stage = Stage.Start;
    }
    public void Update()
    {
        if( _stage == Stage.Start )
        {
            // exit is cleared on entry, so a flag left set by an earlier run does not cut this run
            // short.
            exit = false;
            _timer = _time;
            InvokeCallback(onStart);
            _stage = Stage.Update;
        }
        if( _stage == Stage.Update)
        {
            _timer = Mathf.Max(0.0f, _timer - Time.deltaTime);
            InvokeCallback(onUpdate);
            // If exit is set before this check, including by an onUpdate handler, the state exits
            // in this same call.
            _stage = (exit || _timer == 0.0f) ? Stage.Exit : Stage.Update;
        }
        if(_stage == Stage.Exit)
        {
            InvokeCallback(onExit);
            _stage = Stage.Done;
        }
    }
    private void InvokeCallback(UnityEvent value)
    {
        if (value != null)
        {
            value.Invoke();
        }
    }
    public enum Stage
    {
        Start,
        Update,
        Exit,
        Done,
    }
}
