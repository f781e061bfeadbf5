/*
 * Each frame, this works out the player's race place by comparing straight-line distances to the
 * object tagged "Last" for the player and three opponents. It then publishes that place to static
 * flags, the player's text, PlayerPrefs and one of four order images. Start resolves its
 * references by tag and from posmanobj, which must already be assigned. Update relies on those
 * references and on dinausarscript exposing at least three OpponentsAttackedObj entries and four
 * Orderimages.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SWS
{
    public class OpponentDinausars : MonoBehaviour
    {
        /// <summary>
        /// currentWaypoint and currentLap are only reset by Initialize; nothing else in this class
        /// reads or changes them.
        /// </summary>
        public int currentWaypoint;
        public int currentLap;
        public Transform lastWaypoint;
        public Text posText;
        public PositionManager posMan;
        public GameObject posmanobj;
        public DinausarScript dinausarscript;
        public GameObject dinausarscriptobj;
        public float distanceforposition1;
        public float distanceforposition2;
        public float distanceforposition3;
        public float distanceforposition4;
        /// <summary>
        /// These flags are static, so every instance and any other script share them; each place
        /// branch sets exactly one of them true.
        /// </summary>
        public static bool pos1;
        public static bool pos2;
        public static bool pos3;
        public static bool pos4;
        private static int WAYPOINT_VALUE = 100;
        private static int LAP_VALUE = 10000;
        private void Awake()
        {
        }

        private void Start()
        {
            // Start throws a null reference if no object is tagged "You" or it has no
            // DinausarScript, so Update would then never have its references.
            dinausarscriptobj = GameObject.FindGameObjectWithTag("You");
            dinausarscript = dinausarscriptobj.GetComponent<DinausarScript>();
            posMan = posmanobj.GetComponent<PositionManager>();
            lastWaypoint = GameObject.FindGameObjectWithTag("Last").transform;
            // These first distances use objects tagged "1", "2" and "3"; Update overwrites all
            // four values each frame from OpponentsAttackedObj instead.
            distanceforposition1 = Vector3.Distance(GameObject.FindGameObjectWithTag("You").transform.position, lastWaypoint.transform.position);
            distanceforposition2 = Vector3.Distance(GameObject.FindGameObjectWithTag("1").transform.position, lastWaypoint.transform.position);
            distanceforposition3 = Vector3.Distance(GameObject.FindGameObjectWithTag("2").transform.position, lastWaypoint.transform.position);
            distanceforposition4 = Vector3.Distance(GameObject.FindGameObjectWithTag("3").transform.position, lastWaypoint.transform.position);
        }

        public void Initialize()
        {
            currentWaypoint = 0;
            currentLap = 0;
        }

        private void Update()
        {
            // The player is found again by tag on every frame instead of through the cached
            // dinausarscriptobj.
            distanceforposition1 = Vector3.Distance(GameObject.FindGameObjectWithTag("You").transform.position, lastWaypoint.transform.position);
            // Indexes 0 to 2 must exist in OpponentsAttackedObj, or Update throws every frame.
            distanceforposition2 = Vector3.Distance(dinausarscript.OpponentsAttackedObj[0].transform.position, lastWaypoint.transform.position);
            distanceforposition3 = Vector3.Distance(dinausarscript.OpponentsAttackedObj[1].transform.position, lastWaypoint.transform.position);
            distanceforposition4 = Vector3.Distance(dinausarscript.OpponentsAttackedObj[2].transform.position, lastWaypoint.transform.position);
            // A smaller distance to the final waypoint counts as further ahead; the place is one
            // more than the number of opponents ahead, and a tie goes to the player.
            int ahead = (distanceforposition2 < distanceforposition1 ? 1 : 0) + (distanceforposition3 < distanceforposition1 ? 1 : 0) + (distanceforposition4 < distanceforposition1 ? 1 : 0);
            // ahead can only be 0 to 3, so exactly one of the four branches runs. For example, a
            // player at 40 with opponents at 30, 50 and 35 gives ahead = 2, which is third place.
            if(ahead == 0)
            {
                pos1 = true;
                pos2 = false;
                pos3 = false;
                pos4 = false;
                dinausarscript.posText.text = "1";
                // The place is written to PlayerPrefs on every frame, so the stored value always
                // holds the latest frame's result.
                PlayerPrefs.SetInt("PlayerPosition", 1);
                // Orderimages index is the place minus one; the branch turns the matching image on
                // and the other three off.
                dinausarscript.Orderimages[0].gameObject.SetActive(true);
                dinausarscript.Orderimages[1].gameObject.SetActive(false);
                dinausarscript.Orderimages[2].gameObject.SetActive(false);
                dinausarscript.Orderimages[3].gameObject.SetActive(false);
            }
            if (ahead == 1)
            {
                pos1 = false;
                pos2 = true;
                pos3 = false;
                pos4 = false;
                dinausarscript.posText.text = "2";
                PlayerPrefs.SetInt("PlayerPosition", 2);
                dinausarscript.Orderimages[0].gameObject.SetActive(false);
                dinausarscript.Orderimages[1].gameObject.SetActive(true);
                dinausarscript.Orderimages[2].gameObject.SetActive(false);
                dinausarscript.Orderimages[3].gameObject.SetActive(false);
            }
            if (ahead == 2)
            {
                pos1 = false;
                pos2 = false;
                pos3 = true;
                pos4 = false;
                dinausarscript.posText.text = "3";
                PlayerPrefs.SetInt("PlayerPosition", 3);
                dinausarscript.Orderimages[0].gameObject.SetActive(false);
                dinausarscript.Orderimages[1].gameObject.SetActive(false);
                dinausarscript.Orderimages[2].gameObject.SetActive(true);
                dinausarscript.Orderimages[3].gameObject.SetActive(false);
            }
            if (ahead == 3)
            {
                pos1 = false;
                pos2 = false;
                pos3 = false;
                pos4 = true;
                dinausarscript.posText.text = "4";
                PlayerPrefs.SetInt("PlayerPosition", 4);
                dinausarscript.Orderimages[0].gameObject.SetActive(false);
                dinausarscript.Orderimages[1].gameObject.SetActive(false);
                dinausarscript.Orderimages[2].gameObject.SetActive(false);
                dinausarscript.Orderimages[3].gameObject.SetActive(true);
            }
        }
    }
}
