/*
 * Once, in Start, stretches this sprite's x scale and x position by the screen's aspect ratio
 * relative to an 800x480 design.
 */
using UnityEngine;

public class Multires : MonoBehaviour {
	private float designWidth,designHeight;
	private SpriteRenderer render;
	// Use this for initialization
	void Start () {
		designWidth = 800.0f;
		designHeight = 480.0f;

		float xSize = Screen.width;
		float ySize = Screen.height;

		Screen.orientation = ScreenOrientation.LandscapeLeft;

		render = GetComponent<SpriteRenderer>();

		Vector3 ds = Camera.main.WorldToScreenPoint(render.transform.localScale);

		// Example: an x scale of 1 on a 1920x1080 screen gives 1*480/800*1.778, about 1.07.
		float scaleX = ((transform.localScale.x*designHeight)/designWidth)*(xSize / ySize);


		transform.localScale=new Vector3(scaleX, transform.localScale.y, transform.localScale.z);
		float positionX = ((transform.localPosition.x)*designHeight)/(designWidth)*(xSize / ySize);

		transform.localPosition=new Vector3(positionX,transform.localPosition.y,transform.localPosition.z);
	}
}
