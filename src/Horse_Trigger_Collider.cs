/*
 * Keeps a score from physics collisions, plays a sound for each kind of hit and drives the mission
 * interface. Start hides the canvas, brings it back 1.5 seconds later through the animation
 * coroutine, and plays the ehh clip. Each hit on a Blast or Destroy object adds its points, and
 * once the score reaches mission_points the canvas child at index 10 is shown and controls are
 * turned off. Update copies the score to the text and to PlayerPrefs every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Horse_Trigger_Collider : MonoBehaviour
{

    public GameObject controls;
    public GameObject canvas;
    public Text score_text;
    public int mission_points;
    public int car_score;
    public int wood_score;

    public float vol;
    public AudioClip blast;
    public AudioClip wood;
    public AudioClip wall;
    public AudioClip ehh;

    int score;
    AudioSource source;
    bool waiting;
    void Awake()
    {

        // Awake runs before Start, so source is set before Start plays a clip through it.
        source = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {


        canvas.gameObject.SetActive(false);
        StartCoroutine("animation");
        source.PlayOneShot(ehh, vol);



    }

    // Update is called once per frame
    void Update()
    {
        score_text.text = score.ToString();

        // Writing each frame means the saved "earn" value always matches the latest score.
        PlayerPrefs.SetInt("earn", score);
    }
    void OnCollisionEnter(Collision col)
    {
        print(col.gameObject.tag);
        if (col.gameObject.tag == "Blast")
        {
            // Retagging to Free means a later contact with the same object matches no scoring tag,
            // so each object scores only once.
            col.gameObject.tag = "Free";
            col.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            source.PlayOneShot(blast, vol);
            Destroy(col.gameObject, 7);

            score = score + car_score;

            // Example: with mission_points 30 and car_score 10, the third car hit brings score to
            // 30 and meets the test; every scoring hit after that repeats these steps.
            if (score >= mission_points)
            {
                PlayerPrefs.SetInt("cond", 2);
                canvas.transform.GetChild(10).gameObject.SetActive(true);
                controls.SetActive(false);

            }

            // waiting keeps at most one wait coroutine running. It clears one second after the hit
            // that set it.
            if (!waiting)
            {
                waiting = true;

                StartCoroutine("wait");
            }
        }


        if (col.gameObject.tag == "Destroy")
        {
            col.gameObject.tag = "Free";
            col.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            source.PlayOneShot(wood, vol);
            Destroy(col.gameObject, 7);

            score = score + wood_score;

            if (score >= mission_points)
            {
                PlayerPrefs.SetInt("cond", 2);
                canvas.transform.GetChild(10).gameObject.SetActive(true);
                controls.SetActive(false);

            }

            if (!waiting)
            {
                waiting = true;

                StartCoroutine("wait");
            }
        }

        if (col.gameObject.tag == "Wall")
        {
            source.PlayOneShot(wall, vol);
        }
        // Only "cond" is set here; the canvas and controls are left as they are.
        if (col.gameObject.tag == "fankari")
        {
            PlayerPrefs.SetInt("cond", 1);

        }

    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(1f);
        waiting = false;

    }
    IEnumerator animation()
    {
        yield return new WaitForSeconds(1.5f);
        canvas.gameObject.SetActive(true);
    }

    IEnumerator game_over()
    {
        yield return new WaitForSeconds(2.5f);

    }
}
