/*
 * Forwards a click to the LevelSelection component that Start fetches from the assigned camera
 * object.
 */
using UnityEngine;

public class LevelSelectionButton : MonoBehaviour {
    public GameObject maincamera;
    LevelSelection levelSelectionObj;
    void Start () {

        levelSelectionObj = maincamera.GetComponent<LevelSelection>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void GetName()
    {
        // This object's name serves as the level identifier.
        levelSelectionObj.LoadLevel(gameObject.name);
       

    }

}
