// Stand-in for Unity's Animator: Play starts a clip that the scene gave a length and named events;
// the events fire through SendMessage on the animator's object as frames pass, as Unity delivers
// animation events. Only the members the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        Dictionary<string, (float length, (float time, string function)[] events)> clips = new Dictionary<string, (float, (float, string)[])>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        float time;
        int plays;

        /// <summary>The name of the clip playing now.</summary>
        public string CurrentClip { get; private set; }

        internal override void Cloned()
        {
            clips = new Dictionary<string, (float, (float, string)[])>(clips);
            floats = new Dictionary<string, float>(floats);
        }

        /// <summary>Gives a clip its length and events, each a function name at a time in seconds.</summary>
        public void SetClip(string name, float length, params (float time, string function)[] events) => clips[name] = (length, events);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            CurrentClip = stateName;
            plays++;
            time = normalizedTime * (clips.TryGetValue(stateName, out var clip) ? clip.length : 0);
        }

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;

        internal void Advance(float dt)
        {
            if (CurrentClip == null || !clips.TryGetValue(CurrentClip, out var clip)) return;
            float from = time;
            int play = plays;
            time += dt;
            foreach (var e in clip.events)
            {
                if (e.time >= from && e.time < time)
                {
                    gameObject.SendMessage(e.function);
                    // An event that started another clip ends this one's events.
                    if (plays != play) return;
                }
            }
        }
    }
}
