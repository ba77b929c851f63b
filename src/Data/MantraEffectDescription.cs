/*
 * Pairs a required mantra level with effect text and turns that text into rich text whose colours
 * show whether the level is met.
 */
using Fenratro.Data.Converter;
using Ninject;
using Newtonsoft.Json;
using System;
using Fenratro.Battle;
using Fenratro.FSM;
using Fenratro.Utility;
using Fenratro.Flow;

namespace Fenratro.Data
{
	public class MantraEffectDescription
	{
        [DisplayName("內功需求等級")]
        public int MantraLevel;

        [DisplayName("內功效果敘述")]
        public string EffectDescription;

        public string GetDescription(int _level)
        {
            //敘述格式：要求居實 加成為:內容
            string[] _parts = this.EffectDescription.Split('：');
            // The text is split at the full-width colon. At or above MantraLevel the heading is
            // gold and the body green; below it both are grey. "A：B" gives heading "A：" and body
            // "B" on the next line.
            if (_level >= this.MantraLevel)
            {
                return $"<color=#F5CE78>{_parts[0]}：</color>\n<color=#00ff00>{_parts[1]}</color>";
            }
            else
            {
                return $"<color=#8A8A8A>{_parts[0]}：\n{_parts[1]}</color>";
            }
        }

        public string GetDescription()
        {
            return EffectDescription;
        }

        public string ToText()
        {
            return $"({MantraLevel}, {EffectDescription})";
        }
    }
}
