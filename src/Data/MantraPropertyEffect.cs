/*
 * Describes a battle-property bonus that starts at a required mantra level. The bonus scales
 * linearly toward MaxValue as the level nears the maximum level, and Method then shapes the
 * result.
 */
using Fenratro.Data.Converter;
using Ninject;
using Newtonsoft.Json;
using Fenratro.Battle;
using Fenratro.FSM;
using Fenratro.Utility;
using Fenratro.Flow;

namespace Fenratro.Data
{
	public class MantraPropertyEffect
	{
        [DisplayName("內功需求等級")]
        public int MantraLevel;

        [DisplayName("內功效果屬性")]
        public BattleProperty Property;

        [DisplayName("提升的方式")]
        public Method Method;

        [DisplayName("等級最高提升值")]
        public int MaxValue;

        public int GetValue(int _level, int _max_level, int _now_value)
        {
            if (_level < this.MantraLevel)
            {
                return 0;
            }
            // For example, MaxValue 50 at level 3 of 10 gives 15. Below MantraLevel the method has
            // already returned 0, before any scaling.
            float _value = this.MaxValue * ((float)_level / (float)_max_level);

            _value = this.execute(_value, _now_value);

            return (int)_value;
        }

        private int execute(float _value,float _current)
        {
            switch (this.Method)
            {
                case Method.Assign:
                    return (int)_value;
                case Method.Add:
                    return (int)_value;
                case Method.Sub:
                    return (int)(-_value);
                case Method.Clear:
                    return 0;
                case Method.Multiply:
                    // Multiply treats the scaled value as a percentage of the current value, so a
                    // current value of 200 with a scaled value of 15 gives 30.
                    return (int)(_current * (_value / 100));
            }
            // Any other Method returns the current value unchanged.
            return (int)_current;
        }

        public string ToText()
        {
            return $"({this.MantraLevel}, {this.Property.ToString()}, {this.Method.ToString()}, {this.MaxValue})";
        }
    }
}
