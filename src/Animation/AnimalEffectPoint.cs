using Fenratro.Utility;
using UnityEngine;

namespace Fenratro.Animation
{
    public class AnimalEffectPoint : MonoBehaviour
    {
        /// <summary>
        /// The descendant named after the point; the model itself for None or a missing point.
        /// </summary>
        public Transform GetAttachPointTransform(AnimalAttachPoint point)
        {
            Transform found = null;
            if (point != AnimalAttachPoint.None)
            {
                string name = point.ToString();
                transform.Traversal(child =>
                {
                    if (found == null && child.name == name)
                        found = child;
                });
            }
            return found ?? transform;
        }
    }
}
