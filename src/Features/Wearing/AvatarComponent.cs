using Fenratro.Actor;
using UnityEngine;

namespace Fenratro.Features.Wearing
{
    /// <summary>
    /// Dresses a model in a character's exterior: whether its weapons show.
    /// </summary>
    public class AvatarComponent
    {
        private readonly GameObject model;

        public AvatarComponent(GameObject model)
        {
            this.model = model;
        }

        public void Apply(string exteriorId, string characterId)
        {
            bool weaponActive = Game.GameData.Exterior[characterId].IsWeaponActive;
            foreach (var weapon in model.GetComponentsInChildren<WeaponAnimController>(true))
                weapon.gameObject.SetActive(weaponActive);
        }
    }
}
