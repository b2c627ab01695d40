/*
 * Base for components that call OnUpdate from a repeating coroutine: Start runs OnInitialize
 * first, then starts the loop, and subclasses override the three empty hooks.
 */
using UnityEngine;
using System.Collections;


public class PeriodicUpdater : MonoBehaviour {

    public float updateInterval = 1f;

    void StopUpdating()
    {
        StopCoroutine("UpdateCoroutine");
        OnTerminate();
    }

    void ResumeUpdating()
    {
        // Stopping first keeps a repeated resume from running two loops at once.
        StopCoroutine("UpdateCoroutine");
        StartCoroutine("UpdateCoroutine");
    }

    void Start()
    {
        OnInitialize();
        ResumeUpdating();
    }

    void OnDestroy()
    {
        OnTerminate();
    }

    protected virtual void OnInitialize()
    {
    }

    protected virtual void OnTerminate()
    {
    }

    protected virtual void OnUpdate()
    {
    }

    IEnumerator UpdateCoroutine()
    {
        while (true)
        {
            OnUpdate();

            // An interval of zero or less calls OnUpdate every frame instead of waiting.
            if (updateInterval > 0)
            {
                yield return new WaitForSeconds(updateInterval);
            }
            else
            {
                yield return null;
            }
        }
    }

}
