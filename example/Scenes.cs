/*
 * Builds each scene's objects in code when Host reports a load. Build chooses by scene name: menu
 * scenes get a Menu object with one manager component, and any other name gets a full level. Level
 * creates the managers, the player with its components and sounds, then pickups, NPCs, enemies and
 * the boss, and wires their references to each other. Body and Enemy hold the shared object setup,
 * and SetField reaches non-public fields. Level's order matters, since later parts read references
 * set earlier.
 */
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each layer number is used both as a GameObject layer and, shifted, as a mask: GroundedLayer
    /// 6 gives 1 &lt;&lt; 6 = 64.
    /// </summary>
    const int GroundedLayer = 6;
    const int EnemyLayer = 7;
    const int BossLayer = 8;

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "TitleMenu":
                TitleManager title = Menu<TitleManager>();
                title.MenuScreen = new GameObject("MenuScreen");
                title.CreditsScreen = new GameObject("CreditsScreen");
                break;
            case "Credits":
                Menu<CreditsManager>().levelToLoad = "TitleMenu";
                break;
            case "GameOver":
                Menu<GameOverManager>().levelToLoad = "Level1";
                break;
            case "OutroScene":
                new GameObject("Outro").AddComponent<OutroTimerScript>();
                break;
            // Any other name, such as the Level1 that GameOver loads, builds a level.
            default:
                Level();
                break;
        }
    }

    /// <summary>
    /// Every menu object is named Menu, which is the object that Host's click command sends to.
    /// </summary>
    static T Menu<T>() where T : Component, new()
    {
        return new GameObject("Menu").AddComponent<T>();
    }

    /// <summary>
    /// The tag equals the name, so an object can be found by either; the position is local to
    /// parent, and the collider is a trigger unless trigger is false.
    /// </summary>
    static GameObject Body(string name, float x, float y = 0f, bool trigger = true, int layer = 0, Transform parent = null)
    {
        GameObject obj = new GameObject(name) { tag = name, layer = layer };
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y);
        obj.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return obj;
    }

    /// <summary>
    /// Looks only for a non-public instance field on the runtime type. An unknown name makes
    /// GetField return null, so SetValue throws NullReferenceException, and a value of the wrong
    /// type throws ArgumentException.
    /// </summary>
    static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void Level()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject audio = new GameObject("AudioManager") { tag = "AudioManager" };
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioManager>().soundSFX = new[] { new AudioClip { name = "Climb" }, new AudioClip { name = "Footstep" } };
        // The solid ground sits one unit below the player, on the layer that ctrl.Grounded masks.
        Body("Ground", 0f, -1f, false, GroundedLayer).GetComponent<BoxCollider2D>().size = new Vector2(20f, 1f);

        GameObject player = Body("Player", 0f, 0f, false, 3);
        Rigidbody2D rb = player.AddComponent<Rigidbody2D>();
        player.AddComponent<AudioSource>();
        PlayerController ctrl = player.AddComponent<PlayerController>();
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        CollectingObject collecting = player.AddComponent<CollectingObject>();
        player.AddComponent<BetterJump>();
        HitTopOfEnemy hitTop = player.AddComponent<HitTopOfEnemy>();
        HitTopOfMongrel hitMongrel = player.AddComponent<HitTopOfMongrel>();
        // Chained assignment gives the same Animator, and below it the same SpriteRenderer, to
        // both the controller and the health component.
        ctrl.anim = health.anim = player.AddComponent<Animator>();
        ctrl._spr = health.spr_ = player.AddComponent<SpriteRenderer>();
        // The nested initializer sets parent and localPosition on the new object's own Transform.
        // This puts the ground check half a unit below the player and the attack circle 0.8 ahead
        // of it.
        ctrl.groundCheck = new GameObject("GroundCheck") { transform = { parent = player.transform, localPosition = new Vector3(0f, -0.5f) } }.transform;
        ctrl.attackCircle = new GameObject("AttackCircle") { transform = { parent = player.transform, localPosition = new Vector3(0.8f, 0f) } };
        ctrl.attackCircle.AddComponent<AttackSphereScript>();
        // TopCheck is a trigger child under the player's feet; its rigidbody field is non-public,
        // so it is set through SetField.
        SetField(Body("TopCheck", 0f, -0.5f, true, 0, player.transform).AddComponent<EnemyTopCheck>(), "playerRb", rb);
        ctrl.Grounded = 1 << GroundedLayer;
        ctrl.enemyLayers = 1 << EnemyLayer;
        ctrl.bossLayers = 1 << BossLayer;
        ctrl.rollingTime = 0.2f;
        ctrl.rollingCoolDown = 1f;
        ctrl.KBForce = 5f;
        ctrl.KBJump = 3f;
        ctrl.KBTotalTime = 0.2f;
        // The controller and health point at each other. Enemy later reads ctrl.playerHealth, so
        // this must come before any Enemy call.
        ctrl.playerHealth = health;
        health.playerCtrl = ctrl;
        ctrl.PlayerHurtSFX = player.AddComponent<AudioSource>();
        ctrl.playerJumpSFX = player.AddComponent<AudioSource>();
        ctrl.playerRollSFX = player.AddComponent<AudioSource>();
        ctrl.playerAttackSFX = player.AddComponent<AudioSource>();
        ctrl.playerClimbSFX = player.AddComponent<AudioSource>();
        ctrl.earthquakeSFX = player.AddComponent<AudioSource>();
        health.playerDeathSFX = player.AddComponent<AudioSource>();
        collecting.fountainSFX = player.AddComponent<AudioSource>();
        collecting.fireSFX = player.AddComponent<AudioSource>();
        collecting.portalSFX = player.AddComponent<AudioSource>();
        collecting.fountainHealingSFX = player.AddComponent<AudioSource>();
        collecting.darkWindSFX = player.AddComponent<AudioSource>();
        hitTop.enemyGettingHitOnTopSFX = player.AddComponent<AudioSource>();
        hitTop.rb2d = hitMongrel.rb2d = rb;
        hitTop.bounce = hitMongrel.bounce = 8f;

        // Hearts and lives are separate root objects that hold only an Image.
        health.heart1 = new GameObject("Heart1").AddComponent<Image>();
        health.heart2 = new GameObject("Heart2").AddComponent<Image>();
        health.heart3 = new GameObject("Heart3").AddComponent<Image>();
        health.life1 = new GameObject("Life1").AddComponent<Image>();
        health.life2 = new GameObject("Life2").AddComponent<Image>();
        health.life3 = new GameObject("Life3").AddComponent<Image>();

        // The pause manager also sits on an object named Menu, so click reaches it in levels too.
        PauseManager pause = Menu<PauseManager>();
        pause.pauseScreen = new GameObject("PauseScreen");
        pause.settingScreen = new GameObject("SettingScreen");
        pause.levelToLoad = "TitleMenu";

        // The camera stands back at z = -10 and follows the player; CameraShakeScript shares the
        // virtual camera's object and reads the player's health.
        new GameObject("Main Camera") { transform = { localPosition = new Vector3(0f, 0f, -10f) } }.AddComponent<CameraFollowScript>().target = player.transform;
        GameObject virtualCamera = new GameObject("CM vcam");
        virtualCamera.AddComponent<CinemachineVirtualCamera>();
        ctrl.camShake = virtualCamera.AddComponent<CameraShakeScript>();
        ctrl.camShake.playerHealth = health;

        // Each tag becomes a trigger body named after it, one unit apart starting at x = 20.
        // Climbing sits at 20 and FallPreventionR at 34, so Host can touch any of them by name.
        string[] tags = { "Climbing", "DeathZone", "DeathZoneSecond", "DeathZoneThird", "FountainSprite", "Coin", "PortalSound", "Fire", "DarkWind", "Door", "Door1", "JumpPad", "Earthquake", "FallPreventionL", "FallPreventionR" };
        for (int i = 0; i < tags.Length; i++)
        {
            Body(tags[i], 20f + i);
        }
        collecting.fountainAnim = Body("Fountain", 40f).AddComponent<Animator>();
        collecting.fountainAnim1 = Body("Fountain1", 41f).AddComponent<Animator>();
        collecting.fountainAnim2 = Body("Fountain2", 42f).AddComponent<Animator>();

        // Each NPC holds a back-reference to the controller, which in turn holds the NPC and its
        // text object.
        ctrl.npc1 = Body("Npc1", 50f).AddComponent<Npc1Script>();
        ctrl.npc1.np1Animation = ctrl.npc1.gameObject.AddComponent<Animator>();
        ctrl.npc1.playerCTRL = ctrl;
        ctrl.npc2 = Body("Npc2", 51f).AddComponent<Npc2Script>();
        ctrl.npc2.npc2Animation = ctrl.npc2.gameObject.AddComponent<Animator>();
        ctrl.npc2.playerCTRL = ctrl;
        ctrl.npc3 = Body("Npc3", 52f).AddComponent<Npc3Script>();
        ctrl.npc3.npc3Animation = ctrl.npc3.gameObject.AddComponent<Animator>();
        ctrl.npc3.playerCTRL = ctrl;
        ctrl.npc1Text = new GameObject("Npc1Text");
        ctrl.npc2Text = new GameObject("Npc2Text");
        ctrl.npc3Text = new GameObject("Npc3Text");

        // Enemy returns the GameObject; GetComponent then fetches the EnemyHealth, Animator and
        // AudioSource that Enemy added, and hitTop gets one health slot per stompable enemy.
        BabblerScript babbler = Enemy("Babbler", 1.5f, 1, "WeakSpot", ctrl).AddComponent<BabblerScript>();
        babbler.enemyHealth = hitTop.enemyHealth1 = babbler.GetComponent<EnemyHealth>();
        babbler.babblerAnimation = babbler.GetComponent<Animator>();
        babbler.enemyGettingHitSFX = babbler.GetComponent<AudioSource>();

        FaerieScript faerie = Enemy("Faerie", 60f, 1, "WeakSpot2", ctrl).AddComponent<FaerieScript>();
        faerie.enemyHealth = hitTop.enemyHealth2 = faerie.GetComponent<EnemyHealth>();
        faerie.faerieAnim = faerie.GetComponent<Animator>();
        faerie.enemyGettingHitSFX = faerie.GetComponent<AudioSource>();
        // jumpForce is non-public, so it is set by reflection.
        SetField(faerie, "jumpForce", 150f);

        SpikedBabblerScript spikedBabbler = Enemy("SpikedBabbler", 65f, 1, "WeakSpot3", ctrl).AddComponent<SpikedBabblerScript>();
        hitTop.enemyHealth3 = spikedBabbler.GetComponent<EnemyHealth>();
        spikedBabbler.spikedBabblerRB = spikedBabbler.GetComponent<Rigidbody2D>();
        spikedBabbler.sbAnim = spikedBabbler.GetComponent<Animator>();

        SpikeHeadScript spikeHead = Enemy("SpikeHead", 70f, 1, "WeakSpot4", ctrl).AddComponent<SpikeHeadScript>();
        hitTop.enemyHealth4 = spikeHead.GetComponent<EnemyHealth>();
        spikeHead.health = spikeHead.damage = 1;

        // Mongrel starts with health 2 and is linked to HitTopOfMongrel instead of HitTopOfEnemy.
        MongrelScript mongrel = Enemy("Mongrel", 75f, 2, "WeakSpotMongrel", ctrl).AddComponent<MongrelScript>();
        mongrel.mongrelHealth = hitMongrel.enemyHealthMongrel = mongrel.GetComponent<EnemyHealth>();
        mongrel.mongRB = mongrel.GetComponent<Rigidbody2D>();
        mongrel.mongrelAnim = mongrel.GetComponent<Animator>();
        mongrel.enemyGettingHitSFX = mongrel.GetComponent<AudioSource>();

        // A null weak spot makes Enemy skip the weak-spot child.
        Enemy("Brute", 80f, 1, null, ctrl).AddComponent<BruteScript>();

        // The boss reuses ctrl.camShake, so the camera objects must exist first. Its BossHealth,
        // starting at 3, is also given to the door at x = 95.
        GameObject boss = Body("Boss", 90f, 0f, false, BossLayer);
        boss.AddComponent<Rigidbody2D>();
        ctrl.bossScript = boss.AddComponent<BossScript>();
        ctrl.bossScript.playerCTRL = ctrl;
        ctrl.bossScript.faerieKingAnim = boss.AddComponent<Animator>();
        ctrl.bossScript.camShake = ctrl.camShake;
        ctrl.bossHealth = boss.AddComponent<BossHealth>();
        ctrl.bossHealth.health = 3;
        ctrl.bossHealth.enemyGettingHitSFX = boss.AddComponent<AudioSource>();
        ctrl.bossHealth.bossScript = ctrl.bossScript;
        Body("BossDoor", 95f, 0f, false).AddComponent<DoorOpeningScript>().bossHealth = ctrl.bossHealth;
    }

    /// <summary>
    /// Makes a solid body on EnemyLayer with a Rigidbody2D, an Animator, an EnemyDamage with damage
    /// 1 linked to the player, and an EnemyHealth set to health. If weakSpot is given, it also adds
    /// a solid child of that name 0.6 above.
    /// </summary>
    static GameObject Enemy(string name, float x, int health, string weakSpot, PlayerController ctrl)
    {
        GameObject enemy = Body(name, x, 0f, false, EnemyLayer);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Animator>();
        EnemyDamage damage = enemy.AddComponent<EnemyDamage>();
        damage.damage = 1;
        damage.playerCTRL = ctrl;
        damage.playerHealth = ctrl.playerHealth;
        damage.enemyDoingDamageSFX = enemy.AddComponent<AudioSource>();
        enemy.AddComponent<EnemyHealth>().health = health;
        if (weakSpot != null)
        {
            Body(weakSpot, 0f, 0.6f, false, 0, enemy.transform);
        }
        return enemy;
    }
}
