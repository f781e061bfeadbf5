/*
 * Drives one chosen animal from on-screen buttons. Start picks the moved object from the stored
 * "Vehicle" preference, and the pointer-down and pointer-up handlers set direction flags and
 * cross-fade animation clips. Each frame, Update moves or turns the object for every flag that is
 * set. Up and Down cancel each other, as do Left and Right.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controls : MonoBehaviour {


	//for vehicles
	public	GameObject horse;  //if for single game empty
	public	GameObject [] dinausarslist;

	/// <summary>
	/// Forward movement in units per second, scaled by frame time in Up.
	/// </summary>
	public	float speed;
	public  float back_speed;
	public	float rotate_angle;
	public	float rotation_speed;
	/// <summary>
	/// Static, so the value is shared by every Controls instance and the rest of the game.
	/// </summary>
	public static bool pointerAttack=false;

	private bool pointerUp=false;
	private bool pointerDown=false;
	private bool pointerLeft=false;
	private bool pointerRight=false;
	public bool onpointerAttackidle;


	public	AudioClip run;
	AudioSource  source;


	public int x;




	void Start () {

		source = GetComponent<AudioSource> ();


		// A "Vehicle" value other than 1, 2 or 3 leaves horse as assigned in the Inspector.
		if (PlayerPrefs.GetInt ("Vehicle") == 1) {
			horse = dinausarslist [0];
		}

		if (PlayerPrefs.GetInt ("Vehicle") == 2) {
			horse = dinausarslist [1];
		}
		if (PlayerPrefs.GetInt ("Vehicle") == 3) {
			horse = dinausarslist [2];
		}




	}






	void Update () {

		// The integer overload excludes the upper bound, so x is 1 or 2 and picks the attack clip.
		x = Random.Range (1, 3);

		GetComponent <AudioSource> ().gameObject.SetActive (true);
		// The flags stay set between frames, so holding a button keeps moving the object until its
		// pointer-up handler clears the flag.
		if (pointerUp) {

			Up ();

		}
		if (pointerDown) {
			Down ();
		}
		if (pointerLeft) {
			Left ();
		}
		if (pointerRight) {
			Right ();
		}
	}





	public void Up()
	{
		horse.transform.Translate(Vector3.forward*Time.deltaTime*speed);
	}
	public 	void Down()
	{

		horse.transform.Translate(Vector3.back*Time.deltaTime*back_speed);
	}
	public 	void Left()
	{

		// Turns by degrees per second times frame time, so with rotate_angle 90 and a 0.02 s frame
		// the object turns 1.8 degrees left and also creeps forward.
		horse.transform.Rotate(Vector3.up,-rotate_angle*Time.deltaTime);
		horse.transform.Translate(Vector3.forward*Time.deltaTime*rotation_speed);

	}
	public void Right()
	{
		horse.transform.Rotate(Vector3.up,rotate_angle*Time.deltaTime);


		horse.transform.Translate(Vector3.forward*Time.deltaTime*rotation_speed);
	}
	// >>////>>////>>////>>// ON POINTER UP////>>///>>////>> //
	public void OnPointerDown_Up()
	{


		horse.GetComponent<Animation>().CrossFade("run");
		pointerUp=true;
		pointerDown = false;
	}
	public void OnPointerUp_Up()
	{


		// Idle plays only when no turn button is held; otherwise the current clip keeps playing.
		if (!pointerLeft && !pointerRight) {
			horse.GetComponent<Animation> ().CrossFade ("idle_01");
		}
		pointerUp=false;
	}



	// >>////>>////>>////>>// ON POINTER DOWN////>>///>>////>> //
	public void OnPointerDown_Down()
	{

		horse.GetComponent<Animation>().CrossFade("walk_back");
		pointerDown=true;
		pointerUp=false;
	}
	public void OnPointerUp_Down()
	{


		if (!pointerLeft && !pointerRight) {
			horse.GetComponent<Animation> ().CrossFade ("idle_01");
		}
		pointerDown=false;
	}

	// >>////>>////>>////>>// ON POINTER LEFT////>>///>>////>> //
	public void OnPointerDown_Left()
	{


		horse.GetComponent<Animation>().CrossFade("walk");
		pointerLeft=true;
		pointerRight = false;
	}
	public void OnPointerUp_Left()
	{
		// Idle plays only when neither Up nor Down is held.
		if (!pointerUp && !pointerDown) {
			horse.GetComponent<Animation> ().CrossFade ("idle_01");
		}
		pointerLeft=false;
	}

	// >>////>>////>>////>>// ON POINTER RIGHT////>>///>>////>> //
	public void OnPointerDown_Right()
	{

		horse.GetComponent<Animation>().CrossFade("walk");
		pointerRight=true;
		pointerLeft = false;
	}
	public void OnPointerUp_Right()
	{

		if (!pointerUp && !pointerDown) {
			horse.GetComponent<Animation> ().CrossFade ("idle_01");
		}
		pointerRight=false;
	}
	// >>////>>////>>////>>// ON POINTER ATTACK////>>///>>////>> //
	public void OnPoointerDown_Attack()
	{
		// Uses the x rolled in the latest Update, so each attack gets either clip by chance.
		if (x == 2) {
			horse.GetComponent<Animation> ().CrossFade ("attack_02");
		}
		if (x == 1) {
			horse.GetComponent<Animation> ().CrossFade ("attack_01");

		}

		pointerAttack = true;
	}


}
