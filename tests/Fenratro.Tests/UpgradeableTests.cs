/*
 * Checks the level and experience rules of Upgradeable and UpgradeableProperty using constructor
 * arguments and experience amounts whose results are known.
 */
using Fenratro.Data;
using Xunit;

namespace Fenratro.Tests
{
    public class UpgradeableTests
    {
        [Fact]
        public void SurplusExperienceCarriesAcrossLevels()
        {
            // Going by the deficit test, level 1 needs 56 experience. The start of 50 plus 84
            // gives 134, which passes 56 and then 64, leaving 14 at level 3.
            var upgradeable = new Upgradeable(1, 50, 100, 1, 5, 50);

            upgradeable.AddExp(20 + 64);

            Assert.Equal(3, upgradeable.Level);
            Assert.Equal(14, upgradeable.Exp);
            Assert.Equal(74, upgradeable.MaxExp);
        }

        [Fact]
        public void DeficitBorrowsFromLowerLevelsAndFloorsAtLevelOne()
        {
            var upgradeable = new Upgradeable(2, 10, 100, 1, 5, 50);

            // Ten minus twenty drops to level 1 and borrows level 1's 56, giving 46. A deficit
            // larger than everything left stops at level 1 with 0.
            upgradeable.AddExp(-20);
            Assert.Equal(1, upgradeable.Level);
            Assert.Equal(46, upgradeable.Exp);

            upgradeable.AddExp(-1000);
            Assert.Equal(1, upgradeable.Level);
            Assert.Equal(0, upgradeable.Exp);
        }

        [Fact]
        public async System.Threading.Tasks.Task LevelIsCappedAtMaxLevel()
        {
            var upgradeable = new Upgradeable(1, 0, 3, 1, 5, 50);

            // The third constructor argument caps the level at 3, and asking for max experience
            // above the cap gives 0.
            upgradeable.SetLevel(10);

            Assert.Equal(3, upgradeable.Level);
            Assert.Equal(0, upgradeable.GetMaxExpByLevel(4));

            var unbounded = new Upgradeable();
            // Run on another task with a one-second timeout, so a loop that never ends fails the
            // test instead of hanging it; a default Upgradeable only collects the experience.
            await System.Threading.Tasks.Task.Run(() => unbounded.AddExp(5)).WaitAsync(System.TimeSpan.FromSeconds(1));
            Assert.Equal((0, 5), (unbounded.Level, unbounded.Exp));
        }

        [Fact]
        public void UpgradeablePropertyCostsHundredPerLevel()
        {
            // 90 plus 215 is 305, which buys three levels at 100 each (5 to 8) with 5 left over.
            // Value is the level plus Extra, 8 + 3 = 11, and a clone starts with Extra at 0.
            var property = new UpgradeableProperty(5, 90, 10000);

            property.AddExp(215);
            property.Extra = 3;

            Assert.Equal(8, property.Level);
            Assert.Equal(5, property.Exp);
            Assert.Equal(11, property.Value);
            Assert.Equal(0, property.Clone().Extra);
        }
    }
}
