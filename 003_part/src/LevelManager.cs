using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Single shared instance; nothing shown assigns it, so it stays null until set.
    /// </summary>
    public static LevelManager Instance;

    [Header("Prefabs")]
    public GameObject keyPrefab;
    public GameObject gatePrefab;

    [Header("Key Spawn Range")]
    public float minX;
    public float maxX;
    public float spawnY;

    [Header("Gate Spawn Position")]
    public Vector3 gateSpawnPos;

    [Header("UI")]
    public GameObject winScreen;

    [Header("Deactivate Before Win Screen")]
    public List<GameObject> deactivateOnWin;

    /// <summary>
    /// EnemyKilled, KeyCollected and LevelComplete have empty bodies and do nothing yet.
    /// </summary>
    public void EnemyKilled(){}
    public void KeyCollected(){}
    public void LevelComplete(){}
}
