// Stand-in for the Unity engine (UnityEngine.Video): video clips (there is no video to decode).
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        // Seconds.
        public double length { get; }
    }
}
