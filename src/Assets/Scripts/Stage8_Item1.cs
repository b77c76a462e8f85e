/*
 * Makes a stage-8 item icon draggable, following the mouse. When released over a collider tagged
 * boss2, it calls Stage8Manager.RegentToBoss, reports its item-list slot from its own tag and
 * destroys itself. Released elsewhere, it snaps back to the local position saved when the drag
 * began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage8_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Vector3 startR;
    RectTransform r;
    /// <summary>
    /// The trigger callbacks set and clear this as the icon enters and leaves a boss2 collider.
    /// </summary>
    bool inBoss2;//当たっていたら反応

    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        // マウスポジションのワールド座標への変換
        var position = Input.mousePosition;
        position.z = 10f;
        // ScreenToWorldPoint places the point 10 units in front of the camera.
        this.transform.position = Camera.main.ScreenToWorldPoint(position);
    }

    public void OnEndDrag(PointerEventData e)
    {
        if (inBoss2)
        {
            Stage8Manager stageManager = GameObject.Find("StageManager").GetComponent<Stage8Manager>();
            stageManager.RegentToBoss();
            TagCheck();
            Destroy(gameObject);
        }
        else
        {
            // startR comes from OnBeginDrag, so a missed drop undoes the whole drag.
            r.localPosition = startR;
        }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "boss2")
        { inBoss2 = true; }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "boss2")
        { inBoss2 = false; }
    }

    //アイテムリスト
    private void TagCheck()
    {
        ItemlistManager itemlist = GameObject.Find("UIManager").GetComponent<ItemlistManager>();
        // Only space1 to space4 are reported; any other tag skips the item-list update.
        if (this.tag == "space1")
        {
            itemlist.SpaceUpdate("space1");
        }
        else if (this.tag == "space2")
        {
            itemlist.SpaceUpdate("space2");
        }
        else if (this.tag == "space3")
        {
            itemlist.SpaceUpdate("space3");
        }
        else if (this.tag == "space4")
        {
            itemlist.SpaceUpdate("space4");
        }
    }
}
