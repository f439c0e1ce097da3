using System.Collections;
using UnityEngine;


namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        public Entries entries = new Entries();


        /// <summary>
        /// Everything is scheduled once here, so the delays count from Awake, and entries changed
        /// later are not picked up.
        /// </summary>
        private void Awake()
        {
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        // Coroutines stop if this object is deactivated or destroyed before the
                        // delay ends, so that entry never fires.
                        StartCoroutine( Activate(entry) );
                        break;
                    case Action.Deactivate:
                        StartCoroutine( Deactivate(entry) );
                        break;
                    case Action.Destroy:
                        // Destroy takes the delay itself, so no coroutine is needed here.
                        Destroy(entry.target, entry.delay);
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine( ReloadLevel(entry) );
                        break;
                }
            }
        }


        private IEnumerator Activate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }


        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }


        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // Reloading the scene runs Awake again, so the whole schedule starts over.
            Application.LoadLevel(Application.loadedLevel);
        }


        /// <summary>
        /// Delay is in seconds; target must be set for every action except ReloadLevel.
        /// </summary>
        [System.Serializable]
        public class Entry
        {
            public GameObject target; // the game object to target

            public Action action; // the action to perform on the target

            public float delay; // the delay before invoking the action
        }

        public enum Action
        {
            Activate, // activate the target object
            Deactivate, // deactivate the target object
            Destroy, // destroy the target object
            ReloadLevel, // reload the current scene
            Call, // invoke the specified method
        }

        [System.Serializable]
        public class Entries
        {
            public Entry[] entries; // Entries selectable in inspector view
        }
    }
}
