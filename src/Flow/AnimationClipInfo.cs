namespace Fenratro.Flow
{
    public class AnimationClipInfo
    {
        public string ClipName;
    }
}
