using System;
using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Components
{
    /// <summary>
    /// A scene's lighting root: of its children named after a TimeType or a WeatherType, only the
    /// ones of the current time and weather stay active.
    /// </summary>
    public class GameEnvironmentSetting : MonoBehaviour
    {
        public void SetEnvironment(TimeType time, WeatherType weather)
        {
            foreach (Transform child in transform)
            {
                if (Enum.IsDefined(typeof(TimeType), child.name))
                    child.gameObject.SetActive(Enum.Parse<TimeType>(child.name) == time);
                else if (Enum.IsDefined(typeof(WeatherType), child.name))
                    child.gameObject.SetActive(Enum.Parse<WeatherType>(child.name) == weather);
            }
        }
    }
}
