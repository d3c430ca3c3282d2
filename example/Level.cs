/*
 * Assembles a playable scene entirely in code, adding each script to an object and filling its
 * fields by hand the way a saved scene would. It resets the engine first, so objects from any
 * earlier Level don't linger. It then builds the UI canvases, whose elements are handed to the
 * player's scripts later. Next come the prefab templates, which are pulled out of the frame loop,
 * and then the player, props, spawners and sun. The helpers Box, Volume, Sound, Panel and Element
 * create objects that are already placed, scaled, parented, or given a clip of a set length.
 */
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the level in code, as a scene file does in the engine: each script that has a job, with
/// its fields joined to the objects the scene would give it. Prefabs are taken out of the scene.
/// </summary>
public class Level
{
    /// <summary>
    /// These fields let code outside the constructor reach the objects. Program's printout reads
    /// player, camera, sun, figure and crates after each step.
    /// </summary>
    public readonly GameObject player, virus, figure, enemy, teleporter, sun, crates;
    public readonly Camera camera;
    public readonly SpawnPrefab spawner;
    public readonly SpawnXPrefab zone;
    public readonly PlayPlaylistInRange radio;
    public readonly Canvas inventory, startScreen;
    public readonly Canvas[] tabs;

    public Level()
    {
        // This must run before any GameObject is made, because each new object adds itself to
        // Engine.scene. Without it, a second Level would also contain the first one's objects,
        // time and held keys.
        Engine.Reset();
        // A fixed seed makes random draws repeat from run to run, so the same input lines give the
        // same printout.
        Random.InitState(1);
        // The ground is 200 by 200 with its top face at height 0: a box of height 1 centred at
        // -0.5 spans from -1 to 0.
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200)).tag = "Ground";

        // HUD and screens
        var hud = Panel("HUD");
        // Element's four numbers are the anchored position x and y, then width and height. For
        // example, the FPS counter sits at 1840, 1020 and measures 160 by 120.
        var healthBar = Element<Slider>("Health bar", hud, 160, 1040, 300, 30);
        var healthText = Element<TextMeshProUGUI>("Health text", hud, 60, 1040, 80, 60);
        var fpsCounter = hud.gameObject.AddComponent<FpsCounter>();
        fpsCounter.text = Element<TextMeshProUGUI>("FPS", hud, 1840, 1020, 160, 120);
        hud.gameObject.AddComponent<GetAllHP>().text = Element<TextMeshProUGUI>("Enemy list", hud, 1800, 800, 240, 200);
        var cooldown = Element<Image>("Cooldown indicator", hud, 980, 520, 10, 10);
        var pickUpIndicator = Element<Image>("Pick-up indicator", hud, 960, 100, 40, 40);
        var companyInfo = Element<TextMeshProUGUI>("Company profile", hud, 300, 540, 400, 300);
        // Zero-sized here; CompanyIdentity gets its own image position and size further down,
        // through imageX, imageY, imageW and imageH.
        var ceoPicture = Element<Image>("CEO picture", hud, 0, 0, 0, 0);
        // Both start hidden. The engine only runs and finds objects that are active in the
        // hierarchy, so these stay out of the printout until something activates them.
        companyInfo.gameObject.SetActive(false);
        ceoPicture.gameObject.SetActive(false);
        var deathScreen = Panel("Death screen");
        Element<TextMeshProUGUI>("Death text", deathScreen, 960, 540, 400, 100).text = "YOU DIED";
        startScreen = Panel("Start screen");
        Element<TextMeshProUGUI>("Start text", startScreen, 960, 540, 400, 100).text = "Press X to start";
        inventory = Panel("Inventory");
        // Each tab is a child canvas of the inventory, so a tab is live only while both it and the
        // inventory panel are active.
        tabs = new[] { Panel("Server rack tab", inventory), Panel("Tab 2", inventory), Panel("Tab 3", inventory) };
        // buttons[i] pairs with tabs[i] by index. Each button is placed on the inventory itself
        // rather than inside its tab, at x = 100, 200 and 300, so all three stay live whichever
        // tab is shown.
        string[] buttons = { "serverkasten", "totab2", "totab3" };
        for (int i = 0; i < tabs.Length; i++)
        {
            Element<TextMeshProUGUI>("Tab text", tabs[i], 960, 540, 400, 300).text = "Contents of tab " + (i + 1);
            Element<Image>(buttons[i], inventory, 100 * (i + 1), 100, 80, 40);
            tabs[i].gameObject.SetActive(i == 0);
        }
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("Frame rate").AddComponent<CapFrameRate>();

        // Prefabs: bullet, laser beam and enemy
        var bullet = Box("Bullet", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f));
        // With gravity off, a fired bullet is not pulled down. PlayerShoot gets this Rigidbody
        // rather than the GameObject, and Instantiate on a component returns the copy's matching
        // component.
        var bulletBody = bullet.AddComponent<Rigidbody>();
        bulletBody.useGravity = false;
        bullet.AddComponent<Projectile>().rb = bulletBody;
        var laser = new GameObject("Laser beam");
        laser.AddComponent<LineRenderer>();
        enemy = Box("Enemy", Vector3.zero, new Vector3(1, 2, 1));
        var enemyHealth = enemy.AddComponent<Health>();
        enemyHealth.hitSound = Sound(enemy, "Enemy hit");
        enemyHealth.deathSound = Sound(enemy, "Enemy death");
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<EnemyMove>();
        enemy.AddComponent<EnemyVariance>();
        var attack = enemy.AddComponent<EnemyAttack>();
        attack.damage = 10;
        attack.hitSound = Sound(enemy, "Player hit");
        // Removing these from Engine.scene keeps them out of Start, Update and FindObjectsByType,
        // so they serve only as templates. Instantiate adds each copy back to the scene, with
        // fields that pointed into the template remapped to the copy.
        foreach (var prefab in new[] { bullet, laser, enemy })
            Engine.Prefab(prefab);

        // Player, camera and the shot spawn point ahead of it
        player = Box("Player", new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        var body = player.AddComponent<Rigidbody>();
        camera = new GameObject("Main Camera").AddComponent<Camera>();
        // The camera is a separate object, not a child of the player; it starts at the player's
        // centre, (0, 1, 0).
        camera.transform.position = player.transform.position;
        var shotSpawn = new GameObject("Shot spawn").transform;
        shotSpawn.parent = camera.transform;
        // This is set after parenting, because the parent setter keeps the world position. With
        // the camera at (0, 1, 0) facing +z, the spawn point lands at (0, 1, 1) and moves with the
        // camera.
        shotSpawn.localPosition = new Vector3(0, 0, 1);
        var move = player.AddComponent<PlayerMove>();
        move.rb = body;
        move.cameraTransform = camera.transform;
        player.AddComponent<PlayerJump>().rb = body;
        player.AddComponent<CamControl>().cameraTransform = camera.transform;
        var shoot = player.AddComponent<PlayerShoot>();
        shoot.camera = camera.transform;
        shoot.bulletFab = bulletBody;
        // Bullets and the laser beam both start from this one point.
        shoot.spawn = shoot.laserSpawn = shotSpawn;
        shoot.bulletSound = Sound(player, "Shot");
        shoot.laserSound = Sound(player, "Laser");
        // Sound's third argument is the clip length in seconds: 1.5 gives 66150 samples at 44100
        // Hz.
        shoot.reloadSound = Sound(player, "Reload", 1.5f);
        shoot.cdIndicator = cooldown;
        shoot.laserPrefab = laser;
        shoot.range = 100;
        player.AddComponent<FiringMode>();
        player.AddComponent<BulletType>();
        var health = player.AddComponent<HealthPlayer>();
        health.deathScreen = deathScreen;
        health.deathSound = Sound(player, "Player death", 2);
        var bar = player.AddComponent<HealthBarHandler>();
        bar.obj = player;
        bar.health = hud;
        bar.healthSlider = healthBar;
        bar.healthText = healthText;
        var pickUp = player.AddComponent<PickUpMiku>();
        pickUp.camera = camera;
        pickUp.pickUpIndicator = pickUpIndicator.gameObject;
        var openInventory = player.AddComponent<OpenInventory>();
        openInventory.inventory = inventory;
        openInventory.startUI = startScreen;
        openInventory.tabs = tabs;
        openInventory.camera = camera;

        // Straight ahead the virus, to the right the figure to pick up, to the left the company marker
        virus = Box("Virus", new Vector3(0, 1, 8), new Vector3(1, 2, 1));
        var virusHealth = virus.AddComponent<Health>();
        virusHealth.hitSound = Sound(virus, "Virus hit");
        virusHealth.deathSound = Sound(virus, "Virus death");
        virus.AddComponent<DummyVirus>();
        figure = Box("Figure", new Vector3(6, 1, 0), new Vector3(1, 2, 1));
        new GameObject("Figure mesh").AddComponent<SkinnedMeshRenderer>().transform.parent = figure.transform;
        // pickUp was created with the player's scripts above; its target can only be set here,
        // after the figure exists.
        pickUp.pickUp = figure;
        var marker = Box("Company marker", new Vector3(-6, 1, 0), new Vector3(2, 2, 2));
        // A trigger collider makes the marker a volume the player can enter rather than a solid
        // block.
        marker.GetComponent<BoxCollider>().isTrigger = true;
        var company = marker.AddComponent<CompanyIdentity>();
        company.name = "Rackworks";
        company.companyField = "Server hardware";
        company.companyRank = 3;
        company.companyTidbits = "Builds the racks in this hall.";
        company.ceoName = "Mara Lind";
        company.ceoImage = new Sprite { name = "Mara Lind portrait" };
        company.ceoTidbits = "Started with one rack in a garage.";
        company.uiInfo = companyInfo;
        company.displayCeoImage = ceoPicture;
        (company.imageX, company.imageY, company.imageW, company.imageH) = (300, 300, 200, 200);

        // Speaker to the right, radio to the left
        var speaker = new GameObject("Speaker");
        speaker.transform.position = new Vector3(25, 1, 0);
        var song = speaker.AddComponent<PlaySoundInRange>();
        song.audioSource = Sound(speaker, "Speaker song", 4);
        song.pObject = body;
        var radioObject = new GameObject("Radio");
        radioObject.transform.position = new Vector3(-25, 1, 0);
        radio = radioObject.AddComponent<PlayPlaylistInRange>();
        // Unlike the speaker, whose four-second clip comes from Sound, the radio's AudioSource
        // gets no clip here, only a folder name.
        radio.audioSource = radioObject.AddComponent<AudioSource>();
        radio.pObject = body;
        radio.folderName = "Playlist";

        // Enemy spawner ahead, the zone behind with its teleporter that sends the player back to the start
        var spawnerObject = Volume("Enemy spawner", new Vector3(0, 0, 40));
        spawner = spawnerObject.AddComponent<SpawnPrefab>();
        spawner.cooldown = 2;
        // Two seconds between spawns and a pool of three enemy copies.
        spawner.enemyPoolSize = 3;
        spawner.prefab = enemy;
        spawner.player = body;
        var arrival = new GameObject("Arrival");
        // The arrival point is the player's starting position.
        arrival.transform.position = new Vector3(0, 1, 0);
        // The teleporter stays a live object in the scene; unlike the bullet, laser and enemy, it
        // is not removed by Engine.Prefab, even though the zone receives it as teleporterPrefab.
        teleporter = Box("Teleporter", new Vector3(0, 1, -30), new Vector3(2, 2, 2));
        teleporter.AddComponent<TeleportPlayerTo>().teleportTo = arrival;
        var zoneObject = Volume("Zone", new Vector3(0, 0, -40));
        zone = zoneObject.AddComponent<SpawnXPrefab>();
        zone.enemyPoolSize = 3;
        zone.teleporterPrefab = teleporter;
        zone.prefab = enemy;
        zone.player = body;
        zone.playOnSpawn = Sound(zoneObject, "Teleporter");

        // The sun, and a tagged parent whose children take its tag
        sun = new GameObject("Sun");
        sun.AddComponent<TimeController>().light = sun.AddComponent<Light>();
        crates = new GameObject("Crates");
        // Only the parent is tagged; each child crate is created with the default tag.
        crates.tag = "Crate";
        for (int i = 1; i <= 2; i++)
            new GameObject("Crate " + i).transform.parent = crates.transform;
        crates.AddComponent<InitTag>();
    }

    /// <summary>
    /// The box's size comes only from localScale; the BoxCollider itself is left at its defaults.
    /// </summary>
    static GameObject Box(string name, Vector3 position, Vector3 scale)
    {
        var box = Volume(name, position, scale);
        box.AddComponent<BoxCollider>();
        return box;
    }

    /// <summary>
    /// Places a new object at position with the given scale, or with a 10 by 1 by 10 scale when
    /// scale is null.
    /// </summary>
    static GameObject Volume(string name, Vector3 position, Vector3? scale = null)
    {
        var volume = new GameObject(name);
        volume.transform.position = position;
        volume.transform.localScale = scale ?? new Vector3(10, 1, 10);
        return volume;
    }

    static AudioSource Sound(GameObject on, string clip, float seconds = 0.5f)
    {
        var source = on.AddComponent<AudioSource>();
        // AudioClip.Create stores lengthSamples / frequency as the length, so the default 0.5
        // gives 22050 mono samples and 0.5 s. The cast truncates, rounding lengths down to whole
        // samples.
        source.clip = AudioClip.Create(clip, (int)(seconds * 44100), 1, 44100, false);
        return source;
    }

    static Canvas Panel(string name, Canvas parent = null)
    {
        var panel = new GameObject(name);
        // A null parent leaves the canvas at the root; the ?. avoids reading the transform of a
        // parent that is null.
        panel.transform.parent = parent?.transform;
        return panel.AddComponent<Canvas>();
    }

    static T Element<T>(string name, Canvas canvas, float x, float y, float width, float height) where T : Component
    {
        // Passing typeof(RectTransform) makes the object's transform a RectTransform, which the
        // cast below relies on; with a plain Transform the cast would throw.
        var element = new GameObject(name, typeof(RectTransform));
        element.transform.parent = canvas.transform;
        var rect = (RectTransform)element.transform;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return element.AddComponent<T>();
    }
}
