using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.Flow;
using Fenratro.Utility;
using UnityEngine;
using Fenratro.UI;

namespace Fenratro.FSM.Battle
{
}
