// The scenes, built in code as a scene file would hold them: objects, tags, colliders, components
// and their inspector values. Art is blank placeholder textures: glyphs are named by their character,
// the rest by the field they fill.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register stores BuildTitle and BuildGame in Engine.sceneBuilders under the two scene names.
/// Engine.LoadScene runs the builder first and awakens objects only afterwards, so every component
/// and inspector value set here is in place before any Awake reads it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The key for BuildTitle in Engine.sceneBuilders.
    /// </summary>
    public const string title = "GoroGoroHeroTitleScreen";
    /// <summary>
    /// This key must match the literal that TitleScreenBehaviours passes to Application.LoadLevel
    /// when start is pressed.
    /// </summary>
    public const string game = "GoroGoroHero";
    /// <summary>
    /// This sets the depth of each tile collider, and half of it is the mesh bounds height. For
    /// example, bounds height 40 / 2 = 20 is doubled by EnvironmentDistanceSpawn and
    /// EnvironmentSpawner back to 40, so tile spacing and recycle distance equal the collider
    /// depth.
    /// </summary>
    public const float tileLength = 40f;
    /// <summary>
    /// MainCamera adds every glyph texture it makes to this set. Nothing here clears it.
    /// </summary>
    public static readonly HashSet<Texture> glyphs = new HashSet<Texture>();
    /// <summary>
    /// MainCamera clears this list, and only Canvas adds to it, so it holds the canvases of the
    /// latest build: two after BuildTitle and none after BuildGame.
    /// </summary>
    public static readonly List<Image> images = new List<Image>();
    /// <summary>
    /// This cache outlives each build, so a given name yields the same Texture2D in both scenes and
    /// for every caller, for example btnYes for the shop, the options and the leaderboard.
    /// </summary>
    static readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

    public static void Register()
    {
        Engine.sceneBuilders[title] = BuildTitle;
        Engine.sceneBuilders[game] = BuildGame;
    }

    /// <summary>
    /// Width and height count only on the first request for a name, and later requests get that
    /// first texture whatever size they ask for. Every size given below is the same for each
    /// request of a name.
    /// </summary>
    static Texture2D Tex(string name, int width = 128, int height = 128)
    {
        if (!textures.ContainsKey(name)) textures[name] = new Texture2D(width, height) { name = name };
        return textures[name];
    }

    /// <summary>
    /// Unlike Tex, this makes a new clip on each call.
    /// </summary>
    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// The parent is set before the position, so position is always the world position, whatever
    /// the parent.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent;
        gameObject.transform.position = position;
        return gameObject;
    }

    /// <summary>
    /// The default center is the zero vector.
    /// </summary>
    static BoxCollider Box(GameObject gameObject, Vector3 size, bool trigger, Vector3 center = new Vector3())
    {
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        box.center = center;
        return box;
    }

    /// <summary>
    /// The particle object is a child of parent and starts at the parent's position.
    /// </summary>
    static ParticleSystem Particles(string name, Transform parent, bool playOnAwake)
    {
        ParticleSystem particles = Make(name, parent.position, parent).AddComponent<ParticleSystem>();
        particles.playOnAwake = playOnAwake;
        return particles;
    }

    /// <summary>
    /// Engine.MakePrefab takes the object and all its children out of the scene, so only
    /// instantiated clones run. It returns the same object so calls can be nested.
    /// </summary>
    static GameObject Prefab(GameObject gameObject)
    {
        Engine.MakePrefab(gameObject);
        return gameObject;
    }

    /// <summary>
    /// AudioManager.Awake fetches the AudioSource on its own object. Both are added during the
    /// build, and Awake runs only after it, so the source exists by then.
    /// </summary>
    static AudioManager Sounds(GameObject gameObject)
    {
        gameObject.AddComponent<AudioSource>();
        AudioManager sounds = gameObject.AddComponent<AudioManager>();
        sounds.buttonSfx = Clip("buttonSfx");
        sounds.itemGetSfx = Clip("itemGetSfx");
        sounds.coinSfx = Clip("coinSfx");
        return sounds;
    }

    /// <summary>
    /// Both scenes get this camera, with fonts, SocialLogin and AdsManager on it. images is cleared
    /// first so the canvases of an earlier build drop out.
    /// </summary>
    static GameObject MainCamera()
    {
        images.Clear();
        GameObject camera = Make("Main Camera", new Vector3(0, 6, -10), null, "MainCamera");
        camera.AddComponent<Camera>();
        FontSpriteManager fonts = camera.AddComponent<FontSpriteManager>();
        fonts.fontCharacters = "";
        var normal = new List<Texture>();
        var large = new List<Texture>();
        // The range runs from ' ' to '~', which is 95 characters. Index i of fontCharacters,
        // normal and large always refer to the same character, which is the order
        // FontSpriteManager.Awake pairs them by.
        for (char c = ' '; c <= '~'; c++)
        {
            fonts.fontCharacters += c;
            // Glyphs bypass Tex, so each build makes new ones: 24x32 for normal text and 48x64 for
            // the total score.
            normal.Add(new Texture2D(24, 32) { name = c.ToString() });
            large.Add(new Texture2D(48, 64) { name = c.ToString() });
        }
        fonts.normalFontSprites = normal.ToArray();
        fonts.totalScoreFontSprites = large.ToArray();
        glyphs.UnionWith(normal);
        glyphs.UnionWith(large);
        // SocialLogin uses psLogo as the avatar for every leaderboard entry that has no image of
        // the local user.
        camera.AddComponent<SocialLogin>().psLogo = Tex("psLogo", 70, 70);
        camera.AddComponent<AdsManager>();
        return camera;
    }

    /// <summary>
    /// Canvases sit parentless at the origin.
    /// </summary>
    static Image Canvas(string name, bool enabled)
    {
        Image image = Make(name, Vector3.zero).AddComponent<Image>();
        image.enabled = enabled;
        images.Add(image);
        return image;
    }

    /// <summary>
    /// Every title component sits on the camera. The logo canvas starts visible and the background
    /// hidden. playerMesh and optionsCamera are placed at x=100, away from the main camera at the
    /// origin.
    /// </summary>
    static void BuildTitle()
    {
        GameObject camera = MainCamera();
        AudioManager sounds = Sounds(camera);
        Image logo = Canvas("logoCanvas", true);
        Image background = Canvas("backgroundCanvas", false);
        GameObject playerMesh = Make("playerMesh", new Vector3(100, 0, 0));
        playerMesh.AddComponent<Renderer>();
        Camera optionsCamera = Make("optionsCamera", new Vector3(100, 1, -3)).AddComponent<Camera>();

        // The shop and the options menu get the same two canvases and share textures such as
        // btnYes, btnNo and btnNinjaSkin through the Tex cache.
        ShopManager shop = camera.AddComponent<ShopManager>();
        shop.btnShopOpen = Tex("btnShopOpen");
        shop.btnShopClosed = Tex("btnShopClosed");
        shop.btnYes = Tex("btnYes");
        shop.btnNo = Tex("btnNo");
        shop.logoCanvas = logo;
        shop.backgroundCanvas = background;
        shop.coinIcon = Tex("coinIcon", 32, 32);
        shop.btnSpeedItem = Tex("btnSpeedItem");
        shop.btnCleanScreen = Tex("btnCleanScreen");
        shop.btnWarpItem = Tex("btnWarpItem");
        shop.btnNinjaSkin = Tex("btnNinjaSkin");
        shop.btnPirateSkin = Tex("btnPirateSkin");
        shop.soundEffects = sounds;

        Options options = camera.AddComponent<Options>();
        // Options' btnShopOpen and btnShopClose fields get their own textures, distinct from the
        // shop's btnShopOpen.
        options.btnShopOpen = Tex("btnOptionsOpen");
        options.btnShopClose = Tex("btnOptionsClose");
        options.btnDeleteAll = Tex("btnDeleteAll");
        options.btnYes = Tex("btnYes");
        options.btnNo = Tex("btnNo");
        options.logoCanvas = logo;
        options.backgroundCanvas = background;
        options.playerMesh = playerMesh;
        options.defaultSkin = Tex("defaultSkin");
        options.ninjaSkin = Tex("ninjaSkin");
        options.pirateSkin = Tex("pirateSkin");
        options.btnDefaultSkin = Tex("btnDefaultSkin");
        options.btnNinjaSkin = Tex("btnNinjaSkin");
        options.btnNinjaSkinLocked = Tex("btnNinjaSkinLocked");
        options.btnPirateSkin = Tex("btnPirateSkin");
        options.btnPirateSkinLocked = Tex("btnPirateSkinLocked");
        options.leaderboardBtnTexture = Tex("leaderboardBtnTexture", 256, 61);
        options.optionsCamera = optionsCamera;

        TitleScreenBehaviours start = camera.AddComponent<TitleScreenBehaviours>();
        start.btnStart = Tex("btnStart");
        start.soundEffects = sounds;
        camera.AddComponent<GoogleOBBDownloaderScript>();
    }

    /// <summary>A track tile: the open Area_5 is wide enough to reach the houses beside the track.</summary>
    static GameObject Tile(string name, float width, int index, GameObject player, GameObject spawner, float z)
    {
        // The Environment tag is what EnvironmentScanner's raycast requires before it reads the
        // tile's name.
        GameObject tile = Make(name, new Vector3(0, 0, z), null, "Environment");
        // The collider is 1 deep and centered 0.5 below, so its top face lies at local height 0.
        // The scanner casts from y=1 downward for 2 units, which reaches that face.
        Box(tile, new Vector3(width, 1, tileLength), false, new Vector3(0, -0.5f, 0));
        // Only the bounds height matters to the scripts: 40 / 2 = 20, doubled back to 40.
        tile.AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(width, tileLength / 2, 1)) };
        EnvironmentDistanceSpawn distanceSpawn = tile.AddComponent<EnvironmentDistanceSpawn>();
        distanceSpawn.player = player;
        distanceSpawn.environmentSpawner = spawner;
        distanceSpawn.environmentIndex = index;
        return tile;
    }

    /// <summary>
    /// Prefabs are built in the scene and then taken out by Prefab, so only spawners' clones and
    /// the directly placed objects run.
    /// </summary>
    static void BuildGame()
    {
        GameObject camera = MainCamera();

        // A unit box centered at y=0.5 rests its bottom at y=0, the top of the starting tile.
        GameObject player = Make("Player", new Vector3(0, 0.5f, 0), null, "Player");
        player.AddComponent<Rigidbody>();
        Box(player, Vector3.one, false);
        // In this scene the sounds hang on the player, not on the camera.
        AudioManager sounds = Sounds(player);
        GameObject playerMesh = Make("playerMesh", player.transform.position, player.transform);
        playerMesh.AddComponent<Renderer>();
        PlayerControls controls = player.AddComponent<PlayerControls>();
        controls.turnSpeed = 10;
        controls.moveSpeed = 20;
        controls.jumpStrength = 400;
        controls.sakuraParticles = Particles("sakuraParticles", player.transform, true);
        controls.sakuraParticles.gameObject.AddComponent<ParticleEmission>();
        controls.coinPickUpParticles = Particles("coinPickUpParticles", player.transform, false);
        controls.warpParticles = Particles("warpParticles", player.transform, false);

        GameObject spawner = Make("EnvironmentSpawner", Vector3.zero);
        // The index argument equals the prefab's place in this array, which ReturnEnvironment uses
        // to pick the pool. Index 1 is the 120-wide Area_5, whose name prefix EnvironmentScanner
        // reads as unwalled.
        GameObject[] environment = { Prefab(Tile("Area_1", 18, 0, player, spawner, 0)), Prefab(Tile("Area_5", 120, 1, player, spawner, 0)) };
        spawner.AddComponent<EnvironmentSpawner>().environment = environment;
        // This is a live Area_1 tile at z=0 under the player. It is not a prefab, so its
        // EnvironmentDistanceSpawn runs. With index 0 it goes into Area_1's pool once the player
        // is 40 past it.
        Tile("Area_1", 18, 0, player, spawner, 0);

        GameManager manager = camera.AddComponent<GameManager>();
        manager.environmentSpawnerObject = spawner;
        manager.amountOfStartEnvironments = 5;
        manager.environment = environment;
        manager.player = player;
        manager.playerMesh = playerMesh;
        manager.defaultSkin = Tex("defaultSkin");
        manager.ninjaSkin = Tex("ninjaSkin");
        manager.pirateSkin = Tex("pirateSkin");
        manager.scoreGUIStyle = new GUIStyle();
        manager.finalScoreGuiStyle = new GUIStyle();
        manager.btnPause = Tex("btnPause");
        manager.btnPlay = Tex("btnPlay");
        manager.cleanBtnTexture = Tex("cleanBtnTexture");
        manager.cleanNoBtnTexture = Tex("cleanNoBtnTexture");
        manager.speedBtnTexture = Tex("speedBtnTexture");
        manager.speedNoBtnTexture = Tex("speedNoBtnTexture");
        manager.warpBtnTexture = Tex("warpBtnTexture");
        manager.warpNoBtnTexture = Tex("warpNoBtnTexture");
        manager.btnTitleScreen = Tex("btnTitleScreen");
        manager.retryBtnTexture = Tex("retryBtnTexture");
        // This particle system is a child of the camera, plays on awake, and gets its own
        // ParticleEmission.
        manager.SakuraParticleOnScreen = Particles("SakuraParticleOnScreen", camera.transform, true);
        manager.SakuraParticleOnScreen.gameObject.AddComponent<ParticleEmission>();
        manager.iconCoin = Tex("iconCoin", 32, 32);
        manager.soundEffects = sounds;
        camera.AddComponent<ItemsFunctions>();

        LeaderBoardManager leaderBoard = camera.AddComponent<LeaderBoardManager>();
        leaderBoard.player = player;
        leaderBoard.btnHome = Tex("btnHome");
        leaderBoard.btnYes = Tex("btnYes");
        leaderBoard.btnNo = Tex("btnNo");
        leaderBoard.popUpBackground16_9 = Tex("popUpBackground16_9", 1280, 720);
        leaderBoard.leaderboardBtnTexture = Tex("leaderboardBtnTexture", 256, 61);
        leaderBoard.scrollbarStyle = new GUIStyle();

        GameObject marker = Make("FriendMarker", Vector3.zero);
        // MakePrefab recurses, so making the marker a prefab also takes this child image out of
        // the scene.
        GameObject markerImage = Make("markerImageObject", new Vector3(0, 2, 0), marker.transform);
        markerImage.AddComponent<Renderer>();
        marker.AddComponent<FriendMarkerHeight>().markerImageObject = markerImage;
        FriendScoreDisplay friendScores = camera.AddComponent<FriendScoreDisplay>();
        friendScores.friendScoreMarker = Prefab(marker);
        friendScores.tempStyle = new GUIStyle();

        // The houses and the poles share this one scanner.
        EnvironmentScanner scanner = Make("EnvironmentScanner", Vector3.zero).AddComponent<EnvironmentScanner>();
        scanner.player = player;

        GameObject house = Make("House", Vector3.zero);
        // The 10x14x10 trigger sits on a child, so it joins the house prefab.
        Box(Make("HouseCheck", Vector3.zero, house.transform), new Vector3(10, 14, 10), true).gameObject.AddComponent<HouseCheck>();
        HouseSpawner houses = Make("HouseSpawner", Vector3.zero).AddComponent<HouseSpawner>();
        houses.houseObject = Prefab(house);
        houses.player = player;
        houses.scanner = scanner;

        PoleSpawner poles = Make("PoleSpawner", Vector3.zero).AddComponent<PoleSpawner>();
        poles.poleObject = Prefab(Make("Pole", Vector3.zero));
        poles.player = player;
        poles.scanner = scanner;

        // The Enemy tag marks the rock. Its shadow is a separate prefab tagged LavaRockShadow, and
        // LavaRocksSpawner is given both.
        GameObject rock = Make("LavaRock", Vector3.zero, null, "Enemy");
        Rigidbody rockBody = rock.AddComponent<Rigidbody>();
        rockBody.mass = 5;
        rockBody.drag = 0.1f;
        Box(rock, Vector3.one, false);
        rock.AddComponent<LavaRockBehaviour>().smokeParticles = Particles("smokeParticles", rock.transform, true);
        GameObject shadow = Make("RockShadow", Vector3.zero, null, "LavaRockShadow");
        shadow.AddComponent<Projector>();
        shadow.AddComponent<ProjectorFollowObject>();
        LavaRocksSpawner rocks = Make("LavaRocksSpawner", Vector3.zero).AddComponent<LavaRocksSpawner>();
        rocks.lavaRock = Prefab(rock);
        rocks.rockShadowProjector = Prefab(shadow);
        rocks.player = player;

        GameObject coin = Make("Coin", Vector3.zero);
        // The Coin tag and the trigger are on the child, while the coin's root keeps Untagged.
        Box(Make("CoinTrigger", Vector3.zero, coin.transform, "Coin"), Vector3.one, true);
        var items = new List<GameObject>();
        // This makes one item prefab per ItemsEnum value, in enum order, each named Item_ plus the
        // value.
        foreach (Items.ItemsEnum kind in System.Enum.GetValues(typeof(Items.ItemsEnum)))
        {
            GameObject item = Make("Item_" + kind, Vector3.zero, null, "Item");
            Box(item, Vector3.one, true);
            item.AddComponent<Items>().item = kind;
            items.Add(Prefab(item));
        }
        CoinSpawner coins = Make("CoinSpawner", Vector3.zero).AddComponent<CoinSpawner>();
        coins.coinObject = Prefab(coin);
        // With coinPoolMaxItems at its default of 20, CoinSpawner's pool holds 20 coin clones plus
        // one clone per item.
        coins.itemObjects = items.ToArray();
        coins.player = player;

        // The trigger spans y -45 to -35 and x and z from -30 to 30 around the origin.
        GameObject outOfBounds = Make("OutOfBounds", new Vector3(0, -40, 0));
        Box(outOfBounds, new Vector3(60, 10, 60), true);
        outOfBounds.AddComponent<OutOfBounds>().player = player;

        GameObject roadsideRocks = Make("RoadsideRocks", Vector3.zero);
        RocksRandomPos rocksRandomPos = roadsideRocks.AddComponent<RocksRandomPos>();
        // The two rocks are children of RoadsideRocks at z 30 and 70.
        rocksRandomPos.rockOne = Make("rockOne", new Vector3(0, 0, 30), roadsideRocks.transform);
        rocksRandomPos.rockTwo = Make("rockTwo", new Vector3(0, 0, 70), roadsideRocks.transform);
    }
}
