/*
 * Checks table formulas fm0001 and fm0002 and bare Formula objects: evaluation with named
 * variables, rounding to int, and variables a formula keeps between runs.
 */
using System.Collections.Generic;
using Fenratro.Data;
using Fenratro.Resource;
using Xunit;

namespace Fenratro.Tests
{
    public class DataFormulaTests
    {
        private readonly DataProvider data = new DataProvider(new ResourceProvider());

        [Fact]
        public void TableFormulasRunWithTheirVariables()
        {
            GameFormula damage = data.Get<GameFormula>("fm0001");

            // fm0001 is math.max(1, Attack * 1.5 - Defense). So 15 - 5 = 10; 3 - 9 = -6, raised to
            // 1; 16.5 - 5 = 11.5, rounded up to 12.
            Assert.Equal(10f, damage.Evaluate(("Attack", 10), ("Defense", 5)));
            Assert.Equal(1, damage.EvaluateToInt(new Dictionary<string, int> { ["Attack"] = 2, ["Defense"] = 9 }));
            Assert.Equal(12, damage.RoundUP(new Dictionary<string, int> { ["Attack"] = 11, ["Defense"] = 5 }));
            Assert.Equal("math.max(1, Attack * 1.5 - Defense)", damage.Formula.Expression);
        }

        [Fact]
        public void WithoutVariablesTheSharedScriptRuns()
        {
            GameFormula half = data.Get<GameFormula>("fm0002");

            Assert.Equal(3.5f, half.Evaluate());
            // EvaluateToInt rounds down, not toward zero: 3.5 gives 3 and -2.3 gives -3.
            Assert.Equal(3, half.EvaluateToInt());
            Assert.Equal(-3, new GameFormula { Formula = new Formula("-2.3") }.EvaluateToInt());
            Assert.Equal(1, GameFormula.Default.EvaluateToInt());
        }

        [Fact]
        public void AFormulasOwnScriptKeepsItsVariablesBetweenRuns()
        {
            var formula = new Formula("a + b");

            Assert.Equal(3f, formula.Evaluate(("a", 1), ("b", 2)));
            // b keeps its earlier value 2, so 10 + 2 = 12; a text result evaluates to 0.
            Assert.Equal(12f, formula.Evaluate(("a", 10)));
            Assert.Equal(0f, new Formula("'text'").Evaluate(("a", 1)));
        }
    }
}
