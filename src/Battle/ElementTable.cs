namespace Fenratro.Battle
{
    public class ElementTable
    {
    }
}
