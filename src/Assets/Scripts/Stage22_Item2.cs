/*
 * Drag handler for the hair item. Dropped on an object tagged "boss2", it calls HairToBoss,
 * reports its inventory slot and destroys itself. Dropped anywhere else, it snaps back to its
 * start position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stage22_Item2 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	Vector3 startR;
	RectTransform r;
	bool inBoss2;

	public void OnBeginDrag (PointerEventData e) {
		r = GetComponent<RectTransform> ();
		// The start position is captured at the beginning of each drag so that a missed drop
		// returns there.
		startR = r.localPosition;
	}

	public void OnDrag (PointerEventData e) {
		Vector3 screenPoint = Input.mousePosition; 
		screenPoint.z = 10.0f;
		transform.position = Camera.main.ScreenToWorldPoint(screenPoint);
	}

	public void OnEndDrag (PointerEventData e) {
		if (inBoss2 == true) {
			Stage22Manager stage = GameObject.Find ("StageManager").GetComponent<Stage22Manager> ();
			stage.HairToBoss ();
			// The slot is reported using this item's own tag, space1 to space4. Any other tag
			// reports nothing.
			TagCheck ();
			Destroy (this.gameObject);
		} else {
			r.localPosition = startR;
		}
	}
	void OnTriggerEnter2D (Collider2D other) {
		// The flag tracks overlap with boss2 during the drag.
		if (other.gameObject.tag == "boss2") {
			inBoss2 = true;
		}
	}
	void OnTriggerExit2D (Collider2D other) {
		if (other.gameObject.tag == "boss2") {
			inBoss2 = false;
		}
	}
	void TagCheck () {
		ItemlistManager itemlist = GameObject.Find ("UIManager").GetComponent<ItemlistManager> ();
		if (this.tag == "space1") {
			itemlist.SpaceUpdate ("space1");
		} else if (this.tag == "space2") {
			itemlist.SpaceUpdate ("space2");
		} else if (this.tag == "space3") {
			itemlist.SpaceUpdate ("space3");
		} else if (this.tag == "space4") {
			itemlist.SpaceUpdate ("space4");
		}
	}
}
