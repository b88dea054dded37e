/*
 * Steps the scene-002 player through keyed frames and checks walking, jumping, mask timing and
 * sprites, the bird's flight, walls and the camera. Each test starts from a freshly opened scene,
 * and the accessors read Scene002's current player on each use.
 */
extern alias part002;
using Xunit;
using MaskType = part002::UIPlayerController.MaskType;

public class Part002Tests
{
    static part002::UIPlayerController Player => Scene002.player;
    static float X => Player.transform.position.x;
    static float Y => Player.transform.position.y;

    public Part002Tests() => Play.Open("002");

    [Fact]
    public void WalksAtTheMaskSpeedLeftWinsAndStaysOnTheBackground()
    {
        // Six frames of D give 60, so 10 a frame; holding both arrows moves left back to 0; with
        // Alpha3, six frames cover 15, which is 2.5 a frame.
        Play.Frames(6, "D");
        Assert.Equal(60f, X, 0.1f);
        Play.Frames(6, "LeftArrow RightArrow");
        Assert.Equal(0f, X, 0.1f);
        Play.Frames(1, "Alpha3");
        Play.Frames(6, "RightArrow");
        Assert.Equal(15f, X, 0.1f);

        // Up to the cracked wall, through it as the Turtle, then on to the background's right edge.
        Play.Frames(1, "Alpha5");
        // Alpha5 selects Normal and Alpha3 the Turtle, which breaks the cracked wall during its
        // ten frames.
        Play.Frames(130, "D");
        Play.Frames(1, "Alpha3");
        Play.Frames(10, "D");
        Play.Frames(1, "Alpha5");
        Play.Frames(100, "D");
        Assert.Equal(2000f - 50f, X, 0.1f);
    }

    [Fact]
    public void JumpsFromTheGroundOnlyAndTheRabbitOnceMoreInTheAir()
    {
        Play.Frames(1, "Space");
        Play.Frames(20);
        Play.Frames(1, "UpArrow");
        // The peak lies 150 to 190 above the ground at -300, and the player lands back within one
        // unit.
        Assert.InRange(Play.Span(60, () => Y).high, -300f + 150f, -300f + 190f);
        Assert.Equal(-300f, Y, 1f);

        Play.Frames(1, "Alpha1");
        Play.Frames(1, "Space");
        Play.Frames(20);
        // As the Rabbit, a second press in the air lifts the peak past 250; a third press does
        // not, and Y keeps falling.
        Play.Frames(1, "Space");
        Assert.True(Play.Span(30, () => Y).high > -300f + 250f);
        float falling = Y;
        Play.Frames(1, "Space");
        Assert.True(Play.Span(5, () => Y).high < falling);
    }

    [Fact]
    public void MasksLastTheirDurationAndFiveReturnsToNormal()
    {
        Play.Frames(1, "Keypad2");
        Assert.Equal(MaskType.Bird, Player.currentMask);
        Assert.Equal("bird", Player.playerImage.sprite.name);
        Play.Frames(1, "Alpha5");
        Assert.Equal("normal", Player.playerImage.sprite.name);

        // The Rabbit is still on after 296 frames and Normal by 306, with its sprite reset.
        Play.Frames(1, "Alpha1");
        Play.Frames(295);
        Assert.Equal(MaskType.Rabbit, Player.currentMask);
        Play.Frames(10);
        Assert.Equal(MaskType.Normal, Player.currentMask);
        Assert.Equal("normal", Player.playerImage.sprite.name);
    }

    [Fact]
    public void BirdTakesOffFloatsWithoutGravityAndFliesUpWithJumpHeld()
    {
        // The bird rises to 120–200 above the ground and then drifts less than 20 over 120 frames;
        // holding Space lifts it more than 200.
        Play.Frames(1, "Alpha2");
        Play.Frames(20);
        float hover = Y;
        Assert.InRange(hover, -300f + 120f, -300f + 200f);
        var (low, high) = Play.Span(120, () => Y);
        Assert.InRange(low, hover - 20f, hover);
        Assert.InRange(high, hover, hover + 20f);
        Play.Frames(30, "Space");
        Assert.True(Y > hover + 200f);
    }

    [Fact]
    public void WallsBlockFromEitherSideAndOnlyTheTurtleBreaksACrackedOne()
    {
        // Walls stop the player at -1200 and 1200; the Turtle removes the cracked wall and reaches
        // 1300.
        Play.Frames(150, "A");
        Assert.Equal(-1300f + 100f, X, 0.1f);
        Play.Frames(300, "D");
        Assert.Equal(1300f - 100f, X, 0.1f);
        Assert.False(Scene002.crackedWall == null);

        Play.Frames(1, "Alpha3");
        Play.Frames(40, "D");
        Assert.True(Scene002.crackedWall == null);
        Assert.Equal(1200f + 100f, X, 0.1f);
    }

    [Fact]
    public void CameraFollowsSmoothlyInsideTheBackgroundOnX()
    {
        Play.Frames(10, "D");
        // After ten frames the camera has moved right but still trails the player.
        Assert.InRange(Scene002.cam.position.x, 1f, X - 1f);
        Play.Frames(150, "D");
        // The view is 1920 wide, so its centre stays within 2000 - 960 of the middle.
        Assert.Equal(1040f, Scene002.cam.position.x, 0.5f);
        // Only x follows the player; y and z stay fixed.
        Assert.Equal((0f, -10f), (Scene002.cam.position.y, Scene002.cam.position.z));
    }
}
