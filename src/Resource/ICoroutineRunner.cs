using System.Collections;
using UnityEngine;

namespace Fenratro.Resource
{
    /// <summary>
    /// What runs coroutines for objects that are not behaviours.
    /// </summary>
    public interface ICoroutineRunner
    {
        Coroutine StartCoroutine(IEnumerator routine);
    }
}
