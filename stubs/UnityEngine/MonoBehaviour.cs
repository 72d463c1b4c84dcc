// Stand-in for UnityEngine.MonoBehaviour (the Unity engine is not available here): the base of the
// game's scripts. Engine messages (Awake, OnEnable, Start, Update, ...) are found by name.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken, _started, _onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        /// <summary>Stops this script's running coroutines whose iterator method has that name.</summary>
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.MethodName == methodName);

        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }
}
