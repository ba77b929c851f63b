// Stand-in for the Unity engine (UnityEngine.Video): video clips (there is no video to decode).
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        // Seconds; there are no frames, so whoever makes the clip gives its length.
        public double length { get; set; }
    }
}
