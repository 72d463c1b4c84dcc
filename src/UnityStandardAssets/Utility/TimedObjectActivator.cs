using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Every entry is scheduled once, from Awake. Each delay is measured from when this component
    /// wakes, not from the previous entry, so entries run in parallel rather than as a chain.
    /// </summary>
    public class TimedObjectActivator : MonoBehaviour
    {
        public Entries entries = new Entries(); // The entries to control. Each of these entries defines an action, an object to apply the action to and a time to apply the action
        
        public enum Action // An enum containing the actions that the Timed Object Activator is able to perform
        {
            Activate,       // activate the targeted object
            Deactivate,     // deactivate the targeted object
            Destroy,        // destroy the targeted object
            ReloadLevel,    // reload the current level (target is ignored)
            Call,
        }

        // A class to store an entry
        [System.Serializable]
        public class Entry
        {
            public GameObject target;   // The object to target
            public Action action;       // The action to take on the object 
            public float delay;         // The time to apply the action
        }


        // A class to store a collection of entries that can be iterated over
        [System.Serializable]
        public class Entries
        {
            public Entry[] entries;     // An array of actions and times to times to apply them
        }


        // Unity methods ========================================================================
        void Awake ()
        {
            // Activate, Deactivate and ReloadLevel entries run as coroutines on this object. If
            // this object is deactivated before their delay passes, they never fire. Destroy
            // entries are scheduled by the engine and still fire.
            foreach (Entry entry in entries.entries) // Iterate through our entries
            {
                switch (entry.action) // Use a switch statement to detect which action the entry is using
                {
                    case Action.Activate:   // If the action is activate, start the activate coroutine
                        StartCoroutine(Activate(entry));
                        break;
                    case Action.Deactivate: // If the action is deactivate, start the deactivate coroutine
                        StartCoroutine(Deactivate(entry));
                        break;
                    case Action.Destroy:    // If the action is destroy, destroy the target after the delay
                        // A target that is null or already destroyed makes Destroy do nothing.
                        Destroy(entry.target, entry.delay); // Here we can simply use Unity's destroy function, as it supports delayed invocation
                        break;
                    case Action.ReloadLevel: // If the action is reload level, start the reload level coroutine
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }

        // Coroutines ========================================================================
        private IEnumerator Activate(Entry entry)
        {            
            yield return new WaitForSeconds(entry.delay); // Wait for the specified delay

            // Activate the target
            entry.target.SetActive(true);
        }


        private IEnumerator Deactivate(Entry entry)
        {
            // Wait for the specified delay
            yield return new WaitForSeconds(entry.delay);

            // Deactivate the target
            entry.target.SetActive(false);
        }


        /// <summary>
        /// Reloads the scene at index 0 of the loaded scenes, found by its path. This is the
        /// current level only when that scene is the first one loaded.
        /// </summary>
        private IEnumerator ReloadLevel(Entry entry)
        {
            // Wait for the specified delay
            yield return new WaitForSeconds(entry.delay);

            // Reload the level
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).path);
        }
    }
}
