/*
 * Holds pointer events: a move with two coordinates, and a press with its button.
 */
using System;
using UnityEngine.EventSystems;

namespace Fenratro.UI
{
    public class TouchController
    {
        public event Action<float, float> OnMouseMove;
        public event Action<float, float, PointerEventData.InputButton> OnMouseDown;
    }
}
