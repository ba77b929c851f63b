/*
 * A table row, laid out for FileHelpers by field order, that gives a Formula an id, an alias and a
 * remark, and evaluates it. Each Evaluate overload passes straight to the Formula. EvaluateToInt
 * rounds the result down and RoundUP rounds it up. Default is a single shared "ERROR" row whose
 * formula is the constant 1.
 */
using System;
using System.Collections.Generic;
using FileHelpers;
using Fenratro.Data.Converter;
using UnityEngine;

namespace Fenratro.Data
{
    /// <summary>
    /// 數值公式, 格式化一段表達式的數值表示法
    /// </summary>
    public class GameFormula : Item
    {
        /// <summary>
        /// Because this instance is static, any change made to it is seen by every caller of
        /// Default.
        /// </summary>
        private static GameFormula defaultFormula = new GameFormula()
        {
            Id = "ERROR",
            Alias = "錯誤",
            Formula = new Formula("1")
        };

        public static GameFormula Default
        {
            get
            {
                return defaultFormula;
            }
        }

        [FileHelpers.FieldOrderAttribute(10)]
        public string Remark
        {
            get
            {
                return this.remark;
            }
            set
            {
                if (string.Equals(this.remark, value))
                {
                    return;
                }
                this.remark = value;
                this.OnPropertyChanged("Remark");
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string remark;

        [FileHelpers.FieldOrderAttribute(20)]
        public string Alias
        {
            get
            {
                return this.alias;
            }
            set
            {
                if (string.Equals(this.alias, value))
                {
                    return;
                }
                this.alias = value;
                this.OnPropertyChanged("Alias");
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string alias;

        [FileHelpers.FieldOrderAttribute(30)]
        [FileHelpers.FieldConverter(typeof(FormulaConverter))]
        public Formula Formula
        {
            get
            {
                return this.formula;
            }
            set
            {
                // Reference comparison: assigning a different Formula object with the same
                // expression still raises Formula.
                if (ReferenceEquals(this.formula, value))
                {
                    return;
                }
                this.formula = value;
                this.OnPropertyChanged("Formula");
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Formula formula;

        /// <summary>
        /// Floors toward negative infinity: 2.7 gives 2 and -2.3 gives -3.
        /// </summary>
        public int EvaluateToInt()
        {
            return Mathf.FloorToInt(Evaluate());
        }

        public float Evaluate()
        {
            // Casting null selects the dictionary overload, whose null branch runs the shared
            // script with no variables.
            return this.Formula.Evaluate((Dictionary<string, int>)null);
        }

        public int EvaluateToInt(Dictionary<string, int> dict)
        {
            return Mathf.FloorToInt(Evaluate(dict));
        }

        public float Evaluate(Dictionary<string, int> dict)
        {
            return this.Formula.Evaluate(dict);
        }

        public int EvaluateToInt(params (string, int)[] args)
        {
            return Mathf.FloorToInt(Evaluate(args));
        }

        /// <summary>
        /// An empty args array also takes the shared-script path; any other call sets variables on
        /// the formula's own script.
        /// </summary>
        public float Evaluate(params (string, int)[] args)
        {
            return this.Formula.Evaluate(args);
        }

        /// <summary>
        /// Rounds up: 2.1 gives 3, and an exact 2.0 stays 2.
        /// </summary>
        public int RoundUP(Dictionary<string, int> dict)
        {
            return Mathf.CeilToInt(Evaluate(dict));
        }
    }
}
