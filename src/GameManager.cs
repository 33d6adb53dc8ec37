/*
 * Holds the play state for one scene and publishes itself through the static _intance, so other
 * classes such as SDKInteractive can read and change gameState without a reference. Awake must run
 * before any of them use it. Awake sets state PREPARED and picks PostIndex. Start starts the
 * background track through the Sound singleton, and setWaiting shows or hides the waiting button.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public enum GameControlState
{
    IDLE,
    PREPARED,
    PLAYING,
    PAUSE,
    END
}
public class GameManager : MonoBehaviour
{
    #region 字段
    [HideInInspector]
    public GameControlState gameState;
    [HideInInspector]
    public float movingDistance;
    [HideInInspector]
    public float currentSpeed = 20f;
    [HideInInspector]
    public float maxSpeed = 40F;
    [HideInInspector]
    public static GameManager _intance;

    //角色模型材质编号
    [HideInInspector]
    public int mat_Index;
    private int m_postIndex;
    public int PostIndex
    {
        get { return m_postIndex; }
        set { m_postIndex = value; }
    }
    public Image circle2;
    public Button waiting;

    #endregion

    #region 系统方法
    private void Awake()
    {
        _intance = this;     
        gameState = GameControlState.PREPARED;

        // Integer Random.Range excludes its upper bound, so this yields 1, 2 or 3.
        m_postIndex = Random.Range(1, 4);
    }

   
    void Start()
    {     
        Singleton<Sound>.Instance.PlayBg("bg_music");
    }
    #endregion

    #region 游戏方法
   
    public void setWaiting(bool show)
    {
        if (show)
            waiting.gameObject.SetActive(true);
        else
            waiting.gameObject.SetActive(false);
    }
    #endregion

}
