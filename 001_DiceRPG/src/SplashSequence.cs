using UnityEngine;

/// <summary>
/// Loading-scene splash: plays for its duration, then raises SplashSequenceComplete.
/// </summary>
public class SplashSequence : MonoBehaviour
{
    [SerializeField] private float _duration = 2f;

    private float _startTime;
    private bool _complete;

    private void Start()
    {
        _startTime = Time.time;
    }

    private void Update()
    {
        if (_complete || Time.time - _startTime < _duration) return;
        _complete = true;
        EventManager.Instance.RaiseEvent("SplashSequenceComplete", this, null);
    }
}
