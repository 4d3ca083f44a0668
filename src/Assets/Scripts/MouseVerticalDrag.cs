/*
 * Vertical scroll view moved by mouse drag or by a Scrollbar. myRect is the content and parentRect
 * the visible area. The content's localPosition.y runs from parentRect height / 2 at the top to
 * that plus the overflow (content height minus visible height) at the bottom. Update keeps the
 * collider, handle size and clamp in step; OnMouseDrag moves the content and sets the matching
 * scroll value; MoveScroll turns a scroll value back into a position.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseVerticalDrag : MonoBehaviour
{
    public RectTransform parentRect;
    public RectTransform myRect;
    public Scrollbar scroll;

    private Vector3 screenPoint;
    private Vector3 offset;
    private bool m_MovePanel;
    private float m_ScrollSize;


    // Use this for initialization
    void Start()
    {
        if (scroll == null)
        {
            // Uses the shared scrollbar from GameMain when none is assigned.
            scroll = GameMain.m_ScrollBar.GetComponent<Scrollbar>();
        }
        // Starting at 0 makes the first Update see a size change and reset the content to the top.
        m_ScrollSize = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        //ボックスコライダーのサイズを設定
        BoxCollider2D col = gameObject.GetComponent<BoxCollider2D>();
        col.size = gameObject.GetComponent<RectTransform>().sizeDelta;
        // Shifts the collider down by half its height, so it reaches downward from the pivot.
        col.offset = new Vector2(0, col.size.y / 2 * -1f);

        //スクロールバーのサイズを計算
        float scrollSize = parentRect.sizeDelta.y / myRect.sizeDelta.y;
        // Handle size is the visible fraction: 400 visible over 1000 of content gives 0.4. Content
        // shorter than the view gives 1.
        if (scrollSize > 1.0f)
        {
            scrollSize = 1.0f;
        }
        scroll.size = scrollSize;
        //スクロールの要素数にサイズが変更になった場合は、スクロールを一番上にする。
        if (m_ScrollSize != scroll.size)
        {
            m_ScrollSize = scroll.size;
            //位置を一番上に
            myRect.localPosition = new Vector2(myRect.localPosition.x, parentRect.sizeDelta.y / 2);
            //スクロールバーも一番上に
            scroll.value = 0f;
        }
        //位置の修正
        if (myRect.sizeDelta.y <= parentRect.sizeDelta.y)
        {
            myRect.localPosition = new Vector2(myRect.localPosition.x, parentRect.sizeDelta.y / 2);
        }
        else
        {
            // Only the bottom limit is applied here. With 400 visible and 1000 of content, y is
            // held at most 200 + 600 = 800.
            if (myRect.localPosition.y >= parentRect.sizeDelta.y / 2 + (myRect.sizeDelta.y - parentRect.sizeDelta.y))
            {
                myRect.localPosition = new Vector2(myRect.localPosition.x, parentRect.sizeDelta.y / 2 + (myRect.sizeDelta.y - parentRect.sizeDelta.y));
            }
        }
    }

    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        // x is fixed at 0 so only vertical pointer movement counts; OnMouseDrag does the same.
        offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(0, Input.mousePosition.y, screenPoint.z));
    }

    public void OnMouseDrag()
    {
        //スクロールバーに移動できない場合は、終了
        if (myRect.sizeDelta.y <= parentRect.sizeDelta.y)
        {
            // Content that fits in the view cannot be dragged; Update holds it at the top.
            return;
        }

        //マウスポインタの位置を取得
        Vector3 curPosition = new Vector3(0, Input.mousePosition.y, screenPoint.z);
        //マウスポインタの位置をワールド座標に変えて位置を決定 
        Vector3 newPosition = Camera.main.ScreenToWorldPoint(curPosition) + offset;
        //オブジェクトの位置を更新
        transform.position = newPosition;

        //上限、下限値の補正
        if (myRect.localPosition.y < parentRect.sizeDelta.y / 2)
        {
            myRect.localPosition = new Vector2(myRect.localPosition.x, parentRect.sizeDelta.y / 2);
        }
        else
        {
            if (myRect.localPosition.y >= parentRect.sizeDelta.y / 2 + (myRect.sizeDelta.y - parentRect.sizeDelta.y))
            {
                myRect.localPosition = new Vector2(myRect.localPosition.x, parentRect.sizeDelta.y / 2 + (myRect.sizeDelta.y - parentRect.sizeDelta.y));
            }
        }

        //位置からスクロールバーの値を算出し、設定
        scroll.value = (myRect.localPosition.y - parentRect.sizeDelta.y / 2) / (myRect.sizeDelta.y - parentRect.sizeDelta.y);
        // The value above maps the top to 0 and the bottom to 1. For example, y = 500 with 400
        // visible and 1000 of content gives 300 / 600 = 0.5. The flag makes the next MoveScroll
        // call skip, so the content is not moved again from that value.
        m_MovePanel = true;
    }

    public void MoveScroll()
    {
        if (m_MovePanel)
        {
            m_MovePanel = false;
            return;
        }
        // The reverse of the drag mapping: a value of 0.5 gives 0.5 * 600 + 200 = 500 for the
        // sizes above.
        myRect.localPosition = new Vector2(myRect.localPosition.x, scroll.value * (myRect.sizeDelta.y - parentRect.sizeDelta.y) + parentRect.sizeDelta.y / 2);
    }

}
