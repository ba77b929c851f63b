/*
 * Marks nurturance UI use: entering picks a random nurturance idle id into GameData and hides the
 * player model.
 */
using Fenratro.Data;
using Fenratro.Utility;
using UnityEngine;

namespace Fenratro.FSM.Main
{
    public class UINurturanceOpen : MainState
    {
        protected override void OnEnable()
        {
            RandomNurturanceIdle();

            GameObject model = Game.EntityManager.GetPlayerEntity().GetBaseComponent<Features.ObjectComponent>().Model;
            if (model != null)
                model.SetActive(false);
        }

        void RandomNurturanceIdle()
        {
            GameData.NurturanceIdleId = NurturanceIdle.Random();
        }

        protected override void OnDisable()
        {

        }
    }
}
