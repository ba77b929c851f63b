namespace Fenratro.UI
{
    public class BillborardArg
    {
    }
}
