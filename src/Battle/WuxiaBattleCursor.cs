/*
 * A Unity component for a battle cursor, with a serialized prefab and an arrow field. Its start,
 * show, hide and position methods are empty.
 */
using UnityEngine;

namespace Fenratro.Battle
{
    public class WuxiaBattleCursor : MonoBehaviour
    {
        [SerializeField] private GameObject prefab;

        GameObject Arrow = null;

        public void Start()
        {

        }

        public void Show()
        {
        }

        public void Hide()
        {
        }

        public void SetPosition(Vector3 point)
        {
        }
    }
}
