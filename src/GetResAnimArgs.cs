using UnityEngine;

/// <summary>所有得到道具弹窗的参数集合</summary>
public class GetResAnimArgs
{
    /// <summary>得到道具的图片</summary>
    public Sprite img_resIcon;

    /// <summary>得到道具的数量</summary>
    public string resCount;

    /// <summary>提示信息</summary>
    public string tipsInfo;
}
