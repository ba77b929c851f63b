namespace Fenratro.Battle
{
    public interface IUnitState
    {
        void OnEnable();
        void OnDisable();
        void Update();
    }
}
