using UnityEngine;

namespace Fenratro.Actor
{
    /// <summary>
    /// A weapon on the model, unfolded to fight and folded away otherwise.
    /// </summary>
    public class WeaponAnimController : MonoBehaviour
    {
        public bool IsUnfolded { get; private set; }

        public void UnfoldingWeapons(bool isOpen)
        {
            IsUnfolded = isOpen;
        }
    }
}
