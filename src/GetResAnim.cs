/*
 * Shows a floating popup filled from a GetResAnimArgs. The count row and the tip text each appear
 * only when their field is non-null, and the popup rises every frame until its owner destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetResAnim : MonoBehaviour
{
    [SerializeField] private GameObject resItem;
    [SerializeField] private Image img_resIcon;
    [SerializeField] private Text txt_renCount;
    [SerializeField] private Text txt_tipsInfo;

    public void Init(GetResAnimArgs e)
    {
        gameObject.SetActive(true);

        if (e.resCount != null)
        {
            resItem.gameObject.SetActive(true);
            txt_renCount.text = e.resCount;
        }
        else
        {
            resItem.gameObject.SetActive(false);
        }
        if (e.tipsInfo != null)
        {
            txt_tipsInfo.gameObject.SetActive(true);
            txt_tipsInfo.text = e.tipsInfo;
        }
        else
        {
            // A null tip clears the text but leaves the text object's active state unchanged.
            txt_tipsInfo.text = "";
        }
    }

    private void Update()
    {
        // Moves (0,30)*4, which is 120 units per second up in local space.
        transform.Translate(new Vector2(0, 30) * Time.deltaTime * 4);
    }
}
