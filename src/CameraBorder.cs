/*
 * Works out the horizontal limits from the background layout, a quarter page past each end, and
 * gives them to the camera follower and the hero mover.
 */
using UnityEngine;

public class CameraBorder : MonoBehaviour {
	public CameraFollow follow;
	public BgController bgCon;
	public HeroMove heroMove;

	void Start () {
		// Example: bgDis 20 and bgPage 2 give borders -5 and 25.
		float leftBorder = - bgCon.bgDis / 4;
		float rightBoder = bgCon.bgDis * (bgCon.bgPage - 1) + bgCon.bgDis / 4;
		float height = Camera.main.orthographicSize;
		float width = height * Screen.width / Screen.height;

		//设置移动边框
		if (rightBoder - leftBorder < width * 2) {
			// When the span is less than the visible width, the camera cannot scroll, so both
			// limits sit on the midpoint, which is 10 in that example.
			follow.maxXAndY = new Vector2 ((leftBorder + rightBoder) / 2, 0);
			follow.minXAndY = new Vector2 ((leftBorder + rightBoder) / 2, 0);
		} else {
			follow.maxXAndY = new Vector2 (rightBoder - width, 0);
			follow.minXAndY = new Vector2 (leftBorder + width, 0);
		}

		//设置player左右两个边界
		heroMove.minX = leftBorder;
		heroMove.maxX = rightBoder;
	}


}
