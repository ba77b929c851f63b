using Fenratro.Data.Converter;
using Ninject;
using Newtonsoft.Json;
using Fenratro.Battle;
using Fenratro.FSM;
using Fenratro.Utility;
using Fenratro.Flow;

namespace Fenratro.Data
{
	public class MantraBufferEffect
	{
        [DisplayName("內功需求等級")]
        public int MantraLevel;

        [DisplayName("buffer編號")]
        public string BufferId;


        /// <summary>
        /// Null means no buff below the required level. A level equal to MantraLevel already
        /// qualifies.
        /// </summary>
        public string GetBufferId(int _level)
        {
            if(_level < this.MantraLevel)
            {
                return null;
            }
            return this.BufferId;
        }

        public string ToText()
        {
            return $"({this.MantraLevel}, {this.BufferId})";
        }
    }
}
