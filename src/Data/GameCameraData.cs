/*
 * Snapshot of a GameCamera's mode, anchor point and change time. Record copies these values from
 * the camera and Write copies them back, so a view can be saved and later restored.
 */
using System;
using Fenratro.Components;
using Fenratro.Utility;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Fenratro.Data
{
    public class GameCameraData
    {
        public GameCamera.CameraMode Mode {
            get;
            set;
        }

        /// <summary>
        /// Written to JSON through ShortVector3JsonConverter.
        /// </summary>
        [JsonConverter(typeof(Fenratro.Data.Converter.ShortVector3JsonConverter))]
        public Vector3 AnchorPoint {
            get;
            set;
        }

        public float ChangeTime {
            get;
            set;
        }

        public void Record(GameCamera camera)
        {
            this.Mode = camera.Mode;
			AnchorPoint = camera.anchorPoint;
			ChangeTime = camera.changeTime;
        }

        public void Write(GameCamera camera)
        {
            camera.anchorPoint = AnchorPoint;
            camera.changeTime = ChangeTime;
            camera.Mode = this.Mode;
        }

    }

}
