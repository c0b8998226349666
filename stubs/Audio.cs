// Stand-in for Unity's audio: the speaker writes each clip's name to the console. Clips are blank
// placeholders with a name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("sound: " + clip.name);
    }
}
