/*
 * Tracks a level and the experience within it. The experience needed for a level is a quadratic in
 * that level, with its coefficients held in expPow2, expPow1 and expPow0. AddExp adds or removes
 * experience and walks Level up or down, calling OnLevelUp or OnLevelDown at each step. Every
 * setter that affects the threshold also announces the computed MaxExp so that bound views refresh
 * it.
 */
using System;
using System.ComponentModel;
using Fenratro.Flow;

namespace Fenratro.Data
{
    [Serializable]
    public class Upgradeable : INotifyPropertyChanged, IUpgradable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected int _level;
        private int _maxLevel;
        private int _exp;
        private int _expPow2;
        private int _expPow1;
        private int _expPow0;

        [DisplayName("目前等級")]
        public int Level
        {
            get { return _level; }
            set
            {
                if (_level == value)
                    return;
                _level = value;
                OnPropertyChanged("MaxExp");
                OnPropertyChanged(nameof(Level));
                // A MaxLevel of 0 or less means no cap. An over-limit value is stored and
                // announced first, then clamped and announced again, so a listener may briefly see
                // level 101 with a MaxLevel of 100.
                if (_level >= MaxLevel && MaxLevel > 0)
                {
                    _level = MaxLevel;
                    OnPropertyChanged("MaxExp");
                    OnPropertyChanged(nameof(Level));
                }
            }
        }

        [DisplayName("最大等級")]
        public int MaxLevel
        {
            get => _maxLevel; 
            set
            {
                // Changing MaxLevel does not re-clamp the current level; the new cap applies only
                // on the next Level assignment.
                if (_maxLevel != value)
                {
                    _maxLevel = value;
                    OnPropertyChanged("MaxExp");
                    OnPropertyChanged(nameof(MaxLevel));
                }
            }
        }

        [DisplayName("目前經驗值")]
        public int Exp
        {
            get => _exp; 
            set
            {
                if (_exp != value)
                {
                    _exp = value;
                    OnPropertyChanged(nameof(Exp));
                }
            }
        }

        [Filter]
        public int MaxExp => GetMaxExpByLevel(_level);

        [Filter]
        public virtual int expPow2
        {
            get => _expPow2; 
            protected set
            {
                if (_expPow2 == value) return;
                _expPow2 = value;
                OnPropertyChanged("MaxExp");
                OnPropertyChanged(nameof(expPow2));
            }
        }

        [Filter]
        public virtual int expPow1
        {
            get => _expPow1; 
            protected set
            {
                if (_expPow1 == value) return;
                _expPow1 = value;
                OnPropertyChanged("MaxExp");
                OnPropertyChanged(nameof(expPow1));
            }
        }

        [Filter]
        public virtual int expPow0
        {
            get => _expPow0; 
            protected set
            {
                if (_expPow0 == value) return;
                _expPow0 = value;
                OnPropertyChanged("MaxExp");
                OnPropertyChanged(nameof(expPow0));
            }
        }



        public Upgradeable() { }

        /// <summary>
        /// new Upgradeable(1, 0, 100, 1, 5, 50);
        /// </summary>
        public Upgradeable(int currentlevel = 1, int currentExp = 0, int maxlevel = 100, int pow2 = 1, int pow1 = 5, int pow0 = 50)
        {

            // Level is set last so that its clamp sees the final MaxLevel; set any earlier, it
            // would meet a MaxLevel of 0 and no cap would apply.
            Exp = currentExp;
            MaxLevel = maxlevel;
            expPow1 = pow1;
            expPow2 = pow2;
            expPow0 = pow0;
            Level = currentlevel;

        }

        public virtual int GetMaxExpByLevel(int level)
        {
            var exp = 0;
            // Levels outside 1..MaxLevel need 0. With the defaults (1, 5, 50), level 3 needs 9 +
            // 15 + 50 = 74. The double from Math.Pow is truncated by the int cast.
            if (level > 0 && level <= MaxLevel)
                exp = (int)(expPow2 * Math.Pow(level, 2) + expPow1 * level + expPow0);

            return exp;
        }

        public virtual void AddExp(int count)
        {
            var exp = Exp + count;
            if (exp < MaxExp && exp >= 0)
                Exp = exp;
            else if (exp >= MaxExp)
            {
                // Example with defaults: level 1, exp 50, AddExp(20) gives exp 70 ≥ 56, so the
                // result is level 2 with exp 14. Level 2 needs 64. A level whose threshold is 0
                // (no MaxLevel) keeps the surplus as exp.
                while (exp >= MaxExp && MaxExp > 0)
                {
                    exp -= MaxExp;
                    Level++;
                    OnLevelUp(_level);
                }
                Exp = exp;
            }
            else if (exp < 0)
            {
                // Experience is borrowed from lower levels: at level 2 with 10 exp, AddExp(-30)
                // gives -20, drops to level 1, and becomes 56 - 20 = 36. At level 1, any remaining
                // deficit is discarded and exp resets to 0.
                while (exp < 0)
                {
                    if (Level > 1)
                    {
                        Level--;
                        OnLevelDown(_level);
                        exp = MaxExp + exp;
                    }
                    else
                    {
                        Level = 1;
                        exp = 0;
                    }
                }
                Exp = exp;
            }
        }

        /// <summary>
        /// Goes through the Level setter, so the MaxLevel cap applies, and zeroes Exp so progress
        /// within the level is lost.
        /// </summary>
        public void SetLevel(int level)
        {
            Level = level;
            Exp = 0;
        }

        /// <summary>
        /// Empty hook for subclasses. AddExp calls it after each increment, passing the new level
        /// after clamping.
        /// </summary>
        public virtual void OnLevelUp(int level)
        {
            
        }

        public virtual void OnLevelDown(int level)
        {

        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null reference.
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
