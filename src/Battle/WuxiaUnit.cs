using System;
using System.Collections.Generic;
using Fenratro.Actor;
using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Battle
{
    public class WuxiaUnit : MonoBehaviour
    {
        public Faction faction;
        public CharacterInfoData info;
        public WuxiaCell Cell { get; set; }
        public ActorController Actor { get; set; }
        public Element Element { get; set; }
        public int HP { get; set; }
        public int MP { get; set; }
        public bool IsEndUnit { get; set; }
        public int this[BattleProperty property]
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
        public int this[BattleLiberatedState state]
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
        public event Action OnMoveEnd;
        public bool IsEnemy(Faction other)
        { throw new NotImplementedException(); }
        public int GetBaseProperty(BattleProperty property)
        { throw new NotImplementedException(); }
        public List<SkillData> GetAvailablieSkills()
        { throw new NotImplementedException(); }
        public void Damage(int value, MessageType messageType)
        { throw new NotImplementedException(); }
        public void AddBuffer(string bufferId, bool flag)
        { throw new NotImplementedException(); }
        public void RemoveBuffer(string bufferId)
        { throw new NotImplementedException(); }
        public void RandomRemoveBuffer(BufferOriented oriented, int count)
        { throw new NotImplementedException(); }
        public void ResetWeaponBuffer(Props newWeapon, Props oldWeapon)
        { throw new NotImplementedException(); }
        public void Move(WuxiaCell cell, List<WuxiaCell> path)
        { throw new NotImplementedException(); }
        public void OnBattleEnd()
        { throw new NotImplementedException(); }
        public void OnUnitEnd()
        { throw new NotImplementedException(); }
        public void OnTurnStart()
        { throw new NotImplementedException(); }
        public void OnTurnEnd()
        { throw new NotImplementedException(); }
        public void OnBufferEvent(BufferTiming timing)
        { throw new NotImplementedException(); }
    }
}
