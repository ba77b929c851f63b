/*
 * An empty component with no members; UpdaterFrame adds it to its runner.
 */
using UnityEngine;

namespace Fenratro.Components
{
    public class DontDestroyOnLoad : MonoBehaviour
    {
    }
}
