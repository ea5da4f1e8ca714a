/*
 * Shows or hides three referenced objects (coin, tcoin, onigiri) by changing only their y position
 * and keeping x and z. y 3.1 is the shown height and 103.1, 100 units higher, is the hidden one.
 * Other scripts reach the component through the static instance set in Awake.
 */
using UnityEngine;

public class Currency_Control : MonoBehaviour {

    /// <summary>
    /// Each Awake overwrites this, so with several copies it points to the most recently awakened
    /// one.
    /// </summary>
    public static Currency_Control instance;
	public GameObject coin;
	public GameObject tcoin;
	public GameObject onigiri;

	void Awake () {
        instance = this;
	}
	
	void Start () {
	}
	
	void Update () {
	    
	}

    public void DestroyMyself()
    {
        Destroy(gameObject);
    }

	/// <summary>
	/// Moves all three objects at once. The single-object methods below apply the same two heights
	/// to one object each.
	/// </summary>
	public void IsShow(bool isShow)
	{
		if (isShow)
		{
			this.coin.transform.position = new Vector3 (this.coin.transform.position.x, 3.1f, this.coin.transform.position.z);
			this.tcoin.transform.position = new Vector3 (this.tcoin.transform.position.x, 3.1f, this.tcoin.transform.position.z);
			this.onigiri.transform.position = new Vector3 (this.onigiri.transform.position.x, 3.1f, this.onigiri.transform.position.z);
		}
		else
		{
			this.coin.transform.position = new Vector3 (this.coin.transform.position.x, 103.1f, this.coin.transform.position.z);
			this.tcoin.transform.position = new Vector3 (this.tcoin.transform.position.x, 103.1f, this.tcoin.transform.position.z);
			this.onigiri.transform.position = new Vector3 (this.onigiri.transform.position.x, 103.1f, this.onigiri.transform.position.z);
		}
	}

	public void IsShowCoin(bool isShow)
	{
		if (isShow)
		{
			this.coin.transform.position = new Vector3 (this.coin.transform.position.x, 3.1f, this.coin.transform.position.z);
		}
		else
		{
			this.coin.transform.position = new Vector3 (this.coin.transform.position.x, 103.1f, this.coin.transform.position.z);
		}
	}

	public void IsShowTCoin(bool isShow)
	{
		if (isShow)
		{
			this.tcoin.transform.position = new Vector3 (this.tcoin.transform.position.x, 3.1f, this.tcoin.transform.position.z);
		}
		else
		{
			this.tcoin.transform.position = new Vector3 (this.tcoin.transform.position.x, 103.1f, this.tcoin.transform.position.z);
		}
	}

	public void IsShowOnigiri(bool isShow)
	{
		if (isShow)
		{
			this.onigiri.transform.position = new Vector3 (this.onigiri.transform.position.x, 3.1f, this.onigiri.transform.position.z);
		}
		else
		{
			this.onigiri.transform.position = new Vector3 (this.onigiri.transform.position.x, 103.1f, this.onigiri.transform.position.z);
		}
	}

	/// <summary>
	/// Sets the world position of this object itself, not of the three referenced objects.
	/// </summary>
	public void setPosition(Vector3 v3)
	{
		this.gameObject.transform.position = v3;
	}
}
