/*
 * A component that only holds the current input type.
 */
using UnityEngine;

namespace Fenratro.Controller
{
    public class InputManager : MonoBehaviour
    {
        public InputType CurrentInputType { get; set; }
    }
}
