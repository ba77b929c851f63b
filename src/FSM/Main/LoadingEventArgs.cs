/*
 * Options the Loading state reads to decide what to queue. The defaults describe a normal load of
 * the default map at its default spawn, in the Begin time stage, with the loading screen shown.
 */
using System;
using Fenratro.Manager;
using UnityEngine;

namespace Fenratro.FSM.Main
{
    public class LoadingEventArgs : EventArgs
    {
        public string MapId { get; set; } = GameConfig.DefaultMapId;
        public Vector3 PlayerPosition { get; set; } = Vector3.zero;
        public Vector3 PlayerForward { get; set; } = Vector3.zero;

        public LoadType LoadType { get; set; } = LoadType.Default;

        public bool IsWriteCamera { get; set; } = false;
        public bool IsNextTime { get; set; } = false;

        /// <summary>
        /// With Begin as the default, Loading runs BeginHandler unless the round is already in the
        /// Begin stage.
        /// </summary>
        public TimeStage TimeStage { get; set; } = TimeStage.Begin;

        public bool IsLoadNpcAndEventCube { get; set; } = false;
        public bool IsForceLoadMap { get; set; } = false;

        public bool IsShowLoading { get; set; } = true;
        public bool IsNurturance { get; set; } = false;

        public bool IsReturnMain { get; set; } = false;

        public string CinematicId { get; set; } = "";
    }
}
