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

        public float Advantage = 1.2f;
        public float Disadvantage = 0.8f;

        /// <summary>
        /// The coefficient of an attack of the attacker's element on the defender's.
        /// </summary>
        public float this[Element attacker, Element defender] =>
            Overcomes(attacker, defender) ? Advantage : Overcomes(defender, attacker) ? Disadvantage : 1f;

        public static bool Overcomes(Element a, Element b)
        {
            int i = Array.IndexOf(cycle, a);
            return i >= 0 && cycle[(i + 1) % cycle.Length] == b;
        }
    }
}
