/*
 * Makes an inventory item draggable and lets it be handed to the object tagged boss2. Trigger
 * callbacks keep inBoss2 current during the drag. A drop with inBoss2 set calls
 * Stage10Manager.BearToBoss, frees the item's inventory slot and destroys the item. Any other drop
 * snaps the item back to where the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage10_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    Vector3 startR;
    RectTransform r;
    bool inBoss2;

    public void OnBeginDrag(PointerEventData eventData)
    {
        r = GetComponent<RectTransform>();
        // OnEndDrag uses r and startR, so both are set only once a drag has begun.
        startR = r.localPosition;  //動かす前の現在地を記憶
    }

    public void OnDrag(PointerEventData eventData)
    {
        //マウス位置座標をx・y軸で取得
        Vector3 screenPoint = Input.mousePosition;
        //スクリーン座標はz軸を持たないので、3D空間上で移動させるにはz軸方向の指定を追加してあげる
        screenPoint.z = 10.0f; //カメラからの距離
        //マウス位置座標はスクリーン座標なのでワールド座標に変換してあげる
        transform.position = Camera.main.ScreenToWorldPoint(screenPoint);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if(inBoss2 == true)
        {
            Stage10Manager stageManager = GameObject.Find ("StageManager").GetComponent<Stage10Manager> ();
            stageManager.BearToBoss ();
            TagCheck();
            Destroy (this.gameObject);
        }
        else
        {
            r.localPosition = startR;  //現在地に戻す
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "boss2")
        {
            inBoss2 = true;  //ボスの上ならオンにしておく
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "boss2")
        {
            inBoss2 = false;  //ボスの上からはずれたらオフにしておく
        }
    }

    /// <summary>
    /// The item's own tag names its inventory slot. A tag other than space1 to space4 frees
    /// nothing.
    /// </summary>
    void TagCheck()
    {
        ItemlistManager itemlistManager = GameObject.Find ("UIManager").GetComponent<ItemlistManager>();
        if(this.tag == "space1")
        {
            itemlistManager.SpaceUpdate ("space1");
        }
        else if(this.tag == "space2")
        {
            itemlistManager.SpaceUpdate ("space2");
        }
        else if(this.tag == "space3")
        {
            itemlistManager.SpaceUpdate ("space3");
        }
        else if(this.tag == "space4")
        {
            itemlistManager.SpaceUpdate ("space4");
        }
    }

}
