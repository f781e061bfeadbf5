using UnityEngine;

public class CarGUI : MonoBehaviour {

	public GameObject wrongwayimg;
	private CarRaceControl carRaceControl;
	
	// Use this for initialization
	void Start () {
		carRaceControl= GetComponent<CarRaceControl>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// The image is updated only after the first waypoint and before finishing. After the
		// finish it keeps its last state.
		if(carRaceControl.waypointsPassed >0 && carRaceControl.state != RaceState.FINISHED)
		{
			if(carRaceControl.WrongWay)
			{
				wrongwayimg.SetActive(true);
			}
			else
			{
				wrongwayimg.SetActive(false);
			}
		}
	}
}
