/*
 * Acts as the central scene controller for the main game screen. It loads saved progress from
 * PreviewLabs.PlayerPrefs into its own arrays and the Player, then builds the stage named by
 * stage_code. Each frame it pays out timed rewards through player.EnergyCrystal and GoldPod, one
 * per elapsed second. It drives the left status panel and one right-hand info panel at a time
 * (base, item, parts, build or enemy), tracked by kind_headRight. Stage changes run through fade
 * callbacks (StageMove, EndBlackFadeIn, EndBlackFadeOut), and a rewarded-ad continue flow revives
 * the player. isActive is the shared gate: fades and menus set it false, and their end callbacks
 * set it back to true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using LitJson;
using System.Text;
using System.Diagnostics;
using System;

public class MainMgr : MonoBehaviour
{
    /// <summary>
    /// Labels of the left status panel; RefreshHeadLeft rewrites all of them together from player
    /// values or from explicit overrides.
    /// </summary>
    public Text HeadLeftLevel;
    public Text HeadLeftGold;
    public Text HeadLeftExp;
    public Text HeadLeftHp;
    public Text HeadLeftStr;
    public Text HeadLeftDef;
    public Text HeadLeftSpeed;
    public Text HeadLeftLuck;
    public Text HeadLeftRank;
    public Text HeadLeftMessage;
    /// <summary>
    /// Labels of the right-hand panels; only the group matching kind_headRight is visible at a
    /// time.
    /// </summary>
    public Text HeadRightEnemyHp;
    public Text HeadRightEnemyName;
    public Text HeadRightEnemyMessage;
    public Text HeadRightBaseTitle;
    public Text HeadRightBaseMessage;
    public Text HeadRightItemName;
    public Text HeadRightItemMessage;
    public Text HeadRightPartsName;
    public Text HeadRightPartsMessage;
    public Text HeadRightBuildTitle;
    public Text HeadRightBuildMessage;
    public Text HeadRightBuildMessage2;
    /// <summary>
    /// Labels of the item and shop menus; RefreshMShop fills the shop ones from the player's
    /// increments and prices.
    /// </summary>
    public Text MItemName;
    public Text MItemMessage;
    public Text MItemNum;
    public Text MShopHp;
    public Text MShopStr;
    public Text MShopDef;
    public Text MShopSpeed;
    public Text MShopLuck;
    public Text MShopHpPrice;
    public Text MShopStrPrice;
    public Text MShopDefPrice;
    public Text MShopSpeedPrice;
    public Text MShopLuckPrice;

    /// <summary>
    /// Each HeadRight object is paired with a CP panel under Canvas/Panel; the Show and Hide
    /// methods always switch both members of a pair together.
    /// </summary>
    private GameObject ObjHeadLeft;
    private GameObject ObjCPHeadLeft;
    private GameObject ObjHeadRightEnemy;
    private GameObject ObjCPHeadRightEnemy;
    private GameObject ObjHeadRightBase;
    private GameObject ObjCPHeadRightBase;
    private GameObject ObjHeadRightItem;
    private GameObject ObjCPHeadRightItem;
    private GameObject ObjHeadRightParts;
    private GameObject ObjCPHeadRightParts;
    private GameObject ObjHeadRightBuild;
    private GameObject ObjCPHeadRightBuild;
    private GameObject ObjCPMShop;

    /// <summary>
    /// Menu buttons cached in Awake; MenuSelected highlights exactly one of main, item, shop and
    /// setting.
    /// </summary>
    private MenuBtnMain menuBtnMain;
    private MenuBtnItem menuBtnItem;
    private MenuBtnShop menuBtnShop;
    private MenuBtnRefresh menuBtnRefresh;
    private MenuBtnSetting menuBtnSetting;

    /// <summary>
    /// Scene components cached in Awake; stairUp and treasure are looked up only after a stage is
    /// built, because they are found among that stage's objects.
    /// </summary>
    private Player player;
    private Black black;
    private AllBlack allBlack;
    private AllWhite allWhite;
    private White white;
    private Stage stage;
    private StairUp stairUp;
    private Treasure treasure;
    private HeadRightItemDisp headRightItemDisp;
    private AdMob adMob;

    /// <summary>
    /// Id of the enemy whose preview is currently instantiated in the enemy panel; HideHeadRight
    /// resets it to 0, so the next ShowHeadRightEnemy call rebuilds the preview.
    /// </summary>
    private int now_enemy_id;
    /// <summary>
    /// Countdown in FixedUpdate steps until the right panel falls back to the base panel; 0 means
    /// nothing is pending.
    /// </summary>
    private int timerHeadRightHide;

    /// <summary>
    /// While true, Update pays idle rewards and honours the Space key; fades, the white flash and
    /// open menus set it false.
    /// </summary>
    public bool isActive;

    /// <summary>
    /// Remaining count for the current stage; DelClearCnt marks the stage cleared once it reaches
    /// zero or below.
    /// </summary>
    public int clear_cnt;

    /// <summary>
    /// Set by EnemyDestroyAll; ContinueComplete reads it to decide whether to reload the current
    /// stage after a revive.
    /// </summary>
    public bool isBomberAll;

    /// <summary>
    /// Reset to 0 by StageInit.
    /// </summary>
    private int selected_build;

    /// <summary>
    /// Index into is_clear, is_treasure and is_treasure_get, so it must stay within
    /// 0..stage_id_max-1.
    /// </summary>
    public int stage_id;

    public bool isEnemyAttack;

    /// <summary>
    /// DateTime tick value at which the next idle reward is due; it is saved as a string so the
    /// backlog survives restarts.
    /// </summary>
    private long targetTicks;
    public long stageInTicks;
    /// <summary>
    /// True while a DialogManager dialog opened here is showing; each dialog's close callback
    /// clears it.
    /// </summary>
    private bool isDialog;
    /// <summary>
    /// True while the continue prompt prefab is on screen.
    /// </summary>
    public bool isContinue;
    /// <summary>
    /// Persisted death marker; Start treats a saved 1 as a pending reset of stage progress.
    /// </summary>
    public int is_deadProcess;
    private bool unityads_isTestMode;
    public bool isAdMob;
    /// <summary>
    /// Name of the visible right panel ("base", "item", "parts", "build", "enemy"), or empty after
    /// HideHeadRight; the Show methods compare against it so they rebuild only when the kind
    /// changes.
    /// </summary>
    private string kind_headRight;
    /// <summary>
    /// Currently highlighted menu; ShowMItem, ShowMShop and ShowMSetting compare against it to
    /// ignore a repeat open.
    /// </summary>
    private string selectedMenu;

    /// <summary>
    /// Shop caps; RefreshMShop shows "-" instead of a price once a stat reaches max, or HP's
    /// increment reaches max_up. NonSerialized keeps the constructor values from being replaced by
    /// inspector data.
    /// </summary>
    [NonSerialized]
    public long max;
    [NonSerialized]
    public long max_up;

    /// <summary>
    /// Per-stage flags, 1 when set, sized to stage_id_max (601) so the load and save loops can
    /// index every entry.
    /// </summary>
    public int[] is_clear;

    public int[] is_treasure;

    public int[] is_treasure_get;

    /// <summary>
    /// Last left-panel message; RefreshHeadLeft and RefreshHeadLeftMessage reuse it when called
    /// with a null message.
    /// </summary>
    private string head_left_message;

    /// <summary>
    /// Item counts indexed by item id; the array length must match num_item_max (81) for the load
    /// and save loops.
    /// </summary>
    [NonSerialized]
    public int num_item_max;
    public int[] num_item;

    [NonSerialized]
    public long[] mag_hp;
    [NonSerialized]
    public int[] mag_globe;

    /// <summary>
    /// Persisted general-purpose ints; RefreshHeadLeft passes flag[32] to Tool.GetRankName.
    /// </summary>
    public int flag_max;
    public int[] flag;

    /// <summary>
    /// Accumulates fragments passed to AddTreasureStr; it is emptied on every stage build so
    /// progress toward a treasure never carries across stages.
    /// </summary>
    private string treasure_str;

    [NonSerialized]
    public int stage_id_max;
    /// <summary>
    /// Path handed to stage.SetStage; stage_code_init is the stage a restart or death reset returns
    /// to.
    /// </summary>
    public string stage_code;
    private string stage_code_init;

    /// <summary>
    /// Default base-panel text used when ShowHeadRightBase receives empty strings.
    /// </summary>
    public string base_title;
    public string base_message;

    public string bgmKind;

    /// <summary>
    /// Persisted settings: isSound drives the global volume, isMoveFade chooses animated or instant
    /// stage changes, and isFlash enables the white flash on clear.
    /// </summary>
    public bool isSound;
    public bool isMoveFade;
    public bool isFlash;

    private bool unityads_isPause;

    private string unityads_gameID_iOS;
    private string unityads_gameID_Android;

    private string unityAdsMode;

    /// <summary>
    /// Sets the starting values for a new game. The array lengths must agree with stage_id_max,
    /// num_item_max and flag_max, because the load and save loops run to those counts.
    /// </summary>
    public MainMgr()
    {
        max = 999999999999999999L;
        max_up = 99999999999999L;
        is_clear = new int[601];
        is_treasure = new int[601];
        is_treasure_get = new int[601];
        head_left_message = string.Empty;
        num_item_max = 81;
        num_item = new int[81];
        mag_hp = new long[] {
            0L, 1L, 2L, 4L, 15L, 30L, 100L, 200L, 500L, 700L, 1200L,
            1700L, 2000L, 2500L, 3000L, 5000L, 10000L, 20000L, 50000L, 100000L, 1000000L, 3000000L,
            5000000L, 40000000L, 80000000L, 120000000L, 150000000L, 200000000L, 400000000L, 600000000L, 1000000000L, 2000000000L, 3000000000L,
            5000000000L, 10000000000L, 60000000000L, 120000000000L, 200000000000L, 300000000000L, 500000000000L, 800000000000L, 1000000000000L, 1500000000000L, 2000000000000L,
            4000000000000L, 7000000000000L, 10000000000000L, 20000000000000L, 200000000000000L, 500000000000000L, 1000000000000000L
        };
        mag_globe = new int[] {
            999999, 20, 17, 14, 12, 10, 9, 8, 7, 6, 5, 4, 3
        };
        flag_max = 100;
        flag = new int[flag_max];
        treasure_str = string.Empty;
        stage_id_max = 601;
        stage_code = "House/House01";
        stage_code_init = "House/House01";
        base_title = string.Empty;
        base_message = string.Empty;
        bgmKind = string.Empty;

        isSound = true;
        isMoveFade = true;
        isFlash = true;

        unityads_isPause = true;

        unityads_gameID_iOS = "YOUR_UNITY_ADS_IOS_GAME_ID";
        unityads_gameID_Android = "YOUR_UNITY_ADS_ANDROID_GAME_ID";

        kind_headRight = string.Empty;
        selectedMenu = "main";

        unityAdsMode = string.Empty;
    }

    //---------------------------------------

    void Awake()
    {
        // The sound setting is read here, before Start, so the volume is correct from the first
        // frame.
        isSound = PreviewLabs.PlayerPrefs.GetBool("is_sound", true);
        changeVolume();

        // GameObject.Find only returns active objects, so these panels must be active when Awake
        // runs; HideHeadRight later deactivates them, and they are reached only through these
        // cached references.
        ObjHeadLeft = GameObject.Find("HeadLeft");
        ObjCPHeadLeft = GameObject.Find("Canvas/Panel/CPHeadLeft");

        ObjHeadRightEnemy = GameObject.Find("HeadRightEnemy");
        ObjCPHeadRightEnemy = GameObject.Find("Canvas/Panel/CPHeadRightEnemy");
        ObjHeadRightBase = GameObject.Find("HeadRightBase");
        ObjCPHeadRightBase = GameObject.Find("Canvas/Panel/CPHeadRightBase");
        ObjHeadRightItem = GameObject.Find("HeadRightItem");
        ObjCPHeadRightItem = GameObject.Find("Canvas/Panel/CPHeadRightItem");
        ObjHeadRightParts = GameObject.Find("HeadRightParts");
        ObjCPHeadRightParts = GameObject.Find("Canvas/Panel/CPHeadRightParts");
        ObjHeadRightBuild = GameObject.Find("HeadRightBuild");
        ObjCPHeadRightBuild = GameObject.Find("Canvas/Panel/CPHeadRightBuild");

        ObjCPMShop = GameObject.Find("Canvas/Panel/CPMShop");

        // Cached once; other components are found the same way and must exist in the scene before
        // Awake.
        menuBtnMain = FindObjectOfType<MenuBtnMain>();
        menuBtnItem = FindObjectOfType<MenuBtnItem>();
        menuBtnShop = FindObjectOfType<MenuBtnShop>();
        menuBtnRefresh = FindObjectOfType<MenuBtnRefresh>();
        menuBtnSetting = FindObjectOfType<MenuBtnSetting>();

        black = FindObjectOfType<Black>();
        white = FindObjectOfType<White>();
        allBlack = FindObjectOfType<AllBlack>();
        allWhite = FindObjectOfType<AllWhite>();
        stage = FindObjectOfType<Stage>();
        player = FindObjectOfType<Player>();

        headRightItemDisp = FindObjectOfType<HeadRightItemDisp>();

        adMob = FindObjectOfType<AdMob>();

        // Registers each sound effect and track under a key that Sound.PlaySe and the BGM calls
        // use elsewhere.
        Sound.LoadSe("se_attack", "se_attack");
        Sound.LoadSe("se_attack_dead", "se_attack_dead");
        Sound.LoadSe("se_buy", "se_buy");
        Sound.LoadSe("se_clear", "se_clear");
        Sound.LoadSe("se_continue", "se_continue");
        Sound.LoadSe("se_damage", "se_damage");
        Sound.LoadSe("se_damage_dead", "se_damage_dead");
        Sound.LoadSe("se_decision", "se_decision");
        Sound.LoadSe("se_levelup", "se_levelup");
        Sound.LoadSe("se_select", "se_select");
        Sound.LoadSe("se_stair", "se_stair");
        Sound.LoadSe("se_treasure", "se_treasure");
        Sound.LoadSe("se_treasure_get", "se_treasure_get");
        Sound.LoadSe("se_refresh", "se_refresh");
        Sound.LoadSe("se_cat", "se_cat");

        Sound.LoadBgm("bgm_main", "bgm_main");
        Sound.LoadBgm("bgm_boss", "bgm_boss");
    }

    // Use this for initialization
    void Start()
    {
        // Writes into player fields, which relies on Awake having found the Player first; Unity
        // runs every Awake before Start.
        LoadPlayerPrefs();

        // A saved marker of 1 resets clears and returns the position to the initial stage before
        // anything is built, so the stage loaded below is the reset one.
        if (is_deadProcess == 1)
        {
            InitParamsPlayerDead();
            is_deadProcess = 0;
        }

        isActive = true;

        // Highlights the main button; the default argument is "main".
        MenuSelected();

        // The stage must be built before StairUp and Treasure can be looked up, since they are
        // found among its objects.
        stage.SetStage(stage_code);

        treasure_str = string.Empty;

        stairUp = FindObjectOfType<StairUp>();
        treasure = FindObjectOfType<Treasure>();

        ShowHeadRightBase();

        Tool.SetCommonParams();

        PEnemy.init();
    }

    // Update is called once per frame
    void Update()
    {
        // Idle rewards and the Space key are processed only while active, so a fade or an open
        // menu pauses the reward clock without losing time: targetTicks is left unchanged and the
        // backlog is paid when play resumes.
        if (isActive)
        {
            bool is_params = false;

            long checkTicks = System.DateTime.Now.Ticks;
            // Catches up one reward per elapsed interval. For example, if targetTicks is 3.5
            // seconds in the past, the loop runs four times and adds 4 × 10000001 ticks (about 4
            // seconds), leaving the next reward about half a second away.
            while (checkTicks > targetTicks)
            {
                is_params = true;
                player.EnergyCrystal();
                player.GoldPod();

                // Once both HP and gold are full, the target is pulled to now, so the loop ends
                // after adding one interval and no backlog keeps accumulating while nothing could
                // be gained.
                if (player.hp >= player.hp_max && player.gold >= player.gold_max)
                {
                    targetTicks = System.DateTime.Now.Ticks;
                }

                targetTicks += 10000001L;
            }

            // Labels are refreshed once per frame, not once per loop pass.
            if (is_params)
            {
                player.RefreshTextParams();
            }

            // StageMove sets isActive false, so with fades on, holding Space does not retrigger
            // until the reload has finished fading out.
            if (UnityEngine.Input.GetKey(KeyCode.Space))
            {
                Sound.PlaySe("se_refresh", 14);
                StageMove(stage_code);
            }
        }

        // Android back button
        if (UnityEngine.Input.GetKey(KeyCode.Escape))
        {
            ShowMMain();
        }
    }

    void FixedUpdate()
    {
        // Counts in physics steps; 240 steps is 4.8 seconds at Unity's default fixed step of 0.02
        // s.
        if (timerHeadRightHide > 0)
        {
            --timerHeadRightHide;
            if (timerHeadRightHide <= 0)
            {
                ShowHeadRightBase();
            }
        }
    }

    /// <summary>
    /// Sets the global AudioListener volume, which mutes or unmutes every sound source at once.
    /// </summary>
    public void changeVolume()
    {
        if (isSound)
        {
            AudioListener.volume = 1.0f;
        }
        else
        {
            AudioListener.volume = 0.0f;
        }
    }

    /// <summary>
    /// Large player values are stored as strings and parsed with long.Parse, which throws on a
    /// value that is not numeric. The defaults describe a new game: level 1, 10 HP, 5 in each stat,
    /// and prices of 100.
    /// </summary>
    public void LoadPlayerPrefs()
    {
        isSound = PreviewLabs.PlayerPrefs.GetBool("is_sound", true);
        isMoveFade = PreviewLabs.PlayerPrefs.GetBool("is_move_fade", true);
        isFlash = PreviewLabs.PlayerPrefs.GetBool("is_flash", true);
        is_deadProcess = PreviewLabs.PlayerPrefs.GetInt("is_deadProcess", 0);

        stage_id = PreviewLabs.PlayerPrefs.GetInt("stage_id", 0);
        stage_code = PreviewLabs.PlayerPrefs.GetString("stage_code", stage_code_init);
        player.level = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_level", "1"));
        player.gold = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_gold", "0"));
        player.exp = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_exp", "10"));
        player.hp = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_hp", "10"));
        player.hp_max = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_hp_max", "10"));
        player.str = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_str", "5"));
        player.def = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_def", "5"));
        player.speed = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_speed", "5"));
        player.luck = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_luck", "5"));
        player.hp_price = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_hp_price", "100"));
        player.str_price = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_str_price", "100"));
        player.def_price = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_def_price", "100"));
        player.speed_price = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_speed_price", "100"));
        player.luck_price = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_luck_price", "100"));
        player.hp_up = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_hp_up", "10"));
        player.str_up = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_str_up", "1"));
        player.def_up = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_def_up", "1"));
        player.speed_up = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_speed_up", "1"));
        player.luck_up = long.Parse(PreviewLabs.PlayerPrefs.GetString("player_luck_up", "1"));

        // Keys are built from the index (for example "is_clear_12"), so these names must stay
        // identical to the ones SavePlayerPrefs writes.
        for (int i = 0; i < stage_id_max; ++i)
        {
            is_clear[i] = PreviewLabs.PlayerPrefs.GetInt("is_clear_" + i.ToString(), 0);
            is_treasure[i] = PreviewLabs.PlayerPrefs.GetInt("is_treasure_" + i.ToString(), 0);
            is_treasure_get[i] = PreviewLabs.PlayerPrefs.GetInt("is_treasure_get_" + i.ToString(), 0);
        }

        for (int i = 0; i < num_item_max; ++i)
        {
            num_item[i] = PreviewLabs.PlayerPrefs.GetInt("num_item_" + i.ToString(), 0);
        }

        for (int i = 0; i < flag_max; ++i)
        {
            flag[i] = PreviewLabs.PlayerPrefs.GetInt("flag_" + i.ToString(), 0);
        }

        // Defaults to the current time, so a first launch starts with no idle backlog; a stored
        // string that is not numeric makes Convert.ToInt64 throw.
        string ticks = PreviewLabs.PlayerPrefs.GetString("target_ticks", System.DateTime.Now.Ticks.ToString());
        targetTicks = System.Convert.ToInt64(ticks);
    }

    public void SavePlayerPrefs()
    {
        // Nothing is written while the stage code contains "Sky", so progress made in such stages
        // exists only in memory until a save happens from another stage.
        if (stage_code.Contains("Sky"))
        {
            return;
        }

        PreviewLabs.PlayerPrefs.SetBool("is_sound", isSound);
        PreviewLabs.PlayerPrefs.SetBool("is_move_fade", isMoveFade);
        PreviewLabs.PlayerPrefs.SetBool("is_flash", isFlash);
        PreviewLabs.PlayerPrefs.SetInt("is_deadProcess", is_deadProcess);

        PreviewLabs.PlayerPrefs.SetInt("stage_id", stage_id);
        PreviewLabs.PlayerPrefs.SetString("stage_code", stage_code);
        PreviewLabs.PlayerPrefs.SetString("player_level", player.level.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_gold", player.gold.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_exp", player.exp.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_hp", player.hp.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_hp_max", player.hp_max.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_str", player.str.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_def", player.def.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_speed", player.speed.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_luck", player.luck.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_hp_price", player.hp_price.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_str_price", player.str_price.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_def_price", player.def_price.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_speed_price", player.speed_price.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_luck_price", player.luck_price.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_hp_up", player.hp_up.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_str_up", player.str_up.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_def_up", player.def_up.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_speed_up", player.speed_up.ToString());
        PreviewLabs.PlayerPrefs.SetString("player_luck_up", player.luck_up.ToString());

        for (int i = 0; i < stage_id_max; ++i)
        {
            PreviewLabs.PlayerPrefs.SetInt("is_clear_" + i.ToString(), is_clear[i]);
            PreviewLabs.PlayerPrefs.SetInt("is_treasure_" + i.ToString(), is_treasure[i]);
            PreviewLabs.PlayerPrefs.SetInt("is_treasure_get_" + i.ToString(), is_treasure_get[i]);
        }

        for (int i = 0; i < num_item_max; ++i)
        {
            PreviewLabs.PlayerPrefs.SetInt("num_item_" + i.ToString(), num_item[i]);
        }

        for (int i = 0; i < flag_max; ++i)
        {
            PreviewLabs.PlayerPrefs.SetInt("flag_" + i.ToString(), flag[i]);
        }

        PreviewLabs.PlayerPrefs.SetString("target_ticks", targetTicks.ToString());

        // Flush commits the values set above to storage.
        PreviewLabs.PlayerPrefs.Flush();
    }

    /// <summary>
    /// Resets only stage clears, HP and position; level, gold, stats, items, treasure flags and
    /// general flags are kept.
    /// </summary>
    public void InitParamsPlayerDead()
    {
        for (int i = 0; i < stage_id_max; ++i)
        {
            is_clear[i] = 0;
        }

        is_deadProcess = 0;
        player.hp = player.hp_max;
        stage_code = stage_code_init;
        stage_id = 0;
    }

    /// <summary>
    /// The is_clear check makes the clear fire once per stage. For example, clear_cnt 3 followed by
    /// DelClearCnt(5) gives -2, which marks the stage and shows the stairs.
    /// </summary>
    public void DelClearCnt(int cnt)
    {
        clear_cnt -= cnt;
        if (clear_cnt <= 0 && is_clear[stage_id] == 0)
        {
            is_clear[stage_id] = 1;

            // Play is paused during the flash; EndWhiteFlash sets isActive back to true.
            if (isFlash)
            {
                isActive = false;
                white.SetFlash(5);
            }

            stairUp.ShowStairUp();

            Sound.PlaySe("se_clear", 4);

            // The stage clear is saved immediately, unless it happens in a Sky stage.
            SavePlayerPrefs();
        }
    }

    /// <summary>
    /// Collects fragments toward the stage's treasure pattern. They are accepted either when the
    /// stage needs no item and its treasure is not yet found, or when the stage needs an item the
    /// player holds.
    /// </summary>
    public void AddTreasureStr(string s)
    {
        if ((is_treasure[stage_id] == 0 && stage.have_item_id == 0) ||
            (stage.have_item_id > 0 && num_item[stage.have_item_id] > 0))
        {
            treasure_str += s;

            // This is a substring test, so extra leading input does not matter. For example, with
            // stage.treasure_str "ab", the fragments "x", "a", "b" give "xab", which contains "ab"
            // and finds the treasure.
            if (treasure_str.IndexOf(stage.treasure_str) >= 0 && is_treasure[stage_id] == 0)
            {
                Sound.PlaySe("se_treasure", 12);
                is_treasure[stage_id] = 1;
                treasure.ShowTreasure();

                SavePlayerPrefs();
            }
        }
    }

    /// <summary>
    /// A value of -1 means use the player's current value, so each caller overrides only the fields
    /// it wants to show differently. A non-null message also becomes the stored message.
    /// </summary>
    public void RefreshHeadLeft(long level = -1L, long gold = -1L, long exp = -1L, long hp = -1L, long str = -1L, long def = -1L, long speed = -1L, long luck = -1L, long hp_max = -1L, string message = null)
    {
        if (level == -1L)
        {
            level = player.level;
        }
        if (gold == -1L)
        {
            gold = player.gold;
        }
        if (exp == -1L)
        {
            exp = player.exp;
        }
        if (hp == -1L)
        {
            hp = player.hp;
        }
        if (str == -1L)
        {
            str = player.str;
        }
        if (def == -1L)
        {
            def = player.def;
        }
        if (speed == -1L)
        {
            speed = player.speed;
        }
        if (luck == -1L)
        {
            luck = player.luck;
        }
        if (hp_max == -1L)
        {
            hp_max = player.hp_max;
        }
        if (message == null)
        {
            message = head_left_message;
        }
        else
        {
            head_left_message = message;
        }

        HeadLeftLevel.text = Tool.GetLongToDispString(level);
        HeadLeftGold.text = Tool.GetLongToDispString(gold);
        HeadLeftExp.text = Tool.GetLongToDispString(exp);
        HeadLeftHp.text = Tool.GetLongToDispString(hp);
        HeadLeftStr.text = Tool.GetLongToDispString(str);
        HeadLeftDef.text = Tool.GetLongToDispString(def);
        HeadLeftSpeed.text = Tool.GetLongToDispString(speed);
        HeadLeftLuck.text = Tool.GetLongToDispString(luck);
        HeadLeftRank.text = Tool.GetRankName(flag[32]);

        HeadLeftMessage.text = message;

        GameObject obj;
        // The bar width is hp / hp_max, computed in decimal so that very large longs keep their
        // precision; for example 5 / 20 gives a scale of 0.25. hp_max must be nonzero, because
        // decimal division by zero throws.
        float x = (float)((decimal)hp / (decimal)hp_max);
        obj = GameObject.Find("HeadLeft/HpBar");
        obj.transform.localScale = new Vector3(x, obj.transform.localScale.y, obj.transform.localScale.z);
    }

    /// <summary>
    /// Shows a message without touching the stat labels; with a null argument it redisplays the
    /// stored message.
    /// </summary>
    public void RefreshHeadLeftMessage(string message = null)
    {
        if (message == null)
        {
            message = head_left_message;
        }
        else
        {
            head_left_message = message;
        }

        HeadLeftMessage.text = message;
    }

    /// <summary>
    /// The world-space part is moved 9999 units up instead of being deactivated. HideHeadLeft and
    /// ShowHeadLeft must alternate, or the offset piles up.
    /// </summary>
    public void HideHeadLeft()
    {
        ObjCPHeadLeft.SetActive(false);
        Vector3 v = ObjHeadLeft.transform.position;
        v.y += 9999.0f;
        ObjHeadLeft.transform.position = v;
    }

    public void ShowHeadLeft()
    {
        ObjCPHeadLeft.SetActive(true);
        Vector3 v = ObjHeadLeft.transform.position;
        v.y -= 9999.0f;
        ObjHeadLeft.transform.position = v;
        // Showing the panel again repaints the stats, which may have changed while it was hidden.
        player.RefreshTextParams();
    }

    /// <summary>
    /// Turns off every right-hand panel, including the shop panel, and clears its kind, the enemy
    /// id and any pending timer, so the next Show call starts from a clean state.
    /// </summary>
    public void HideHeadRight()
    {
        ObjHeadRightEnemy.SetActive(false);
        ObjCPHeadRightEnemy.SetActive(false);
        ObjHeadRightBase.SetActive(false);
        ObjCPHeadRightBase.SetActive(false);
        ObjHeadRightItem.SetActive(false);
        ObjCPHeadRightItem.SetActive(false);
        ObjHeadRightParts.SetActive(false);
        ObjCPHeadRightParts.SetActive(false);
        ObjHeadRightBuild.SetActive(false);
        ObjCPHeadRightBuild.SetActive(false);
        ObjCPMShop.SetActive(false);
        kind_headRight = string.Empty;

        now_enemy_id = 0;

        timerHeadRightHide = 0;
    }

    public void SetTimerHeadRightHide(int t)
    {
        timerHeadRightHide = t;
    }

    /// <summary>
    /// An empty title or message falls back to base_title and base_message. Callers pass " " when
    /// they want a blank line that is not replaced by those defaults.
    /// </summary>
    public void ShowHeadRightBase(string title="", string message="")
    {
        if (title == string.Empty)
        {
            title = base_title;
        }

        if (message == string.Empty)
        {
            message = base_message;
        }

        // Re-entering the same kind only updates the text; switching kinds hides everything first.
        if (kind_headRight != "base")
        {
            HideHeadRight();

            ObjHeadRightBase.SetActive(true);
            ObjCPHeadRightBase.SetActive(true);
            kind_headRight = "base";
        }
        HeadRightBaseTitle.text = title;
        HeadRightBaseMessage.text = message;
    }

    /// <summary>
    /// Shows an item for 240 fixed steps. The count is appended only when isNumber is set and the
    /// player holds more than one; for example, a count of 3 shows "Name(3)".
    /// </summary>
    public void ShowHeadRightItem(int item_id, string item_name="", string item_message="", bool isNumber=false)
    {
        if (kind_headRight != "item")
        {
            HideHeadRight();

            ObjHeadRightItem.SetActive(true);
            ObjCPHeadRightItem.SetActive(true);
            kind_headRight = "item";
        }

        SetTimerHeadRightHide(240);

        int num = 1;
        if (isNumber)
        {
            num = num_item[item_id];
        }

        if (num > 1)
        {
            HeadRightItemName.text = item_name + "(" + num.ToString() + ")";
        }
        else
        {
            HeadRightItemName.text = item_name;
        }

        HeadRightItemMessage.text = item_message;
    }

    /// <summary>
    /// Shows a preview of the prefab at Prefabs/ + parts_code for 600 fixed steps. A missing prefab
    /// leaves the text but no preview.
    /// </summary>
    public void ShowHeadRightParts(string parts_code="", string parts_name="", string parts_message="", float z=0, bool flipX=false, bool flipY=false, bool isAnimator=true)
    {
        if (kind_headRight != "parts")
        {
            HideHeadRight();

            ObjHeadRightParts.SetActive(true);
            ObjCPHeadRightParts.SetActive(true);
            kind_headRight = "parts";
        }

        SetTimerHeadRightHide(600);

        HeadRightPartsName.text = parts_name;
        HeadRightPartsMessage.text = parts_message;

        GameObject obj;

        //Parts

        obj = GameObject.Find("HeadRightParts/Parts");
        // The previous preview named "Parts" is removed before a new one is created under the same
        // name.
        if (obj)
        {
            Destroy(obj);
        }

        GameObject prefab = (GameObject)Resources.Load("Prefabs/" + parts_code);

        if (prefab)
        {
            GameObject objParts = Instantiate(prefab);
            objParts.name = "Parts";

            objParts.transform.parent = ObjHeadRightParts.transform;

            // Places the preview at a fixed offset from the panel's origin, the same offset the
            // enemy preview uses.
            Vector3 v = ObjHeadRightParts.transform.position;
            v.x -= 0.95f;
            v.y += 0.87f;
            objParts.transform.position = v;

            Parts p = objParts.GetComponent<Parts>();

            // SetImitation is called first, and the orientation and animator options are applied
            // to the preview afterwards; z is a rotation in degrees around the Z axis.
            p.SetImitation();

            if (z != 0)
            {
                objParts.transform.Rotate(new Vector3(0f, 0f, 1f), z);
            }

            if (flipX)
            {
                p.SetFlipX(true);
            }

            if (flipY)
            {
                p.SetFlipY(true);
            }

            if (!isAnimator)
            {
                p.DestroyAnimator();
            }
        }
    }

    /// <summary>
    /// Sets no hide timer, so the build panel stays until another panel replaces it; switching in
    /// from another kind clears any pending timer through HideHeadRight.
    /// </summary>
    public void ShowHeadRightBuild(string build_title="", string build_message="", string build_message2="")
    {
        if (kind_headRight != "build")
        {
            HideHeadRight();

            ObjHeadRightBuild.SetActive(true);
            ObjCPHeadRightBuild.SetActive(true);
            kind_headRight = "build";
        }

        HeadRightBuildTitle.text = build_title;
        HeadRightBuildMessage.text = build_message;
        HeadRightBuildMessage2.text = build_message2;
    }

    /// <summary>
    /// Shows an enemy for 240 fixed steps. The preview is rebuilt only when enemy_id differs from
    /// now_enemy_id; hits on the same enemy just replay the damage or critical effect on the
    /// existing preview.
    /// </summary>
    public void ShowHeadRightEnemy(int enemy_id, string enemy_prefab, string enemy_name, string enemy_message, long hp, long hp_max, int damage_num, int clitical_num, float z=0, bool flipX=false, bool flipY=false, bool isAnimator=true)
    {
        if (kind_headRight != "enemy")
        {
            HideHeadRight();

            ObjHeadRightEnemy.SetActive(true);
            ObjCPHeadRightEnemy.SetActive(true);
            kind_headRight = "enemy";
        }

        SetTimerHeadRightHide(240);

        GameObject obj;

        //Enemy

        if (enemy_id != now_enemy_id)
        {
            obj = GameObject.Find("HeadRightEnemy/Enemy");
            if (obj)
            {
                Destroy(obj);
            }

            GameObject prefab = (GameObject)Resources.Load("Prefabs/Enemy/" + enemy_prefab);

            if (prefab)
            {
                GameObject objEnemy = Instantiate(prefab);
                objEnemy.name = "Enemy";

                objEnemy.transform.parent = ObjHeadRightEnemy.transform;

                Vector3 v = ObjHeadRightEnemy.transform.position;
                v.x -= 0.95f;
                v.y += 0.87f;
                objEnemy.transform.position = v;

                Enemy e = objEnemy.GetComponent<Enemy>();

                e.SetImitation();

                // A preview created for an enemy with hp at or below zero is shown already dead.
                if (hp <= 0)
                {
                    e.ExecDead(false);
                }

                if (clitical_num > 0)
                {
                    e.SetClitical(clitical_num);
                }

                if (damage_num > 0)
                {
                    e.SetDamage(damage_num);
                }

                if (z != 0)
                {
                    objEnemy.transform.Rotate(new Vector3(0f, 0f, 1f), z);
                }

                if (flipX)
                {
                    e.SetFlipX(true);
                }

                if (flipY)
                {
                    e.SetFlipY(true);
                }

                if (!isAnimator)
                {
                    e.DestroyAnimator();
                }
            }

            // Recorded even when the prefab failed to load, so the next call with the same id does
            // not try to rebuild it.
            now_enemy_id = enemy_id;
        }
        else if (clitical_num > 0 || damage_num > 0)
        {
            // Same enemy as before: the existing preview named "Enemy" is reused for the hit
            // effects.
            GameObject objEnemy = GameObject.Find("HeadRightEnemy/Enemy");
            Enemy e = objEnemy.GetComponent<Enemy>();
            if (clitical_num > 0) {
                e.SetClitical(clitical_num);
            }
            if (damage_num > 0) {
                e.SetDamage(damage_num);
            }
        }

        HeadRightEnemyHp.text = Tool.GetLongToDispString(hp);
        HeadRightEnemyName.text = enemy_name;
        HeadRightEnemyMessage.text = enemy_message;

        // Same decimal ratio as the player's HP bar; hp_max must be nonzero.
        float x = (float)((decimal)hp / (decimal)hp_max);
        obj = GameObject.Find("HeadRightEnemy/HpBar");
        obj.transform.localScale = new Vector3(x, obj.transform.localScale.y, obj.transform.localScale.z);
    }

    public void StageInit()
    {
        selected_build = 0;
    }

    /// <summary>
    /// Restarts from the initial stage after the same reset used for a death.
    /// </summary>
    public void StartMap()
    {
        InitParamsPlayerDead();
        StageMove(stage_code_init);
    }

    /// <summary>
    /// Clears the left message and stops play. With fades on, the stage swap waits for
    /// EndBlackFadeIn; with fades off, EndBlackFadeIn and EndBlackFadeOut run right here, one after
    /// the other.
    /// </summary>
    public void StageMove(string code)
    {
        head_left_message = string.Empty;
        player.RefreshTextParams();

        stage_code = code;

        isActive = false;

        if (isMoveFade)
        {
            black.FadeIn();
        }
        else
        {
            EndBlackFadeIn();
        }
    }

    public void EndBlackFadeIn()
    {
        // A pending interstitial is shown once, under cover of the fade, and the request is then
        // cleared.
        if (isAdMob)
        {
            adMob.ShowInterstitial();
            isAdMob = false;
        }

        stage.SetStage(stage_code);

        // The treasure pattern restarts for every stage build, including a reload of the same
        // stage.
        treasure_str = string.Empty;

        stairUp = FindObjectOfType<StairUp>();
        treasure = FindObjectOfType<Treasure>();

        ShowHeadRightBase();

        // A dead player is revived at full HP whenever a stage is rebuilt.
        if (player.isDead)
        {
            player.isDead = false;

            player.hp = player.hp_max;
            player.rendererEnable(true);
            player.RefreshTextParams();
        }

        // Saved after the stage change and any revive, so the stored stage code and HP match what
        // is on screen, unless the new stage is a Sky stage.
        SavePlayerPrefs();

        if (isMoveFade)
        {
            black.FadeOut();
        }
        else
        {
            EndBlackFadeOut();
        }
    }

    /// <summary>
    /// End of the move sequence; play resumes only here.
    /// </summary>
    public void EndBlackFadeOut()
    {
        isActive = true;
    }

    public void EndWhiteFlash()
    {
        isActive = true;
    }

    /// <summary>
    /// Stops play and starts the full-screen black fade, whose end callback loads the "Endingbad"
    /// scene.
    /// </summary>
    public void StartAllBlackFadeIn()
    {
        isActive = false;

        allBlack.FadeIn();
    }

    public void EndAllBlackFadeIn()
    {
        Application.LoadLevel("Endingbad");
    }

    /// <summary>
    /// Stops play and starts the full-screen white fade, whose end callback picks between the two
    /// true endings.
    /// </summary>
    public void StartAllWhiteFadeIn()
    {
        isActive = false;

        allWhite.FadeIn();
    }

    public void EndAllWhiteFadeIn()
    {
        // "Endingtrue2" requires every item id from 63 to 80 (18 items) to have a count of exactly
        // 1; any other count for any one of them leads to "Endingtrue".
        if (num_item[63] == 1 &&
            num_item[64] == 1 &&
            num_item[65] == 1 &&
            num_item[66] == 1 &&
            num_item[67] == 1 &&
            num_item[68] == 1 &&
            num_item[69] == 1 &&
            num_item[70] == 1 &&
            num_item[71] == 1 &&
            num_item[72] == 1 &&
            num_item[73] == 1 &&
            num_item[74] == 1 &&
            num_item[75] == 1 &&
            num_item[76] == 1 &&
            num_item[77] == 1 &&
            num_item[78] == 1 &&
            num_item[79] == 1 &&
            num_item[80] == 1)
        {
            Application.LoadLevel("Endingtrue2");
        }
        else
        {
            Application.LoadLevel("Endingtrue");
        }
    }

    /// <summary>
    /// Kills only direct children of Stage/StageA whose names start with "Enemy" or "Chara" and
    /// whose isClick is set. The player is always killed, and isBomberAll is raised.
    /// </summary>
    public void EnemyDestroyAll()
    {
        GameObject enemySet = GameObject.Find("Stage/StageA");

        if (enemySet)
        {
            foreach (Transform child in enemySet.transform)
            {
                if (child.name.IndexOf("Enemy") == 0)
                {
                    Enemy enemy = child.GetComponent<Enemy>();

                    if (enemy.isClick)
                    {
                        enemy.ExecDead(true);
                    }
                }

                if (child.name.IndexOf("Chara") == 0)
                {
                    Parts parts = child.GetComponent<Parts>();

                    if (parts.isClick)
                    {
                        parts.ExecDead();
                    }
                }
            }

            // The sound plays only when the stage container exists.
            Sound.PlaySe("se_attack_dead", 2);
        }

        player.ExecDead();

        isBomberAll = true;
    }

    /// <summary>
    /// Moves a single SelectorBuild marker onto the Build-tagged object whose id matches and
    /// unselects every other one. The build panel is shown even when no id matches.
    /// </summary>
    public void SelectBuild(int id, string buildName, string buildMessage, string buildMessage2)
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Build");

        foreach (GameObject obj in objs)
        {
            // Objects whose name contains "clone" are skipped, so only those without it take part
            // in selection.
            if (obj.name.IndexOf("clone") != -1) {
                continue;
            }

            Build build = obj.GetComponent<Build>();
            if (!build)
            {
                continue;
            }

            if (id == build.id)
            {
                // The existing marker is reused when present; otherwise it is created from a
                // prefab and parented to Stage/StageA.
                GameObject selector = GameObject.Find("Stage/StageA/SelectorBuild");
                if (selector)
                {
                    selector.transform.position = obj.transform.position;
                }
                else
                {
                    GameObject selector_prefab = (GameObject)Resources.Load("Prefabs/Common/SelectorBuild");
                    if (selector_prefab)
                    {
                        selector = Instantiate(selector_prefab);
                        selector.transform.position = obj.transform.position;

                        GameObject obj_parent = GameObject.Find("Stage/StageA");
                        if (obj_parent)
                        {
                            selector.transform.parent = obj_parent.transform;
                        }
                        else
                        {
                            Destroy(selector);
                        }

                        selector.name = "SelectorBuild";
                    }
                }
            }
            else
            {
                build.UnSelected();
            }
        }

        ShowHeadRightBuild(buildName, buildMessage, buildMessage2);
    }

    /// <summary>
    /// Highlights the button for the given kind. Only "shop" also enables the shop panel; an
    /// unknown kind changes selectedMenu but leaves the buttons as they were.
    /// </summary>
    private void MenuSelected(string kind = "main")
    {
        selectedMenu = kind;
        if (selectedMenu == "main")
        {
            menuBtnMain.Selected(true);
            menuBtnItem.Selected(false);
            menuBtnShop.Selected(false);
            menuBtnSetting.Selected(false);
        }
        else if (selectedMenu == "item")
        {
            menuBtnMain.Selected(false);
            menuBtnItem.Selected(true);
            menuBtnShop.Selected(false);
            menuBtnSetting.Selected(false);
        }
        else if (selectedMenu == "shop")
        {
            menuBtnMain.Selected(false);
            menuBtnItem.Selected(false);
            menuBtnShop.Selected(true);
            menuBtnSetting.Selected(false);

            ObjCPMShop.SetActive(true);
        }
        else if (selectedMenu == "setting")
        {
            menuBtnMain.Selected(false);
            menuBtnItem.Selected(false);
            menuBtnShop.Selected(false);
            menuBtnSetting.Selected(true);
        }
    }

    /// <summary>
    /// Destroys whichever menu root is open, found by name, hides the shop panel and parks the item
    /// selector.
    /// </summary>
    public void ClearMenu()
    {
        GameObject obj;

        //MItem
        obj = GameObject.Find("MItem");
        if (obj)
        {
            Destroy(obj);
        }

        //MShop
        obj = GameObject.Find("MShop");
        if (obj)
        {
            Destroy(obj);
        }
        ObjCPMShop.SetActive(false);

        //MSetting
        obj = GameObject.Find("MSetting");
        if (obj)
        {
            Destroy(obj);
        }

        MItemSelectClear();
    }

    /// <summary>
    /// Acts only while play is inactive and the player is alive. It closes menus, restores the base
    /// panel and the main highlight, and resumes play.
    /// </summary>
    public void ShowMMain()
    {
        if (!isActive)
        {
            if (player.isDead)
            {
                return;
            }

            ClearMenu();

            Sound.PlaySe("se_decision", 8);

            ShowHeadRightBase();

            MenuSelected("main");

            isActive = true;
        }
    }

    public void ShowMItem()
    {
        // Reopening the menu that is already selected is ignored while play is inactive or the
        // player is dead; otherwise the current menu is torn down and this one is built.
        if (selectedMenu == "item" && (!isActive || player.isDead))
        {
            return;
        }

        ClearMenu();

        // Inactive while the menu is open, so the idle rewards and the Space key pause until
        // ShowMMain.
        isActive = false;

        //MItem
        GameObject objMItem = (GameObject)Resources.Load("Prefabs/MItem");
        if (objMItem)
        {
            GameObject objMItemInstant = Instantiate(objMItem);
            objMItemInstant.name = "MItem";
        }

        // " " keeps the message non-empty so base_message is not shown under the menu title.
        ShowHeadRightBase("ITEM", " ");

        MenuSelected("item");

        Sound.PlaySe("se_decision", 8);

        MItemSelectClear();
    }

    /// <summary>
    /// Requires the item menu to be open, because the selector is found under MItem; it then shows
    /// the item with its held count.
    /// </summary>
    public void MItemSelect(int item_id, Vector3 position)
    {
        GameObject selector = GameObject.Find("MItem/MItemSelector");
        selector.transform.position = position;

        string item_name = Tool.GetItemName(item_id);
        string item_message = Tool.GetItemMessage(item_id, num_item[item_id], true);

        ShowHeadRightItem(item_id, item_name, item_message, true);

        // Looked up again on each call instead of relying on the reference cached in Awake.
        headRightItemDisp = FindObjectOfType<HeadRightItemDisp>();
        headRightItemDisp.SetSprite(item_id);

        Sound.PlaySe("se_select", 10);
    }

    /// <summary>
    /// Parks the selector at y = 999 instead of hiding it; does nothing when the item menu is not
    /// open.
    /// </summary>
    public void MItemSelectClear()
    {
        GameObject selector = GameObject.Find("MItem/MItemSelector");
        if (selector)
        {
            Vector3 position = new Vector3();
            position.x = 0;
            position.y = 999;
            position.z = 0;
            selector.transform.position = position;
        }
    }

    public void ShowMShop()
    {
        if (selectedMenu == "shop" && (!isActive || player.isDead))
        {
            return;
        }

        ClearMenu();

        isActive = false;

        //MShop
        GameObject objMShop = (GameObject)Resources.Load("Prefabs/MShop");
        if (objMShop)
        {
            GameObject objMShopInstant = Instantiate(objMShop);
            objMShopInstant.name = "MShop";
        }

        // ShowHeadRightBase below may call HideHeadRight, which turns this panel off again;
        // MenuSelected("shop") turns it back on afterwards.
        ObjCPMShop.SetActive(true);

        ShowHeadRightBase("SHOP", " ");

        MenuSelected("shop");

        Sound.PlaySe("se_decision", 8);

        RefreshMShop();
    }

    /// <summary>
    /// HP is capped by its increment against max_up, while the other stats are capped by their
    /// current value against max. For example, str at 999999999999999999 shows "-" as its price.
    /// </summary>
    public void RefreshMShop()
    {
        MShopHp.text = Tool.GetLongToDispString(player.hp_up);
        if (player.hp_up >= max_up)
        {
            MShopHpPrice.text = "-";
        }
        else
        {
            MShopHpPrice.text = Tool.GetLongToDispString(player.hp_price);
        }

        MShopStr.text = Tool.GetLongToDispString(player.str_up);
        if (player.str >= max)
        {
            MShopStrPrice.text = "-";
        }
        else
        {
            MShopStrPrice.text = Tool.GetLongToDispString(player.str_price);
        }

        MShopDef.text = Tool.GetLongToDispString(player.def_up);
        if (player.def >= max)
        {
            MShopDefPrice.text = "-";
        }
        else
        {
            MShopDefPrice.text = Tool.GetLongToDispString(player.def_price);
        }

        MShopSpeed.text = Tool.GetLongToDispString(player.speed_up);
        if (player.speed >= max)
        {
            MShopSpeedPrice.text = "-";
        }
        else
        {
            MShopSpeedPrice.text = Tool.GetLongToDispString(player.speed_price);
        }

        MShopLuck.text = Tool.GetLongToDispString(player.luck_up);
        if (player.luck >= max)
        {
            MShopLuckPrice.text = "-";
        }
        else
        {
            MShopLuckPrice.text = Tool.GetLongToDispString(player.luck_price);
        }

        player.RefreshTextParams();
    }

    /// <summary>
    /// Same guard and teardown as the other menus, opening the settings prefab.
    /// </summary>
    public void ShowMSetting()
    {
        if (selectedMenu == "setting" && (!isActive || player.isDead))
        {
            return;
        }

        ClearMenu();

        isActive = false;

        //MSetting
        GameObject objMSetting = (GameObject)Resources.Load("Prefabs/MSetting");
        if (objMSetting)
        {
            GameObject objMSettingInstant = Instantiate(objMSetting);
            objMSettingInstant.name = "MSetting";
        }

        ShowHeadRightBase("SETTING", " ");

        MenuSelected("setting");

        Sound.PlaySe("se_decision", 8);
    }

    /// <summary>
    /// Shows the continue prompt; if its prefab cannot be loaded, the flow goes straight to
    /// ContinueNo and the map restarts.
    /// </summary>
    public void UnityAdsContinue()
    {
        isContinue = true;

        GameObject objContinue = (GameObject)Resources.Load("Prefabs/Continue");
        if (objContinue)
        {
            GameObject objContinueInstant = Instantiate(objContinue);
            objContinueInstant.name = "Continue";
        }
        else
        {
            ContinueNo();
        }
    }

    /// <summary>
    /// Every platform branch removes the prompt and starts the rewarded video.
    /// </summary>
    public void ContinueYes()
    {
        isContinue = false;

        GameObject obj = GameObject.Find("Continue");
        Destroy(obj);

        if (Application.platform == RuntimePlatform.Android)
        {
            StartUnityAds();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            StartUnityAds();
        }
        else
        {
            StartUnityAds();
        }
    }

    /// <summary>
    /// Declining clears the death marker and restarts from the initial stage with stage clears
    /// reset.
    /// </summary>
    public void ContinueNo()
    {
        is_deadProcess = 0;

        isContinue = false;

        GameObject obj = GameObject.Find("Continue");
        Destroy(obj);

        StartMap();
    }

    /// <summary>
    /// Runs only after the video has finished: it revives at full HP and saves. If everything was
    /// wiped by EnemyDestroyAll, the current stage is also reloaded.
    /// </summary>
    public void ContinueComplete()
    {
        is_deadProcess = 0;

        player.isDead = false;

        player.hp = player.hp_max;
        player.rendererEnable(true);
        player.RefreshTextParams();

        SavePlayerPrefs();

        string completeTxt = "Continue completion!";

        // On Japanese systems the dialog text is localised and the base panel also announces the
        // completion.
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            completeTxt = "コンティニュー完了！";

            ShowHeadRightBase("CONTINUE!", "CONTINUE COMPLETION!");
        }

        if (isBomberAll)
        {
            Sound.PlaySe("se_refresh", 14);
            StageMove(stage_code);
        }

        isDialog = true;
        DialogManager.Instance.SetLabel("Yes", "No", "Close");
        DialogManager.Instance.ShowSubmitDialog(completeTxt, (bool res) =>
        {
            isDialog = false;
        });
    }

    /// <summary>
    /// Plays the rewarded video with HandleShowResult as its callback. If no video is ready, a
    /// dialog is shown whose close reopens the continue prompt, so the player can retry or decline.
    /// </summary>
    private void StartUnityAds()
    {
        // 動画の再生が可能な場合は、再生する
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideoZone", options);
        }
        else
        {
            isDialog = true;
            DialogManager.Instance.SetLabel("Yes", "No", "Close");

            string errTxt = "It could not be started.";
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                errTxt = "起動できませんでした。";
            }
            UnityEngine.Debug.Log(errTxt);
            DialogManager.Instance.ShowSubmitDialog(errTxt, (bool res) =>
            {
                isDialog = false;

                UnityAdsContinue();
            });
        }
    }

    /// <summary>
    /// Only Finished revives the player. Skipped and Failed each show a dialog and then reopen the
    /// continue prompt, and any other result does nothing.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                ContinueComplete();
                break;
            case ShowResult.Skipped:
                {
                    string txt = "Skip...";
                    if (Application.systemLanguage == SystemLanguage.Japanese)
                    {
                        txt = "動画がスキップされました。";
                    }
                    isDialog = true;
                    DialogManager.Instance.SetLabel("Yes", "No", "Close");
                    DialogManager.Instance.ShowSubmitDialog(txt, (bool res) =>
                    {
                        isDialog = false;

                        UnityAdsContinue();
                    });
                }
                break;
            case ShowResult.Failed:
                {
                    string txt = "Error...";
                    if (Application.systemLanguage == SystemLanguage.Japanese)
                    {
                        txt = "動画が読み込めませんでした。";
                    }
                    isDialog = true;
                    DialogManager.Instance.SetLabel("Yes", "No", "Close");
                    DialogManager.Instance.ShowSubmitDialog(txt, (bool res) =>
                    {
                        isDialog = false;

                        UnityAdsContinue();
                    });
                }
                break;
            default:
                break;
        }
    }
}
