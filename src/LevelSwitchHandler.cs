/*
 * Moves the player through pairs of start positions and spawn managers, held in two parallel
 * arrays and visited in order. moveCounter always holds the index of the next pair. startMovement
 * uses pair 0 and advances the counter. Each continue from the level map deactivates the current
 * pair, moves the player to the next one and advances again, wrapping to 0 after the last spawn
 * manager. When a level is completed, the player's guns are hidden, controls are disabled and the
 * HUD shows the result screen.
 */
using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour {
    public PlayerScript player;
    public HudScript hud;

    public Transform[] levelStartingPositions;
    public EnemySpawnManager[] levelSpawnManagers;
    private Transform currentStartPos;
    private EnemySpawnManager currentSpawnManager;

    private int moveCounter = 1;

    void OnEnable()
    {
        // Subscribed on enable and removed on disable, so a disabled handler receives no events.
        EnemySpawnManager.OnLevelCompleted += OnLevelComplete;
        LevelSelection.OnContinuePressed += onContinuePressed;
    }
    void OnDisable()
    {
        EnemySpawnManager.OnLevelCompleted -= OnLevelComplete;
        LevelSelection.OnContinuePressed -= onContinuePressed;
    }
	// Use this for initialization
	void Start () {
		startMovement();
	}

    public void startMovement() {
        moveCounter = 0;

        currentStartPos = levelStartingPositions[moveCounter];
        currentSpawnManager = levelSpawnManagers[moveCounter];
        player.moveplayer(currentStartPos, currentSpawnManager);
        incrementCounter();
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void OnLevelComplete()
    {
        player.hideGuns();
        hud.resetPowers();
        player.controlScript.enabled = false;
        hud.lvlComplete();

    }

    private void incrementCounter() {
        moveCounter++;
        // With 3 spawn managers the counter runs 0, 1, 2, 0.
        moveCounter = moveCounter >= levelSpawnManagers.Length ? 0 : moveCounter;

    }

    private int getRandomStartingPosition() {
        return Random.Range(0, levelSpawnManagers.Length);
    }
    private void onContinuePressed()
    {
        hud.disableLvlComplete();
        hud.store.topBar.gameObject.SetActive(false);
        hud.aim.SetActive(false);
		Constants.reset ();
        currentSpawnManager.gameObject.SetActive(false);
        currentStartPos.gameObject.SetActive(false);

        Transform startPos = levelStartingPositions[moveCounter];
        EnemySpawnManager spawnManager = levelSpawnManagers[moveCounter];
        player.moveplayer(startPos, spawnManager);
        incrementCounter();
        currentSpawnManager = spawnManager;
        currentStartPos = startPos;

        player.controlScript.enabled = true;

    }
}
