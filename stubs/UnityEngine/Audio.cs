// Part of a plain stand-in of Unity's engine.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool on;
        float t0, pos;
        public bool isPlaying => on && clip != null && (loop || clip.length <= 0f || Time.time - t0 < clip.length);
        public void Play() { on = clip != null; t0 = Time.time; pos = 0f; }
        public void Pause() { if (isPlaying) pos = Time.time - t0; on = false; }
        public void UnPause() { if (clip == null) return; on = true; t0 = Time.time - pos; }
        public void Stop() { on = false; pos = 0f; }
    }
}
