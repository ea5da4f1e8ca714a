/*
 * Advances the attached ParticleSystem by real elapsed time each frame, so it plays regardless of
 * time scale, and destroys the object once deleteTime seconds of real time have passed.
 */
using UnityEngine;

public class ParticaleAnimator : MonoBehaviour
{

	private double lastTime;
	private ParticleSystem particle;
	public float deleteTime=3.0f;
	void Awake(){
		particle = GetComponent<ParticleSystem> ();
	}
	void Start ()
	{
		lastTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float sTime=Time.realtimeSinceStartup-(float)lastTime;

		particle.Simulate(sTime,true,false);
		lastTime=Time.realtimeSinceStartup;
		deleteTime-=sTime;

		if (deleteTime < 0) {
			Destroy (gameObject);
		}



	}
}
