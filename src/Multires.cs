using UnityEngine;

public class Multires : MonoBehaviour {
	private float x,y;
	private SpriteRenderer render;
	// Use this for initialization
	void Start () {
		x = 800.0f;
		y = 480.0f;

		float xSize = Screen.width;
		float ySize = Screen.height;

		Screen.orientation = ScreenOrientation.LandscapeLeft;

		render = GetComponent<SpriteRenderer>();

		Vector3 ds = Camera.main.WorldToScreenPoint(render.transform.localScale);

		float sctemp = transform.localScale.x;
		float sctempy = transform.localScale.y;

		// Divides by the 800x480 design ratio and multiplies by the screen ratio; on 1280x720,
		// scale 1 becomes 0.6*1.78, about 1.07.
		float myscale = ((sctemp*480)/800)*((xSize / ySize));
		float myscaley = ((sctempy*800)/480)*((xSize / ySize));


		transform.localScale=new Vector3(myscale, transform.localScale.y, transform.localScale.z);
		// Position x gets the same factor so the sprite keeps its relative place after widening.
		float temp = ((transform.localPosition.x)*480)/(800)*((xSize / ySize));

		transform.localPosition=new Vector3(temp,transform.localPosition.y,transform.localPosition.z);
	}
}
