namespace Fenratro.Components
{
    public class UpdaterFrame
    {
    }
}
