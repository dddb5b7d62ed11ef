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
        bool on, paused;
        float t0, pos;
        public bool isPlaying => on && clip != null && (loop || clip.length <= 0f || Time.time - t0 < clip.length);
        // As in Unity, Play resumes a paused source, and UnPause does nothing to one that is not paused.
        public void Play() { on = clip != null; t0 = Time.time - (paused ? pos : 0f); paused = false; pos = 0f; }
        public void Pause() { if (isPlaying) { pos = Time.time - t0; paused = true; } on = false; }
        public void UnPause() { if (!paused || clip == null) return; on = true; paused = false; t0 = Time.time - pos; }
        public void Stop() { on = false; paused = false; pos = 0f; }
    }
}
