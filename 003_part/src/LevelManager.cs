using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Single shared instance, set on Awake.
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

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// EnemyKilled drops the key, KeyCollected raises the gate, LevelComplete shows the win screen.
    /// </summary>
    public void EnemyKilled(){ Instantiate(keyPrefab, new Vector3(Random.Range(minX, maxX), spawnY, 0f), Quaternion.identity); }
    public void KeyCollected(){ Instantiate(gatePrefab, gateSpawnPos, Quaternion.identity); }
    public void LevelComplete()
    {
        foreach (GameObject obj in deactivateOnWin)
            obj.SetActive(false);
        winScreen.SetActive(true);
    }
}
