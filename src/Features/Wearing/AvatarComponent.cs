using Fenratro.Actor;
using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Features.Wearing
{
    /// <summary>
    /// Dresses a model in a character's exterior: which exterior it wears and whether its weapons
    /// show.
    /// </summary>
    public class AvatarComponent
    {
        private readonly GameObject model;

        public AvatarComponent(GameObject model)
        {
            this.model = model;
        }

        public string ExteriorId { get; private set; }
        public string CharacterId { get; private set; }
        public CharacterExteriorData Exterior { get; private set; }

        public void Apply(string exteriorId, string characterId)
        {
            ExteriorId = exteriorId;
            CharacterId = characterId;
            Exterior = Game.GameData.Exterior[characterId];
            foreach (var weapon in model.GetComponentsInChildren<WeaponAnimController>(true))
                weapon.gameObject.SetActive(Exterior.IsWeaponActive);
        }
    }
}
