// Stand-in for the Android Audio Bypass plug-in: there is no sound device, so Play writes a log line.
using UnityEngine;

namespace AndroidAudioBypass
{
    public class BypassAudioSource : MonoBehaviour
    {
        public void Play() => Debug.Log("Sound: " + gameObject.name);
    }
}
