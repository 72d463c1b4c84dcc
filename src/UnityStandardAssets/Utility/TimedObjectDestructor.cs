using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectDestructor : MonoBehaviour
    {
        [SerializeField] private bool m_DetachChildren; // Value to detect if we want to detach children
        [SerializeField] private float m_TimeOut = 1.0f; // The time to wait before object destruction


        /// <summary>
        /// The countdown starts when the object wakes, so m_TimeOut must be set before then.
        /// Changing it later has no effect.
        /// </summary>
        private void Awake()
        {
            Invoke("DestroyNow", m_TimeOut); // Destorys the gameobject after a certain time
        }


        private void DestroyNow()
        {
            // Detaching first lets the children survive the destruction of this object.
            if (m_DetachChildren)
            {
                transform.DetachChildren(); // Detatches children from parent
            }
            DestroyObject(gameObject); // Destorys gameObject
        }
    }
}
