using System;
using System.ComponentModel;
using Fenratro.Data;

namespace Fenratro.Manager
{
    public class RoundManager : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public Round Item { get; set; }
        public int CurrentRound { get; set; }
        public int CurrentYear { get; set; }
        public int CurrentMonth { get; set; }
        public int CurrentRoundOfMonth { get; set; }
        public int CurrentTime { get; set; }
        public int CurrentWeather { get; set; }
        public TimeStage CurrentStage { get; set; }
        public int TotalTime { get; set; }
        public void StartNewGame()
        { throw new NotImplementedException(); }
        public void NextTime()
        { throw new NotImplementedException(); }
        public void NextReoud(TimeType type)
        { throw new NotImplementedException(); }
        public void SetStage(TimeStage stage)
        { throw new NotImplementedException(); }
    }
}
