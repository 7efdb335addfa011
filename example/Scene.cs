/*
 * Builds the whole scene in code for the host loop. Load resets the engine and makes the camera,
 * the GameManager, SoundManager, AdManager and MenuManager, hands MenuManager one inactive prefab
 * per game state, then runs the first frame. Menu<T> fills each public field that the menu type
 * itself declares and whose type is GameObject, Text, Transform, Camera, Sprite, Sprite[] or
 * GameObject[] with a placeholder, sizing arrays from lengths and hiding the names listed in
 * hidden. The per-menu builders then add the tweens, colliders, hit scripts and listeners that the
 * menu code reaches through those fields. Buttons and purchase events are wired by method name
 * through persistent listeners.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The scene as Unity would load it: the camera, the managers, and one menu prefab per state. Each
/// object or component a menu reads is a blank placeholder for missing art; the level data are
/// plain values, and the scene's own wiring is written out below.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Program.Wait rounds seconds / FrameTime, so "wait 1" runs 30 frames and "wait 0.01" rounds
    /// to 0 and runs none.
    /// </summary>
    public const float FrameTime = 1f / 30;

    // As long as the code indexes them.
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
    {
        { "sufiAura", 5 }, { "lifeCount", 5 }, { "enemyLevelOne", 6 }, { "dementusMenion", 6 }, { "beamArray", 6 },
        { "Dementuslife", 3 }, { "chapters", 2 }, { "wordsArray", 8 }, { "ItemWon", 5 }, { "buttonArray", 6 },
    };
    /// <summary>
    /// Each Sprite[] field and each enemy SpriteAnimation gets this many frames.
    /// </summary>
    const int Frames = 4;

    // What the code shows later starts hidden.
    static readonly string[] hidden = { "gameOverPopUp", "InAppBg", "tryAgainLatter", "ItemWon", "ButtonNext", "textTwo", "LightingHit" };

    /// <summary>
    /// Load sets this before any menu is built, because Menu&lt;T&gt; hands it to every Camera
    /// field and would otherwise hand out null.
    /// </summary>
    static Camera mainCamera;

    /// <summary>Unloads whatever ran before, loads the scene and runs its first frame.</summary>
    public static void Load()
    {
        // Reset must come first, so a second Load sees no objects, Invokes or cached PlayerPrefs
        // from the run before.
        Engine.Reset();
        var cameraObject = new GameObject("Main Camera");
        mainCamera = cameraObject.AddComponent<Camera>();
        // The same CameraShake is handed to GameManager below.
        CameraShake shake = cameraObject.AddComponent<CameraShake>();
        cameraObject.AddComponent<RippleEffect>();

        var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.cameraShakeScript = shake;
        // MenuManager.Start pushes this state, so the game opens on Intro.
        gameManager.initialState = GameManager.GameState.Intro;

        var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.Looper = Blank(sound.gameObject, "Looper").AddComponent<AudioSource>();
        sound.OneShotLooper = Blank(sound.gameObject, "OneShotLooper").AddComponent<AudioSource>();
        // Every public AudioClip field of SoundManager gets a clip named after the field, so the
        // audio log names the clip played, e.g. envyPrevail.
        foreach (FieldInfo f in typeof(SoundManager).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, new AudioClip { name = f.Name });
        sound.BGz = new[] { new AudioClip { name = "BGz0" }, new AudioClip { name = "BGz1" }, new AudioClip { name = "BGz2" } };

        new GameObject("AdManager").AddComponent<AdManager>();

        var menus = new GameObject("MenuManager").AddComponent<MenuManager>();
        // MenuManager.PrefabFor returns the first prefab whose state matches, so each state
        // appears here once.
        menus.menus = new BaseMenu[]
        {
            Menu<StartScene>(GameManager.GameState.StartScene, false),
            Menu<QuitPopUp>(GameManager.GameState.QuitPopUp, true),
            Menu<SettingPopUp>(GameManager.GameState.SettingPopUp, true),
            Menu<RateUs>(GameManager.GameState.RateUs, true),
            LevelOne(),
            Intro(),
            Chapters(),
            LevelTwo(),
            Store(),
            Menu<Loading>(GameManager.GameState.Loading, false),
            Menu<Credits>(GameManager.GameState.Credits, true),
            Menu<RewardedVideo>(GameManager.GameState.RewardedVideo, true),
            Wheel(),
        };
        Engine.Frame(FrameTime);
    }

    static GameObject Blank(GameObject parent, string name)
    {
        var go = new GameObject(name) { blank = true };
        go.transform.parent = parent.transform;
        // Only the object's own name is checked. Array items are named by index and never match,
        // which is why Menu<T> checks the array's field name instead.
        if (Array.IndexOf(hidden, name) >= 0) go.SetActive(false);
        return go;
    }

    // An inactive prefab with its menu component and a placeholder for each reference it reads.
    static T Menu<T>(GameManager.GameState state, bool popup) where T : BaseMenu
    {
        var root = new GameObject(state.ToString());
        // The prefab stays inactive, so its behaviours never start. MenuManager.ShowTop
        // instantiates a copy and activates that copy.
        root.SetActive(false);
        T menu = root.AddComponent<T>();
        menu.state = state;
        menu.isPopup = popup;
        // DeclaredOnly skips BaseMenu's state and isPopup. Fields of any other type (int arrays,
        // numbers) keep their defaults until a builder below sets them.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            Type t = f.FieldType;
            if (t == typeof(GameObject)) f.SetValue(menu, Blank(root, f.Name));
            else if (t == typeof(Text)) f.SetValue(menu, Blank(root, f.Name).AddComponent<Text>());
            else if (t == typeof(Transform)) f.SetValue(menu, Blank(root, f.Name).transform);
            else if (t == typeof(Camera)) f.SetValue(menu, mainCamera);
            else if (t == typeof(Sprite)) f.SetValue(menu, new Sprite { name = f.Name });
            else if (t == typeof(Sprite[])) f.SetValue(menu, Sprites(f.Name));
            else if (t == typeof(GameObject[]))
            {
                // The box is made without Blank, so it is never hidden itself. Its children are
                // named "0", "1" and so on.
                var box = new GameObject(f.Name);
                box.transform.parent = root.transform;
                // Every GameObject[] field must have an entry in lengths, or Load throws
                // KeyNotFoundException here.
                var items = new GameObject[lengths[f.Name]];
                for (int i = 0; i < items.Length; i++)
                {
                    items[i] = Blank(box, i.ToString());
                    // For ItemWon, all five items start inactive while their box stays active.
                    items[i].SetActive(Array.IndexOf(hidden, f.Name) < 0);
                }
                f.SetValue(menu, items);
            }
        }
        return menu;
    }

    static Sprite[] Sprites(string name)
    {
        var sprites = new Sprite[Frames];
        for (int i = 0; i < Frames; i++) sprites[i] = new Sprite { name = name + i };
        return sprites;
    }

    /// <summary>
    /// A button added disabled ignores clicks until the menu code enables it. The listener calls
    /// method on target by name, passing argument when one is given, as OnMinionPress receives its
    /// minion.
    /// </summary>
    static void Button(GameObject go, Object target, string method, bool enabled, Object argument = null)
    {
        var button = go.AddComponent<SpriteButton>();
        button.enabled = enabled;
        button.onClick.AddPersistentListener(target, method, argument);
    }

    /// <summary>
    /// Puts count separate components of one type on the same object, in the order added. For
    /// example, an enemy's three TweenPosition components for attack, halt and retreat.
    /// </summary>
    static T[] Add<T>(GameObject go, int count) where T : Component
    {
        var added = new T[count];
        for (int i = 0; i < count; i++) added[i] = go.AddComponent<T>();
        return added;
    }

    // A wave enemy: three position tweens (attack, halt, retreat), three sprite animations, its start points.
    static void Enemy(GameObject enemy)
    {
        enemy.tag = "enemy";
        // 3 s is 90 frames of FrameTime.
        foreach (TweenPosition tween in Add<TweenPosition>(enemy, 3)) tween.duration = 3;
        enemy.AddComponent<TweenAlpha>();
        foreach (SpriteAnimation animation in Add<SpriteAnimation>(enemy, 3)) animation.frames = new Sprite[Frames];
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<BoxCollider2D>();
        var points = enemy.AddComponent<DataProvider>();
        points.one = new Vector3(-10, 5, 0);
        points.two = new Vector3(0, 10, 0);
        points.three = new Vector3(10, 5, 0);
    }

    static BaseMenu LevelOne()
    {
        GamePlay level = Menu<GamePlay>(GameManager.GameState.GamePlayC1_L1, false);
        level.m_rotationSpeed = 90;
        // Plain wave data read by GamePlay: 10, 10 and 20 entries.
        level.EnemyWaveOne = new[] { 0, 1, 0, 1, 0, 1, 0, 1, 0, 1 };
        level.EnemyWaveTwo = new[] { 1, 0, 1, 0, 1, 0, 1, 0, 1, 0 };
        level.EnemyWaveThree = new[] { 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1 };
        // Each of these holds the values 0 to 5 once.
        level.mWaveOne = new[] { 0, 1, 2, 3, 4, 5 };
        level.mWaveTwo = new[] { 5, 4, 3, 2, 1, 0 };
        level.mWaveThree = new[] { 3, 1, 4, 0, 5, 2 };
        Add<TweenScale>(level.demonTalk, 2);
        Add<TweenScale>(level.sufiTalk, 2);
        Add<TweenColor>(level.bg, 2);
        level.shield.AddComponent<EdgeCollider2D>();
        level.shield.AddComponent<ShieldHit>().gamePlayScript = level;
        Button(level.buttonShield, level, "OnSheildButtonPress", false);
        Button(level.buttonLigthing, level, "OnLightingButtonPress", false);
        Button(level.buttonPawm, level, "OnPawmButtonPress", false);
        // The body is not a GamePlay field, so it is made here and shared by every aura's hit
        // script.
        GameObject body = Blank(level.gameObject, "sufiBody");
        foreach (GameObject aura in level.sufiAura)
        {
            // All level-one aura colliders start disabled, while LevelTwo enables the middle one.
            aura.AddComponent<EdgeCollider2D>().enabled = false;
            SufiHit hit = aura.AddComponent<SufiHit>();
            // Every aura holds the same array, so each one reaches its siblings.
            hit.AuraArray = level.sufiAura;
            hit.bodyHit = body;
            hit.gamePlayScript = level;
        }
        foreach (GameObject enemy in level.enemyLevelOne)
        {
            Enemy(enemy);
            InvisibleObject strike = enemy.AddComponent<InvisibleObject>();
            strike.lighting = level.lightingEnd;
            strike.LighthingHit = level.LightingHit;
        }
        foreach (GameObject minion in level.dementusMenion)
        {
            // Engine.Click skips an object whose collider is disabled. So a minion cannot be
            // tapped until its BoxCollider2D is enabled, even though its SpriteButton is enabled
            // from the start.
            minion.tag = "boss";
            Add<TweenAlpha>(minion, 2);
            minion.AddComponent<TweenPosition>();
            minion.AddComponent<BoxCollider2D>().enabled = false;
            Button(minion, level, "OnMinionPress", true, minion);
        }
        return level;
    }

    static BaseMenu LevelTwo()
    {
        GamePlayOne level = Menu<GamePlayOne>(GameManager.GameState.GamePlayC1_L2, false);
        // GamePlayOne declares only enemyLevelOne, lifeCount, coinCollect, gameOverPopUp and
        // gameOverText, so Menu<T> makes only those. The shield, body, auras and lightning objects
        // are built here by hand.
        GameObject root = level.gameObject;
        GameObject shield = Blank(root, "shield");
        shield.AddComponent<EdgeCollider2D>();
        shield.AddComponent<ShieldHitOne>().gamePlayOneScript = level;
        GameObject body = Blank(root, "sufiBody");
        GameObject box = Blank(root, "sufiAura");
        var auras = new GameObject[5];
        // These auras are not a field, so lengths does not size them. The five are named "0" to
        // "4" under their own sufiAura box.
        for (int i = 0; i < auras.Length; i++) auras[i] = Blank(box, i.ToString());
        foreach (GameObject aura in auras)
        {
            // Only auras[2] starts with an enabled collider.
            aura.AddComponent<EdgeCollider2D>().enabled = aura == auras[2];
            SufiHitOne hit = aura.AddComponent<SufiHitOne>();
            hit.AuraArray = auras;
            hit.bodyHit = body;
            hit.gamePlayOneScript = level;
        }
        // Two lives, as GamePlay.Start sets them up for level 1.
        auras[3].SetActive(false);
        auras[4].SetActive(false);
        // lifeCount has 5 entries from lengths. Hiding indexes 3 and 4 leaves entries 0 to 2
        // shown.
        level.lifeCount[3].SetActive(false);
        level.lifeCount[4].SetActive(false);
        Transform lighting = Blank(root, "lightingEnd").transform;
        // LightingHit is in hidden, so it starts inactive. Every enemy below shares this one
        // object and lightingEnd.
        GameObject lightingHit = Blank(root, "LightingHit");
        foreach (GameObject enemy in level.enemyLevelOne)
        {
            Enemy(enemy);
            InvisibleObjectOne strike = enemy.AddComponent<InvisibleObjectOne>();
            strike.lighting = lighting;
            strike.LighthingHit = lightingHit;
        }
        return level;
    }

    static BaseMenu Intro()
    {
        Intro intro = Menu<Intro>(GameManager.GameState.Intro, false);
        // Intro's sufi object gets two sprite animations.
        Add<SpriteAnimation>(intro.sufi, 2);
        return intro;
    }

    static BaseMenu Chapters()
    {
        ChapterSelection chapters = Menu<ChapterSelection>(GameManager.GameState.ChapterSelection, false);
        chapters.ChapterNum = 0;
        // chapters has 2 entries from lengths, and both chapter buttons start disabled.
        Button(chapters.chapters[0], chapters, "ChapterOneButtonPress", false);
        Button(chapters.chapters[1], chapters, "ChapterTwoButtonPress", false);
        return chapters;
    }

    static BaseMenu Store()
    {
        Store store = Menu<Store>(GameManager.GameState.Store, false);
        // Both coin packages report a failure to the same OnPackageFailed.
        IAP(store, "RemoveAds", "remove_ads", "OnRemoveAdsPurchased", "OnRemoveAdsFailed");
        IAP(store, "Coins20000", "coins_20000", "OnPackage20Purchased", "OnPackageFailed");
        IAP(store, "Coins60000", "coins_60000", "OnPackage60Purchased", "OnPackageFailed");
        return store;
    }

    static void IAP(Store store, string name, string productId, string purchased, string failed)
    {
        // The button sits under InAppBg, which starts hidden, so every purchase button stays
        // inactive until InAppBg is shown.
        IAPButton button = Blank(store.InAppBg, name).AddComponent<IAPButton>();
        button.productId = productId;
        button.onPurchaseComplete.AddPersistentListener(store, purchased);
        button.onPurchaseFailed.AddPersistentListener(store, failed);
    }

    static BaseMenu Wheel()
    {
        // A popup, so MenuManager keeps the menu under it shown.
        SpinWheel wheel = Menu<SpinWheel>(GameManager.GameState.SpwinWheel, true);
        TweenRotation spin = wheel.circle.AddComponent<TweenRotation>();
        // 5 s is 150 frames. Once the rotation ends, onFinished calls WaitForReward.
        spin.duration = 5;
        spin.onFinished.AddPersistentListener(wheel, "WaitForReward");
        Button(wheel.buttonSpinWheel, wheel, "OnSpinButtonPress", false);
        return wheel;
    }
}
