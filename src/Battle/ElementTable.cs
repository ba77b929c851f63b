using System;
using Fenratro.Data;

namespace Fenratro.Battle
{
    /// <summary>
    /// The five elements' coefficients: each element overcomes the next in Metal, Wood, Earth,
    /// Water, Fire (and Fire overcomes Metal); None neither overcomes nor is overcome.
    /// </summary>
    public class ElementTable
    {
        private static readonly Element[] cycle = { Element.Metal, Element.Wood, Element.Earth, Element.Water, Element.Fire };

        /// <summary>
        /// The coefficient of an attack of the attacker's element on the defender's.
        /// </summary>
        public float this[Element attacker, Element defender] =>
            Overcomes(attacker, defender) ? 1.2f : Overcomes(defender, attacker) ? 0.8f : 1f;

        private static bool Overcomes(Element a, Element b)
        {
            int i = Array.IndexOf(cycle, a);
            return i >= 0 && cycle[(i + 1) % cycle.Length] == b;
        }
    }
}
