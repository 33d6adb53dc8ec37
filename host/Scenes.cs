// The two scenes of the game, built from the real classes as a Unity scene would hold them: each public
// field set, each button's onClick going to the method it names, tags and prefabs. Scenes are data here:
// no logic of the game.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by creating objects and wiring their public fields and button listeners. Each
/// call makes a fresh set of objects, and every listener is a method group bound to a component
/// instance made here.
/// </summary>
public static class Scenes
{
    static GameObject Go(string name, Transform parent = null, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Panels created with active set to false stay hidden until game code activates them.
    /// </summary>
    static GameObject Ui(string name, Transform parent = null, bool active = true)
    {
        var go = Go(name, parent, typeof(RectTransform));
        go.SetActive(active);
        return go;
    }

    static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, Transform parent, bool active = true) => Ui(name, parent, active).AddComponent<Image>();

    /// <summary>
    /// Every button also gets an Image. Listeners are added in the order given, so btn_resume calls
    /// sdk.HidePauseUI before pause.Hide.
    /// </summary>
    static Button Btn(string name, Transform parent, params UnityAction[] onClick)
    {
        var b = Ui(name, parent, true).AddComponent<Button>();
        b.gameObject.AddComponent<Image>();
        foreach (var a in onClick) b.onClick.AddListener(a);
        return b;
    }

    /// <summary>
    /// Prefabs are flagged and tagged but never parented, so the host's row printout, which counts
    /// only parented tiles, skips them. changePosition makes its copies with Instantiate.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged", params Type[] types) =>
        new GameObject(name, types) { isPrefab = true, tag = tag };

    static Material Mat(string name, float shade) => new Material { name = name, color = new Color(shade, shade, shade) };

    /// <summary>
    /// Writes a non-public instance field by name. If no such field exists, GetField returns null
    /// and the call throws NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>Scene 0: the logo, then the start button that loads the game.</summary>
    public static void Start()
    {
        Go("Sound").AddComponent<Sound>();
        Go("Timer").AddComponent<Timer>();
        var canvas = Ui("Canvas");
        var ui = canvas.AddComponent<UIStart>();
        ui.rrglogoBg = Ui("logoBg", canvas.transform);
        ui.jalvanexLogo = Img("logo", ui.rrglogoBg.transform);
        ui.UninstInfo = Txt("txt_info", ui.rrglogoBg.transform, "抵制不良游戏，拒绝盗版游戏。适度游戏益脑，沉迷游戏伤身。");
        ui.img_logo = Img("img_logo", canvas.transform, false).gameObject;
        // The start button is wired to OnChangeScene and then hidden; starBG stays active and
        // calls GoGuide.
        ui.startButton = Btn("btn_start", canvas.transform, ui.OnChangeScene).gameObject;
        ui.startButton.SetActive(false);
        ui.starBG = Btn("starBG", canvas.transform, ui.GoGuide).gameObject;
    }

    /// <summary>Scene 1: the track, the player and every panel of the game.</summary>
    public static void Game()
    {
        // GameManager is created first; changePosition reads its gameState, mat_Index,
        // movingDistance and PostIndex through its _intance field.
        var gm = Go("GameManager").AddComponent<GameManager>();
        Go("Sound").AddComponent<Sound>();
        var canvas = Ui("Canvas").transform;

        // 等待遮罩
        gm.waiting = Btn("waiting", canvas);
        // circle2 is handed to waitScript before the mask is hidden, so the reference is already
        // in place whenever the mask is shown.
        gm.circle2 = Img("circle2", gm.waiting.transform);
        gm.waiting.gameObject.AddComponent<waitScript>().wait = gm.circle2;
        gm.waiting.gameObject.SetActive(false);

        // 赛道与角色
        var matA = Enumerable.Range(0, 10).Select(i => Mat("A" + i, 0.9f)).ToArray();
        var matB = Enumerable.Range(0, 10).Select(i => Mat("B" + i, 0.2f)).ToArray();
        var floor1 = Prefab("floorBlock_1", "colorA", typeof(MeshRenderer), typeof(MeshFilter), typeof(BoxCollider));
        var floor2 = Prefab("floorBlock_2", "colorB", typeof(MeshRenderer), typeof(MeshFilter), typeof(BoxCollider));
        foreach (var f in new[] { floor1, floor2 })
        {
            f.GetComponent<MeshFilter>().mesh = new Mesh { name = f.name };
            var box = f.GetComponent<BoxCollider>();
            // The 2 by 4 footprint matches changePosition's column spacing of 2 and row spacing of
            // 4, so the tiles meet edge to edge. As triggers they detect the ball without blocking
            // it.
            box.size = new Vector3(2, 1, 4);
            box.isTrigger = true;
        }
        // The colorGold tag is how changePosition's refresh finds and destroys old coins.
        var coin = Prefab("coin", "colorGold", typeof(BoxCollider));
        coin.GetComponent<BoxCollider>().isTrigger = true;
        var wall = Prefab("wall", "wall", typeof(BoxCollider));
        // The wall is 2.5 high, so when changePosition places it at y 1.25 it stands from 0 to
        // 2.5.
        wall.GetComponent<BoxCollider>().size = new Vector3(2, 2.5f, 0.5f);
        var death = Prefab("playDeath");
        for (int i = 1; i <= 10; i++) Go("box" + i, death.transform).SetActive(false);

        // The player is a root object with a physics body, a sphere collider and a mesh, and it
        // starts 3 units above the first page.
        var player = Go("player", null, typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(MeshFilter));
        // The player starts as colorA, and changePosition reads that tag when laying out its first
        // tiles, so every starting tile is colorA.
        player.tag = "colorA";
        player.transform.position = new Vector3(0, 3, 0);
        var fx = Go("fx", player.transform);
        for (int i = 1; i <= 10; i++) Go("box_" + (i), fx.transform).SetActive(false);
        var ps = player.AddComponent<playerScript>();

        var camera = Go("Main Camera");
        // The camera starts at (0, 6, -10), behind and above the player's start, and followPlayer
        // gets the player's transform.
        camera.transform.position = new Vector3(0, 6, -10);
        camera.AddComponent<followPlayer>().playerTransform = player.transform;
        var bg = Go("background", null, typeof(MeshRenderer));
        bg.GetComponent<Renderer>().sharedMaterial = new Material { name = "background" };
        var bgc = bg.AddComponent<bgColor>();
        bgc.bgColor_Top = Enumerable.Range(0, 10).Select(i => new Color(i / 10f, 0.5f, 1)).ToArray();
        bgc.bgColor_Button = Enumerable.Range(0, 10).Select(i => new Color(1, 0.5f, i / 10f)).ToArray();

        var dead = Mat("dead", 0);
        // The post tag lets changePosition's refresh destroy old posts.
        var posts = new[] { "post", "post2", "post3" }.Select(n => Prefab(n, "post")).ToArray();
        var wallParticles = Prefab("partic_collisionWall");
        var pages = new changePosition[6];
        // Six pages are placed 20 apart, one page length each, from z 0 to 100. They are tagged
        // plane1 to plane6, and only plane1 builds walls.
        for (int k = 0; k < 6; k++)
        {
            var page = Go("plane" + (k + 1));
            page.tag = "plane" + (k + 1);
            page.transform.position = new Vector3(0, 0, 20 * k);
            pages[k] = page.AddComponent<changePosition>();
        }
        for (int k = 0; k < 6; k++)
        {
            var p = pages[k];
            p.playerTransform = player.transform;
            p.player = ps;
            p.material_A = matA;
            p.material_B = matB;
            // Each page's twin is the page before it, wrapping round: page 1's twin is page 6. So
            // when page 1 falls 25 behind the ball, it jumps to 20 past page 6, moving from z 0 to
            // z 120.
            p.plane2 = pages[(k + 5) % 6];
            p.plane2Transform = p.plane2.transform;
            p.cubes = coin;
            p.floorBlock_1 = floor1;
            p.floorBlock_2 = floor2;
            p.obj_wall = wall;
            p.material_dead = dead;
            p.cube_post = posts[0];
            p.cube_post2 = posts[1];
            p.cube_post3 = posts[2];
            p._camera = camera;
            p.partic_collisionWall = wallParticles;
        }

        ps.plan1 = pages[0]; ps.plan2 = pages[1]; ps.plan3 = pages[2];
        ps.plan4 = pages[3]; ps.plan5 = pages[4]; ps.plan6 = pages[5];
        ps.bgcolor = bgc;
        ps.materials = Enumerable.Range(0, 10).Select(i => Mat("role" + i, 1)).ToArray();
        ps.collectionEffects = Prefab("collectionEffect");
        ps.moveEffects = Prefab("moveEffect");
        ps.origin = Go("origin");
        ps.playDeath = death;
        ps.scoreText = Txt("scoreText", canvas);
        ps.scoreText.gameObject.SetActive(false);

        // FingerEvents and figerEvent share one object, and figerEvent's playerTranform field
        // receives the playerScript, not a Transform.
        var input = Go("touchInput");
        input.AddComponent<FingerEvents>();
        input.AddComponent<figerEvent>().playerTranform = ps;
        var audio = Go("audioSprite", null, typeof(AudioSource));
        audio.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/bg_music");
        audio.AddComponent<audioSprite>().audio_a = audio.GetComponent<AudioSource>();

        // 界面
        var sdkGo = Ui("SDKInteractive", canvas);
        // SDKInteractive holds most panels through its fields; the panels below are created under
        // it, and most start hidden.
        var sdk = sdkGo.AddComponent<SDKInteractive>();
        var s = sdkGo.transform;
        sdk.player = player;
        sdk.txt_totalCoin = Txt("txt_totalCoin", s);
        Btn("btn_pause", s, sdk.ShowPauseUI);

        var pause = Ui("pauseUI", s, false).AddComponent<UIPause>();
        sdk.pauseUI = pause.gameObject;
        pause.but_sound = Btn("btn_sound", pause.transform, pause.ControlSound).gameObject;
        Btn("btn_resume", pause.transform, sdk.HidePauseUI, pause.Hide);

        // UISetting is created here, before the restart panel, because btn_share there binds
        // setting.OnClickShare, and a method group on a null reference would throw.
        var setting = Ui("UISetting", s, false).AddComponent<UISetting>();
        var rs = Ui("RestartScript", s, false).AddComponent<RestartScript>();
        sdk.RestartScript = rs;
        var r = rs.transform;
        rs.txt_score = Txt("txt_score", r);
        rs.txt_gold = Txt("txt_gold", r);
        rs.txt_bestScore = Txt("txt_bestScore", r);
        rs.img_bestScore = Img("image_bestScore", r).gameObject.AddComponent<image_bestScore>();
        // Restart goes through sdk.OnChangeScene, and the button also carries UIRestar.
        Btn("btn_restart", r, sdk.OnChangeScene).gameObject.AddComponent<UIRestar>();
        rs.btn_relive = Btn("btn_relive", r, rs.OnClickRelive).gameObject;
        rs.btn_free = Btn("btn_free", r, rs.OnClickFree).gameObject;
        rs.btn_comment = Btn("btn_comment", r, sdk.OnClickGoodComment).gameObject;
        rs.btn_share = Btn("btn_share", r, setting.OnClickShare).gameObject;
        Btn("btn_shop", r, sdk.ShowShop);
        Btn("btn_sign", r, sdk.OnClickSignIn);
        Btn("btn_setting", r, sdk.OnClickSetting);

        var rolesGo = Ui("roles", r);
        // ScrollRect is a drag handler, so this list is what the host's drag command scrolls when
        // it is the first such active object.
        rolesGo.AddComponent<ScrollRect>();
        var roles = rolesGo.AddComponent<UI_Role>();
        // The cast relies on the RectTransform that the Ui helper requests for every object it
        // makes.
        roles.contant = (RectTransform)Ui("content", rolesGo.transform).transform;
        roles.m_role = Prefab("role", "Untagged", typeof(RectTransform), typeof(Image), typeof(Button));
        roles.spr_roles = Enumerable.Range(0, 10).Select(i => new Sprite { name = "role" + i }).ToArray();
        roles.purchase_prise = Btn("btn_unlock", rolesGo.transform, roles.unlockRole).gameObject;
        Txt("txt_unlockPrice", roles.purchase_prise.transform, "5000");
        roles.btn_useTry = Btn("btn_useTry", rolesGo.transform, roles.OnClickTryUseRole).gameObject;

        var giftGo = Ui("gift", r);
        var gift = giftGo.AddComponent<UIGift>();
        gift.texGift = Txt("txt_gift", giftGo.transform);
        Img("image_coin", gift.texGift.transform, false);
        gift.imgBtnGift = Btn("btn_gift", giftGo.transform, gift.GetGfit).GetComponent<Image>();
        gift.present2 = Ui("present2", giftGo.transform);

        var shop = Ui("UIShop", s, false).AddComponent<UIShop>();
        sdk.UIShop = shop;
        // One Text serves as both sdk.txt_shopCoin and shop.totalCoin, so an update from either
        // side shows in the shop.
        sdk.txt_shopCoin = shop.totalCoin = Txt("txt_shopCoin", shop.transform);
        shop.box = Ui("box", shop.transform).transform;
        // Four buy buttons, btn_buy1 to btn_buy4, are made with no listeners added here.
        shop.buyItems = Enumerable.Range(1, 4).Select(i => Btn("btn_buy" + i, shop.box)).ToArray();
        shop.imgBtnBack = Btn("btn_shopBack", shop.transform, shop.OnClickHide).GetComponent<Image>();
        shop.switchPay = Ui("switchPay", shop.transform);
        shop.txt_AdTip = Txt("txt_AdTip", shop.switchPay.transform);
        shop.firstTips = Ui("firstTips", shop.transform);
        shop.txt_firstTips = Txt("txt_firstTips", shop.firstTips.transform);

        var sign = Ui("UISign", s, false).AddComponent<UISign>();
        sdk.UISign = sign;
        sign.box = Ui("days", sign.transform);
        // Seven day images, each with a signOk child stored at the same index in img_SignsOk;
        // btn_get gets no listener here.
        sign.img_days = new Image[7];
        sign.img_SignsOk = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            sign.img_days[i] = Img("day" + (i + 1), sign.box.transform);
            sign.img_SignsOk[i] = Ui("signOk" + (i + 1), sign.img_days[i].transform);
        }
        sign.btn_get = Btn("btn_get", sign.transform);
        sign.txt_timer = Txt("txt_timer", sign.transform);
        sdk.txt_signCoin = Txt("txt_signCoin", sign.transform);
        Btn("btn_signBack", sign.transform, sign.OnClickHide);
        // The video mask starts hidden while its plane and buttons inside are active, so
        // activating the mask alone reveals all of them.
        sign.showVideoPlaneMask = Ui("videoMask", sign.transform, false);
        sign.img_videoPlane = Ui("videoPlane", sign.showVideoPlaneMask.transform);
        Btn("btn_double", sign.img_videoPlane.transform, sign.DoubleGetSign);
        Btn("btn_closeVideo", sign.img_videoPlane.transform, sign.CloseVideoPlane);

        var comment = Ui("UIGoodComment", s, false).AddComponent<UIGoodComment>();
        sdk.UIGoodComment = comment;
        comment.plane = Ui("commentPlane", comment.transform);
        comment.box = Ui("stars", comment.plane.transform);
        comment.tog_types = new GameObject[5];
        comment.img_light = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // num is copied on each pass because a for loop's i is one shared variable. Lambdas
            // capturing i would all see 5 after the loop, while these pass 1 to 5.
            int num = i + 1;
            comment.tog_types[i] = Btn("star" + num, comment.box.transform, () => comment.OnClickStar(num)).gameObject;
            comment.img_light[i] = Ui("light" + num, comment.tog_types[i].transform);
        }
        Btn("btn_commentOk", comment.plane.transform, comment.OnClickOk);
        Btn("btn_commentClose", comment.plane.transform, comment.OnClickClose);

        sdk.UISetting = setting;
        setting.plane = Ui("settingPlane", setting.transform);
        setting.aboutUsBtn = Btn("btn_aboutUs", setting.plane.transform, setting.OnClickAboutUs).gameObject;
        setting.but_sound = Btn("btn_settingSound", setting.plane.transform, setting.OnClickSound).gameObject;
        setting.but_share = Btn("btn_settingShare", setting.plane.transform, setting.OnClickShare).gameObject;
        Btn("btn_redeem", setting.plane.transform, setting.OnClickRedeemCode);
        Btn("btn_settingBack", setting.plane.transform, setting.OnClickBack);

        // The redeem field's object is named input, which is the name the host's type command
        // looks up.
        var redeem = setting.UIRedeemCode = Ui("UIRedeemCode", s, false).AddComponent<UIRedeemCode>();
        redeem.plane = Ui("redeemPlane", redeem.transform);
        redeem.input = Ui("input", redeem.plane.transform).AddComponent<InputField>();
        Btn("btn_redeemOk", redeem.plane.transform, redeem.OnClickOk);
        Btn("btn_redeemBack", redeem.plane.transform, redeem.OnClickBack);

        var about = setting.UIAboutUs = Ui("UIAboutUs", s, false).AddComponent<UIAboutUs>();
        about.plane = Ui("aboutPlane", about.transform);
        // sdk and UIAboutUs share one version Text.
        sdk.txt_versionName = about.txt_versionName = Txt("txt_versionName", about.plane.transform);
        Btn("btn_qq", about.plane.transform, about.OnClickQQChat);
        Btn("btn_aboutBack", about.plane.transform, about.OnClickBack);

        // 提示与金币飞行动画
        var tips = Prefab("tipsAnim", "Untagged", typeof(RectTransform));
        var anim = tips.AddComponent<GetResAnim>();
        var resItem = Ui("resItem", tips.transform);
        // GetResAnim's fields are private, so they are set by name. Each string must match a field
        // exactly, txt_renCount included, or Set throws.
        Set(anim, "resItem", resItem);
        Set(anim, "img_resIcon", Img("img_resIcon", resItem.transform));
        Set(anim, "txt_renCount", Txt("txt_resCount", resItem.transform));
        Set(anim, "txt_tipsInfo", Txt("txt_tipsInfo", tips.transform));
        sdk.tipsAnimPre = tips;
        sdk.ojb_coin = Prefab("movingCoin", "Untagged", typeof(RectTransform), typeof(Image));
        sdk.gird_movingCoin = Ui("movingCoins", s).transform;
        sdk.gird_movingCoinTarget = Ui("coinTarget", s).transform;
        // movingCoins and coinTarget are empty UI anchors under the SDK panel, and the target is
        // placed at local (-300, 600).
        sdk.gird_movingCoinTarget.localPosition = new Vector3(-300, 600, 0);
    }
}
