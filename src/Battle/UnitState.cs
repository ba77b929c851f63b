/*
 * Declares unit states whose enable, disable and update hooks do nothing. The dead, moving and
 * end-of-action states add no behaviour of their own.
 */
using UnityEngine;

namespace Fenratro.Battle
{
    public abstract class UnitState : IUnitState
    {
        public void OnEnable()
        {
        }

        public void OnDisable()
        {
        }

        public void Update()
        {
        }
    }

    public class UnitDead : UnitState
    {
    }

    public class UnitMoving : UnitState
    {
    }

    public class UnitEndAction : UnitState
    {
    }
}
