using UnityEngine;

public class J_Message : MonoBehaviour {
    public GameObject[] alltoys;  // 5個玩具Array
    private GameObject toy;    //玩具(已經Instantiate之後的object)

    // Use this for initialization
    void Start () {
        // Instantiate角色替換目錄中的玩具
        toy = (GameObject)Instantiate(alltoys[J_ToyStar.role_Toy], new Vector3(0, -1.4f, 4), Quaternion.identity);  //玩具
        // Parenting this object to the spawned toy makes it follow the toy's spin, so the toy must
        // be created first.
        gameObject.transform.parent = toy.transform;  //玩具轉起來，j_message也會轉
    }

	// Update is called once per frame
	void Update () {
    }

    /// <summary>
    /// Destroying the message also removes the toy it spawned.
    /// </summary>
    void OnDestroy()
    {
        //轉完畢，取得獎品訊息後，刪除自身及玩具
        Destroy(toy);
    }
}
