using UnityEngine;

namespace Fenratro.Components
{
    /// <summary>
    /// The camera rig: it keeps its offset from the anchor point (the battle offset in the battle mode,
    /// where the anchor follows the target); in Custom mode a cinematic moves it. changeTime is how long a move
    /// to a new anchor takes.
    /// </summary>
    public class GameCamera : MonoBehaviour
    {
        private static readonly Vector3 FollowOffset = new Vector3(0, 6, -8);
        private static readonly Vector3 BattleOffset = new Vector3(0, 12, -9);
        private Vector3 offset = FollowOffset;

        public GameCamera.CameraMode Mode { get; set; }
        public Vector3 anchorPoint;
        public float changeTime;
        public Camera Camera { get; set; }
        public Transform Target { get; set; }

        /// <summary>
        /// Takes the rig's camera and starts following.
        /// </summary>
        public void Initialization()
        {
            Camera = GetComponentInChildren<Camera>(true);
            Mode = CameraMode.LimitFollow;
        }

        public void SetBattleCamera()
        {
            offset = BattleOffset;
        }

        private void LateUpdate()
        {
            if (Mode == CameraMode.Custom)
                return;
            if (Target != null && Mode == CameraMode.Battle)
                anchorPoint = Target.position;
            Vector3 goal = anchorPoint + (Mode == CameraMode.Battle ? offset : FollowOffset);
            transform.position = changeTime > 0 ? Vector3.Lerp(transform.position, goal, Time.deltaTime / changeTime) : goal;
        }

        public enum CameraMode
        {
            LimitFollow,
            Battle,
            Custom,
        }
    }
}
