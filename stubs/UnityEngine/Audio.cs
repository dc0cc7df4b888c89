// Stands in for Unity's engine: audio and video. A speaker or a screen would give what these
// print to standard output ("sound: CLIP", "video: CLIP").
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Unlike Unity, where isPlaying turns false once a non-looping clip ends, here it stays
        /// true until Stop or Pause; VideoPlayer does the same.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Engine.Print("sound: " + (clip != null ? clip.name : ""));
        }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }
}

namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }
    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public bool playOnAwake = true;
        public bool isLooping;
        public long frame;
        public VideoRenderMode renderMode;
        public bool isPlaying { get; private set; }
        public void Play()
        {
            isPlaying = true;
            Engine.Print("video: " + (clip != null ? clip.name : ""));
        }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }
}
