using System;
using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Components
{
    public class GameEnvironmentSetting : MonoBehaviour
    {
        public void SetEnvironment(TimeType time, WeatherType weather)
        { throw new NotImplementedException(); }
    }
}
