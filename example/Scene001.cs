/*
 * Builds part 001's scene in code when Game's sceneLoaded handler calls Build. It creates a
 * widened background, the player with four named blank sprites, three walls with box colliders,
 * and a camera that follows the player within the background. It maps each mask name in
 * Game.buttons to ActivateAbility with that mask's index, and returns a closure that Game.Frame
 * calls after each step to print the player and camera state.
 */
extern alias part001;
using System;
using UnityEngine;
using UnityEngine.UI;
using UIPlayerController = part001::UIPlayerController;
using UIWall = part001::UIWall;

// Part 001's scene: the player runs right by itself past a raised cracked wall, then a cracked and a
// plain wall; four buttons put on the masks.
public static class Scene001
{
    public static UIPlayerController player;
    public static Transform cam;

    public static Func<string> Build()
    {
        RectTransform background = Game.Ui("Background", 0, 0, 10000, 2400);
        // Only x is scaled: GetWorldCorners multiplies sizeDelta by localScale, so the corners
        // span 15000 wide, from -7500 to 7500, while sizeDelta stays 10000.
        background.localScale = new Vector3(1.5f, 1, 1);

        player = Game.Ui("Player", -7000, -600, 200, 200).gameObject.AddComponent<UIPlayerController>();
        player.playerImage = player.gameObject.AddComponent<Image>();
        // The Image starts on the normal sprite, so the first report already names it.
        player.normalSprite = player.playerImage.sprite = Game.Blank("normal");
        player.rabbitSprite = Game.Blank("rabbit");
        player.birdSprite = Game.Blank("bird");
        player.turtleSprite = Game.Blank("turtle");
        player.background = background;

        // UIWall's own sizes: a cracked wall is 600 x 2000, a plain one 300 x 1200.
        Wall("RaisedCrackedWall", -6000, 0, 600, 400, true);
        player.walls = new[]
        {
            Wall("CrackedWall", 4000, 0, 600, 2000, true),
            Wall("Wall", 5500, -400, 300, 1200, false),
        };

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        var follow = camera.AddComponent<part001::UICameraFollowAndClampX>();
        follow.player = (RectTransform)player.transform;
        follow.background = background;
        cam = camera.transform;

        string[] masks = { "Normal", "Rabbit", "Bird", "Turtle" };
        for (int i = 0; i < masks.Length; i++)
        {
            // Copying i gives each closure its own index; the shared loop variable would be 4
            // after the loop, and every button would then index past the sprite array.
            int mask = i;
            Game.buttons[masks[i]] = () => player.ActivateAbility(mask);
        }

        return () =>
        {
            Transform p = player.transform;
            return $"x={p.position.x:F1} y={p.position.y:F1} tilt={p.localEulerAngles.z:F1} mask={player.currentMask} ability={Ability()} "
                + $"sprite={(player.playerImage.enabled ? player.playerImage.sprite.name : "hidden")} cam={cam.position.x:F1}";
        };
    }

    public static bool Ability() => (bool)typeof(UIPlayerController).GetField("abilityActive", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(player);

    static UIWall Wall(string name, float x, float y, float width, float height, bool cracked)
    {
        RectTransform rect = Game.Ui(name, x, y, width, height);
        rect.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        UIWall wall = rect.gameObject.AddComponent<UIWall>();
        wall.isCracked = cracked;
        return wall;
    }
}
