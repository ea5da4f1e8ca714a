/*
 * Stops this object's particle system, children included, once effectDuration seconds have passed
 * since enabling, and disables any CFX_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	void OnEnable()
	{
		this.currentTime = this.effectDuration;
	}

	void Update()
	{
		// Once the countdown reaches zero it stays spent, so Stop runs once per enable.
		if (this.currentTime > 0f)
		{
			this.currentTime -= Time.deltaTime;
			if (this.currentTime <= 0f)
			{
				base.GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate component = base.gameObject.GetComponent<CFX_Demo_Translate>();
				if (component != null)
				{
					component.enabled = false;
				}
			}
		}
	}

	private float currentTime;

	public float effectDuration = 2.5f;
}
