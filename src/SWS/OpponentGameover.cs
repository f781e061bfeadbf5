using UnityEngine;

namespace SWS
{
    /// <summary>
    /// Sits on each opponent. endpos is static: it tells DinausarScript that an opponent has
    /// reached the end point first.
    /// </summary>
    public class OpponentGameover : MonoBehaviour
    {
        public static bool endpos;

        void Start()
        {
            endpos = false;
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "EndPoint")
            {
                endpos = true;
            }
        }
    }
}
