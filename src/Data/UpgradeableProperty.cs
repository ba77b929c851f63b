/*
 * Adds an extra bonus on top of an Upgradeable level and exposes Value as Level plus Extra.
 */
using Fenratro.Flow;
using Fenratro.Utility;
using Newtonsoft.Json;
using System;

namespace Fenratro.Data
{
	[Serializable]
	public class UpgradeableProperty : Upgradeable
	{
		int _extra;
		[JsonIgnore]
		[Filter]
		public int Extra
		{

			get => _extra;
			set
			{
				if (_extra == value) return;
				_extra = value;
				// Value is derived from Extra, so a change to Extra notifies for Value too. Level
				// 3 with Extra 2 gives Value 5.
				OnPropertyChanged(nameof(Value));
				OnPropertyChanged(nameof(Extra));
			}
		}

		[Filter]
		[JsonIgnore]
		public int Value => Level + Extra;


		public UpgradeableProperty()
		{
			Extra = 0;
		}
		public UpgradeableProperty(int level, int exp, int maxlevel):base(level, exp, maxlevel, 1, 5, 50)
        {
			Extra = 0;
		}

		public UpgradeableProperty Clone()
        {
			// The clone keeps level, experience and cap but starts with Extra at 0.
			return new UpgradeableProperty(Level,Exp,MaxLevel);
        }

		public override int GetMaxExpByLevel(int level)
		{
			// Every level needs the same amount of experience, 100.
			return 100;
		}
	}
}
