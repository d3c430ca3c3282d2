/*
 * Drives the game as a player would: tests set keys and mouse axes on Input, step the engine in
 * fixed 1/60 s frames through Run, then check transforms, health values, UI text and lines printed
 * to the console. xUnit makes a new JobTests instance for each test, so each test starts from its
 * own new Level and its own captured console writer. Press and Look wrap Run to hold input for a
 * span of frames and clear it afterwards, while All, Shown and Count read back what those frames
 * produced.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Unity.VisualScripting;
using UnityEngine.UI;
using Xunit;

// One test a job of the game, each through the level and the frame loop as a player drives it.
// The engine stand-in is one static world, so the tests of this one class run one at a time.
public class JobTests
{
    readonly Level level = new Level();
    readonly StringWriter console = new StringWriter();

    /// <summary>
    /// SetOut redirects the process-wide Console, so every sound, warning and error line printed
    /// during this test lands in console, which Count and the Contains asserts read.
    /// </summary>
    public JobTests() => Console.SetOut(console);

    /// <summary>
    /// Each frame is a fixed 1/60 s, so frame counts map to game time: Run(60) is one second and
    /// Run(120) is two.
    /// </summary>
    static void Run(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
            Engine.Step(1 / 60f);
    }

    /// <summary>
    /// The key stays down for each of the frames and is released after the last one, so the next
    /// Press begins with the key up.
    /// </summary>
    static void Press(KeyCode key, int frames = 1)
    {
        Input.SetKey(key, true);
        Run(frames);
        Input.SetKey(key, false);
    }

    /// <summary>
    /// Passes only when the two points lie less than 0.05 units apart.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.05f, $"{actual} is not near {expected}");

    /// <summary>
    /// The axes are set for one frame and zeroed again, so each call turns the view once; the tests
    /// expect 54 units on Mouse X to make a quarter turn, leaving forward along +x.
    /// </summary>
    static void Look(float mouseX, float mouseY)
    {
        Input.SetAxis("Mouse X", mouseX);
        Input.SetAxis("Mouse Y", mouseY);
        Run();
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", 0);
    }

    static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsByType<T>(FindObjectsSortMode.None);
    /// <summary>
    /// Finds a component by exact object name; gives null when nothing live has that name and
    /// throws if two objects do.
    /// </summary>
    static T Shown<T>(string name) where T : Component => All<T>().SingleOrDefault(c => c.name == name);
    Vector3 PlayerAt => level.player.transform.position;
    Health Virus => level.virus.GetComponent<Health>();
    int PlayerHp => level.player.GetComponent<HealthPlayer>().cHealth;

    [Fact]
    public void MouseLooksAroundWithPitchHeldBetweenLimits()
    {
        // One idle frame first, so the look input lands on a frame after start-up.
        Run();
        Look(54, 0);
        Assert.Equal(1, level.camera.transform.forward.x, 3);
        // -600 and 600 overshoot both pitch limits, so the asserts read the clamp: looking down
        // stops at 80 degrees (forward.y = -sin 80° ≈ -0.985) and looking up at 65 degrees (sin
        // 65° ≈ 0.906).
        Look(0, -600);
        Assert.Equal(-MathF.Sin(80 * MathF.PI / 180), level.camera.transform.forward.y, 3);
        Look(0, 600);
        Assert.Equal(MathF.Sin(65 * MathF.PI / 180), level.camera.transform.forward.y, 3);
    }

    [Fact]
    public void WalksRelativeToCameraSprintsAndRespawnsAfterFalling()
    {
        Run();
        // Pitching fully down first checks that walking stays level: one second of W must still
        // carry the player 4 to 6 units along z at height 1.
        Look(0, -600);
        Press(KeyCode.W, 60);
        var walked = PlayerAt.z;
        Assert.InRange(walked, 4, 6);
        Assert.Equal(1, PlayerAt.y, 2);
        Look(54, 0);
        // Shift is left held for the sprint run, which must cover about twice the walked distance,
        // now along x after the quarter turn.
        Input.SetKey(KeyCode.LeftShift, true);
        Press(KeyCode.W, 60);
        Assert.InRange(PlayerAt.x, 1.8f * walked, 2.2f * walked);
        // The player is put where the test expects no floor: after one second it is below 0, and
        // after another second it is back at the start point (0, 1, 0).
        level.player.transform.position = new Vector3(150, 1, 0);
        Run(60);
        Assert.True(PlayerAt.y < 0);
        Run(60);
        Near(new Vector3(0, 1, 0), PlayerAt);
    }

    [Fact]
    public void DoubleJumpComesBackOnTouchingGround()
    {
        var body = level.player.GetComponent<Rigidbody>();
        Run();
        // Space is held for two frames per jump and an upward speed above 5 counts as a jump; the
        // presses are 20 frames (1/3 s) apart, so the second and third come while still in the
        // air.
        Press(KeyCode.Space, 2);
        Assert.True(body.linearVelocity.y > 5);
        Run(20);
        Press(KeyCode.Space, 2);
        Assert.True(body.linearVelocity.y > 5, "second jump in the air");
        Run(20);
        Press(KeyCode.Space, 2);
        Assert.True(body.linearVelocity.y < 5, "no third jump");
        // Two seconds are enough to land back at y = 1, and landing must restore the jumps.
        Run(120);
        Assert.Equal(1, PlayerAt.y, 2);
        Press(KeyCode.Space, 2);
        Assert.True(body.linearVelocity.y > 5, "jumps back after landing");
    }

    [Fact]
    public void BulletFliesHurtsAndVanishes()
    {
        Run(10);
        Press(KeyCode.Mouse0);
        var bullet = All<Projectile>().Single();
        // After 10 frames the bullet is past z = 3, and within 20 more it has struck the virus for
        // 10 of its 100 health and been removed.
        Run(10);
        Assert.True(bullet.transform.position.z > 3);
        Run(20);
        Assert.Equal(90, Virus.cHealth);
        Assert.Empty(All<Projectile>());
        Assert.Contains("[sound] Shot", console.ToString());
    }

    [Fact]
    public void LaserHurtsFirstThingHitAndDrawsFadingBeam()
    {
        Press(KeyCode.Mouse2, 10);
        Press(KeyCode.Mouse0);
        Assert.Equal(90, Virus.cHealth);
        var beam = All<LineRenderer>().Single();
        // Holding the middle button has switched to laser; the beam's far end must sit at z = 7.5,
        // where the ray met what it hit.
        Assert.Equal(7.5f, beam.GetPosition(1).z, 2);
        Run(5);
        // Five frames in, the beam's alpha is partway faded, and by 25 frames the beam object is
        // gone.
        Assert.InRange(beam.startColor.a, 0.1f, 0.9f);
        Run(20);
        Assert.Empty(All<LineRenderer>());
        Assert.Contains("[sound] Laser", console.ToString());
    }

    [Fact]
    public void MiddleButtonSwitchesBulletAndLaser()
    {
        var type = level.player.GetComponent<BulletType>();
        Press(KeyCode.Mouse2);
        Assert.Equal(Player.BulletTypes.Laser, type.GetBulletType());
        Press(KeyCode.Mouse2);
        Assert.Equal(Player.BulletTypes.Bullet, type.GetBulletType());
    }

    [Fact]
    public void FireModeCyclesAndBurstFiresBurstCount()
    {
        var mode = level.player.GetComponent<FiringMode>();
        // Y cycles Semi, Auto, Burst and back to Semi.
        Press(KeyCode.Y);
        Assert.Equal(FireMode.Auto, mode.GetFireMode());
        Press(KeyCode.Y);
        Assert.Equal(FireMode.Burst, mode.GetFireMode());
        Press(KeyCode.Mouse2, 40);
        // Holding fire for 15 frames in Burst costs the virus 30 health, which is three laser hits
        // of 10 each.
        Press(KeyCode.Mouse0, 15);
        Assert.Equal(70, Virus.cHealth);
        Press(KeyCode.Y);
        Assert.Equal(FireMode.Semi, mode.GetFireMode());
    }

    [Fact]
    public void BadFireModeKeyWarnsAndStaysY()
    {
        // An unparsable key name must warn on the next frame and leave the mode bound to Y.
        level.player.GetComponent<FiringMode>().keyBind = "Trigger";
        Run();
        Assert.Contains("Warning: Invalid key bind 'Trigger'", console.ToString());
        Press(KeyCode.Y);
        Assert.Equal(FireMode.Auto, level.player.GetComponent<FiringMode>().GetFireMode());
    }

    [Fact]
    public void EmptyMagazineReloadsInsteadOfShooting()
    {
        var cooldown = Shown<Image>("Cooldown indicator");
        Press(KeyCode.Mouse2, 10);
        // 108 units on Mouse X is twice the quarter turn, so the player faces away from the virus
        // while emptying the magazine.
        Look(108, 0);
        // Twelve laser shots, each a 10-frame press, empty the magazine; the cooldown image is red
        // right after and green 10 frames later.
        for (int shot = 0; shot < 12; shot++)
            Press(KeyCode.Mouse0, 10);
        Assert.Equal(Color.red.ToString(), cooldown.color.ToString());
        Run(10);
        Assert.Equal(Color.green.ToString(), cooldown.color.ToString());
        Assert.Equal(12, Count("[sound] Laser"));
        // The next two presses print Reload but fire nothing, and only after 80 more frames does a
        // 13th shot go off.
        Press(KeyCode.Mouse0, 10);
        Assert.Equal(12, Count("[sound] Laser"));
        Assert.Contains("[sound] Reload", console.ToString());
        Press(KeyCode.Mouse0, 10);
        Assert.Equal(12, Count("[sound] Laser"));
        Run(80);
        Press(KeyCode.Mouse0);
        Assert.Equal(13, Count("[sound] Laser"));
    }

    /// <summary>
    /// Counts whole lines equal to text after trimming, which also drops a trailing \r, so lines
    /// that merely contain the text are not counted.
    /// </summary>
    int Count(string text) => console.ToString().Split('\n').Count(line => line.Trim() == text);

    [Fact]
    public void EnemyHealthPlaysHitAndDeathSoundsAndIsGoneAtZero()
    {
        // 60 then 40 damage takes the 100 health to zero, with a frame after each hit so the
        // sounds and the destroy happen.
        var enemy = SpawnEnemy().GetComponent<Health>();
        enemy.TakeDamage(60);
        Run();
        Assert.Contains("[sound] Enemy hit", console.ToString());
        enemy.TakeDamage(40);
        Run();
        Assert.Contains("[sound] Enemy death", console.ToString());
        Assert.True(enemy.gameObject.IsDestroyed());
    }

    /// <summary>
    /// Moving the player to (0, 1, 28) brings it near the spawner; the spawner test shows the first
    /// enemy appears between 120 and 121 frames later, so 122 frames leave exactly one, which
    /// Single checks.
    /// </summary>
    GameObject SpawnEnemy()
    {
        level.player.transform.position = new Vector3(0, 1, 28);
        Run(122);
        return All<EnemyMove>().Single().gameObject;
    }

    [Fact]
    public void EnemiesChaseAtRandomSpeedAndAcceleration()
    {
        var enemy = SpawnEnemy();
        var agent = enemy.GetComponent<UnityEngine.AI.NavMeshAgent>();
        // Spawned enemies draw speed in 1..12 and acceleration in 1..6, and 30 frames of chasing
        // must close the distance to the player.
        Assert.InRange(agent.speed, 1, 12);
        Assert.InRange(agent.acceleration, 1, 6);
        var before = Vector3.Distance(enemy.transform.position, PlayerAt);
        Run(30);
        Assert.True(Vector3.Distance(enemy.transform.position, PlayerAt) < before);
    }

    [Fact]
    public void EnemiesHurtOnContactWithCooldownUntilDeath()
    {
        // One enemy only, with stayModifier set on the template before spawning so the copy
        // carries it, and top speed so it reaches the player quickly.
        level.spawner.enemyPoolSize = 1;
        level.enemy.GetComponent<EnemyAttack>().stayModifier = 3;
        var enemy = SpawnEnemy();
        enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 12;
        // Waits up to 600 frames (10 s) for the first hit, which takes 10 health; 75 frames later
        // two more hits have brought health to 70, shown on both the bar and the text.
        for (int frame = 0; frame < 600 && PlayerHp == 100; frame++)
            Run();
        Assert.Equal(90, PlayerHp);
        Run(75);
        Assert.Equal(70, PlayerHp);
        Assert.Equal(70, Shown<Slider>("Health bar").value);
        Assert.Equal("HP:\n70/100", Shown<TextMeshProUGUI>("Health text").text);
        // Four more seconds of contact must bring health to zero or below and show the death
        // screen.
        Run(240);
        Assert.True(PlayerHp <= 0);
        Assert.NotNull(Shown<Canvas>("Death screen"));
        Assert.Contains("[sound] Player death", console.ToString());
    }

    [Fact]
    public void SpawnerMakesEnemiesOnCooldownWhilePlayerIsNearUpToPool()
    {
        level.enemy.GetComponent<EnemyVariance>().max = level.enemy.GetComponent<EnemyVariance>().min = 0;
        // Four seconds away from the spawner produce nothing; once the player is near, the first
        // enemy comes between frames 120 and 121, and eight seconds more bring the count to three,
        // where it stops.
        Run(240);
        Assert.Empty(All<EnemyMove>());
        level.player.transform.position = new Vector3(0, 1, 28);
        Run(119);
        Assert.Empty(All<EnemyMove>());
        Run(2);
        Assert.Single(All<EnemyMove>());
        Run(480);
        Assert.Equal(3, All<EnemyMove>().Length);
    }

    [Fact]
    public void ZoneFillsTeleporterAppearsTeleportsAndZoneResets()
    {
        Run();
        // Stepping into the zone at z = -36 must register its three enemies within 5 frames while
        // the teleporter stays hidden.
        level.player.transform.position = new Vector3(0, 1, -36);
        Run(5);
        Assert.Equal(3, level.zone.enemies.Count);
        Assert.False(level.teleporter.activeSelf);
        // ToArray copies the list first, so the loop does not walk zone.enemies while kills change
        // it.
        foreach (var enemy in level.zone.enemies.ToArray())
            enemy.GetComponent<Health>().TakeDamage(100);
        Run(2);
        Assert.True(level.teleporter.activeSelf);
        Assert.Contains("[sound] Teleporter", console.ToString());
        // Two frames after the last kill the teleporter shows; stepping onto it at z = -31.4 sends
        // the player to (0, 1, 0), and one frame later it is hidden again.
        level.player.transform.position = new Vector3(0, 1, -31.4f);
        Run();
        Near(new Vector3(0, 1, 0), PlayerAt);
        Run();
        Assert.False(level.teleporter.activeSelf);
    }

    [Fact]
    public void VirusAtTenPercentSpawnsFreshCopyNearbyAndDies()
    {
        Run();
        // 90 damage leaves 10 of 100, the 10% point; two frames later a full-health copy named
        // Virus(Clone) stands within 8 units of (0, 1, 8) and the original is destroyed, so the
        // copy is the only Health left.
        Virus.TakeDamage(90);
        Run(2);
        var copy = All<Health>().Single();
        Assert.Equal("Virus(Clone)", copy.name);
        Assert.Equal(100, copy.cHealth);
        Assert.True(Vector3.Distance(copy.transform.position, new Vector3(0, 1, 8)) < 8);
        Assert.True(level.virus.IsDestroyed());
    }

    [Fact]
    public void EnteringCompanyMarkerShowsProfileAndPicture()
    {
        Run();
        Assert.Null(Shown<TextMeshProUGUI>("Company profile"));
        // Before this, no profile text exists; one second holding A walks the player left into the
        // marker.
        Press(KeyCode.A, 60);
        Assert.StartsWith("Company: Rackworks\n", Shown<TextMeshProUGUI>("Company profile").text);
        Assert.Equal("Mara Lind portrait", Shown<Image>("CEO picture").sprite.name);
    }

    [Fact]
    public void InventoryOpensClosesStartScreenHidesAndTabsSwitch()
    {
        Press(KeyCode.I);
        Assert.True(level.inventory.gameObject.activeSelf);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        // With the inventory open, a click at (200, 100) must land on the second tab's rectangle,
        // leaving only that tab active.
        Input.mousePosition = new Vector3(200, 100, 0);
        Press(KeyCode.Mouse0);
        Assert.Equal(new[] { false, true, false }, level.tabs.Select(tab => tab.gameObject.activeSelf));
        // Closing the inventory locks the cursor again, and X hides the start screen.
        Press(KeyCode.I);
        Assert.False(level.inventory.gameObject.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Press(KeyCode.X);
        Assert.False(level.startScreen.gameObject.activeSelf);
    }

    [Fact]
    public void PicksUpAimedFigureAndPutsItDownAhead()
    {
        Run();
        // Facing ahead, E picks up nothing; after the quarter turn toward +x it lifts the figure,
        // hides its renderer and parks it below y = -8, and a further E sets it down at (2, 0.5,
        // 0).
        Press(KeyCode.E);
        Assert.Null(Shown<Image>("Pick-up indicator"));
        Look(54, 0);
        Press(KeyCode.E);
        Assert.NotNull(Shown<Image>("Pick-up indicator"));
        Assert.False(level.figure.GetComponentsInChildren<SkinnedMeshRenderer>().Single().enabled);
        Assert.True(level.figure.transform.position.y < -8);
        Press(KeyCode.E);
        Near(new Vector3(2, 0.5f, 0), level.figure.transform.position);
        Assert.True(level.figure.GetComponentsInChildren<SkinnedMeshRenderer>().Single().enabled);
    }

    [Fact]
    public void SpeakerAndRadioPlayWithinFifteenUnits()
    {
        // Ten idle frames at the start play no sound; at x = 12 the speaker starts, and at x = -12
        // the radio plays a track.
        Run(10);
        Assert.DoesNotContain("[sound]", console.ToString());
        level.player.transform.position = new Vector3(12, 1, 0);
        Run();
        Assert.Contains("[sound] Speaker song", console.ToString());
        level.player.transform.position = new Vector3(-12, 1, 0);
        Run();
        Assert.Matches(@"\[sound\] Track \d", console.ToString());
    }

    [Fact]
    public void EmptyPlaylistFolderLogsErrorAndPlaysNothing()
    {
        // A folder with no clips must log the error and leave the radio silent even with the
        // player in range.
        level.radio.folderName = "Nothing";
        level.player.transform.position = new Vector3(-12, 1, 0);
        Run(5);
        Assert.Contains("Error: No audio clips found in the folder Nothing!", console.ToString());
        Assert.DoesNotContain("[sound]", console.ToString());
    }

    [Fact]
    public void HudShowsFpsAndListsEnemiesOnce()
    {
        Run(3);
        // Fixed 1/60 s frames give 60 on both readouts.
        Assert.StartsWith("Current: 60 FPS\nAvg: 60 FPS", Shown<TextMeshProUGUI>("FPS").text);
        var list = Shown<TextMeshProUGUI>("Enemy list");
        Assert.Equal("Virus\tMax Health:100\n", list.text);
        level.player.transform.position = new Vector3(0, 1, 28);
        Run(250);
        // getAllMobs is called again after an enemy has spawned; the virus must still be listed
        // once, with the new enemy after it.
        All<GetAllHP>().Single().getAllMobs();
        Assert.Equal("Virus\tMax Health:100\nEnemy(Clone)\tMax Health:100\n", list.text);
    }

    [Fact]
    public void FrameRateCappedAtHighestRefreshRate()
    {
        // The highest rate, 143.9 Hz, rounds to a cap of 144.
        Screen.resolutions = new[] { 60.0, 143.9 }.Select(hz => new Resolution { width = 1920, height = 1080, refreshRateRatio = new RefreshRate { value = hz } }).ToArray();
        Run();
        Assert.Equal(144, Application.targetFrameRate);
    }

    [Fact]
    public void SunTurnsOneDegreeEachInterval()
    {
        // There is no turn before two seconds; by frame 121 the sun has turned one degree, so
        // forward.y is -sin 1° ≈ -0.0175.
        Run(119);
        Assert.Equal(0, level.sun.transform.forward.y, 4);
        Run(2);
        Assert.Equal(-MathF.Sin(MathF.PI / 180), level.sun.transform.forward.y, 4);
    }

    [Fact]
    public void ParentTagIsCopiedToChildren()
    {
        Run();
        // Every transform under the crates, the parent included, must carry the tag Crate.
        Assert.All(level.crates.GetComponentsInChildren<Transform>(), child => Assert.Equal("Crate", child.tag));
    }
}
