/*
 * Scrolls a column of background tiles down at one world unit per second, moving the first tile
 * past the last so the column never runs out.
 */
using UnityEngine;
using quavoza;
using System.Collections.Generic;

public class MoveGameBack : MonoBehaviour {
	List<Transform> allBack;
	// Use this for initialization
	public float distanceY;
	private float startX;
	void Start () {
		allBack = new List<Transform> ();
		int childCount = transform.childCount;
		for (int i = 0; i < childCount; i++) {
			// Children must be named gameBack1 to gameBackN, at least two. The first pair sets the
			// spacing, and every tile takes the second tile's x.
			allBack.Add (transform.FindChild("gameBack"+(i+1)));
		}
		distanceY = allBack [1].position.y - allBack [0].position.y;
		startX = allBack [1].position.x;
		for (int i = 1; i < allBack.Count; i++) {
			Vector3 pos = allBack [i].position;
			pos.y = allBack [i - 1].position.y + distanceY;
			pos.x = startX;
			allBack [i].position = pos;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (new Vector3(0, -Time.deltaTime, 0));

		Vector3 screenPos = YXMeshArray.WorldToGUIPoint (YXCanvas.canvas.camera2d, allBack [1].position, true);
		// Once the second tile's GUI y passes the screen height, the first tile moves one spacing
		// past the last tile and goes to the end of the list.
		if (screenPos.y > yxpublic.pheight (false)) {

			Transform topBill = allBack [0];
			Vector3 topPos = topBill.position;
			topPos.y = allBack [allBack.Count - 1].position.y + distanceY;
			topBill.position = topPos;

			allBack.Remove (topBill);
			allBack.Add (topBill);
		}

	}
}
