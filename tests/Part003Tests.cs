/*
 * Drives the Gameplay scene with scripted input, frame by frame, and checks the results: walking
 * and jumping, masks, shooting, the camera, the moving wall, the bandit, the key and gate, and the
 * menus. Play.Frames steps frames with the named keys held. Play.Span samples a value over a
 * number of frames and yields its lowest and highest. Scene003 exposes the scene's player, bandit,
 * camera and panels for the assertions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using MaskType = PlayerController.MaskType;

public class Part003Tests
{
    /// <summary>
    /// A property, so it is read again on every use; after a restart it gives the new player.
    /// </summary>
    static PlayerController Player => Scene003.player;
    static float X => Player.transform.position.x;
    static float Y => Player.transform.position.y;
    static string SceneName => SceneManager.GetActiveScene().name;

    /// <summary>
    /// xUnit builds a new instance for every Fact, so each test starts in a freshly opened Gameplay
    /// scene.
    /// </summary>
    public Part003Tests() => Play.Open("Gameplay");

    // Walks up to the low wall and jumps onto the far side of it, out of the bandit's sight.
    static void CrossTheWall()
    {
        Play.Frames(120, "D");
        // Space is pressed for one frame while still walking right, so the jump carries forward
        // over the wall.
        Play.Frames(1, "D Space");
        Play.Frames(35, "D");
        Play.Frames(30);
    }

    [Fact]
    public void WalksAtTheMaskSpeedAndIsBlockedByTheMovingWall()
    {
        // Measuring starts after two frames of walking. The next 12 frames must add 1 unit, which
        // is 5 units per second at 60 frames per second.
        Play.Frames(2, "D");
        float x = X;
        Play.Frames(12, "D");
        Assert.Equal(x + 1f, X, 0.01f);
        Play.Frames(1, "Alpha3");
        x = X;
        Play.Frames(30, "A");
        // Alpha3 puts on the turtle mask. Only 29 of the 30 frames count at 2 units per second: 29
        // × 2 / 60 ≈ 0.97 units.
        Assert.Equal(x - 29 * 2f / 60f, X, 0.01f);
        Play.Frames(200, "A");
        // Held long enough to reach the wall, the player stops 1 unit right of the wall's centre.
        Assert.Equal(Scene003.movingWall.transform.position.x + 1f, X, 0.05f);
    }

    [Fact]
    public void JumpsFromTheGroundOnlyAndTheRabbitOnceMoreInTheAir()
    {
        Play.Frames(1, "Space");
        Play.Frames(15);
        Play.Frames(1, "Space");
        // Without a mask, the mid-air Space adds nothing, so the peak stays near 3 and the player
        // lands back at 0.5.
        Assert.InRange(Play.Span(90, () => Y).high, 2.8f, 3.1f);
        Assert.Equal(0.5f, Y, 0.01f);
        Assert.True(Player.IsGrounded);

        Play.Frames(1, "Alpha1");
        Play.Frames(1, "Space");
        Play.Frames(15);
        Play.Frames(1, "Space");
        // With the rabbit mask the same second press lifts the peak above 4, but a third press
        // while falling gains no height.
        Assert.True(Play.Span(60, () => Y).high > 4f);
        float falling = Y;
        Play.Frames(1, "Space");
        Assert.True(Play.Span(5, () => Y).high < falling);
    }

    [Fact]
    public void MasksLastTheirDurationAndWaitOutTheirCooldown()
    {
        Play.Frames(1, "Alpha1");
        // After 176 frames the rabbit mask is still on; after 186 frames it has run out.
        Play.Frames(175);
        Assert.Equal(MaskType.Rabbit, Player.currentMask);
        Play.Frames(10);
        Assert.Equal(MaskType.Normal, Player.currentMask);
        // During the cooldown Keypad1 leaves the mask Normal. After 120 more frames Alpha1 works
        // again.
        Play.Frames(1, "Keypad1");
        Assert.Equal(MaskType.Normal, Player.currentMask);
        Play.Frames(120);
        Play.Frames(1, "Alpha1");
        Assert.Equal(MaskType.Rabbit, Player.currentMask);
    }

    [Fact]
    public void BirdFloatsWithoutFallingAndFallsAfter()
    {
        Play.Frames(1, "Space");
        Play.Frames(20);
        float y = Y;
        Play.Frames(1, "Alpha2");
        // The bird bobs about half a unit above and below the height where it was put on, then
        // drops to the ground.
        var (low, high) = Play.Span(170, () => Y);
        Assert.InRange(low, y - 0.6f, y - 0.4f);
        Assert.InRange(high, y + 0.4f, y + 0.6f);
        Play.Frames(60);
        Assert.Equal(0.5f, Y, 0.01f);
    }

    [Fact]
    public void SpriteFollowsTheMaskAndTheWayAndTheAnimatorTheMotion()
    {
        PlayerAnimationController look = Player.GetComponent<PlayerAnimationController>();
        Play.Frames(1, "A");
        Assert.True(look.spriteRenderer.flipX);
        // Walking sets Speed to 1. The bird mask sets it to 0 and keeps Grounded false even while
        // moving.
        Assert.Equal(1f, look.animator.parameters["Speed"]);
        Play.Frames(1, "Alpha2");
        Assert.Equal("bird", look.spriteRenderer.sprite.name);
        Assert.Equal(0f, look.animator.parameters["Speed"]);
        Play.Frames(10, "D");
        Assert.False(look.spriteRenderer.flipX);
        Assert.Equal(false, look.animator.parameters["Grounded"]);
    }

    [Fact]
    public void ShotsLeaveTheWayThePlayerFacesAtMostOncePerCooldown()
    {
        Play.Frames(1, "F");
        Play.Frames(1);
        Play.Frames(1, "F");
        // The second press comes one frame after the first and is refused.
        Assert.Equal(1, Scene003.Count<PlayerBullet>());
        Play.Frames(30);
        Play.Frames(1, "A F");
        Assert.Equal(2, Scene003.Count<PlayerBullet>());
        // The first flies right into the bandit, the second left until its life time is up.
        Play.Frames(100);
        Assert.True(Scene003.bandit == null);
        Assert.Equal(1, Scene003.Count<PlayerBullet>());
        Play.Frames(25);
        Assert.Equal(0, Scene003.Count<PlayerBullet>());
    }

    [Fact]
    public void CameraFollowsWithItsOffsetWithinItsLimits()
    {
        Play.Frames(120);
        // The camera stays 2 units ahead of the player, stops at x = -10 and keeps y at 1.
        Assert.Equal(X + 2f, Scene003.cam.position.x, 0.05f);
        Play.Frames(200, "A");
        Assert.Equal(-10f, Scene003.cam.position.x, 0.05f);
        Assert.Equal(1f, Scene003.cam.position.y);
    }

    [Fact]
    public void MovingWallTurnsAtItsLimits()
    {
        var (low, high) = Play.Span(600, () => Scene003.movingWall.transform.position.x);
        Assert.Equal(-15f, low, 0.05f);
        Assert.Equal(-11f, high, 0.05f);
    }

    [Fact]
    public void BanditPatrolsBetweenItsLimits()
    {
        var (low, high) = Play.Span(600, () => Scene003.bandit.transform.position.x);
        Assert.Equal(3f, low, 0.05f);
        Assert.Equal(9f, high, 0.05f);
    }

    [Fact]
    public void BanditSeesThePlayerOnlyPastTheWallAndItsBulletRestartsTheScene()
    {
        Play.Frames(120, "D");
        // The lambda yields 1 only while the bandit sees the player, so a high of 0 means it never
        // saw the player in 480 frames.
        Assert.True(Play.Span(480, () => Scene003.bandit.SeesPlayer ? 1 : 0).high == 0);
        Play.Frames(1, "D Space");
        Play.Frames(35, "D");
        // Unity's == reports a destroyed object as null, so first turns null once the restart
        // removes this player.
        PlayerController first = Player;
        int seen = 0, shot = 0, again = 0;
        // Each event's first frame is recorded, and zero means not yet. The loop ends when the
        // player is gone or after 399 frames.
        for (int frame = 1; first != null && frame < 400; frame++)
        {
            Game.Frame("");
            if (seen == 0 && Scene003.bandit.SeesPlayer) seen = frame;
            if (shot == 0 && Scene003.Count<EnemyBullet>() == 1) shot = frame;
            if (again == 0 && Scene003.Count<EnemyBullet>() == 2) again = frame;
        }
        Assert.InRange(shot - seen, 12, 31);
        // The cooldown's second, give or take a frame from the float rounding of Time.time.
        Assert.InRange(again - shot, 60, 61);
        Assert.True(first == null);
        // The restarted scene is Gameplay again, with the player back at x = -8.
        Assert.Equal(("Gameplay", -8f), (SceneName, X));
    }

    [Fact]
    public void KillingTheBanditDropsTheKeyWhichRaisesTheGateWhichWinsTheLevel()
    {
        Play.Frames(1, "F");
        Play.Frames(100);
        Assert.True(Scene003.bandit == null);
        // The key lies where the bandit died, inside its patrol range, at ground height.
        Transform key = Engine.objects.Find(g => g.CompareTag("Key")).transform;
        Assert.InRange(key.position.x, 2f, 8f);
        Assert.Equal(0.5f, key.position.y);

        CrossTheWall();
        Play.Frames(200, "D");
        Assert.True(Scene003.Tagged("Gate"));
        Assert.True(Scene003.winScreen.activeSelf);
        Assert.False(Player.gameObject.activeSelf);
    }

    [Fact]
    public void TouchingABanditKillsItWithTheTurtleMaskAndThePlayerWithout()
    {
        // A blind bandit, so that only touching counts.
        Scene003.bandit.visionRange = 0f;
        PlayerController first = Player;
        CrossTheWall();
        Play.Frames(1, "Alpha3");
        Play.Frames(150, "D");
        Assert.True(Scene003.bandit == null);
        Assert.False(first == null);

        // Reopening replaces the bandit, so it has to be blinded again.
        Play.Open("Gameplay");
        Scene003.bandit.visionRange = 0f;
        first = Player;
        CrossTheWall();
        Play.Frames(120, "D");
        Assert.True(first == null);
        Assert.False(Scene003.bandit == null);
    }

    [Fact]
    public void MenusLoadTheScenesAndQuitEndsTheProgram()
    {
        // The scene named "003" opens on Home. The strings passed to Game.Frame name the buttons
        // pressed.
        Play.Open("003");
        Assert.Equal("Home", SceneName);
        Game.Frame("Play");
        Assert.Equal("Gameplay", SceneName);
        Play.Frames(10, "D");
        PlayerController first = Player;
        Game.Frame("Restart");
        Assert.True(first == null);
        Assert.Equal(-8f, X);
        Game.Frame("Home");
        Assert.Equal("Home", SceneName);
        Game.Frame("Quit");
        Assert.True(Game.quit);
    }

    [Fact]
    public void TutorialPanelOpensAndCloses()
    {
        Play.Open("003");
        Game.Frame("Tutorial");
        Assert.True(Scene003.tutorialPanel.activeSelf);
        Game.Frame("CloseTutorial");
        Assert.False(Scene003.tutorialPanel.activeSelf);
    }
}
