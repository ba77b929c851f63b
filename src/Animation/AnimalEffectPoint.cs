using System;
using UnityEngine;

namespace Fenratro.Animation
{
    public class AnimalEffectPoint : MonoBehaviour
    {
        public Transform GetAttachPointTransform(AnimalAttachPoint point)
        { throw new NotImplementedException(); }
    }
}
