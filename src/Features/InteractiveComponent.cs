using Fenratro.Flow;
namespace Fenratro.Features
{
    public class InteractiveComponent
    {
        public InteractiveComponent(BaseFlowGraph interactiveEvent)
        {
        }
    }
}
