/*
 * Player controller for a runner. Start picks a skin, either the trial role from
 * Constant.ROLE_INDEX or the saved ROLE_INDEX, turns on the matching "fx/box_N" child, then plays
 * a three-step bounce whose end moves a PREPARED game to PLAYING. While PLAYING, FixedUpdate
 * drives the rigidbody along z at GameManager's currentSpeed and shows the score as z plus 10.
 * Triggers handle coins ("colorGold"), wall crossings ("wall"), which speed the game up and
 * recolor the six changePosition planes and the background, and "colorB" obstacles, which end the
 * run. afterDead shows a death effect and reports score and gold. Continue revives the player with
 * a 2-second blinking period with the collider off.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class playerScript : MonoBehaviour
{
    private Rigidbody _rigidbody;
    public changePosition plan1;
    public changePosition plan2;
    public changePosition plan3;
    public changePosition plan4;
    public changePosition plan5;
    public changePosition plan6;
    public bgColor bgcolor;
    /// <summary>
    /// Indexed by role index; the loops below use roles 0–9.
    /// </summary>
    public Material[] materials = new Material[10];
    public GameObject collectionEffects;
    public GameObject moveEffects;
    public GameObject origin;
    public GameObject playDeath;
    public Text scoreText;
    private int score;
    private int curGold;
    private int tryRoleIndex;
    /// <summary>
    /// Lateral step for controlPostion: x becomes wide times the direction, so -1 gives x = -2.
    /// </summary>
    private float wide = 2;
    /// <summary>
    /// Makes each wall crossing act once; OnTriggerExit sets it back to true.
    /// </summary>
    private bool inWall = true;
    private bool IsPlayFade = false;             // 无敌状态
    /// <summary>
    /// Seconds between on/off flips of the mesh renderer while blinking.
    /// </summary>
    private float blinkInterval = 0.2f;
    private float time;
    private bool hidden = false;

    void Awake()
    {
        // Integer Random.Range excludes the max, so the starting color index is 0–8.
        GameManager._intance.mat_Index = Random.Range(0, 9);
    }

    void Start()
    {

        //复活次数是否解锁
        Saver.SetIsGameContinue(0);

        _rigidbody = GetComponent<Rigidbody>();

        #region 材质
        // Role 0 is marked as owned every time a run starts.
        PlayerPrefs.SetInt("ROLE_0", 1);
        if (Saver.GetIsTryUseing())
        {
            // Kept so Continue restores the same trial skin.
            tryRoleIndex = Constant.ROLE_INDEX;
            chageMaterial(Constant.ROLE_INDEX);
            for (int i = 0; i < 10; i++)
            {
                if (i == Constant.ROLE_INDEX)
                {
                    // Only the matching arrow child is turned on; the others are left as they are.
                    transform.Find("fx").Find("box_" + (i + 1)).gameObject.SetActive(true);
                }
            }
        }
        else
        {
            chageMaterial(PlayerPrefs.GetInt("ROLE_INDEX", 0));
            for (int i = 0; i < 10; i++)
            {
                if (i == PlayerPrefs.GetInt("ROLE_INDEX", 0))
                {
                    transform.Find("fx").Find("box_" + (i + 1)).gameObject.SetActive(true);
                }
            }
        }
        #endregion

        // The three tweens chain by delay: down to 0.75 over 0.5s, up to 1.25 by 0.65s, back to
        // 0.75 by 0.75s, and the last one calls aniEnd.
        transform.DOMoveY(0.75f, 0.5f).SetEase(Ease.InSine);
        transform.DOMoveY(1.25f, 0.15f).SetDelay(0.50f).SetEase(Ease.OutSine);
        transform.DOMoveY(0.75f, 0.1f).SetDelay(0.65f).SetEase(Ease.InSine).OnComplete(aniEnd);
    }

    void FixedUpdate()
    {
        if (GameManager._intance.gameState == GameControlState.PLAYING)
        {
            scoreText.gameObject.SetActive(true);
            Vector3 velocity = _rigidbody.velocity;
            // Only z is driven by speed; y is zeroed every step and x velocity is kept.
            _rigidbody.velocity = new Vector3(velocity.x, 0, GameManager._intance.currentSpeed);

            // Score is truncated z plus 10, so z = 37.6 shows 47.
            score = (int)_rigidbody.position.z + 10;
            scoreText.text = score.ToString();

        }
        else if (GameManager._intance.gameState == GameControlState.PAUSE)
        {
            _rigidbody.velocity = new Vector3(0, 0, 0);
        }

        #region 无敌状态特效
        if (IsPlayFade == true)
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so the renderer flips about
            // every blinkInterval seconds.
            time += Time.deltaTime;
            if (time >= blinkInterval)
            {
                if (hidden == true)
                {
                    transform.GetComponent<MeshRenderer>().enabled = true;
                    hidden = false;
                    time = 0;
                }
                else
                {
                    transform.GetComponent<MeshRenderer>().enabled = false;
                    hidden = true;
                    time = 0;
                }
            }
        } 
        #endregion
    }

    void OnCollisionEnter(Collision collision)
    {
        if (GameManager._intance.gameState == GameControlState.PLAYING)
        {
            // A solid hit on colorB ends the run without the deadEffect that the trigger path
            // plays.
            if (collision.collider.tag == "colorB")
            {
                GameManager._intance.gameState = GameControlState.END;
                _rigidbody.velocity = new Vector3(0, 0, 0);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (GameManager._intance.gameState == GameControlState.PLAYING)
        {
            if (other.tag == "colorGold")
            {
                // Coin: sound, coin removed, a 5-second effect spawned under origin, and the coin
                // counted for this run and for the total.
                Singleton<Sound>.Instance.PlayEffect("coin");
                Destroy(other.gameObject);
                GameObject coinEffect = Instantiate(collectionEffects);
                coinEffect.transform.position = transform.position;
                coinEffect.transform.parent = origin.transform;
                Destroy(coinEffect, 5f);
                curGold++;
                Singleton<SDKInteractive>.Instance.UpdateTotalGoldNum(1);
            }
            else if (other.tag == "wall" && inWall == true)
            {
                // Cleared first so further trigger calls in the same wall don't repeat the speed
                // step and recoloring.
                inWall = false;
                //增加游戏难度
                //生成下一组障碍物
                //背景色转变
                Singleton<Sound>.Instance.PlayEffect("boom_firework");
                this.chageColorIndex();
                // Checked before adding, so a speed of 9 with max 10 becomes 11.
                if (GameManager._intance.currentSpeed < GameManager._intance.maxSpeed)
                {
                    GameManager._intance.currentSpeed += 2;
                }
                changPostIndex();
                plan1.collisionWallEffect();
                plan1.collisionChangColor();
                plan2.collisionChangColor();
                plan3.collisionChangColor();
                plan4.collisionChangColor();
                plan5.collisionChangColor();
                plan6.collisionChangColor();
                bgcolor.changBgColor();
            }
            else if (other.tag == "colorB")
            {
                GameManager._intance.gameState = GameControlState.END;
                _rigidbody.velocity = new Vector3(0, 0, 0);

                // Hands the hit obstacle to the plane whose tag matches its parent's tag.
                this.deathEffectDealWith(other);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "wall")
        {
            // Leaving the wall re-arms wall handling for the next one.
            inWall = true;
        }
    }

    /**
    *材质切换
    **/
    private void chageMaterial(int index)
    {
            // index must be inside materials or the lookup throws.
            GetComponent<Renderer>().material = materials[index];
    }


    /**
    *左右角色移动
    **/
    public void controlPostion(int directer)
    {
        // Ignored unless PLAYING. x is set outright to wide times directer, and z moves ahead by
        // 0.01 times currentSpeed (0.1 at speed 10) over a 0.01s tween.
        if (GameManager._intance.gameState == GameControlState.PLAYING)
        {
            GameObject moveEffect = Instantiate(moveEffects);
            moveEffect.transform.position = transform.position;
            moveEffect.transform.parent = origin.transform;

            Destroy(moveEffect, 1.0f);
            Singleton<Sound>.Instance.PlayEffect("button_1");
            this.transform.DOMove(new Vector3(this.wide * directer, 0.75f,
                                transform.position.z + 0.01f * GameManager._intance.currentSpeed), 0.01f);

        }
    }


    /**
     * 继续游戏继续复原这个角色
     **/
    public void Continue()
    {
        //根据材质把相应箭头打开
        gameObject.SetActive(true);
        // Uses tryRoleIndex saved in Start for the trial skin.
        int role = Saver.GetIsTryUseing() ? tryRoleIndex : PlayerPrefs.GetInt("ROLE_INDEX", 0);
        chageMaterial(role);
        for (int i = 0; i < 10; i++)
        {
            if (i == role)
            {
                transform.Find("fx").Find("box_" + (i + 1)).gameObject.SetActive(true);
            }
            else
            {
                // Unlike Start, all other arrows are turned off so that only the current role's
                // arrow shows.
                transform.Find("fx").Find("box_" + (i + 1)).gameObject.SetActive(false);
            }
        }
        // Collider off plus blinking gives 2 seconds of invincibility; SetSphereCollider, invoked
        // by name, ends both.
        GetComponent<SphereCollider>().enabled = false;
        GameManager._intance.gameState = GameControlState.PLAYING;
        IsPlayFade = true;
        // State is set to PLAYING first because controlPostion only acts while PLAYING; directer 0
        // recenters to x = 0.
        controlPostion(0);
        Invoke("SetSphereCollider", 2);//无敌状态2秒
    }

    private void SetSphereCollider()
    {
        IsPlayFade = false;
        // Forces the renderer on in case blinking stopped while it was hidden.
        transform.GetComponent<MeshRenderer>().enabled = true;
        GetComponent<SphereCollider>().enabled = true;
    }


    /**
     * 死亡效果
     * 应该是角色哪条线死了就是把哪条线隐藏
     **/
    private void deathEffectDealWith(Collider collision)
    {
        // The first plane whose tag matches the obstacle's parent gets deadEffect; no match does
        // nothing.
        if (collision.transform.parent.tag == plan1.tag)
        {
            plan1.deadEffect(collision.gameObject);
        }
        else if (collision.transform.parent.tag == plan2.tag)
        {
            plan2.deadEffect(collision.gameObject);
        }
        else if (collision.transform.parent.tag == plan3.tag)
        {
            plan3.deadEffect(collision.gameObject);
        }
        else if (collision.transform.parent.tag == plan4.tag)
        {
            plan4.deadEffect(collision.gameObject);
        }
        else if (collision.transform.parent.tag == plan5.tag)
        {
            plan5.deadEffect(collision.gameObject);
        }
        else if (collision.transform.parent.tag == plan6.tag)
        {
            plan6.deadEffect(collision.gameObject);
        }
    }

    /// <summary>
    /// 死亡后执行的方法
    /// </summary>
    public void afterDead()
    {
        // The scale tween is used for its OnComplete, which runs ToCompleteInterface after 0.5s.
        transform.DOScaleX(1, 0.5f).OnComplete(ToCompleteInterface);
        gameObject.SetActive(false);
        GameObject deathEffect = Instantiate(playDeath);
        deathEffect.transform.position = transform.position;
        deathEffect.transform.parent = origin.transform;
        //两处体验都显示体验的小人
        if (Saver.GetIsTryUseing())
        {
            for (int i = 0; i < 10; i++)
            {
                if (i == Constant.ROLE_INDEX)
                {
                    // Death effect children are named box1 to box10, without the underscore used
                    // by the player's arrows.
                    deathEffect.transform.Find("box" + (i + 1)).gameObject.SetActive(true);
                }
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                if (i == PlayerPrefs.GetInt("ROLE_INDEX", 0))
                {
                    deathEffect.transform.Find("box" + (i + 1)).gameObject.SetActive(true);
                }
            }
        }
        Destroy(deathEffect, 0.6f);
    }

    void aniEnd()
    {
        // Only a PREPARED game is started; other states are left as they are.
        if (GameManager._intance.gameState == GameControlState.PREPARED)
        {
            GameManager._intance.gameState = GameControlState.PLAYING;
        }
    }

    void ToCompleteInterface()
    {
        scoreText.gameObject.SetActive(false);
        Singleton<SDKInteractive>.Instance.ShowEndUI(score, curGold);
    }

    void changPostIndex()
    {
        // Picks 1–3 (max excluded) and retries by recursion until it differs from PostIndex, so
        // PostIndex 2 leaves 1 or 3.
        int changeIndex = Random.Range(1, 4);
        if (GameManager._intance.PostIndex == changeIndex)
        {
            changPostIndex();
        }
        else
        {
            GameManager._intance.PostIndex = changeIndex;
        }

    }


    void chageColorIndex()
    {
        // Same retry pattern over 0–8, so the new color always differs from the current mat_Index.
        int index = Random.Range(0, 9);
        if (index != GameManager._intance.mat_Index)
        {
            GameManager._intance.mat_Index = index;
        }
        else
        {
            chageColorIndex();
        }
    }
}
