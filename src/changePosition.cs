/*
 * Runs one page of the track: a 5 by 3 grid of floor tiles with coins, side posts and breakable
 * walls, all parented here, plus a twin instance reached through plane2. While playing, dropDown
 * sinks tiles the player has passed and lowers hidden tiles as the player nears them. Once the
 * player is 25 units past this page's centre, the page jumps 20 units ahead of its twin, and
 * changFloorBlock re-rolls its colours so every row keeps a player-coloured tile, reading the
 * twin's last row when it checks this page's first. Death and wall-break effects chain DOTween
 * callbacks back into the player.
 */
using DG.Tweening;
using UnityEngine;

public class changePosition : MonoBehaviour {
    /// <summary>
    /// 每页背景块的行列数
    /// </summary>
    int row = 5;
    /// <summary>
    /// A page is row by col tiles, rowSpace apart in z and colSpace apart in x, so it spans
    /// row*rowSpace = 20 units, which is the distance of each jump.
    /// </summary>
    int col = 3;
    float rowSpace = 4f;
    float colSpace = 2f;

    public Transform playerTransform;

    public playerScript player;

    /// <summary>
    /// Row-major, index i*col+j, sized row*col; the twin reads this array directly through plane2.
    /// </summary>
    GameObject[] floorBlockArray = new GameObject[15];

    /// <summary>
    /// One coin per tile slot, with the same indexing; a destroyed coin's slot keeps its reference,
    /// and Unity's overloaded null test reads that as false.
    /// </summary>
    GameObject[] golds = new GameObject[15];

    /// <summary>
    /// Indexed by GameManager's mat_Index: A is for floorBlock_1's tag, B for floorBlock_2's.
    /// </summary>
    public Material[] material_A = new Material[10];
    public Material[] material_B = new Material[10];

    public Transform plane2Transform;   // 获取背景白板
    /// <summary>
    /// The twin page: this page jumps relative to it and, for its own row 0, edits the twin's last
    /// row.
    /// </summary>
    public changePosition plane2;       // 获取白板

    Vector3 offset;

    /// <summary>
    /// Gap to the next wall; grows by 20 after each one.
    /// </summary>
    private float wallDistance = 200;
    public GameObject cubes;                    // 地面上金币
    public GameObject floorBlock_1;             // 竖的形状（长方形）
    public GameObject floorBlock_2;             // 横的形状（长方形）
    public GameObject obj_wall;                 // 碰撞墙
    public Material material_dead;              // 死亡的颜色

    public GameObject cube_post;                // 普通障碍物
    public GameObject cube_post2;               // 职业障碍物
    public GameObject cube_post3;               // 看不见的障碍物
    public GameObject _camera;                  // 游戏主摄像机
    /// <summary>
    /// Pieces of the latest wall, one per column, read by collisionWallEffect.
    /// </summary>
    GameObject[] walls = new GameObject[3];

    public GameObject partic_collisionWall;     // 墙壁击碎特效
    void Start()
    {
        addFloorBlock();
    }

    void Update()
    {
        // 在游戏进行中实现物体下落
        if (GameManager._intance.gameState == GameControlState.PLAYING)
        {
            dropDown();
        }
        
        // 玩家与小球位置差
        offset = playerTransform.position - transform.position;

        // 当某一掉落块移动到玩家后方 25m 远的时候，更改下块颜色和位置,加墙
        if (offset.z > 25f)
        {
            // Jump to just ahead of the twin: with the twin at z=100 this page moves to 120, so
            // its back row at 112 follows the twin's front row at 108 by one rowSpace.
            transform.position = new Vector3(
                plane2Transform.position.x,
                plane2Transform.position.y,
                plane2Transform.position.z + row * rowSpace);

            // Must follow the move, since changFloorBlock compares the new position with the
            // player's and places everything from it.
            chagePositonAndUpDate();
        }
    }

    // 增加背景方块
    void addFloorBlock()
    {
        // Example: i=0, j=0 gives x=(0-1)*2=-2 and z=4*(0-2)=-8, since integer division makes
        // col/2 = 1 and row/2 = 2; tiles cover x -2..2 and z -8..8, and are reused on every lap.
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                floorBlockArray[i * col + j] = Instantiate(floorBlock_1);
                floorBlockArray[i * col + j].transform.position = new Vector3((j - col / 2) * colSpace, 0, (rowSpace) * (i - row / 2)) + transform.position;
                floorBlockArray[i * col + j].transform.parent = transform;
                chageColor(floorBlockArray[i * col + j], playerTransform.tag);
                addPosts(i, j);
            }
        }
    }

    // 随机生成碰撞块
    GameObject randomFloorBlock()
    {
        int index;
        index = UnityEngine.Random.Range(1, 3);

        switch (index)
        {
            case 1:
                return floorBlock_1;
            case 2:
                return floorBlock_2;
            default:
                return floorBlock_1;
        }
    }

    // 随机生成和玩家颜色不一致的碰撞块
    GameObject randomNoPlayerFloorBlock()
    {
        int index;
        index = UnityEngine.Random.Range(1, 2);

        switch (index)
        {
            case 1:
                if (playerTransform.tag != floorBlock_1.tag)
                    return floorBlock_1;
                else
                    return floorBlock_2;

            case 2:
                if (playerTransform.tag != floorBlock_2.tag)
                    return floorBlock_2;
                else
                    return floorBlock_1;
            default:
                return floorBlock_1;
        }
    }

    // 改变方块颜色（带材质球）
    void chageMaterialColor(GameObject ob, string tag)
    {
        string _tag = tag;

        if (tag == floorBlock_1.tag)
        {
            ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
            ob.GetComponent<MeshFilter>().mesh = floorBlock_1.GetComponent<MeshFilter>().sharedMesh;
        }

        else if (tag == floorBlock_2.tag)
        {
            ob.GetComponent<Renderer>().material = material_B[GameManager._intance.mat_Index];
            ob.GetComponent<MeshFilter>().mesh = floorBlock_2.GetComponent<MeshFilter>().sharedMesh;
        }

        else if (tag == "default")
        {
            switch (UnityEngine.Random.Range(1, 3))
            {
                case 1:
                    ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
                    ob.GetComponent<MeshFilter>().mesh = floorBlock_1.GetComponent<MeshFilter>().sharedMesh;
                    _tag = floorBlock_1.tag;
                    break;
                case 2:
                    ob.GetComponent<Renderer>().material = material_B[GameManager._intance.mat_Index];
                    ob.GetComponent<MeshFilter>().mesh = floorBlock_2.GetComponent<MeshFilter>().sharedMesh;
                    _tag = floorBlock_2.tag;
                    break;
                default:
                    ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
                    ob.GetComponent<MeshFilter>().mesh = floorBlock_1.GetComponent<MeshFilter>().sharedMesh;
                    _tag = floorBlock_1.tag;
                    break;
            }
        }
        else
        {
            ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
        }

        ob.tag = _tag;
    }

    // 改变方块颜色（不带材质球）
    void chageColor(GameObject ob, string tag)
    {
        // The tag is the tile's colour identity, which the other methods compare with the player's
        // tag. A block's tag sets that block's material and shared mesh; "default" picks one block
        // at even odds and takes its tag; any other tag gets material A, keeps its mesh and is
        // stored as given. mat_Index must lie within both material arrays.
        string _tag = tag;

        if (tag == floorBlock_1.tag)
        {
            ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
            ob.GetComponent<MeshFilter>().mesh = floorBlock_1.GetComponent<MeshFilter>().sharedMesh;
        }

        else if (tag == floorBlock_2.tag)
        {
            ob.GetComponent<Renderer>().material = material_B[GameManager._intance.mat_Index];
            ob.GetComponent<MeshFilter>().mesh = floorBlock_2.GetComponent<MeshFilter>().sharedMesh;
        }

        else if (tag == "default")
        {
            switch (UnityEngine.Random.Range(1, 3))
            {
                case 1:
                    ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
                    ob.GetComponent<MeshFilter>().mesh = floorBlock_1.GetComponent<MeshFilter>().sharedMesh;
                    _tag = floorBlock_1.tag;
                    break;
                case 2:
                    ob.GetComponent<Renderer>().material = material_B[GameManager._intance.mat_Index];
                    ob.GetComponent<MeshFilter>().mesh = floorBlock_2.GetComponent<MeshFilter>().sharedMesh;
                    _tag = floorBlock_2.tag;
                    break;
                default:
                    ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
                    ob.GetComponent<MeshFilter>().mesh = floorBlock_1.GetComponent<MeshFilter>().sharedMesh;
                    _tag = floorBlock_1.tag;
                    break;
            }
        }
        else
        {
            ob.GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
        }

        ob.tag = _tag;
    }

    // 改变掉落块的房屋颜色
    void changFloorBlock()
    {   
        // 增加碰撞墙
        if (playerTransform.position.z >= wallDistance + GameManager._intance.movingDistance && transform.tag == "plane1")
        {
            // Only the page tagged "plane1" builds walls. With movingDistance at m, the first wall
            // comes once the player reaches m+200; then movingDistance is m+200 and wallDistance
            // is 220, so the next comes at m+420, then at m+660.
            GameManager._intance.movingDistance += wallDistance;
            wallDistance += 20f;
            
            for (int i = -1; i <= 1; i++)
            {
                walls[i+1] = Instantiate(obj_wall);
                // Placed 17.75 units behind the new centre at x -2, 0 and 2, which after the jump
                // lies within the twin's span.
                walls[i+1].transform.position = new Vector3(i * colSpace, 1.25f, -(rowSpace * 4f+ 1.75f)) + transform.position;
                walls[i+1].transform.parent = transform;
                // As triggers they detect the player without blocking; the name lets the next
                // refresh find and destroy them.
                walls[i+1].GetComponent<Collider>().isTrigger = true;
                walls[i+1].name = "wall";
            }

        }

        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                // 在小球后方时，将其变为随机颜色
                if (transform.position.z > playerTransform.position.z)
                {
                    // Only a page centred ahead of the player is re-rolled. Each tile gets a
                    // random colour, then the checks below repair this row and the one before it.
                    chageColor(floorBlockArray[i * col + j], "default");
                    
                    // 防止前后排颜色相同出现，且第 i 排 第3列 颜色与玩家颜色相同，第 i 排 第2列 和 第 i-1 排 第1列 颜色不相同
                    if (j == col - 1 && floorBlockArray[i * col + j].tag != playerTransform.tag
                        && floorBlockArray[i * col + j - 1].tag != playerTransform.tag
                        && floorBlockArray[i * col + j - 2].tag != playerTransform.tag)
                    {
                        // At the last column all three tiles have been rolled; if none has the
                        // player's tag, a random one gets it. Later checks only add the player's
                        // tag to earlier rows, so every row keeps at least one.
                        int rand = UnityEngine.Random.Range(0, col);
                        chageColor(floorBlockArray[i * col + rand], playerTransform.tag);
                    }

                    // 防止前后排颜色相同出现，且第 i 排 第1列 颜色与玩家颜色相同，第 i-1 排 第1列 和 第 i-1 排 第3列 颜色不相同
                    if (i > 0 && floorBlockArray[i * col].tag != playerTransform.tag
                        && floorBlockArray[(i - 1) * col].tag == playerTransform.tag
                        && floorBlockArray[(i - 1) * col + 2].tag != playerTransform.tag)
                    {
                        // The previous row's left tile matches, its right does not, and this row's
                        // left does not: the previous middle gets the player's tag, so previous
                        // [P,X,X] becomes [P,P,X].
                        chageColor(floorBlockArray[(i - 1) * col + 1], playerTransform.tag);
                    }
                    // 一个BUG 第二张图
                    else if (i == 0 && floorBlockArray[i * col].tag != playerTransform.tag
                    && plane2.floorBlockArray[(row - 1) * col].tag == playerTransform.tag
                    && plane2.floorBlockArray[(row - 1) * col + 2].tag != playerTransform.tag)
                    {
                        // For row 0 the previous row is the twin's last row, starting at index
                        // (row-1)*col = 12, because the twin lies just behind this page.
                        chageColor(plane2.floorBlockArray[(row - 1) * col + 1], playerTransform.tag);
                    }

                    // 防止前后排颜色相同出现，且第 i 排 第3列 颜色与玩家颜色相同，第 i-1 排 第2列 和 第 i-1 排 第3列 颜色不相同
                    if (i > 0 && floorBlockArray[i * col + 2].tag != playerTransform.tag
                    && floorBlockArray[(i - 1) * col + 2].tag == playerTransform.tag
                    && floorBlockArray[(i - 1) * col].tag != playerTransform.tag)
                    {
                        chageColor(floorBlockArray[(i - 1) * col + 1], playerTransform.tag);
                    }
                    // 一个BUG 第二张图
                    else if (i == 0 && floorBlockArray[i * col + 2].tag != playerTransform.tag
                    && plane2.floorBlockArray[(row - 1) * col + 2].tag == playerTransform.tag
                    && plane2.floorBlockArray[(row - 1) * col].tag != playerTransform.tag)
                    {
                        chageColor(plane2.floorBlockArray[(row - 1) * col + 1], playerTransform.tag);
                    }

                    if (i > 0 && floorBlockArray[i * col + 2].tag != playerTransform.tag
                    && floorBlockArray[i * col].tag != playerTransform.tag
                    && floorBlockArray[(i - 1) * col + 2].tag == playerTransform.tag
                    && floorBlockArray[(i - 1) * col].tag == playerTransform.tag)
                    {
                        // Both outer tiles of the previous row match while neither outer tile here
                        // does: its middle is filled too, giving [P,P,P].
                        chageColor(floorBlockArray[(i - 1) * col + 1], playerTransform.tag);
                    }
                    else if (i == 0 && floorBlockArray[i * col + 2].tag != playerTransform.tag
                    && floorBlockArray[i * col].tag != playerTransform.tag
                    && plane2.floorBlockArray[(row - 1) * col + 2].tag == playerTransform.tag
                    && plane2.floorBlockArray[(row - 1) * col].tag == playerTransform.tag)
                    {
                        chageColor(plane2.floorBlockArray[(row - 1) * col + 1], playerTransform.tag);
                    }

                    if (i > 0 && floorBlockArray[i * col + 1].tag != playerTransform.tag
                    && floorBlockArray[(i - 1) * col + 1].tag == playerTransform.tag)
                    {
                        // The previous middle matches but this middle does not: an outer tile of
                        // the previous row gets the player's tag, on the left when this row's left
                        // tile matches, otherwise on the right. Example: previous [X,P,X] with
                        // this row [P,X,X] gives previous [P,P,X].
                        if (floorBlockArray[i * col].tag == playerTransform.tag)
                            chageColor(floorBlockArray[(i - 1) * col], playerTransform.tag);
                        else
                            chageColor(floorBlockArray[(i - 1) * col + 2], playerTransform.tag);
                    }
                    // 一个BUG 第二张图
                    else if (i == 0 && floorBlockArray[i * col + 1].tag != playerTransform.tag
                    && plane2.floorBlockArray[(row - 1) * col + 1].tag == playerTransform.tag)
                    {
                        if (floorBlockArray[i * col].tag == playerTransform.tag)
                            chageColor(plane2.floorBlockArray[(row - 1) * col], playerTransform.tag);
                        else
                            chageColor(plane2.floorBlockArray[(row - 1) * col + 2], playerTransform.tag);
                    }
                    // Integer Range(1, 5) gives 1 to 4 and only 1 or 2 pass, so half the matching
                    // tiles get a coin, never on the last row. Tiles given the player's tag by a
                    // later check get none.
                    if (floorBlockArray[i * col + j].tag == playerTransform.tag && UnityEngine.Random.Range(1, 5) < 3 && i != row - 1)
                    {
                        golds[i * col + j] = Instantiate(cubes);
                        // Coins wait hidden at height 12; dropDown shows them and lowers them to
                        // 0.75.
                        golds[i * col + j].transform.position = new Vector3((j - col / 2) * colSpace, 12, (rowSpace) * (i - row / 2)) + transform.position;
                        golds[i * col + j].transform.parent = transform;
                        golds[i * col + j].SetActive(false);
                    }
                    addPosts(i, j);
                    //掉落块下降
                    floorBlockArray[i * col + j].transform.position = new Vector3((j - col / 2) * colSpace, 12, (rowSpace) * (i - row / 2)) + transform.position;
                    // Parked at y=12 and hidden until dropDown, whose lowering test needs y to be
                    // exactly 12.
                    floorBlockArray[i * col + j].SetActive(false);
                }
            }
        }
    }

    //增加背景方块
    public void chagePositonAndUpDate()
    {
        // Clears the last lap's coins, posts and walls before re-rolling; floor tiles are kept and
        // reused. Destroy takes effect at the end of the frame, so those objects still exist while
        // changFloorBlock runs.
        foreach (Transform child in transform)
        {
            if (child.tag == "colorGold" || child.tag == "post" || child.name == "wall")
            {
                Destroy(child.gameObject);
            }
        }
        changFloorBlock();
    }

    //方块掉落
    void dropDown()
    {
        // Both tests use exact heights. A tile resting at y=0 more than 4 units behind the player
        // falls to -8 in 0.1 to 0.3 s. A tile parked at 12 between 5 and 90 units ahead is shown
        // and lowered to 0 in 0.5 to 0.8 s. Once a tween moves a tile off 0 or 12, neither test
        // fires on it again.
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                // 玩家前的不处理
                if (floorBlockArray[i * col + j].transform.position.z + 4f < playerTransform.position.z && floorBlockArray[i * col + j].transform.position.y == 0)
                {
                    floorBlockArray[i * col + j].transform.DOMove(
                       new Vector3((j - col / 2) * colSpace, -8, (rowSpace) * (i - row / 2)) + transform.position, 0.1f + UnityEngine.Random.Range(0, 0.2f))
                       .SetEase(Ease.InSine);
                }
                if (floorBlockArray[i * col + j].transform.position.z - 90f < playerTransform.position.z
                    && floorBlockArray[i * col + j].transform.position.z > playerTransform.position.z + 5f
                    && floorBlockArray[i * col + j].transform.position.y == 12)
                {
                    floorBlockArray[i * col + j].SetActive(true);
                    floorBlockArray[i * col + j].transform.DOMove(new Vector3((j - col / 2) * colSpace, 0, (rowSpace) * (i - row / 2)) + transform.position, 0.5f + UnityEngine.Random.Range(0, 0.3f))
                        .SetEase(Ease.InSine);
                }

                // Coins destroyed on earlier laps test false here through Unity's overloaded null
                // check.
                if (golds[i * col + j])
                {
                    // A coin falls on its tile's height test, not its own, so it drops together
                    // with the tile under it.
                    if (golds[i * col + j].transform.position.z + 4f < playerTransform.position.z && floorBlockArray[i * col + j].transform.position.y == 0)
                    {
                        golds[i * col + j].transform.DOMove(
                       new Vector3((j - col / 2) * colSpace, -8, (rowSpace) * (i - row / 2)) + transform.position, 0.1f + UnityEngine.Random.Range(0, 0.2f))
                       .SetEase(Ease.InSine);
                    }
                    if (golds[i * col + j].transform.position.z - 90f < playerTransform.position.z
                    && golds[i * col + j].transform.position.z > playerTransform.position.z + 5f
                    && golds[i * col + j].transform.position.y == 12)
                    {
                        golds[i * col + j].SetActive(true);
                        golds[i * col + j].transform.DOMove(new Vector3((j - col / 2) * colSpace, 0.75f, (rowSpace) * (i - row / 2)) + transform.position, 0.5f + UnityEngine.Random.Range(0, 0.3f))
                            .SetEase(Ease.InSine);
                    }
                }
            }
        }
    }

    //玩家自己的颜色的砖块颜色改为最初的颜色
    public void collisionChangColor()
    {
        // Resets each tile's material from its tag, replacing any colour change made to it; tiles
        // with neither block tag keep theirs.
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                if (floorBlockArray[i * col + j].tag == floorBlock_1.tag)
                {
                    floorBlockArray[i * col + j].GetComponent<Renderer>().material = material_A[GameManager._intance.mat_Index];
                }
                else if (floorBlockArray[i * col + j].tag == floorBlock_2.tag)
                {
                    floorBlockArray[i * col + j].GetComponent<Renderer>().material = material_B[GameManager._intance.mat_Index];
                }
            }
        }
    }

    // 死亡效果
    public void deadEffect(GameObject ob)
    {
        // Shakes the camera, then zero-length colour tweens turn ob to material_dead's colour at
        // 0.1 s and back to material_B's at 0.2 s. The second tween's completion starts
        // deadEffect2, which shakes the player and then calls afterDeath.
        _camera.transform.DOShakePosition(0.4f, 1f);
        for (int i = 1; i <= 2; i++)
        {
            if(i%2 == 1){
                ob.GetComponent<Renderer>().material.DOColor(material_dead.color, 0).SetDelay(0.1f * i + 0);
            }
            else if (i == 2)
            {
                ob.GetComponent<Renderer>().material.DOColor(material_B[GameManager._intance.mat_Index].color, 0).SetDelay(0.1f * i + 0).OnComplete(deadEffect2);
            }
            else{
                ob.GetComponent<Renderer>().material.DOColor(material_B[GameManager._intance.mat_Index].color, 0).SetDelay(0.1f * i + 0);
            }
        }
    }
    public void deadEffect2()
    {
        player.transform.DOShakePosition(0.2f, 0.6f, 100).OnComplete(afterDeath);
    }

    private void afterDeath()
    {
        Singleton<Sound>.Instance.PlayEffect("boom");
        player.afterDead();
    }

    // 撞墙效果
    public void collisionWallEffect()
    {
        // Needs the walls array filled by changFloorBlock. Each piece is destroyed after 2 s; a
        // particle effect is placed at the piece's spot, 0.25 high, and parented to it so it goes
        // with the piece.
        for (int i = 0; i < col; i++)
        {
            Destroy(walls[i],2f);
            GameObject _part = Instantiate(partic_collisionWall);
            _part.transform.position = new Vector3((i - 1) * colSpace, 0.25f, -(rowSpace * 4f + 1.75f)) + transform.position;
            _part.transform.parent = walls[i].transform;
        }
    }

    // 增加障碍物
    void addPosts(int i, int j)
    {
        // With row at 5, i%row equals i, so posts appear only beside row 1 left of column 0 and row
        // 3 right of column 2, each at even odds. PostIndex 2 or 3 picks cube_post2 or cube_post3,
        // and any other value gives cube_post.
        if (i % row == 1 && j == 0 && UnityEngine.Random.Range(1, 3) == 1
            || i % row == 3 && j == 2 && UnityEngine.Random.Range(1, 3) == 1)
        {
            GameObject _post;
            switch (GameManager._intance.PostIndex)
            {
                case 1:
                    _post = Instantiate(cube_post);
                    break;
                case 2:
                    _post = Instantiate(cube_post2);
                    break;
                case 3:
                    _post = Instantiate(cube_post3);
                    break;
                default:
                    _post = Instantiate(cube_post);
                    break;
            }

            // x = (0-1)*2 - 4 - 1 = -7 on the left and (2-1)*2 + 4 + 1 = 7 on the right, 5 units
            // outside the outer lanes, at y=-6.
            if (j == 0)
            {
                _post.transform.position = new Vector3((j - col / 2) * colSpace - 2 * colSpace - 1, -6, (rowSpace) * (i - row / 2)) + transform.position;
            }
            else
            {
                _post.transform.position = new Vector3((j - col / 2) * colSpace + 2 * colSpace + 1, -6, (rowSpace) * (i - row / 2)) + transform.position;
            }
            _post.transform.parent = transform;
        }
    }
}
