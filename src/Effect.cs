using UnityEngine;

/// <summary>
/// Spawns short-lived echo copies at this position every startTimeBtwSpawns seconds.
/// </summary>
public class Effect : MonoBehaviour {

	private float timeBtwSpawns;
	public float startTimeBtwSpawns;
	public GameObject echo;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// timeBtwSpawns starts at 0, so the first echo spawns on the first frame.
		if (timeBtwSpawns <= 0) {
			GameObject instance = Instantiate(echo, this.transform.position,Quaternion.identity );
			// Each echo lives 0.5 s, so shorter spawn intervals leave several alive at once.
			Destroy (instance,0.5f);
			timeBtwSpawns = startTimeBtwSpawns;
		} else {
			timeBtwSpawns -= Time.deltaTime;
		}
	}
}
