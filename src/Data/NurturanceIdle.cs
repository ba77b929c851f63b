using System;
using UnityEngine;

namespace Fenratro.Data
{
    public class NurturanceIdle
    {
        public static string Random()
        { throw new NotImplementedException(); }
    }
}
