using System;
using System.Collections.Generic;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.FSM.Battle;
using UnityEngine;

namespace Fenratro.UI
{
    public class UIBattle : MonoBehaviour
    {
        public UIBattleRound battle_round;
        public UIBillboard billborard;
        public void Initialize(BattleStateMachine fsm)
        { throw new NotImplementedException(); }
        public void ShowLoading()
        { throw new NotImplementedException(); }
        public void HideLoading()
        { throw new NotImplementedException(); }
        public void SendBillborard(BillborardArg arg)
        { throw new NotImplementedException(); }
        public void SetWinLose(WinLoseType type, Action onFinish, List<string> dropProps = null)
        { throw new NotImplementedException(); }
        public void CloseMenu()
        { throw new NotImplementedException(); }
        public void CloseUnitInfo()
        { throw new NotImplementedException(); }
        public void CloseAttackInfo()
        { throw new NotImplementedException(); }
        public void CloseHealInfo()
        { throw new NotImplementedException(); }
        public bool CheckUnitMenu()
        { throw new NotImplementedException(); }
        public void OpenAttackInfo(int hitRate, int criticalRate, int damage, DamageDirection direction, bool isElementAdvantage, WuxiaUnit target)
        { throw new NotImplementedException(); }
        public void OpenHealInfo(int hitRate, int criticalRate, int heal, bool isElementAdvantage, WuxiaUnit target)
        { throw new NotImplementedException(); }
        public void OpenAttributeList(Element current, Action<int> onSelect, Action onCancel)
        { throw new NotImplementedException(); }
    }
}
