/*
 * Builds part 002's scene when Game's sceneLoaded handler calls Build: a background, the player
 * with four named blank sprites, a plain wall at x -1300 and a cracked one at 1300 handed to the
 * player, and a following camera. The returned closure prints the player's anchored position,
 * mask, sprite name and camera x after each frame.
 */
extern alias part002;
using System;
using UnityEngine;
using UnityEngine.UI;
using UIPlayerController = part002::UIPlayerController;
using UIWall = part002::UIWall;

// Part 002's scene: background, player, a plain and a cracked wall, and the camera.
public static class Scene002
{
    public static UIPlayerController player;
    public static UIWall plainWall, crackedWall;
    public static Transform cam;

    public static Func<string> Build()
    {
        RectTransform background = Game.Ui("Background", 0, 0, 4000, 1080);

        player = Game.Ui("Player", 0, -300, 100, 100).gameObject.AddComponent<UIPlayerController>();
        player.playerImage = player.gameObject.AddComponent<Image>();
        // Unlike part 001's scene the Image gets no sprite here, so the report's ?. prints an
        // empty name until one is set.
        player.normalSprite = Game.Blank("normal");
        player.rabbitSprite = Game.Blank("rabbit");
        player.birdSprite = Game.Blank("bird");
        player.turtleSprite = Game.Blank("turtle");
        player.background = background;

        plainWall = Game.Ui("Wall", -1300, -150, 100, 600).gameObject.AddComponent<UIWall>();
        crackedWall = Game.Ui("CrackedWall", 1300, -150, 100, 600).gameObject.AddComponent<UIWall>();
        crackedWall.isCracked = true;
        player.walls = new[] { plainWall, crackedWall };

        // A camera whose view is the 1920 x 1080 screen, in canvas units.
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        Camera view = camera.AddComponent<Camera>();
        // With the camera's 16:9 aspect this gives a view 1080 tall and 1920 wide.
        view.orthographicSize = 540;
        var follow = camera.AddComponent<part002::UICameraFollowAndClampX>();
        follow.player = (RectTransform)player.transform;
        follow.background = background;
        cam = camera.transform;

        return () =>
        {
            Vector2 p = ((RectTransform)player.transform).anchoredPosition;
            // Object's == treats a destroyed object as null, so the report adds gone once the
            // cracked wall is destroyed.
            return $"x={p.x:F1} y={p.y:F1} mask={player.currentMask} sprite={player.playerImage.sprite?.name} cam={cam.position.x:F1}"
                + (crackedWall == null ? " crackedWall=gone" : "");
        };
    }
}
