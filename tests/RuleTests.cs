/*
 * Checks the game's rules and edge cases beyond the job tests: no damage during and just after a
 * roll, the jump limit and the ground-jump wait, knockback and attack direction, attack range and
 * layers, and death at no lives left. It also covers the fountain sound's wait, pausing that holds
 * NPC text, the earthquake's rate limit, and enemy turning and speed states. Setup and style match
 * the job tests, and several tests mirror one there from the other side.
 */
using System;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void NoDamageWhileRollingOrInItsCooldown()
    {
        // The roll's immunity covers touches at once and 40 waits later, but it is over by 70,
        // when the Babbler takes health from 3 to 2.
        Run("LeftShift");
        Run("touch Babbler");
        Run("wait 40");
        Run("touch Babbler");
        Assert.Equal(3, health.health);
        Run("wait 30");
        Run("touch Babbler");
        Assert.Equal(2, health.health);
    }

    [Fact]
    public void AThirdPressDoesNothingAndTheGroundJumpWaitsOneSecond()
    {
        // The jump and double jump use up the presses, so the third leaves the velocity as it was.
        // After 40 waits a ground jump is still refused, and after 52 it gives jumpForce.
        Run("Space");
        Run("Space");
        float velocity = rb.velocity.y;
        Run("Space");
        Assert.Equal(velocity, rb.velocity.y);
        Run("wait 40");
        rb.velocity = Vector2.zero;
        Run("Space");
        Assert.Equal(0f, rb.velocity.y);
        Run("wait 12");
        Run("Space");
        Assert.Equal(ctrl.jumpForce, rb.velocity.y);
    }

    [Fact]
    public void AnEnemyOnTheLeftKnocksThePlayerRight()
    {
        // From x = 3 the Babbler is on the left, so the knockback is +KBForce, the mirror of the
        // job test's -KBForce.
        player.transform.position = new Vector3(3f, 0f);
        Run("touch Babbler");
        Assert.Equal(ctrl.KBForce, rb.velocity.x);
    }

    [Fact]
    public void AttackMissesBeyondTheCircleAndOnOtherLayersAndKnocksTheBossTheWayThePlayerFaces()
    {
        // The Babbler at -2.5 is outside the circle. The Faerie at -1.5 is inside it but on layer
        // 0, which the attack's mask skips. The boss at -1.5 is hit and, with the player turned
        // left by A, pushed to -KBForce; updatedMoveSpeed reads 5 after the hit.
        GameObject.Find("Babbler").transform.position = new Vector3(-2.5f, 0f);
        GameObject faerie = GameObject.Find("Faerie");
        faerie.transform.position = new Vector3(-1.5f, 0f);
        faerie.layer = 0;
        ctrl.bossScript.enabled = false;
        ctrl.bossScript.transform.position = new Vector3(-1.5f, 0f);
        Run("A 3");
        Run("J");
        Run("wait 14");
        Assert.Equal(1, Get<EnemyHealth>("Babbler").health);
        Assert.Equal(1, faerie.GetComponent<EnemyHealth>().health);
        Assert.Equal(2, ctrl.bossHealth.health);
        Assert.Equal(new Vector2(-ctrl.bossScript.KBForce, ctrl.bossScript.KBJump), ctrl.bossScript.bossRB.velocity);
        Assert.Equal(5f, ctrl.bossScript.updatedMoveSpeed);
    }

    [Fact]
    public void DeathZonesAtNoLivesLeftLoadTheirSceneWithNineLives()
    {
        // At one life, DeathZone loads Scene 3 and DeathZoneSecond loads Scene 4, each resetting
        // lives to 9. DeathZoneThird costs three lives, so 3 lives also reach zero and load Scene
        // 4.
        GameManager.instance.lives = 1;
        Run("touch DeathZone");
        Assert.Equal("Scene 3", Scene);
        Assert.Equal(9, GameManager.instance.lives);
        GameManager.instance.lives = 1;
        Run("touch DeathZoneSecond");
        Assert.Equal("Scene 4", Scene);
        Assert.Equal(9, GameManager.instance.lives);
        Run("load Level1");
        GameManager.instance.lives = 3;
        Run("touch DeathZoneThird");
        Assert.Equal("Scene 4", Scene);
        Assert.Equal(9, GameManager.instance.lives);
    }

    [Fact]
    public void EmptyHealthCostsThreeLivesAndAtNoLivesLeftTheDeathReloadsScene3WithNineLives()
    {
        // Moves the player to x = -4 on load, so the respawn point differs from x = 3, where the
        // hit happens. The handler is detached right after, so later loads are untouched.
        Action<Scene, LoadSceneMode> startPoint = (scene, mode) => GameObject.Find("Player").transform.position = new Vector3(-4f, 0f);
        SceneManager.sceneLoaded += startPoint;
        Run("load Level1");
        SceneManager.sceneLoaded -= startPoint;
        health = Get<PlayerHealth>("Player");
        health.transform.position = new Vector3(3f, 0f);
        health.health = 1;
        // Emptying health costs three lives (9 to 6), refills health to 3 and respawns the player
        // at -4.
        Run("touch Babbler");
        Assert.Equal(6, GameManager.instance.lives);
        Assert.Equal(3, health.health);
        Assert.Equal(-4f, health.transform.position.x);
        Run("wait 30");
        GameManager.instance.lives = 3;
        health.health = 1;
        // At 3 lives the loss reaches zero: the death animation and sound start, Level1 holds
        // through 80 waits, and Scene 3 is loaded with 9 lives by 90.
        Run("touch Babbler");
        Assert.True(health.anim.GetBool("IsDead"));
        Assert.True(health.playerDeathSFX.isPlaying);
        Run("wait 80");
        Assert.Equal("Level1", Scene);
        Run("wait 10");
        Assert.Equal("Scene 3", Scene);
        Assert.Equal(9, GameManager.instance.lives);
    }

    [Fact]
    public void TheFountainSoundWaitsWhileTheFountainWasJustEmptied()
    {
        CollectingObject collecting = player.GetComponent<CollectingObject>();
        // Emptying a fountain starts a wait during which FountainSprite stays silent; 500 waits
        // later it plays again.
        Run("touch Fountain1");
        Run("touch Fountain2");
        Assert.True(collecting.fountainAnim1.GetBool("isEmpty") && collecting.fountainAnim2.GetBool("isEmpty"));
        Run("touch FountainSprite");
        Assert.False(collecting.fountainSFX.isPlaying);
        Run("wait 500");
        Run("touch FountainSprite");
        Assert.True(collecting.fountainSFX.isPlaying);
    }

    [Fact]
    public void APausedGameHoldsTheNpcText()
    {
        Run("touch Npc1");
        Run("wait 5");
        // While the game is paused, 300 waits don't hide the text; after resuming, 250 waits do.
        Run("Escape");
        Run("wait 300");
        Assert.True(ctrl.npc1Text.activeSelf);
        Run("Escape");
        Run("wait 250");
        Assert.False(ctrl.npc1Text.activeSelf);
    }

    [Fact]
    public void TheEarthquakeFiresAtMostOnceInFiveSeconds()
    {
        CinemachineBasicMultiChannelPerlin perlin = CameraNoise();
        // A second touch 20 waits after the first brings no shake; after 240 more waits, a touch
        // shakes the camera again.
        Run("touch Earthquake");
        Run("wait 20");
        Run("touch Earthquake");
        Run("wait 1");
        Assert.Equal(0f, perlin.m_AmplitudeGain);
        Run("wait 240");
        Run("touch Earthquake");
        Run("wait 1");
        Assert.Equal(3f, perlin.m_AmplitudeGain);
    }

    [Fact]
    public void TheBabblerTurnsLeftAtFallPreventionR()
    {
        // The Babbler's R marker gives it a leftward velocity.
        Run("touch FallPreventionR Babbler");
        Assert.True(Get<Rigidbody2D>("Babbler").velocity.x < 0f);
    }

    [Fact]
    public void TheMongrelRunsFasterInItsSecondStateAtOneHealth()
    {
        // At one health the Mongrel switches to SecondState and runs at -6, against 4 in the job
        // test's normal state.
        Get<EnemyHealth>("Mongrel").health = 1;
        Run("wait 1");
        Assert.True(Get<Animator>("Mongrel").GetBool("SecondState"));
        Assert.Equal(-6f, Get<Rigidbody2D>("Mongrel").velocity.x);
    }
}
