/*
 * Checks the game's features end to end: menus and scene changes, running, jumping, rolling,
 * climbing, attacking, taking damage, the health and life icons, checkpoints, pickups, sound
 * zones, doors, patrolling enemies, the boss, NPCs, the earthquake and the camera. Each test
 * begins in Level1 from the base constructor and steers the game only through Run command strings.
 * It then reads component fields, animator parameters, audio state and the active scene name.
 * Expected speeds and forces come from the components' own fields, while lives, scene names and
 * wait counts are written as literals.
 */
using System;
using Cinemachine;
using UnityEngine;
using Xunit;

public class JobTests : GameTest
{
    /// <summary>
    /// One sequence covers every title button, so its order matters. TitleMenu hides MenuScreen,
    /// QuitGame must raise Application.quitting, and ToCredits leaves the title scene, so the title
    /// is loaded again before StartGame is checked to reach Level1.
    /// </summary>
    [Fact]
    public void TitleMenuStartsTheLevelOpensCreditsHidesTheMenuAndQuits()
    {
        Run("load TitleMenu");
        TitleManager title = Get<TitleManager>("Menu");
        Assert.True(title.MenuScreen.activeSelf);
        Run("click TitleMenu");
        Assert.False(title.MenuScreen.activeSelf);
        bool quit = false;
        Action quitting = () => quit = true;
        Application.quitting += quitting;
        Run("click QuitGame");
        // Detached before the assertion so the handler can't react to quits in later tests.
        Application.quitting -= quitting;
        Assert.True(quit);
        Run("click ToCredits");
        Assert.Equal("Credits", Scene);
        Run("load TitleMenu");
        Run("click StartGame");
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void CreditsGoBackToTheTitleMenu()
    {
        Run("load Credits");
        Run("click BackToMenu");
        Assert.Equal("TitleMenu", Scene);
    }

    [Fact]
    public void GameOverStartsTheLevel()
    {
        Run("load GameOver");
        Run("click StartGame");
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void EscapePausesAndResumesAndTheMenuOpensSettingsAndTheTitle()
    {
        PauseManager pause = Get<PauseManager>("Menu");
        // Forced false first, so a true value after Escape can only come from the pause.
        Cursor.visible = false;
        Run("Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.pauseScreen.activeSelf);
        Assert.False(pause.settingScreen.activeSelf);
        Assert.True(Cursor.visible);
        Run("click PlayerSettings");
        Assert.True(pause.settingScreen.activeSelf);
        Assert.False(pause.pauseScreen.activeSelf);
        // Escape from the settings screen also resumes: the time scale goes back to 1 and the
        // settings screen closes, not just the pause screen.
        Run("Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.settingScreen.activeSelf);
        Run("click BackToTitle");
        Assert.Equal("TitleMenu", Scene);
    }

    [Fact]
    public void KeysRunThePlayerAndItFacesTheWayItRuns()
    {
        // Holding D must give exactly moveSpeed, with the Speed animator float equal to it.
        // LeftArrow then counts as left and flips localScale.x to -1.
        Run("D 3");
        Assert.Equal(ctrl.moveSpeed, rb.velocity.x);
        Assert.Equal(ctrl.moveSpeed, ctrl.anim.GetFloat("Speed"));
        Assert.True(ctrl.facingRight);
        Run("LeftArrow 3");
        Assert.Equal(-ctrl.moveSpeed, rb.velocity.x);
        Assert.False(ctrl.facingRight);
        Assert.Equal(-1f, player.transform.localScale.x);
    }

    [Fact]
    public void SpaceJumpsThenDoubleJumpsAndBetterJumpPullsHarderWhileFalling()
    {
        // The ground jump sets the vertical velocity to jumpForce outright.
        Run("Space 3");
        Assert.Equal(ctrl.jumpForce, rb.velocity.y);
        Assert.True(ctrl.playerJumpSFX.isPlaying);
        Run("wait 1");
        // One step of plain gravity while rising: with jumpForce 10, gravity -9.81 and a 0.02 s
        // step, 10 - 0.1962 = 9.8038.
        float rising = ctrl.jumpForce + Physics2D.gravity.y * Time.fixedDeltaTime;
        Assert.Equal(rising, rb.velocity.y, 4);
        Run("Space");
        // The double jump adds 0.75 of jumpForce to the current velocity instead of replacing it:
        // 9.8038 + 7.5 = 17.3038 in the same example.
        Assert.Equal(rising + ctrl.jumpForce * .75f, rb.velocity.y, 4);
        rb.velocity = new Vector2(0f, -1f);
        Run("wait 1");
        // Falling pulls with 1.5 times gravity: -1 + (-9.81 × 1.5 × 0.02) = -1.2943.
        Assert.Equal(-1f + Physics2D.gravity.y * 1.5f * Time.fixedDeltaTime, rb.velocity.y, 4);
    }

    [Fact]
    public void ShiftRollsTheWayThePlayerFacesAndCanRollAgainAfterTheCooldown()
    {
        // The player faces right after setup, so the roll goes to +rollingPower and the sprite
        // fades to alpha .30.
        Run("LeftShift");
        Assert.Equal(ctrl.rollingPower, rb.velocity.x);
        Assert.True(ctrl.anim.GetBool("IsRoll"));
        Assert.Equal(.30f, ctrl._spr.color.a);
        // By 70 waits the cooldown is over and the alpha is back to 1. A then turns the player, so
        // the next roll goes left.
        Run("wait 70");
        Assert.True(ctrl.canRoll);
        Assert.Equal(1f, ctrl._spr.color.a);
        Run("A 3");
        Run("LeftShift");
        Assert.Equal(-ctrl.rollingPower, rb.velocity.x);
    }

    [Fact]
    public void InsideAClimbingTriggerUpAndDownClimbWithoutGravity()
    {
        // Inside the trigger, W starts climbing with gravityScale 0. The upward speed must lie
        // between 4.5 and speed, while the downward speed may run up to half a unit past -speed.
        Run("touch Climbing");
        Run("W 3");
        Assert.True(ctrl.isClimbing);
        Assert.Equal(0f, rb.gravityScale);
        Assert.InRange(rb.velocity.y, 4.5f, ctrl.speed);
        Run("S 3");
        Assert.InRange(rb.velocity.y, -ctrl.speed - 0.5f, -ctrl.speed);
        // Leaving the trigger must clear isLadder and restore gravityScale 1, even though S was
        // the last key held.
        Run("leave Climbing");
        Assert.False(ctrl.isLadder);
        Assert.Equal(1f, rb.gravityScale);
    }

    [Fact]
    public void AttackHitsTheEnemyAndTheBossInTheCircle()
    {
        EnemyHealth babbler = Get<EnemyHealth>("Babbler");
        // The boss script is turned off so it can't move its own body before the hit. The boss is
        // placed 1.5 units to the right, inside the attack circle.
        ctrl.bossScript.enabled = false;
        ctrl.bossScript.transform.position = new Vector3(1.5f, 0f);
        Run("J");
        Assert.True(ctrl.playerAttackSFX.isPlaying);
        // After 14 waits the hit has landed: the Babbler is at zero and the boss at 2. The boss is
        // thrown by (+KBForce, KBJump) because the player faces right; RuleTests covers the left
        // side.
        Run("wait 14");
        Assert.Equal(0, babbler.health);
        Assert.Equal(2, ctrl.bossHealth.health);
        Assert.Equal(new Vector2(ctrl.bossScript.KBForce, ctrl.bossScript.KBJump), ctrl.bossScript.bossRB.velocity);
    }

    [Fact]
    public void EnemyContactKnocksBackHurtsAndShakesTheCamera()
    {
        // The Babbler starts on the player's right, so the knockback goes to -KBForce. The y value
        // is KBJump after one step of gravity, so the push is set before a physics step runs.
        // Health falls from 3 to 2, the sprite fades to .30 and the camera noise gain is 3.
        Run("touch Babbler");
        Assert.Equal(2, health.health);
        Assert.Equal(new Vector2(-ctrl.KBForce, ctrl.KBJump + Physics2D.gravity.y * Time.fixedDeltaTime), rb.velocity);
        Assert.True(health.isHurt);
        Assert.Equal(.30f, health.spr_.color.a);
        Assert.Equal(3f, CameraNoise().m_AmplitudeGain);
        Assert.True(Get<EnemyDamage>("Babbler").enemyDoingDamageSFX.isPlaying);
    }

    [Fact]
    public void HeartsAndLifeIconsFollowHealthAndLives()
    {
        // Hearts follow health one to one. The life icons read as one per three lives, filled from
        // life3 down: 6 lives light life2 and life3, 3 light only life3, and 9 light all three.
        health.health = 2;
        GameManager.instance.lives = 6;
        Run("wait 1");
        Assert.Equal(new[] { false, true, true, false, true, true }, Icons());
        health.health = 1;
        GameManager.instance.lives = 3;
        Run("wait 1");
        Assert.Equal(new[] { false, false, true, false, false, true }, Icons());
        health.health = 3;
        GameManager.instance.lives = 9;
        Run("wait 1");
        Assert.Equal(new[] { true, true, true, true, true, true }, Icons());
    }

    /// <summary>
    /// The order matches the expected arrays: the three hearts, then the three life icons.
    /// </summary>
    bool[] Icons()
    {
        return new[] { health.heart1.enabled, health.heart2.enabled, health.heart3.enabled, health.life1.enabled, health.life2.enabled, health.life3.enabled };
    }

    [Fact]
    public void DeathZonesCostLivesAndSendThePlayerBackWithFullHealth()
    {
        // From x = 3 at health 2, DeathZone costs one life (9 to 8), returns the player to the
        // start at x = 0 and refills health to 3. DeathZoneSecond also costs one life, and
        // DeathZoneThird costs three (7 to 4).
        player.transform.position = new Vector3(3f, 0f);
        health.health = 2;
        Run("touch DeathZone");
        Assert.Equal(8, GameManager.instance.lives);
        Assert.Equal(0f, player.transform.position.x);
        Assert.Equal(3, health.health);
        Run("touch DeathZoneSecond");
        Assert.Equal(7, GameManager.instance.lives);
        Run("touch DeathZoneThird");
        Assert.Equal(4, GameManager.instance.lives);
    }

    [Fact]
    public void FountainSpriteIsTheCheckpointAndAFountainHeals()
    {
        CollectingObject collecting = player.GetComponent<CollectingObject>();
        // Touching FountainSprite at x = 5 sets the checkpoint, so a later DeathZone from x = 9
        // returns the player to 5 rather than to the start.
        player.transform.position = new Vector3(5f, 0f);
        Run("touch FountainSprite");
        Assert.True(collecting.fountainSFX.isPlaying);
        player.transform.position = new Vector3(9f, 0f);
        Run("touch DeathZone");
        Assert.Equal(5f, player.transform.position.x);
        health.health = 1;
        // A fountain heals from 1 straight to 3, is removed, and leaves its animator marked empty.
        Run("touch Fountain");
        Assert.Equal(3, health.health);
        Assert.Null(GameObject.Find("Fountain"));
        Assert.True(collecting.fountainAnim.GetBool("isEmpty"));
        Assert.True(collecting.fountainHealingSFX.isPlaying);
    }

    [Fact]
    public void ACoinGoesAndRaisesTheScore()
    {
        // A coin adds one point and removes itself.
        Run("touch Coin");
        Assert.Equal(1, GameManager.instance.score);
        Assert.Null(GameObject.Find("Coin"));
    }

    [Fact]
    public void SoundZonesPlayOnEnteringAndFireAndWindStopOnLeaving()
    {
        CollectingObject collecting = player.GetComponent<CollectingObject>();
        Run("touch PortalSound");
        Run("touch Fire");
        Run("touch DarkWind");
        Assert.True(collecting.portalSFX.isPlaying);
        Assert.True(collecting.fireSFX.isPlaying);
        Assert.True(collecting.darkWindSFX.isPlaying);
        // Only the fire and wind sounds are checked on leaving; the portal sound is started on
        // entering and is not asserted afterward.
        Run("leave Fire");
        Run("leave DarkWind");
        Assert.False(collecting.fireSFX.isPlaying);
        Assert.False(collecting.darkWindSFX.isPlaying);
    }

    [Fact]
    public void DoorsLeadOnTheOutroEndsAtTheTitleAndTheBossDoorOpensWhenTheBossDies()
    {
        // Boss health at zero removes BossDoor within one step, before the doors are used.
        ctrl.bossHealth.health = 0;
        Run("wait 1");
        Assert.Null(GameObject.Find("BossDoor"));
        Run("touch Door");
        Assert.Equal("Level 2 rescaled", Scene);
        Run("touch Door1");
        Assert.Equal("OutroScene", Scene);
        // The outro holds for 890 waits and has moved to TitleMenu by 910, so its timer ends
        // between the two.
        Run("wait 890");
        Assert.Equal("OutroScene", Scene);
        Run("wait 20");
        Assert.Equal("TitleMenu", Scene);
    }

    [Fact]
    public void JumpPadSendsThePlayerUpByTriggerOrCollision()
    {
        // Both the trigger path and, once isTrigger is cleared, the collision path must launch the
        // player upward at between 999 and 1000.
        Run("touch JumpPad");
        Assert.InRange(rb.velocity.y, 999f, 1000f);
        rb.velocity = Vector2.zero;
        Get<Collider2D>("JumpPad").isTrigger = false;
        Run("touch JumpPad");
        Assert.InRange(rb.velocity.y, 999f, 1000f);
    }

    [Fact]
    public void NpcsTalkForFiveSecondsAndAreHappyWhileThePlayerMovesVertically()
    {
        // All three NPCs talk after 5 waits, but Happy stays false until the player moves
        // vertically, which the Space jump supplies. By 250 more waits the texts are hidden and
        // Talking is cleared.
        Run("touch Npc1");
        Run("touch Npc2");
        Run("touch Npc3");
        Run("wait 5");
        Assert.True(ctrl.npc1Text.activeSelf && ctrl.npc2Text.activeSelf && ctrl.npc3Text.activeSelf);
        Assert.True(ctrl.npc1.np1Animation.GetBool("Talking"));
        Assert.False(ctrl.npc2.npc2Animation.GetBool("Happy"));
        Run("Space");
        Assert.True(ctrl.npc1.np1Animation.GetBool("Happy") && ctrl.npc2.npc2Animation.GetBool("Happy") && ctrl.npc3.npc3Animation.GetBool("Happy"));
        Run("wait 250");
        Assert.False(ctrl.npc1Text.activeSelf || ctrl.npc2Text.activeSelf || ctrl.npc3Text.activeSelf);
        Assert.False(ctrl.npc3.npc3Animation.GetBool("Talking"));
    }

    [Fact]
    public void EarthquakeShakesTheCameraWithItsSoundAndTheShakeStops()
    {
        CinemachineBasicMultiChannelPerlin perlin = CameraNoise();
        // The shake reaches gain 3 one step after the touch, along with its sound, and is back to
        // 0 within 15 more.
        Run("touch Earthquake");
        Run("wait 1");
        Assert.Equal(3f, perlin.m_AmplitudeGain);
        Assert.True(ctrl.earthquakeSFX.isPlaying);
        Run("wait 15");
        Assert.Equal(0f, perlin.m_AmplitudeGain);
    }

    [Fact]
    public void PatrolsWalkTurnJumpSwitchStatesAndDie()
    {
        // After 30 waits the Faerie is mid-jump at 3 upward, and the SpikedBabbler has switched to
        // SecondState, clearing FirstState.
        Run("wait 30");
        Rigidbody2D faerie = Get<Rigidbody2D>("Faerie");
        Assert.Equal(3f, faerie.velocity.y);
        Animator spiked = Get<Animator>("SpikedBabbler");
        Assert.True(spiked.GetBool("SecondState") && !spiked.GetBool("FirstState"));
        // The fall-prevention markers turn patrols. L sends the Faerie right at 1 and the Mongrel
        // right at 4, and R sends the Faerie left at -1. The SpikedBabbler turns by flipping
        // localScale.x to -1.
        Run("touch FallPreventionL Faerie");
        Assert.Equal(1f, faerie.velocity.x);
        Run("touch FallPreventionR Faerie");
        Assert.Equal(-1f, faerie.velocity.x);
        Run("touch FallPreventionL Mongrel");
        Assert.Equal(4f, Get<Rigidbody2D>("Mongrel").velocity.x);
        Run("touch FallPreventionL SpikedBabbler");
        Assert.Equal(-1f, spiked.transform.localScale.x);
        Animator babbler = Get<Animator>("Babbler");
        Animator mongrel = Get<Animator>("Mongrel");
        // Zero health sets each death animator flag within one step and removes the object within
        // 25 more.
        Get<EnemyHealth>("Babbler").health = 0;
        Get<EnemyHealth>("Faerie").health = 0;
        Get<EnemyHealth>("Mongrel").health = 0;
        Run("wait 1");
        Assert.True(babbler.GetBool("BabDead") && faerie.GetComponent<Animator>().GetBool("FaerieDead") && mongrel.GetBool("MongDead"));
        Run("wait 25");
        Assert.Null(GameObject.Find("Babbler"));
        Assert.Null(GameObject.Find("Faerie"));
        Assert.Null(GameObject.Find("Mongrel"));
    }

    [Fact]
    public void LandingOnAWeakSpotHurtsThatEnemyAndBouncesThePlayer()
    {
        // Landing on the Babbler's weak spot kills it and bounces the player to between 7.5 and 8
        // upward. The Mongrel's weak spot costs it one health, down to 1. The Faerie's TopCheck
        // bounces a player falling at -3 to between 5.5 and 6.
        Run("touch WeakSpot");
        Assert.Equal(0, Get<EnemyHealth>("Babbler").health);
        Assert.InRange(rb.velocity.y, 7.5f, 8f);
        Run("touch WeakSpotMongrel");
        Assert.Equal(1, Get<EnemyHealth>("Mongrel").health);
        rb.velocity = new Vector2(0f, -3f);
        Run("touch Faerie TopCheck");
        Assert.InRange(rb.velocity.y, 5.5f, 6f);
    }

    [Fact]
    public void BossRunsTurnsJumpsWhenHurtShakesTheCameraAndDies()
    {
        BossScript boss = ctrl.bossScript;
        // The boss runs right at 4. After FallPreventionR it runs left at -4, with localScale.x at
        // 3.
        Run("wait 6");
        Assert.Equal(4f, boss.bossRB.velocity.x);
        Run("touch FallPreventionR Boss");
        Run("wait 6");
        Assert.Equal(-4f, boss.bossRB.velocity.x);
        Assert.Equal(3f, boss.transform.localScale.x);
        // Setting bossIsHurt on the controller is enough to make the boss jump, set IsHurt and
        // shake the camera.
        ctrl.bossIsHurt = true;
        Run("wait 5");
        Assert.True(boss.bossRB.velocity.y > 0.1f);
        Assert.True(boss.faerieKingAnim.GetBool("IsHurt"));
        Assert.Equal(3f, CameraNoise().m_AmplitudeGain);
        // Zero boss health sets KingDead within one step and removes the boss within 25 more.
        ctrl.bossHealth.health = 0;
        Run("wait 1");
        Assert.True(boss.faerieKingAnim.GetBool("KingDead"));
        Run("wait 25");
        Assert.Null(GameObject.Find("Boss"));
    }

    [Fact]
    public void CameraMovesTowardThePlayer()
    {
        // With the player moved 5 units, one step moves the camera only about a fiftieth of the
        // gap (0.05 to 0.15), while z stays at -10.
        player.transform.position = new Vector3(5f, 0f);
        Run("wait 1");
        Transform camera = GameObject.Find("Main Camera").transform;
        Assert.InRange(camera.position.x, 0.05f, 0.15f);
        Assert.Equal(-10f, camera.position.z);
    }

    [Fact]
    public void BruteTurnsSteadily()
    {
        Transform brute = GameObject.Find("Brute").transform;
        float before = brute.eulerAngles.z;
        // Ten waits must add 0.8 degrees of z rotation, which is 0.08 per wait.
        Run("wait 10");
        Assert.Equal(4f * 0.2f, brute.eulerAngles.z - before, 4);
    }

    [Fact]
    public void AnimationEventsPlayTheFootstepAndClimbSounds()
    {
        AudioSource audi = player.GetComponent<AudioSource>();
        AudioManager audioManager = Get<AudioManager>("AudioManager");
        // SendMessage calls the animation-event methods by name. The footstep must play
        // AudioManager's soundSFX[1] and the climb soundSFX[0], checked as the very same clip
        // objects.
        player.SendMessage("walkingSFX");
        Assert.Same(audioManager.soundSFX[1], audi.lastOneShot);
        player.SendMessage("climbingSFX");
        Assert.Same(audioManager.soundSFX[0], audi.lastOneShot);
    }

    [Fact]
    public void OneGameManagerKeepsLivesAndScoreAcrossLoads()
    {
        GameManager manager = GameManager.instance;
        // After a coin, a death zone and a door load, the same manager remains, with score 1 and 8
        // lives.
        Run("touch Coin");
        Run("touch DeathZone");
        Run("touch Door");
        Assert.Same(manager, GameManager.instance);
        Assert.True(manager);
        Assert.Equal(8, manager.lives);
        Assert.Equal(1, manager.score);
        // A second GameManager is gone within one step (a destroyed Unity object reads false), and
        // instance still points at the first.
        GameManager second = new GameObject("GameManager").AddComponent<GameManager>();
        Run("wait 1");
        Assert.False(second);
        Assert.Same(manager, GameManager.instance);
    }
}
