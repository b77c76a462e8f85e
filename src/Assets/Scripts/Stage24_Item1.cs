/*
 * Lets an inventory item be dragged with the pointer. If it is released while overlapping a
 * collider tagged "eventPoint", it tells Stage24Manager to put the item on the bike, frees its
 * inventory slot and destroys itself; otherwise it snaps back to where the drag began. The trigger
 * callbacks keep inEventPoint current throughout the drag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage24_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //動き
    Vector3 startR;
    RectTransform r;
    bool inEventPoint;

    //アイテムドラッグ
    public void OnBeginDrag(PointerEventData e)
    {
        r = this.GetComponent<RectTransform>();
        // The start position is saved so that a drop in the wrong place can restore it.
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 pos = Input.mousePosition;
        // The z value sets the distance from the camera that ScreenToWorldPoint uses, which keeps
        // the item in front of the camera.
        pos.z = 10f;
        transform.position = Camera.main.ScreenToWorldPoint(pos);
    }

    //アイテムドロップ
    public void OnEndDrag(PointerEventData e)
    {
        if (inEventPoint == true)
        {
            Stage24Manager stage_manager;
            // The manager is looked up by object name on each successful drop.
            stage_manager = GameObject.Find("StageManager").GetComponent<Stage24Manager>();
            stage_manager.MetToBike();
            // The slot update reads this item's own tag, so it runs before the object is
            // destroyed.
            TagCheck();
            Destroy(this.gameObject);
        }
        else
        {
            // A drop anywhere outside the event point returns the item to its slot.
            r.localPosition = startR;
        }
    }
    //当たり判定
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "eventPoint")
        {
            inEventPoint = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "eventPoint")
        {
            inEventPoint = false;
        }
    }

    //どのスペース内のアイテムかチェック
    void TagCheck()
    {
        ItemlistManager itemlistManager;
        itemlistManager = GameObject.Find("UIManager").GetComponent<ItemlistManager>();

        // Only the tags space1 to space4 update a slot; any other tag leaves the item list
        // unchanged.
        if (this.tag == "space1")
        {
            itemlistManager.SpaceUpdate("space1");
        }
        else if (this.tag == "space2")
        {
            itemlistManager.SpaceUpdate("space2");
        }
        else if (this.tag == "space3")
        {
            itemlistManager.SpaceUpdate("space3");
        }
        else if (this.tag == "space4")
        {
            itemlistManager.SpaceUpdate("space4");
        }
    }
}
