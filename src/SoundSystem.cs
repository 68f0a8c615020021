using UnityEngine;

/// <summary>
/// The game's sounds; each object holds a BypassAudioSource that the scripts play.
/// </summary>
public class SoundSystem : MonoBehaviour
{
    public GameObject boingAudio;
    public GameObject bounceAudio;
    public GameObject wowAudio;
}
