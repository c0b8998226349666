using UnityEngine;

/// <summary>
/// Plays the game's sounds by name through the scene's AudioSource.
/// </summary>
public class AudioControl : MonoBehaviour
{
    public static AudioControl Instance;
    public AudioSource _audio;
    public AudioClip[] clips;
    // Use this for initialization
    void Start()
    {
        Instance = this;
    }
    /// <summary>
    /// Plays the clip of that name once; a name with no clip plays nothing.
    /// </summary>
    public void OppenSound(string name)
    {
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name == name)
            {
                _audio.PlayOneShot(clips[i]);
                return;
            }
        }
    }
}
