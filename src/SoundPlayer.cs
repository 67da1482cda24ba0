/*
 * Stops looping sources whose clip name matches. With an empty name the || skips reading clip
 * names; otherwise each source needs a clip.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;

    public AudioSource[] loopSources;

    private void Awake()
    {
        Instance = this;
    }

    public void StopLoopSound(string name)
    {
        // An empty name stops every loop.
        foreach (AudioSource source in loopSources)
        {
            if (name == string.Empty || source.clip.name == name)
                source.Stop();
        }
    }
}
