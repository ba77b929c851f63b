/*
 * Evaluates a Lua expression string with MoonSharp, loading only the Math core module, by running
 * "return " followed by Expression. Calls without variables share one static script across all
 * formulas. Calls with variables set them as globals on a script that this instance creates on
 * first use and then keeps. Globals persist on that script, so a variable set in one call is still
 * visible to later calls that omit it.
 */
using System.Collections.Generic;
using MoonSharp.Interpreter;

namespace Fenratro.Data
{
    /// <summary>
    /// Lua Value
    /// </summary>
    public class Formula
    {
        private const CoreModules module = CoreModules.Math;

        private static Script _sharedScript = new Script(module);
        private Script _script;

        public static Script SharedScript
        {
            get
            {
                return _sharedScript;
            }
        }

        public string Expression { get; set; }

        public Formula()
        {
            Expression = string.Empty;
        }

        public Formula(string expr)
        {
            Expression = expr;
        }

        public float Evaluate(params (string,int)[] args)
        {
            if (args.Length <= 0)
            {
                return (float)_sharedScript.DoString($"return {Expression}").Number;
            }

            if (_script == null)
                _script = new Script(module);

            for (int i = 0; i < args.Length; ++i)
            {
                _script.Globals.Set(args[i].Item1,DynValue.NewNumber(args[i].Item2));
            }
            // A result that cannot be cast to a number yields 0 instead of throwing.
            double? result = _script.DoString($"return {Expression}").CastToNumber();
            return  result.HasValue ? (float)result.Value : 0 ;
        }

        public float Evaluate(Dictionary<string,int> dict = null)
        {
            if (dict == null)
            {
                return (float)_sharedScript.DoString($"return {Expression}").Number;
            }

            if (_script == null)
                _script = new Script(module);

            foreach (var kvp in dict)
            {
                _script.Globals.Set(kvp.Key,DynValue.NewNumber(kvp.Value));
            }

            double? result = _script.DoString($"return {Expression}").CastToNumber();

            return  result.HasValue ? (float)result.Value : 0 ;
        }
    }
}
