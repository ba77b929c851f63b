using System;
using System.Collections.Generic;
using Fenratro.Battle;
using Fenratro.Components;
using Fenratro.Controller;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fenratro.FSM.Battle
{
    public class BattleState : GameState<BattleStateMachine>
    {
        protected WuxiaBattleManager Manager { get; }
        protected GameCamera BattleCamera { get; }
        protected WuxiaCell SelectedCell { get; }
        protected WuxiaUnit SelectedUnit { get; set; }
        protected List<WuxiaCell> SelectedUnitWalkPath { get; }
        protected WuxiaUnit FindNext(bool flag)
        { throw new NotImplementedException(); }
        protected void FirstUnitSelect()
        { throw new NotImplementedException(); }
        protected void MarkCells(List<WuxiaCell> cells, CellMarkType type, object arg3)
        { throw new NotImplementedException(); }
        public virtual void OnCellSelected(WuxiaCell cell)
        { throw new NotImplementedException(); }
        public virtual void OnCellDeselected(WuxiaCell cell)
        { throw new NotImplementedException(); }
        public virtual void OnCellClicked(WuxiaCell cell, PointerEventData.InputButton btn)
        { throw new NotImplementedException(); }
        public virtual void OnKeyUp(Key key)
        { throw new NotImplementedException(); }
        public virtual void OnKeyDown(Key key)
        { throw new NotImplementedException(); }
        public virtual void OnKeyHeld(Key key)
        { throw new NotImplementedException(); }
        public virtual void OnRightAxisMove(Vector2 axis)
        { throw new NotImplementedException(); }
        public virtual void OnLeftAxisMove(Vector2 axis)
        { throw new NotImplementedException(); }
        public virtual void OnDPadAxisMove(Vector2 axis)
        { throw new NotImplementedException(); }
        public virtual void OnThirdAxisMove(float axis)
        { throw new NotImplementedException(); }
    }
}
