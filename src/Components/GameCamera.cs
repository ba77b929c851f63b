using System;
using UnityEngine;

namespace Fenratro.Components
{
    public class GameCamera : MonoBehaviour
    {
        public GameCamera.CameraMode Mode { get; set; }
        public Vector3 anchorPoint;
        public float changeTime;
        public Camera Camera { get; set; }
        public Transform Target { get; set; }
        public void Initialization()
        { throw new NotImplementedException(); }
        public void SetBattleCamera()
        { throw new NotImplementedException(); }
        public enum CameraMode
        {
            LimitFollow,
            Battle,
            Custom,
        }
    }
}
