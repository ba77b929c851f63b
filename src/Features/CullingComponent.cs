namespace Fenratro.Features
{
    public class CullingComponent
    {
        public CullingComponent()
        {
        }
    }
}
