using UnityEngine;

/// <summary>
/// On "HearMoveCon", the hero's parent: gives the hero its stats from the save at the start,
/// walks it left or right at heroSpeed between minX and maxX while a move button is held, keeps
/// the flags the hero scripts share, and picks up the drops it touches.
/// </summary>
public class HeroMove : MonoBehaviour {
	public GameObject player;
	public PreviewPoint previewPoint;

	[HideInInspector]
	public int heroSpeed;
	[HideInInspector]
	public float minX, maxX;
	/// <summary>
	/// "left", "right" or "sta".
	/// </summary>
	[HideInInspector]
	public string moveMode = "sta";
	[HideInInspector]
	public bool isHear03Hide;
	/// <summary>
	/// Set when the hero falls back into defence or dies; it walks no more.
	/// </summary>
	[HideInInspector]
	public bool isDef;

	private Animator anim;

	void Start () {
		anim = player.GetComponent<Animator> ();
		HeroData hero = GameLoader.instance.saveData.Hero;
		player.GetComponent<HeroController> ().setHeroData (hero.ATK, hero.HP, hero.Speed, hero.Recovery, hero.CDTime);
	}

	public void setMove(bool isLeft, bool isMove){
		if (!isMove) {
			moveMode = "sta";
			anim.SetTrigger ("sta");
		} else if (isLeft) {
			moveMode = "left";
			anim.SetTrigger ("go_back");
		} else {
			moveMode = "right";
			anim.SetTrigger ("go_forward");
		}
	}

	void Update () {
		if (isDef || moveMode == "sta" || Goal_A_Battlefield.instance.isGameStop) {
			return;
		}
		float x = transform.position.x + (moveMode == "left" ? -heroSpeed : heroSpeed) * Time.deltaTime;
		transform.position = new Vector3 (Mathf.Clamp (x, minX, maxX), transform.position.y, transform.position.z);
		previewPoint.setPointX (transform.position.x);
	}

	/// <summary>
	/// The drop's counts go to the battle's pick counters (a rune or reel keeps its id), it plays
	/// its sound and is gone soon after.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) {
		DropController drop = other.GetComponent<DropController> ();
		if (drop == null || player == null) {
			return;
		}
		Goal_A_Battlefield goal = Goal_A_Battlefield.instance;
		goal.pickCoinB += drop.coinB;
		goal.pickCoinT += drop.coinT;
		if (drop.rune != 0) {
			goal.pickRune = drop.rune;
		}
		if (drop.reel != 0) {
			goal.pickReel = drop.reel;
		}
		drop.eatMus.Play ();
		drop.anim.SetTrigger ("eat");
		other.enabled = false;
		Destroy (drop.gameObject, 0.5f);
	}
}
