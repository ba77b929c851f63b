namespace Fenratro.Animation
{
    public class EffectEventNode
    {
        public string prefabName;
    }
}
