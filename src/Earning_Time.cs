/*
 * Shows stored earnings and elapsed seconds from player preferences on start; a stored "waqt" of
 * 42 shows "42 Sec".
 */
using UnityEngine;
using UnityEngine.UI;

public class Earning_Time : MonoBehaviour {

	public Text earn;
	public Text time;




	void Start () {


		if(PlayerPrefs.GetInt("cond")==1)
		{


		}else if(PlayerPrefs.GetInt("cond")==2)
		{

	
		}

		int earning = PlayerPrefs.GetInt ("earn");
		earn.text = earning.ToString ();


		int waqt = PlayerPrefs.GetInt ("waqt");

		print (waqt);
		time.text = waqt.ToString () + " " + "Sec";
		
	}
	




}
