/*
 * Holds a start/finish flag and a link to the following checkpoint.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {

	public bool isStartFinish=false;
	public Checkpoint next;

}
