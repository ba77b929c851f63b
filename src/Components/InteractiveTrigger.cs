using System;
using Fenratro.Features;
using UnityEngine;

namespace Fenratro.Components
{
    public class InteractiveTrigger : MonoBehaviour
    {
        public void RegisteredEvent(InteractiveComponent component)
        { throw new NotImplementedException(); }
    }
}
