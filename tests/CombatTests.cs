/*
 * Exercises the combat and NPC scripts by building their game objects in code and driving them
 * with SendMessage trigger calls or direct method calls. Each test advances the static engine with
 * Engine.Step or Level.Run, then asserts on animator states, components, UI text and the captured
 * console log. Guard, Shooter and Captive assemble the objects each test needs, and State names an
 * animator's current state so a test can compare it against one expected name. Each test starts
 * with a fresh scene, cleared prefs and its own log from the SceneTest constructor.
 */
using System.Collections.Generic;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class CombatTests : SceneTest
{
    /// <summary>
    /// Builds an Enemy-tagged guard turned yaw degrees about the vertical axis. It has 100 health,
    /// an agent with speed 2, an AI controller, a collider, a rigidbody and a child named
    /// EnemyVisionFront, which are what the special attack test expects to be zeroed, removed or
    /// deactivated.
    /// </summary>
    static GameObject Guard(Vector3 position, float yaw)
    {
        GameObject guard = new GameObject("Guard");
        guard.tag = "Enemy";
        guard.transform.position = position;
        guard.transform.localEulerAngles = new Vector3(0, yaw, 0);
        guard.AddComponent<HealthManager>().health = 100;
        guard.AddComponent<NavMeshAgent>().speed = 2;
        guard.AddComponent<AICharacterControl>();
        guard.AddComponent<ThirdPersonCharacter>();
        guard.AddComponent<CapsuleCollider>();
        guard.AddComponent<Rigidbody>();
        guard.AddComponent<Animator>();
        new GameObject("EnemyVisionFront").transform.parent = guard.transform;
        return guard;
    }

    /// <summary>
    /// Returns the first listed state that layer 0 of the animator reports as current, or null when
    /// none matches. A comparison against one name therefore also fails when the object is in any
    /// unlisted state.
    /// </summary>
    static string State(GameObject g)
    {
        foreach (string state in new[] { "Free Movement", "KnockOutAnim1", "CounterKnockOutAnim1", "CounterKnockOut2Anim1", "DanceAttack", "Alert", "Afraid", "Idle" })
        {
            if (g.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state))
            {
                return state;
            }
        }
        return null;
    }

    [Fact]
    public void TheZoneTakesATaggedTargetAndClearsItWhenItLeaves()
    {
        Level level = Level.Build();
        SpecialAttackZoneScript zone = level.player.GetComponent<PlayerScript>().saz;
        GameObject guard = Guard(new Vector3(0, 0, 2), 0);
        // A collider on an Untagged object must be ignored, so the target stays null.
        zone.gameObject.SendMessage("OnTriggerEnter", Tagged("Untagged"));
        Assert.Null(zone.currentTarget);
        // The guard's CapsuleCollider is found through GetComponent<Collider>. Entering makes the
        // guard the target and enables the special attack button; leaving clears both.
        zone.gameObject.SendMessage("OnTriggerEnter", guard.GetComponent<Collider>());
        Assert.Same(guard, zone.currentTarget);
        Assert.True(zone.specialAttackButton.interactable);
        zone.gameObject.SendMessage("OnTriggerExit", guard.GetComponent<Collider>());
        Assert.Null(zone.currentTarget);
        Assert.False(zone.specialAttackButton.interactable);
    }

    [Theory]
    [InlineData(10, true)]
    [InlineData(170, false)]
    public void ASpecialAttackKnocksOutFromBehindAndCountersFromTheFront(float guardYaw, bool knockOut)
    {
        Level level = Started();
        // The guard stands 2.1 units from the origin (0.3647² + 2.0681² ≈ 4.41) at a bearing of
        // about -10 degrees. At yaw 10 it faces roughly +z, away from the origin, so the origin is
        // behind it; at yaw 170 it faces back toward the origin, and the attack becomes a counter.
        GameObject guard = Guard(new Vector3(-0.3647f, 0, 2.0681f), guardYaw);
        PlayerScript player = level.player.GetComponent<PlayerScript>();
        // Setting currentTarget directly bypasses the trigger zone, which the first test covers.
        player.saz.currentTarget = guard;
        player.SpecialAttack();

        // Both outcomes must leave Free Movement, but only the rear attack may play KnockOutAnim1.
        Assert.Equal(knockOut, State(level.player) == "KnockOutAnim1");
        Assert.NotEqual("Free Movement", State(level.player));
        // In either outcome the player's stick input is locked and the guard is disarmed: agent
        // speed 0, AI controller, collider and rigidbody removed, and the front vision child
        // deactivated.
        Assert.False(player.vtdc.receiveLeftStickInput);
        Assert.Equal(0, guard.GetComponent<NavMeshAgent>().speed);
        Assert.Null(guard.GetComponent<AICharacterControl>());
        Assert.Null(guard.GetComponent<Collider>());
        Assert.Null(guard.GetComponent<Rigidbody>());
        Assert.False(guard.transform.FindChild("EnemyVisionFront").gameObject.activeSelf);
        if (knockOut)
        {
            // After a knockout the player stands 1.5 units from the origin, to three decimals.
            Assert.Equal(1.5f, Vector3.Distance(new Vector3(0, 0, 0), level.player.transform.position), 3);
            // Input stays locked through 4.9 seconds and returns by 5.1, so the knockout lock
            // lasts about five seconds. After it the player is back in Free Movement and the
            // target is cleared.
            Level.Run(4.9f);
            Assert.False(player.vtdc.receiveLeftStickInput);
            Level.Run(0.2f);
            Assert.True(player.vtdc.receiveLeftStickInput);
            Assert.Equal("Free Movement", State(level.player));
            Assert.Null(player.saz.currentTarget);
        }
    }

    [Fact]
    public void ADeadPlayerCannotAttackAndItsTargetTurnsAlertWhileTheDanceAttackLocksInputForSixSeconds()
    {
        Level level = Started();
        PlayerScript player = level.player.GetComponent<PlayerScript>();
        GameObject guard = Guard(new Vector3(0, 0, 2), 0);
        player.saz.currentTarget = guard;
        // Zero health makes the attack do nothing, so the player stays in Free Movement, yet one
        // step later the guard turns Alert.
        player.vtdc.currentHealth = 0;
        player.SpecialAttack();
        Assert.Equal("Free Movement", State(level.player));
        Engine.Step(0.02f);
        Assert.Equal("Alert", State(guard));

        // The dance attack locks input for about six seconds: still locked after 5.9 seconds, free
        // again by 6.1.
        player.SpecialDanceAttackStart();
        Assert.Equal("DanceAttack", State(level.player));
        Level.Run(5.9f);
        Assert.False(player.vtdc.receiveLeftStickInput);
        Level.Run(0.2f);
        Assert.True(player.vtdc.receiveLeftStickInput);
    }

    /// <summary>
    /// Builds a one-weapon manager at the origin facing +z. Its gun deals 50 damage and plays a
    /// clip named shot, which the log shows as PlayOneShot shot. The Captive and Enemy tags sort
    /// what it aims at.
    /// </summary>
    static WeaponManagerScript Shooter()
    {
        GameObject gun = new GameObject("Gun");
        gun.AddComponent<AudioSource>();
        gun.AddComponent<LineRenderer>();
        WeaponScript weapon = gun.AddComponent<WeaponScript>();
        weapon.damage = 50;
        weapon.shotAudio = new AudioClip { name = "shot" };
        WeaponManagerScript manager = new GameObject("Shooter").AddComponent<WeaponManagerScript>();
        manager.weapons = new[] { weapon };
        manager.captiveTags = new List<string> { "Captive" };
        manager.enemyTags = new List<string> { "Enemy" };
        return manager;
    }

    /// <summary>
    /// Builds a Captive-tagged NPC at the given position. Its NPCScript gets a fresh SafePoint
    /// object, which the test later expects to become the AI controller's target.
    /// </summary>
    static GameObject Captive(Vector3 position)
    {
        GameObject captive = new GameObject("Captive");
        captive.tag = "Captive";
        captive.transform.position = position;
        captive.AddComponent<Collider>();
        captive.AddComponent<Animator>();
        captive.AddComponent<NavMeshAgent>();
        captive.AddComponent<AICharacterControl>();
        captive.AddComponent<NPCScript>().safePoint = new GameObject("SafePoint").transform;
        return captive;
    }

    [Fact]
    public void AimingAtACaptiveMakesItPanicAndRunToSafetyAfterTwoSecondsUnlessAimMovesAway()
    {
        WeaponManagerScript manager = Shooter();
        GameObject captive = Captive(new Vector3(0, 0, 10));
        // The captive lies 10 units along the shooter's +z aim line, so one step aims at it. The
        // gun's line ends at z 11.4, which is 1.4 past the captive, and the captive turns Afraid.
        Engine.Step(0.02f);
        Assert.Equal(11.4f, manager.weapons[0].GetComponent<LineRenderer>().GetPosition(1).z, 3);
        Assert.Equal("Afraid", State(captive));
        // After 2.1 seconds under aim, the captive can no longer be targeted and its AI heads for
        // the safe point.
        Level.Run(2.1f);
        Assert.False(captive.GetComponent<NPCScript>().canBeTargeted);
        Assert.Same(captive.GetComponent<NPCScript>().safePoint, captive.GetComponent<AICharacterControl>().target);

        // Reloading scene 0, as the constructor does, gives the second half fresh objects.
        SceneManager.LoadScene(0);
        manager = Shooter();
        captive = Captive(new Vector3(0, 0, 10));
        Level.Run(1);
        // After 1 second the captive moves 5 units aside, off the aim line, and a Wall collider at
        // z 20 takes the aim, which is before the two-second panic. Two more seconds later the
        // captive must still be Idle and targetable, and the manager must have no last target.
        captive.transform.position = new Vector3(5, 0, 10);
        Tagged("Wall").transform.position = new Vector3(0, 0, 20);
        Level.Run(2);
        Assert.Equal("Idle", State(captive));
        Assert.True(captive.GetComponent<NPCScript>().canBeTargeted);
        Assert.Null(manager.lastTarget);
    }

    [Fact]
    public void FiringPlaysTheShotAndAKilledEnemyCountsOnce()
    {
        Level level = Level.Build();
        WeaponManagerScript manager = Shooter();
        // Tagged gives the enemy a CapsuleCollider. At z 5 the enemy is on the aim line, so one
        // step makes it the last target.
        GameObject enemy = Tagged("Enemy").gameObject;
        enemy.transform.position = new Vector3(0, 0, 5);
        enemy.AddComponent<EnemyAI>();
        // Health 50 equals the weapon's damage, so the first shot kills and the second must not
        // count a second defeat.
        enemy.AddComponent<HealthManager>().health = 50;
        Engine.Step(0.02f);
        Assert.Same(enemy, manager.lastTarget);
        manager.Fire();
        manager.Fire();
        Assert.Contains("PlayOneShot shot", log.ToString());
        Assert.Equal(1, level.gameManager.enemiesDefeated);
        // The text shows enemies defeated over the level's enemy count, which is 0 here.
        Assert.Equal("1 / 0", TextOf(level.ui.people_text_UI));
    }

    [Fact]
    public void AForearmHurtsThePlayerOncePerSwing()
    {
        Level level = Level.Build();
        EnemyAI enemy = new GameObject("Enemy").AddComponent<EnemyAI>();
        GameObject forearm = new GameObject("mixamorig:RightForeArm");
        HitCheck hitCheck = forearm.AddComponent<HitCheck>();
        hitCheck.eai = enemy;
        hitCheck.HitObjectTags = new List<string> { "Player" };
        hitCheck.damage = 10;
        vTopDownController player = level.player.GetComponent<vTopDownController>();

        // While the enemy is not swinging, contact does no damage.
        forearm.SendMessage("OnTriggerEnter", level.player.GetComponent<Collider>());
        Assert.Equal(100, player.currentHealth);
        // Once hitting is set, two contacts take 10 health only once and clear hitting.
        enemy.hitting = true;
        forearm.SendMessage("OnTriggerEnter", level.player.GetComponent<Collider>());
        forearm.SendMessage("OnTriggerEnter", level.player.GetComponent<Collider>());
        Assert.Equal(90, player.currentHealth);
        Assert.False(enemy.hitting);
    }

    [Fact]
    public void TheHealthBarFollowsHealthAndRemovesItselfAtZero()
    {
        new GameObject("MainCamera").tag = "MainCamera";
        GameObject enemy = new GameObject("Enemy");
        HealthManager health = enemy.AddComponent<HealthManager>();
        health.health = 120;
        GameObject canvas = new GameObject("Canvas");
        canvas.transform.parent = enemy.transform;
        GameObject bar = new GameObject("Bar");
        bar.transform.parent = canvas.transform;
        bar.AddComponent<EnemyHealthBarScript>();
        // The first step runs with health 120. The later scale of 0.25 equals 30 / 120.
        Engine.Step(0.02f);
        health.health = 30;
        Engine.Step(0.02f);
        Assert.Equal(0.25f, bar.transform.localScale.x);
        health.health = 0;
        // At zero health the bar is gone within 0.04 seconds. A destroyed object converts to
        // false, which Assert.False checks.
        Level.Run(0.04f);
        Assert.False(bar);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void APatrolWalksItsWaypointsAndLoopsOrStopsAtTheLast(bool repeat)
    {
        GameObject walker = new GameObject("Walker");
        // The walker stays inactive while its fields are set, so the patrol first runs with speed,
        // waypoints and the repeat flag already in place.
        walker.SetActive(false);
        RunCirclesNavMesh patrol = walker.AddComponent<RunCirclesNavMesh>();
        patrol.nma = walker.AddComponent<NavMeshAgent>();
        patrol.aicc = walker.AddComponent<AICharacterControl>();
        patrol.speed = 10;
        patrol.repeatWaypoints = repeat;
        patrol.waypoint = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            patrol.waypoint[i] = new GameObject("Waypoint" + i);
            // The waypoints sit at x 0, 5 and 10, all at z 5.
            patrol.waypoint[i].transform.position = new Vector3(5 * i, 0, 5);
        }
        walker.SetActive(true);

        // Records each change of currentWaypoint, starting from 0. The loop runs for up to 1000
        // steps of 0.02 seconds (20 seconds) or until four entries exist.
        List<int> visited = new List<int> { 0 };
        for (int frame = 0; frame < 1000 && visited.Count < 4; frame++)
        {
            Engine.Step(0.02f);
            if (patrol.currentWaypoint != visited[visited.Count - 1])
            {
                visited.Add(patrol.currentWaypoint);
            }
        }
        // With repeat on, the walker returns from waypoint 2 to 0 and stays enabled with a target.
        // Without it, the walker ends at 2, disabled and without a target. The stopping distance
        // is 1 in both cases.
        Assert.Equal(repeat ? new[] { 0, 1, 2, 0 } : new[] { 0, 1, 2 }, visited);
        Assert.Equal(repeat, patrol.enabled);
        Assert.Equal(1, patrol.nma.stoppingDistance);
        Assert.Equal(repeat, patrol.aicc.target != null);
    }
}
