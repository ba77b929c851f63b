using System;
using UnityEngine;

namespace Fenratro.Actor
{
    public class WeaponAnimController : MonoBehaviour
    {
        public void UnfoldingWeapons(bool isOpen)
        { throw new NotImplementedException(); }
    }
}
