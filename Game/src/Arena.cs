/*
 * Runs an endless arena mode on top of GameController: once play begins, a fixed-step timer and
 * every enemy kill each spawn one enemy from the Resources prefab named Enemy, set up from the
 * current Wave entry. currentWave walks through waves in order. Once it runs off the end, it keeps
 * being reset to a random index. Kills are counted and passed to ArenaUI, whose kills panel fades
 * in a start delay after GameStarted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Arena : GameController
{
    /// <summary>
    /// Index of the Wave used for the next spawn; NextWave reads it and then advances it by one.
    /// </summary>
    public int currentWave = 0;
    public int killedEnemys;
    public float nextWaveDelay = 30f;
    private float nextWaveTimer;
    private ArenaUI arenaUI;
    public List<Transform> spawnPoints = new List<Transform>();
    public List<Wave> waves = new List<Wave>();

    private void Start()
    {
        arenaUI = GetComponent<ArenaUI>();
    }

    public override void GameStarted()
    {
        StartCoroutine(IGameStarter());
        base.GameStarted();
    }

    IEnumerator IGameStarter()
    {
        yield return new WaitForSeconds(startDelay);

        // Alpha rises by 0.01 per fixed step, so the fade takes about 100 physics steps and ends
        // just below 1.
        for (float i = 0; i < 1; i += 0.01f)
        {
            arenaUI.killsGroup.alpha = i;
            yield return new WaitForFixedUpdate();
        }
    }

    public void FixedUpdate()
    {
        // Unscaled time keeps the wave clock at real speed when bullet time lowers timeScale, so
        // the 30-second default is not stretched.
        if (currentState == GameState.InGame)
            nextWaveTimer += Time.fixedUnscaledDeltaTime;

        if (nextWaveTimer >= nextWaveDelay)
        {
            nextWaveTimer = 0;
            NextWave();
        }
    }

    /// <summary>
    /// The base version is not called because NextWave already retargets the camera. Each kill
    /// resets the wave clock and spawns one replacement enemy at once.
    /// </summary>
    public override void EnemyKilled()
    {
        nextWaveTimer = 0;
        NextWave();
        killedEnemys++;
        arenaUI.NewKill();
    }

    public void NextWave()
    {
        // Example with 3 waves: after waves 0, 1 and 2 the index is 3, so a random index from 0 to
        // 2 is picked, say 1. Wave 1 spawns and the index becomes 2. waves must not be empty,
        // because SpawnEnemys indexes it directly.
        if (currentWave >= waves.Count)
            currentWave = Random.Range(0, waves.Count);

        // Spawning comes before RetargetCamera, so the tag search that rebuilds the camera targets
        // can include the new enemy.
        SpawnEnemys();
        RetargetCamera();
        currentWave++;
    }

    public void SpawnEnemys()
    {
        var chr = Instantiate(Resources.Load("Enemy")) as GameObject;
        chr.transform.position = spawnPoints[Random.Range(0, spawnPoints.Count)].position;

        var chrParams = chr.GetComponent<CharacterParams>();

        // health fills both current and max health, so each enemy starts at full health.
        chrParams.health = waves[currentWave].health;
        chrParams.maxHealth = waves[currentWave].health;
        chrParams.movementSpeed = waves[currentWave].speed;
        chrParams.randomize = waves[currentWave].randomizeSize;
        chrParams.randomizePower = waves[currentWave].randomizePower;

        chrParams.handLength = waves[currentWave].handLength;
        chrParams.handSize = waves[currentWave].handSize;

        chrParams.legsLength = waves[currentWave].legsLength;
        chrParams.legsSize = waves[currentWave].legsSize;

        chrParams.bodySize = waves[currentWave].bodySize;
        chrParams.bodyLength = waves[currentWave].bodyLength;

        chrParams.headSize = waves[currentWave].headSize;

        var characterWeapons = chr.GetComponent<CharacterWeapons>();
        characterWeapons.rightHand = waves[currentWave].rightHandWeapon;
        characterWeapons.leftHand = waves[currentWave].leftHandWeapon;
    }
}

[System.Serializable]
public class Wave
{
    [Header("Weapons:")]
    public bool randomWeapons;
    public Weapon.WeaponType leftHandWeapon = Weapon.WeaponType.None;
    public Weapon.WeaponType rightHandWeapon = Weapon.WeaponType.None;

    [Header("Other:")]
    public bool randomizeSize;
    public float randomizePower = 1f;

    [Header("Params:")]
    public int health = 100;
    public int speed = 200;

    [Header("Character Size:")]

    [Header("Hands:")]
    [Range(1, 5)]
    public float handLength = 2f;
    [Range(0.1f, 5)]
    public float handSize = 1f;

    [Header("Legs:")]
    [Range(1, 5)]
    public float legsLength = 2f;
    [Range(0.1f, 5)]
    public float legsSize = 1f;

    [Header("Body:")]
    [Range(1, 5)]
    public float bodyLength = 2f;
    [Range(0.1f, 5)]
    public float bodySize = 1f;

    [Range(1, 10)]
    public float headSize = 2f;
};
