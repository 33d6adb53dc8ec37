using DG.Tweening;
using UnityEngine;

public class image_bestScore : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void doAction()
    {
        transform.GetComponent<RectTransform>().DOLocalMoveX(50, 0.5f, false).SetEase(Ease.OutSine);
        transform.GetComponent<RectTransform>().DOLocalMoveX(-800, 1f, false).SetDelay(0.3f);

    }
}
