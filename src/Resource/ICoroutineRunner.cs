namespace Fenratro.Resource
{
    public interface ICoroutineRunner
    {
    }
}
