// Small working replacement of LeanTween: value() and cancel() only. A behaviour of its own moves
// each tween on the stand-in's frames by game time, so a stopped Time.timeScale stops it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    static LeanTweenRunner runner;

    /// <summary>Calls back on each frame with the value moved linearly from from to to over time
    /// seconds, ending exactly on to.</summary>
    public static void value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        if (runner == null || !EngineLoop.objects.Contains(runner.gameObject))
        {
            runner = new GameObject("~LeanTween").AddComponent<LeanTweenRunner>();
        }
        runner.tweens.Add(new LeanTweenRunner.Tween { owner = gameObject, call = callOnUpdate, from = from, to = to, time = time });
    }

    /// <summary>Stops every tween started on the object, leaving the values where they are.</summary>
    public static void cancel(GameObject gameObject)
    {
        runner?.tweens.RemoveAll(t => t.owner == gameObject);
    }
}

class LeanTweenRunner : MonoBehaviour
{
    internal class Tween
    {
        public GameObject owner;
        public Action<float> call;
        public float from, to, time, passed;
    }

    internal readonly List<Tween> tweens = new List<Tween>();

    void Update()
    {
        foreach (var t in tweens.ToArray())
        {
            t.passed += Time.smoothDeltaTime;
            if (t.passed >= t.time)
            {
                tweens.Remove(t);
                t.call(t.to);
            }
            else
            {
                t.call(t.from + (t.to - t.from) * t.passed / t.time);
            }
        }
    }
}
