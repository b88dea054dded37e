/*
 * Builds part 003's two scenes in code. Home makes a scene loader and a hidden tutorial panel and
 * maps Play, Tutorial, CloseTutorial and Quit to their methods. Gameplay lays out ground, a moving
 * wall, a low wall, the player with animation and shooting parts, a bandit with its bullet prefab,
 * a level manager given key and gate prefabs and a win screen, and a following camera. Each
 * builder returns a closure that Game.Frame calls after each step; Count and Tagged scan
 * Engine.objects for that report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Part 003's scenes: the Home menu and the Gameplay level.
public static class Scene003
{
    /// <summary>
    /// Each layer is a bit index: 1 &lt;&lt; GroundLayer is 256, and Physics2D keeps a collider
    /// only when the mask has its layer's bit.
    /// </summary>
    const int GroundLayer = 8, PlayerLayer = 9, WallLayer = 10, EnemyLayer = 11;

    public static PlayerController player;
    public static BanditEnemy bandit;
    public static MovingWall movingWall;
    public static GameObject winScreen, tutorialPanel;
    public static Transform cam;

    public static Func<string> Home()
    {
        SceneLoader loader = new GameObject("SceneLoader").AddComponent<SceneLoader>();
        tutorialPanel = new GameObject("TutorialPanel");
        // The panel starts inactive, so the report prints tutorial=False until a button's method
        // changes it.
        tutorialPanel.SetActive(false);
        TutorialUI tutorial = new GameObject("TutorialUI").AddComponent<TutorialUI>();
        tutorial.tutorialPanel = tutorialPanel;

        // Game clears its buttons on each scene load, so these words work only in Home, and
        // Gameplay maps its own Quit.
        Game.buttons["Play"] = loader.LoadGameplay;
        Game.buttons["Tutorial"] = tutorial.ShowTutorial;
        Game.buttons["CloseTutorial"] = tutorial.HideTutorial;
        Game.buttons["Quit"] = loader.QuitGame;

        return () => $"scene={SceneManager.GetActiveScene().name} tutorial={tutorialPanel.activeSelf}";
    }

    public static Func<string> Gameplay()
    {
        Box("Ground", 0, -0.5f, 40, 1, GroundLayer);

        // Layer 0 is outside the ground and wall masks given here, so queries with them skip this
        // wall, but the physics step uses every layer and still pushes the player out of it.
        GameObject wallObject = Box("MovingWall", -13, 1, 1, 2, 0);
        movingWall = wallObject.AddComponent<MovingWall>();
        movingWall.minX = -15;
        movingWall.maxX = -11;
        movingWall.speed = 1;

        // A low wall in the bandit's line of sight; the player can jump over it.
        Box("Wall", 0, 0.6f, 0.5f, 1.2f, WallLayer);

        GameObject playerObject = Box("Player", -8, 0.5f, 1, 1, PlayerLayer);
        playerObject.AddComponent<Rigidbody2D>();
        player = playerObject.AddComponent<PlayerController>();
        // GroundCheck sits at the player's bottom edge: the player at y 0.5 and 1 tall puts it at
        // y 0, the ground's top (centre -0.5, height 1), so a circle of groundRadius there
        // overlaps the ground while the player rests on it.
        player.groundCheck = Child("GroundCheck", playerObject, 0, -0.5f);
        player.groundRadius = 0.1f;
        player.groundLayer = 1 << GroundLayer;
        player.moveSpeed = 5;
        player.turtleSpeed = 2;
        player.jumpForce = 7;
        player.birdFloatAmplitude = 0.5f;
        player.birdFloatSpeed = 3;
        player.abilityDuration = 3;
        player.rabbitCooldown = 5;
        player.birdCooldown = 6;
        player.turtleCooldown = 7;

        PlayerAnimationController animation = playerObject.AddComponent<PlayerAnimationController>();
        animation.spriteRenderer = playerObject.AddComponent<SpriteRenderer>();
        animation.animator = playerObject.AddComponent<Animator>();
        animation.normalSprite = Game.Blank("normal");
        animation.rabbitSprite = Game.Blank("rabbit");
        animation.birdSprite = Game.Blank("bird");
        animation.turtleSprite = Game.Blank("turtle");

        PlayerShoot shoot = playerObject.AddComponent<PlayerShoot>();
        shoot.shootPoint = Child("ShootPoint", playerObject, 0.6f, 0);
        shoot.shootCooldown = 0.5f;
        PlayerBullet playerBullet = Prefab("PlayerBullet").AddComponent<PlayerBullet>();
        playerBullet.speed = 12;
        playerBullet.lifeTime = 2;
        shoot.bulletPrefab = playerBullet.gameObject;

        GameObject banditObject = Box("Bandit", 6, 0.5f, 1, 1, EnemyLayer);
        // As a trigger the bandit is skipped by the push-out, so the player passes through it, and
        // anything entering it sends OnTriggerEnter2D to both objects.
        banditObject.GetComponent<BoxCollider2D>().isTrigger = true;
        banditObject.AddComponent<EnemyHealth>();
        bandit = banditObject.AddComponent<BanditEnemy>();
        bandit.minX = 3;
        bandit.maxX = 9;
        bandit.moveSpeed = 1.5f;
        bandit.visionRange = 8;
        bandit.playerLayer = 1 << PlayerLayer;
        bandit.wallLayer = 1 << WallLayer;
        bandit.shootPoint = Child("ShootPoint", banditObject, 0, 0);
        bandit.shootCooldown = 1;
        bandit.minReactionTime = 0.2f;
        bandit.maxReactionTime = 0.5f;
        EnemyBullet enemyBullet = Prefab("EnemyBullet").AddComponent<EnemyBullet>();
        enemyBullet.speed = 4;
        enemyBullet.lifeTime = 3;
        bandit.bulletPrefab = enemyBullet.gameObject;

        winScreen = new GameObject("WinScreen");
        winScreen.SetActive(false);
        LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();
        // The tags let Tagged find the key and gate; Instantiate copies the tag to each spawned
        // copy.
        level.keyPrefab = Prefab("Key", "Key");
        level.gatePrefab = Prefab("Gate", "Gate");
        level.minX = 2;
        level.maxX = 8;
        level.spawnY = 0.5f;
        level.gateSpawnPos = new Vector3(10, 0.5f, 0);
        level.winScreen = winScreen;
        level.deactivateOnWin = new List<GameObject> { playerObject, wallObject };

        cam = new GameObject("Main Camera").transform;
        cam.position = new Vector3(0, 1, -10);
        CameraFollow follow = cam.gameObject.AddComponent<CameraFollow>();
        follow.target = playerObject.transform;
        follow.smooth = 5;
        follow.xOffset = 2;
        follow.minX = -10;
        follow.maxX = 10;

        SceneLoader loader = new GameObject("SceneLoader").AddComponent<SceneLoader>();
        Game.buttons["Restart"] = loader.RestartGameplay;
        Game.buttons["Home"] = loader.LoadHome;
        Game.buttons["Quit"] = loader.QuitGame;

        // bandit == null also holds once the bandit's object is destroyed, so the report then
        // prints dead.
        return () =>
        {
            Vector3 p = player.transform.position;
            return $"scene={SceneManager.GetActiveScene().name} x={p.x:F2} y={p.y:F2} mask={player.currentMask} grounded={player.IsGrounded} "
                + $"facing={(animation.spriteRenderer.flipX ? "left" : "right")} cam={cam.position.x:F2} wall={movingWall.transform.position.x:F2} "
                + $"bullets={Count<PlayerBullet>()} enemyBullets={Count<EnemyBullet>()} "
                + $"bandit={(bandit == null ? "dead" : $"{bandit.transform.position.x:F2}")} sees={bandit != null && bandit.SeesPlayer} "
                + $"key={Tagged("Key")} gate={Tagged("Gate")} win={winScreen.activeSelf}";
        };
    }

    /// <summary>
    /// Counts every listed object with a T, active or not; prefab originals are left out because
    /// Prefab removes them.
    /// </summary>
    public static int Count<T>() => Engine.objects.Count(g => g.GetComponent<T>() != null);

    public static bool Tagged(string tag) => Engine.objects.Any(g => g.CompareTag(tag));

    // A box with a collider on the given layer, centred at (x, y).
    static GameObject Box(string name, float x, float y, float width, float height, int layer)
    {
        GameObject obj = new GameObject(name) { layer = layer };
        obj.transform.position = new Vector3(x, y, 0);
        obj.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return obj;
    }

    static Transform Child(string name, GameObject parent, float x, float y)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent.transform;
        child.localPosition = new Vector3(x, y, 0);
        return child;
    }

    // A prefab asset: a small trigger that is not in the scene until instantiated.
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name) { tag = tag };
        // Off the list, the original is never in Live, so it gets no Start, Update or physics;
        // copies from Instantiate are new GameObjects and join the list.
        Engine.objects.Remove(obj);
        obj.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        obj.GetComponent<BoxCollider2D>().isTrigger = true;
        return obj;
    }
}
