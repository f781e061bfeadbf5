/*
 * Runs the player side of a race. Start looks up checkpoints, HUD components and three opponents
 * by tag. Each frame it shows the wrong-way image and measures the distance to each opponent. If
 * an active opponent is within 3 units, it shows the attack button, and a pending
 * Controls.pointerAttack makes that opponent play its death animation. Trigger entries count
 * checkpoints and settle the end-of-race state. GetDistance gives a progress score for ranking.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SWS
{
    public class DinausarScript : MonoBehaviour
    {
        public HudCameraScript hudscript;
        public GameObject hudobj;
        public GameObject wrongwayimg;
        private CarRaceControl carRaceControl;
        /// <summary>
        /// In GetDistance one lap outweighs fewer than 100 waypoints, and one waypoint outweighs
        /// any distance under 100 units.
        /// </summary>
        private static int WAYPOINT_VALUE = 100;
        private static int LAP_VALUE = 10000;
        public Checkpoint currentWaypoint;
        public int waypointsPassed;
        public int currentWaypointint;
        public int currentLap;
        public Transform lastWaypoint;
        public Text posText;
        public PositionManager posMan;
        public GameObject[] OpponentsAttackedObj;
        public float AttackRange;
        public float AttackRange1;
        public float AttackRange2;
        public static bool Attacked;
        public GameObject[] Orderimages;

        // Use this for initialization
        void Start()
        {
            // Clearing the shared flag first keeps an earlier press from killing an opponent as
            // soon as one comes in range.
            Controls.pointerAttack = false;
            currentWaypointint = 0;
            currentLap = 0;
            currentWaypoint = GameObject.FindGameObjectWithTag("Last").GetComponent<Checkpoint>();
            hudscript = hudobj.GetComponent<HudCameraScript>();
            posMan = hudobj.GetComponent<PositionManager>();
            lastWaypoint = GameObject.FindGameObjectWithTag("Current").transform;
            // FindGameObjectWithTag returns null when no object has the tag, and Update then fails
            // on that entry; the array also needs at least three slots.
            OpponentsAttackedObj[0] = GameObject.FindGameObjectWithTag("1");
            OpponentsAttackedObj[1] = GameObject.FindGameObjectWithTag("2");
            OpponentsAttackedObj[2] = GameObject.FindGameObjectWithTag("3");
        }

        // Update is called once per frame
        void Update()
        {
            // Until the first checkpoint is passed, the wrong-way image keeps whatever state it
            // already had.
            if (waypointsPassed > 0)
            {
                if (WrongWay)
                {
                    wrongwayimg.SetActive(true);
                }
                else
                {
                    wrongwayimg.SetActive(false);
                }
            }
            AttackRange = Vector3.Distance(gameObject.transform.position, OpponentsAttackedObj[0].transform.position);
            AttackRange1 = Vector3.Distance(gameObject.transform.position, OpponentsAttackedObj[1].transform.position);
            AttackRange2 = Vector3.Distance(gameObject.transform.position, OpponentsAttackedObj[2].transform.position);
            // Because of the else-if chain, only the first opponent in index order that is in
            // range counts. Example: with opponent 0 at 5 units and opponent 1 at 2 units, the
            // second branch runs. The activeSelf test keeps an opponent hidden by death from
            // bringing the button back.
            if (AttackRange < 3.0f && OpponentsAttackedObj[0].activeSelf)
            {
                hudscript.AttackButton.SetActive(true);


                if (Controls.pointerAttack)
                {
                    OpponentsAttackedObj[0].GetComponent<Animation>().playAutomatically = false;
                    OpponentsAttackedObj[0].GetComponent<Animation>().Play("death");
                    OpponentsAttackedObj[0].GetComponent<splineMove>().enabled = false;
                    // The delay lets the death animation play before the opponent is hidden. Until
                    // then it is still active and in range, so the button stays on, and clearing
                    // pointerAttack stops that single press from firing again.
                    Invoke("death", 1.5f);
                    Controls.pointerAttack = false;
                }
            }
            else if (AttackRange1 < 3.0f && OpponentsAttackedObj[1].activeSelf)
            {
                hudscript.AttackButton.SetActive(true);
                if (Controls.pointerAttack)
                {
                    OpponentsAttackedObj[1].GetComponent<Animation>().playAutomatically = false;
                    OpponentsAttackedObj[1].GetComponent<Animation>().Play("death");
                    OpponentsAttackedObj[1].GetComponent<splineMove>().enabled = false;
                    Invoke("death1", 1.5f);
                    Controls.pointerAttack = false;
                }


            }
            else if (AttackRange2 < 3.0f && OpponentsAttackedObj[2].activeSelf)
            {
                hudscript.AttackButton.SetActive(true);
                if (Controls.pointerAttack)
                {
                    OpponentsAttackedObj[2].GetComponent<Animation>().playAutomatically = false;
                    OpponentsAttackedObj[2].GetComponent<Animation>().Play("death");
                    OpponentsAttackedObj[2].GetComponent<splineMove>().enabled = false;
                    Invoke("death2", 1.5f);
                    Controls.pointerAttack = false;
                }
            }
            else
            {
                hudscript.AttackButton.SetActive(false);
            }

        }

        void OnTriggerEnter(Collider other)
        {
            // Any collider with a Checkpoint counts, and entering the same one again counts again.
            if (other.GetComponent<Checkpoint>() != null)
            {
                waypointsPassed++;
            }
            if (other.gameObject.tag == "EndPoint")
            {
                if (OpponentGameover.endpos == true)
                {
                    hudscript.gameOver = true;
                    hudscript.endPosition = false;
                    hudscript.levelfaileddialog.SetActive(true);

                    // These tests are separate, so if more than one flag is true the last match
                    // wins. Example: with pos2 and pos4 both true, the text ends as "4".
                    if (OpponentDinausars.pos1 == true)
                    {
                        hudscript.gameoverfailedpos.text = "1";
                    }
                    if (OpponentDinausars.pos2 == true)
                    {
                        hudscript.gameoverfailedpos.text = "2";
                    }
                    if (OpponentDinausars.pos3 == true)
                    {
                        hudscript.gameoverfailedpos.text = "3";
                    }
                    if (OpponentDinausars.pos4 == true)
                    {
                        hudscript.gameoverfailedpos.text = "4";
                    }
                }
                else
                {
                    hudscript.endPosition = true;
                    hudscript.gameOver = false;
                }
            }

        }

        public float GetDistance()
        {
            // Example: 12 units from lastWaypoint with currentWaypointint 3 and currentLap 1 gives
            // 12 + 300 + 10000 = 10312.
            return (transform.position - lastWaypoint.position).magnitude + currentWaypointint * WAYPOINT_VALUE + currentLap * LAP_VALUE;
        }
        private void death()
        {

            OpponentsAttackedObj[0].gameObject.SetActive(false);
        }

        private void death1()
        {

            OpponentsAttackedObj[1].gameObject.SetActive(false);
        }

        private void death2()
        {

            OpponentsAttackedObj[2].gameObject.SetActive(false);
        }
        public bool WrongWay
        {
            get
            {
                Vector3 dirToCurrWay = currentWaypoint.transform.position - transform.position;

                // A negative dot product means the checkpoint lies more than 90 degrees from the
                // car's facing. At exactly 90 degrees the result is 0, so WrongWay is false.
                if (Vector3.Dot(transform.forward, dirToCurrWay) < 0.0f)
                {
                    return true;
                }
                else return false;
            }
        }
    }
}
