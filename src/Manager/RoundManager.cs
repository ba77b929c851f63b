using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Fenratro.Data;
using MessagePack;

namespace Fenratro.Manager
{
    /// <summary>
    /// The calendar: rounds run from 1, four to a month and twelve months to a year; each round's
    /// day goes from Day to Night. TotalTime counts every step of time. Every change raises
    /// PropertyChanged. Item is the Round row of the current round (id: the round number).
    /// </summary>
    public class RoundManager : INotifyPropertyChanged
    {
        public const int RoundsPerMonth = 4;
        public const int MonthsPerYear = 12;

        private int currentRound;
        private int currentYear;
        private int currentMonth;
        private int currentRoundOfMonth;
        private int currentTime;
        private int currentWeather;
        private TimeStage currentStage;
        private int totalTime;

        public event PropertyChangedEventHandler PropertyChanged;

        [IgnoreMember]
        public Round Item => Game.Data.Get<Round>(CurrentRound.ToString());

        public int CurrentRound { get => currentRound; set => Set(ref currentRound, value); }
        public int CurrentYear { get => currentYear; set => Set(ref currentYear, value); }
        public int CurrentMonth { get => currentMonth; set => Set(ref currentMonth, value); }
        public int CurrentRoundOfMonth { get => currentRoundOfMonth; set => Set(ref currentRoundOfMonth, value); }

        /// <summary>
        /// A TimeType value.
        /// </summary>
        public int CurrentTime { get => currentTime; set => Set(ref currentTime, value); }

        /// <summary>
        /// A WeatherType value, from the round's row.
        /// </summary>
        public int CurrentWeather { get => currentWeather; set => Set(ref currentWeather, value); }

        public TimeStage CurrentStage { get => currentStage; set => Set(ref currentStage, value); }
        public int TotalTime { get => totalTime; set => Set(ref totalTime, value); }

        /// <summary>
        /// Round 1, in its Begin stage, at Day.
        /// </summary>
        public void StartNewGame()
        {
            TotalTime = 0;
            SetRound(1, TimeType.Day);
            CurrentStage = TimeStage.Begin;
        }

        /// <summary>
        /// Day moves on to Night; Night is the last time of a round.
        /// </summary>
        public void NextTime()
        {
            if (CurrentTime >= (int)TimeType.Night)
                return;
            CurrentTime++;
            TotalTime++;
        }

        /// <summary>
        /// Starts the next round at the time type.
        /// </summary>
        public void NextRound(TimeType type)
        {
            TotalTime++;
            SetRound(CurrentRound + 1, type);
        }

        public void SetStage(TimeStage stage)
        {
            CurrentStage = stage;
        }

        private void SetRound(int round, TimeType type)
        {
            CurrentYear = (round - 1) / (RoundsPerMonth * MonthsPerYear) + 1;
            CurrentMonth = (round - 1) / RoundsPerMonth % MonthsPerYear + 1;
            CurrentRoundOfMonth = (round - 1) % RoundsPerMonth + 1;
            CurrentTime = (int)type;
            CurrentRound = round;
            CurrentWeather = (int)(Item?.WeatherType ?? WeatherType.Sunny);
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
