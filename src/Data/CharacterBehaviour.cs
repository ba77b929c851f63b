namespace Fenratro.Data
{
    public class CharacterBehaviour : Item
    {
    }
}
