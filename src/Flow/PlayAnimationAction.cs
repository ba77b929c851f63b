using System.Collections.Generic;

namespace Fenratro.Flow
{
    public class PlayAnimationAction
    {
        public List<AnimationClipInfo> animationClipInfos;
    }
}
