/*
 * Fades the background material's "_TopColor" and "_BottomColor" over 2.5 seconds to the pair at
 * GameManager's mat_Index, at Start and whenever changBgColor is called.
 */
using DG.Tweening;
using UnityEngine;

public class bgColor : MonoBehaviour {
    public Color[] bgColor_Top = new Color[10];
    public Color[] bgColor_Button = new Color[10];

    Renderer rend_bg;

	// Use this for initialization
	void Start () {
        rend_bg = GetComponent<Renderer>();
        changBgColor();
    }

    void Update()
    {

    }

    // 更换场景亮色
    public void changBgColor()
    {
        rend_bg.material.DOColor(bgColor_Top[GameManager._intance.mat_Index], "_TopColor", 2.5f);
        rend_bg.material.DOColor(bgColor_Button[GameManager._intance.mat_Index], "_BottomColor", 2.5f);
    }
}
