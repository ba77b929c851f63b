namespace Fenratro.Flow
{
    /// <summary>
    /// One clip of a PlayAnimationAction. Length 0 takes the length of the clip's event track.
    /// </summary>
    public class AnimationClipInfo
    {
        public string ClipName;
        public bool Loop;
        public float Length;
    }
}
