using UnityEngine;

public enum RaceState { RACING, FINISHED }

/// <summary>
/// Counts the checkpoints that the vehicle passes in chain order, from the one set in the scene,
/// and finishes the race at the start/finish line.
/// </summary>
public class CarRaceControl : MonoBehaviour {

	public Checkpoint currentWaypoint;
	public int waypointsPassed;
	public RaceState state;

	void OnTriggerEnter (Collider other)
	{
		// Only the checkpoint due next counts; one reached out of order is passed over.
		if (state != RaceState.FINISHED && other.GetComponent<Checkpoint> () == currentWaypoint) {
			waypointsPassed++;
			if (currentWaypoint.isStartFinish) {
				state = RaceState.FINISHED;
			}
			currentWaypoint = currentWaypoint.next;
		}
	}

	public bool WrongWay
	{
		get
		{
			// More than 90 degrees away from the checkpoint due next.
			return Vector3.Dot (transform.forward, currentWaypoint.transform.position - transform.position) < 0.0f;
		}
	}
}
