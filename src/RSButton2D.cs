/*
 * Base class for a 2D sprite button: a press over its collider plays a click sound, greys the
 * sprite and calls touchDownButton. The matching mouse-up restores the color and calls
 * touchUpButton only if the pointer is still over the button. Subclasses override the two touch
 * methods, and overrides of Update or OnGUI must call the base to keep this behavior.
 */
using UnityEngine;

public class RSButton2D : MonoBehaviour
{

	bool isTouch;
	AudioSource soundSource;
	AudioClip _soundClip;
	string _soundName;
	public bool isChangeColor;
	[HideInInspector]
	public bool isEnabled=true;

	public string soundName{
		set{
			_soundName = value;
			setButSound(value);
		}
		get{
			return _soundName;
		}
	}

	void Awake ()
	{
		isEnabled = true;
		isTouch = false;

			setButSound ("sound_but_yes");
		isChangeColor = true;

	}

	// Use this for initialization
	public virtual void Start ()
	{
		
	}
	/// <summary>
	/// Each call adds another AudioSource component and points soundSource at the newest one.
	/// </summary>
	void setButSound (string soundName)
	{
		
		_soundClip = Resources.Load (soundName) as AudioClip;
		soundSource = gameObject.AddComponent<AudioSource> ();
		soundSource.clip = _soundClip;
		soundSource.playOnAwake = false;
		
	}

	public virtual  void Update ()
	{
		if (Input.GetButtonDown ("Fire1") && isEnabled) {
			
			Vector2 wp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// A zero-direction ray only tests the point itself, so it returns whatever collider
			// lies under the pointer.
			RaycastHit2D hit = Physics2D.Raycast (wp, Vector2.zero);
			if (hit.transform == transform) {
				isTouch = true;
				
				
				
				soundSource.Play ();
				
				if (isChangeColor) {
					gameObject.GetComponent<SpriteRenderer> ().color = new Color (0.5f, 0.5f, 0.5f);
				}
				
				touchDownButton ();
			
			}
			
		}
		
	}
	public  virtual  void OnGUI ()
	{
		if (Event.current.type == EventType.MouseUp && isTouch) {
			isTouch = false;
			gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f);
			
			Vector2 wp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast (wp, Vector2.zero);
			
			if (hit.transform == transform) {
				
				touchUpButton ();
				
				
			}
			
		
			
			
		}
	}
	public virtual void touchDownButton ()
	{
		
	}

	public virtual  void touchUpButton ()
	{
	}
}
