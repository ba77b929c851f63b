using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fenratro.Actor;
using Fenratro.Data;
using Fenratro.UI;
using UnityEngine;
using Buffer = Fenratro.Data.Buffer;

namespace Fenratro.Battle
{
    /// <summary>
    /// A character on the battle grid. Its battle properties start from its character's and
    /// change only for this battle.
    /// </summary>
    public partial class WuxiaUnit : MonoBehaviour
    {
        /// <summary>
        /// Seconds a unit takes to walk one cell.
        /// </summary>
        private const float StepTime = 0.2f;

        private static readonly int PropertyCount = Enum.GetValues(typeof(BattleProperty)).Length;

        public Faction faction;
        public CharacterInfoData info;
        private readonly int[] baseProperties = new int[PropertyCount];
        private readonly int[] properties = new int[PropertyCount];
        private readonly Dictionary<BattleLiberatedState, int> states = new Dictionary<BattleLiberatedState, int>();
        private readonly Dictionary<string, int> buffers = new Dictionary<string, int>();

        public WuxiaCell Cell { get; set; }
        public ActorController Actor { get; set; }
        public Element Element { get; set; }

        /// <summary>
        /// Set when the unit has acted this turn; a unit starts out ended until its faction's first
        /// turn.
        /// </summary>
        public bool IsEndUnit { get; set; } = true;

        /// <summary>
        /// Set when the unit has moved since its action began.
        /// </summary>
        public bool IsMoved { get; set; }

        public int HP
        {
            get => this[BattleProperty.HP];
            set => this[BattleProperty.HP] = value;
        }

        public int MP
        {
            get => this[BattleProperty.MP];
            set => this[BattleProperty.MP] = value;
        }

        public int this[BattleProperty property]
        {
            get => properties[(int)property];
            set
            {
                properties[(int)property] = value;
                Changed?.Invoke(this);
            }
        }

        public int this[BattleLiberatedState state]
        {
            get => states.TryGetValue(state, out int value) ? value : 0;
            set => states[state] = value;
        }

        public event Action OnMoveEnd;
        public event EventHandler<UnitDestoryArgs> UnitDestroyed;

        /// <summary>
        /// Raised when a property of the unit changes.
        /// </summary>
        public event Action<WuxiaUnit> Changed;

        /// <summary>
        /// Takes the character's element and properties (a battle property reads the character
        /// property of its name) and stands the unit on the cell.
        /// </summary>
        public void Initialize(CharacterInfoData info, Faction faction, WuxiaCell cell)
        {
            this.info = info;
            this.faction = faction;
            Element = info.Element;
            foreach (BattleProperty property in Enum.GetValues(typeof(BattleProperty)))
            {
                int value;
                if (property == BattleProperty.HP)
                    value = info.HP;
                else if (property == BattleProperty.MP)
                    value = info.MP;
                else
                    value = info.Property[Enum.Parse<CharacterProperty>(property.ToString())].Value;
                baseProperties[(int)property] = properties[(int)property] = value;
            }
            Cell = cell;
            cell.Unit = this;
            transform.position = cell.transform.position;
        }

        public bool IsEnemy(Faction other)
        {
            return (faction == Faction.Enemy) != (other == Faction.Enemy);
        }

        /// <summary>
        /// The value the unit entered the battle with.
        /// </summary>
        public int GetBaseProperty(BattleProperty property)
        {
            return baseProperties[(int)property];
        }

        /// <summary>
        /// Adds value to HP (negative hurts) within 0 and Max_HP and shows it; at 0 HP the unit
        /// dies.
        /// </summary>
        public void Damage(int value, MessageType messageType)
        {
            HP = Mathf.Clamp(HP + value, 0, this[BattleProperty.Max_HP]);
            Message(new BillborardArg { Unit = this, Type = messageType, Value = value });
            if (HP <= 0)
                UnitDestroyed?.Invoke(this, new UnitDestoryArgs { isDead = true });
        }

        /// <summary>
        /// Adds the buffer for its table Times; adding one the unit has starts its count again.
        /// </summary>
        public void AddBuffer(string bufferId, bool showMessage)
        {
            Buffer buffer = Game.Data.Get<Buffer>(bufferId);
            if (buffer == null)
            {
                Logger.LogError($"找不到狀態: {bufferId}");
                return;
            }
            buffers[bufferId] = buffer.Times;
            if (showMessage)
                Message(new BillborardArg { Unit = this, Text = buffer.Name });
            Changed?.Invoke(this);
        }

        public void RemoveBuffer(string bufferId)
        {
            if (buffers.Remove(bufferId))
                Changed?.Invoke(this);
        }

        /// <summary>
        /// Removes up to count buffers of the orientation, picked at random.
        /// </summary>
        public void RandomRemoveBuffer(BufferOriented oriented, int count)
        {
            List<string> candidates = buffers.Keys.Where(id => Game.Data.Get<Buffer>(id)?.Oriented == oriented).ToList();
            for (int i = 0; i < count && candidates.Count > 0; i++)
            {
                int index = UnityEngine.Random.Range(0, candidates.Count);
                RemoveBuffer(candidates[index]);
                candidates.RemoveAt(index);
            }
        }

        /// <summary>
        /// Takes off the buffers that the old weapon's effects gave; the new weapon's come with its
        /// effects when they are attached.
        /// </summary>
        public void ResetWeaponBuffer(Props newWeapon, Props oldWeapon)
        {
            if (oldWeapon?.PropsEffect == null)
                return;
            foreach (PropsBuffer effect in oldWeapon.PropsEffect.OfType<PropsBuffer>())
            {
                if (effect.Method == 1)
                    RemoveBuffer(effect.BufferId);
            }
        }

        /// <summary>
        /// Walks the path (its first cell is the end, the unit's next cell its last), then stands
        /// on cell and raises OnMoveEnd.
        /// </summary>
        public void Move(WuxiaCell cell, List<WuxiaCell> path)
        {
            Debug.Log($"[Battle] {name} walks to {cell.Key} ({path.Count} cells)");
            StartCoroutine(Walk(cell, path));
        }

        private IEnumerator Walk(WuxiaCell cell, List<WuxiaCell> path)
        {
            if (Actor)
                Actor.Move = true;
            for (int i = path.Count - 1; i >= 0; i--)
            {
                FaceTo(path[i].transform.position);
                yield return new WaitForSeconds(StepTime);
                transform.position = path[i].transform.position;
            }
            if (Actor)
                Actor.Move = false;
            if (Cell != null && Cell.Unit == this)
                Cell.Unit = null;
            Cell = cell;
            cell.Unit = this;
            transform.position = cell.transform.position;
            IsMoved = true;
            OnMoveEnd?.Invoke();
        }

        public void FaceTo(Vector3 position)
        {
            Vector3 direction = position - transform.position;
            direction.y = 0f;
            if (direction != Vector3.zero)
                transform.rotation = Quaternion.LookRotation(direction);
        }

        /// <summary>
        /// A player's character keeps the HP and MP it ends the battle with.
        /// </summary>
        public void OnBattleEnd()
        {
            info.HP = HP;
            info.MP = MP;
        }

        public void OnUnitEnd()
        {
            IsEndUnit = true;
        }

        /// <summary>
        /// Lets the unit act; starting again before it has ended (an extra action) uses up one
        /// InfiniteAction.
        /// </summary>
        public void OnTurnStart()
        {
            if (!IsEndUnit && this[BattleLiberatedState.InfiniteAction] > 0)
                this[BattleLiberatedState.InfiniteAction]--;
            IsEndUnit = false;
            IsMoved = false;
        }

        public void OnTurnEnd()
        {
            Changed?.Invoke(this);
        }

        /// <summary>
        /// Each buffer with a count acts once more; those at their last time are taken off.
        /// </summary>
        public void OnBufferEvent(BufferTiming timing)
        {
            foreach (string id in buffers.Keys.ToList())
            {
                if (buffers[id] > 0 && --buffers[id] == 0)
                    RemoveBuffer(id);
            }
        }

        private static void Message(BillborardArg arg)
        {
            if (Game.BattleStateMachine != null)
                Game.BattleStateMachine.SendBillborard(arg);
        }
    }
}
