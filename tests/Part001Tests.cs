/*
 * Steps the scene-001 player through scripted frames and checks its run speed per mask, jumping,
 * each mask's ability and time limit, walls and the following camera. The constructor reopens the
 * scene before every test, and the accessors read Scene001's current player on each use, so no
 * state crosses tests.
 */
extern alias part001;
using Xunit;
using MaskType = part001::UIPlayerController.MaskType;

public class Part001Tests
{
    static part001::UIPlayerController Player => Scene001.player;
    static float X => Player.transform.position.x;
    static float Y => Player.transform.position.y;
    static float Tilt => Player.transform.localEulerAngles.z;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a freshly opened scene.
    /// </summary>
    public Part001Tests() => Play.Open("001");

    [Fact]
    public void RunsRightAtTheMaskSpeedAndStaysInsideTheScaledBackground()
    {
        Play.Frames(6);
        Assert.Equal(-7000f + 100f, X, 0.1f);
        // Six Normal frames cover 100, but one Turtle frame covers only 50, so X becomes -6900 +
        // 50.
        Play.Frames(1, "Turtle");
        Assert.Equal(-6900f + 50f, X, 0.1f);

        // With no walls, the 900-frame run ends at the background's edge.
        Player.walls = new part001::UIWall[0];
        Play.Frames(900);
        // 10000 wide at scale 1.5 reaches x = 7500; the player is 200 wide.
        Assert.Equal(7500f - 100f, X, 0.1f);
    }

    [Fact]
    public void JumpsFromTheGroundOnlyAndLandsAtGroundY()
    {
        Play.Frames(1, "W");
        Play.Frames(20);
        // This press comes 20 frames into the first jump, so it must add no height, and the peak
        // stays 250 to 290 above the ground at -600.
        Play.Frames(1, "UpArrow Touch");
        Assert.InRange(Play.Span(60, () => Y).high, -600f + 250f, -600f + 290f);
        Assert.Equal(-600f, Y);
        // On the ground, a touch alone starts a jump.
        Play.Frames(1, "Touch");
        Assert.True(Y > -600f);
    }

    [Fact]
    public void RabbitDashesAndHoversThenTurnsNormal()
    {
        Play.Frames(1, "Rabbit");
        float x = X;
        Play.Frames(10);
        // Ten frames at 1000 × 2.2 / 60 per frame come to about 366.7, and the hover height is
        // -600 + 300 = -300.
        Assert.Equal(x + 10 * 1000f * 2.2f / 60f, X, 0.5f);
        Assert.Equal(-600f + 100f + 200f, Y);
        // By 125 frames in all, the Rabbit and its ability have ended.
        Play.Frames(115);
        Assert.Equal(MaskType.Normal, Player.currentMask);
        Assert.False(Scene001.Ability());
    }

    [Fact]
    public void BirdTakesOffThenClimbsAndTurnsNormalWhenTheTimeIsUp()
    {
        Play.Frames(1, "Bird");
        float y = Y;
        Play.Frames(30);
        // Take-off climbs about 50 a frame, 1500 over 30 frames; from frame 71 the climb is 1400 /
        // 60 a frame, about 700 over 30 frames.
        Assert.InRange(Y - y, 30 * 50f - 20f, 30 * 50f + 20f);
        Play.Frames(40);
        y = Y;
        Play.Frames(30);
        Assert.InRange(Y - y, 30 * 1400f / 60f - 20f, 30 * 1400f / 60f + 20f);
        Play.Frames(30);
        Assert.Equal(MaskType.Normal, Player.currentMask);
    }

    [Fact]
    public void TurtleTiltsInTheAirAndFlashesBackToNormalWhenTheTimeIsUp()
    {
        Play.Frames(1, "Turtle W");
        Play.Frames(20);
        Assert.True(Tilt < -10f);
        // By 122 frames the Turtle has timed out, the tilt is reset and the image is hidden; 40
        // frames later the image shows the normal sprite.
        Play.Frames(101);
        Assert.Equal(MaskType.Normal, Player.currentMask);
        Assert.Equal(0f, Tilt);
        Assert.False(Player.playerImage.enabled);
        Play.Frames(40);
        Assert.True(Player.playerImage.enabled);
        Assert.Equal("normal", Player.playerImage.sprite.name);
    }

    [Fact]
    public void TurtleAtRestUnderACrackedWallTurnsNormalEarly()
    {
        Play.Frames(1, "Turtle");
        // Standing still, the Turtle ends by frame 15, far short of its 122-frame limit.
        Play.Frames(14);
        Assert.Equal(MaskType.Normal, Player.currentMask);
        Assert.False(Scene001.Ability());
        Assert.False(Player.playerImage.enabled);
    }

    [Fact]
    public void JumpingDuringTheNormalAbilityCancelsItWithAFlash()
    {
        Play.Frames(1, "Normal");
        Assert.True(Scene001.Ability());
        // A jump press ends the ability and hides the image.
        Play.Frames(1, "W");
        Assert.False(Scene001.Ability());
        Assert.False(Player.playerImage.enabled);
    }

    [Fact]
    public void CrackedWallTurnsThePlayerIntoTheBirdAndThePlainWallStopsIt()
    {
        Play.Frames(630);
        Assert.Equal(MaskType.Normal, Player.currentMask);
        Play.Frames(10);
        Assert.Equal(MaskType.Bird, Player.currentMask);
        Play.Frames(60);
        // The player stops one unit short of 5350 less half its width, at 5249.
        Assert.Equal(5350f - 100f - 1f, X);
        Play.Frames(1, "Normal");
        Assert.Equal(MaskType.Normal, Player.currentMask);
    }

    [Fact]
    public void CameraFollowsSmoothlyWithItsCentreInsideTheBackground()
    {
        Play.Frames(1);
        // After one frame the camera has moved from 0 toward the player without reaching it.
        Assert.InRange(Scene001.cam.position.x, X, -1f);
        Play.Frames(60);
        // The camera's clamp uses the background's unscaled width of 10000.
        Assert.Equal(-5000f, Scene001.cam.position.x);
        Assert.Equal((0f, -10f), (Scene001.cam.position.y, Scene001.cam.position.z));
    }
}
