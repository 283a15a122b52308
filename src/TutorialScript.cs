/*
 * Runs a scripted first-play tutorial until PreferenceManager records it as shown. It steps
 * through dialogs for moving, firing, moving left, airstrike, refill and completion. Each dialog
 * shows the backdrop and pauses through the HUD, and its Continue handler hides it and then either
 * resumes and spawns tutorial enemies or arms one button with a moving arrow. Progress comes from
 * the kill count reported by EnemyScript.OnEnemyKilled and from Invoke calls by method name. Each
 * step appends a tag to AdManager.GA_GameplayTutorial_String and logs the whole accumulated
 * string.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour
{

    public PlayerScript player;
    public HudScript hud;
    public GameObject bg;
    public GameObject welcomeDialog;
    public GameObject moveDialog;
    public GameObject fireDialogue;
    public GameObject airstrikeDialog;
    public GameObject refillDialog;
    public GameObject tutorialCompleteDialog;
    public GameObject instructionDialogue;
    public GameObject airstrikeArrow;
    public GameObject refillArrow;
    public GameObject instructionArrow;
    public GameObject FireArrow;
    public GameObject btnAirstrike;
    public GameObject btnInVul;
    public GameObject btnMines;
    public GameObject btnLaser;
    public GameObject btnHealthUp;
    public GameObject btnPowerUp;

    public EnemySpawnManager spawnManager;

    public GameObject moveLeftDialog;
    public GameObject moveArrows;
	// Use this for initialization
	void Start () {
	}

    void OnEnable()
    {
        // Handlers are attached only on this first-play path; OnDisable removes them either way,
        // and removing a handler that was never added has no effect.
        if (!PreferenceManager.getGameTutorialShowin())
        {
            // Tags accumulate in one shared string, so each logged event carries the path so far,
            // for example :IntroDialog1:Continue:TouchMoveDialog.
            AdManager.GA_GameplayTutorial_String += ":IntroDialog1";
            AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
            welcomeDialog.SetActive(true);
            HudScript.OnAirstrikePressed += OnAirStrikePressed;
            HudScript.OnRefillBtnPressed += OnRefillPressed;
            EnemyScript.OnEnemyKilled += OnEnemyKilled;
            // All power buttons lose their colliders, so none can be tapped until a later step
            // turns one back on.
            disableAllBtns();
        }
        else
        {
            gameObject.SetActive(false);
        }
    
    
    }

    void OnDisable()
    {
        HudScript.OnAirstrikePressed -= OnAirStrikePressed;
        HudScript.OnRefillBtnPressed -= OnRefillPressed;
        EnemyScript.OnEnemyKilled -= OnEnemyKilled;
    }

    /// <summary>
    /// Counts kills over the whole tutorial and is never reset; each case below fires only on its
    /// exact count, so kills past 7 do nothing.
    /// </summary>
    int killCounter;

    void OnEnemyKilled()
    {
        killCounter++;
        Debug.Log("KillCounter::::::" + killCounter);

        // Chain: the soldier from OnTouchContinuePressed is kill 1, which spawns kill 2; kill 2
        // opens the move-left dialog, whose Continue spawns kill 3. Kill 3 spawns three soldiers
        // (kills 4 to 6) and schedules the airstrike dialog. Kill 6 schedules refill, and the
        // soldier spawned on the refill press is kill 7, which schedules completion.
        switch (killCounter)
        {
            case 1:
                AdManager.GA_GameplayTutorial_String += ":MgSoldierKilled1";
                AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
                FireArrow.SetActive(false);
                spawnManager.tutorialSpawn(1, LMC.SOLDIER, 2, true, false);
                break;
            case 2:
                AdManager.GA_GameplayTutorial_String += ":MgSoldierKilled2";
                AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
                // Invoke finds the method by name, so renaming any invoked method silently stops
                // that step.
                Invoke("showMoveLeftDialog", 1f);
                break;
            case 3:
                AdManager.GA_GameplayTutorial_String += ":MgSoldierKilled3";
                AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
                spawnManager.tutorialSpawn(1, LMC.SOLDIER, 2, false, true);
                spawnManager.tutorialSpawn(1, LMC.SOLDIER, 3, false, true);
                spawnManager.tutorialSpawn(1, LMC.SOLDIER, 4, false, true);
                showAirstrikeDialog();
                break;
            case 4:
                AdManager.GA_GameplayTutorial_String += ":MgSoldierKilled4";
                AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
                break;
            case 5:
                AdManager.GA_GameplayTutorial_String += ":MgSoldierKilled5";
                AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
                break;
            case 6:
                AdManager.GA_GameplayTutorial_String += ":MgSoldierKilled6";
                AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
                Invoke("showRefillDialog", 3f);
                break;
            case 7:
                AdManager.GA_GameplayTutorial_String += ":MgSoldierKilled7";
                AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
                Invoke("showTutorialCompleteDialog", 3f);
                break;
        }
    }

    public void OnWelcomeContinuePressed()
    {
        AdManager.GA_GameplayTutorial_String += ":Continue";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        welcomeDialog.SetActive(false);
        bg.SetActive(false);
        hud.onStoreClosed();
        Invoke("showMovementDialog", 3);
    }

    /// <summary>
    /// Deals 1000 damage to every object tagged enemy, re-reading the shown flag for each one, so
    /// nothing is hit once the tutorial is marked shown.
    /// </summary>
    void KillEnemies()
    {
        GameObject[] Enemy = GameObject.FindGameObjectsWithTag("enemy");
        int Size = Enemy.Length;
        Debug.Log("SIZE::::::::::::::" + Size);
        for (int i = 0; i < Size; i++)
        {
            if (!PreferenceManager.getGameTutorialShowin())
            {
                EnemyScript enemy = Enemy[i].GetComponent<EnemyScript>();
                enemy.setDamage(1000);
            }
        }
    }


    public void showMovementDialog()
    {
        AdManager.GA_GameplayTutorial_String += ":TouchMoveDialog";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        bg.SetActive(true);
        moveDialog.SetActive(true);
        hud.OnPausePressed();
        disableAllBtns();
    }


    public void OnTouchContinuePressed()
    {
        AdManager.GA_GameplayTutorial_String += ":Continue";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        bg.SetActive(false);
        moveDialog.SetActive(false);
        player.controlScript.isMovementDisabled = false;
        hud.OnResumePressed();
        // This first soldier's death is kill 1 in OnEnemyKilled.
        spawnManager.tutorialSpawn(0.75f, LMC.SOLDIER, 2, true, false);
        Invoke("showfireDialog", 2.5f);
    }


    public void showfireDialog()
    {
        AdManager.GA_GameplayTutorial_String += ":FireButtonDialogue";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        bg.SetActive(true);
        fireDialogue.SetActive(true);
        hud.OnPausePressed();
        disableAllBtns();
    }


    public void OnFireContinuePressed()
    {
        AdManager.GA_GameplayTutorial_String += ":Continue";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        bg.SetActive(false);
        fireDialogue.SetActive(false);
        FireArrow.SetActive(true);
        // The arrow ping-pongs on X using LeanTween's estimated time, which does not follow
        // Time.timeScale.
        LeanTween.moveX(FireArrow, 0f, .2f).setLoopPingPong().setUseEstimatedTime(true);
        player.controlScript.isMovementDisabled = false;
        hud.OnResumePressed();

    }
    public void showMoveLeftDialog()
    {
        AdManager.GA_GameplayTutorial_String += ":MoveLeftAndShootDialog";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        moveLeftDialog.SetActive(true);
        // setRepeat(-1) restarts the slide endlessly instead of ping-ponging it back.
        LeanTween.moveX(moveArrows, -120f, .3f).setRepeat(-1).setUseEstimatedTime(true);
        bg.SetActive(true);
        hud.OnPausePressed();
        disableAllBtns();
    }
    void moveLeftShootDialogContinue()
    {
        AdManager.GA_GameplayTutorial_String += ":Continue";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        moveLeftDialog.SetActive(false);
        bg.SetActive(false);
        hud.OnResumePressed();
        spawnManager.tutorialSpawn(1, LMC.SOLDIER, 0, true, false);
    }


    /// <summary>
    /// The airstrike dialog opens 5 s after kill 3, through useAirStrike.
    /// </summary>
    public void showAirstrikeDialog()
    {
        Invoke("useAirStrike", 5);
    }
    public void useAirStrike()
    {
        AdManager.GA_GameplayTutorial_String += ":AirstrikeDialog";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        bg.SetActive(true);
        hud.OnPausePressed();
        airstrikeDialog.SetActive(true);
    }

    public void OnAirstrikeContinuePressed()
    {
        AdManager.GA_GameplayTutorial_String += ":Continue";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        // Only the airstrike button becomes tappable; play stays paused from useAirStrike until
        // OnAirStrikePressed resumes it.
        enableCollider(btnAirstrike, true);
        bg.SetActive(false);
        airstrikeDialog.SetActive(false);
        airstrikeArrow.SetActive(true);
        LeanTween.moveX(airstrikeArrow, 100f, 0.25f).setLoopPingPong().setUseEstimatedTime(true);
    }

    public void OnAirStrikePressed()
    {
        AdManager.GA_GameplayTutorial_String += ":AirstrikePressed";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        hud.OnResumePressed();
        airstrikeArrow.SetActive(false);
        // The button goes dead again, and disableAllBtns has already turned off the others.
        enableCollider(btnAirstrike, false);
    }


    public void showRefillDialog()
    {
        AdManager.GA_GameplayTutorial_String += ":PowerRefillDialog";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        bg.SetActive(true);
        hud.OnPausePressed();
        refillDialog.SetActive(true);
        // The power-up button stays off behind the open dialog; the Continue handler enables it.
        enableCollider(btnPowerUp, false);
    }
    public void OnRefillContinuePressed()
    {
        AdManager.GA_GameplayTutorial_String += ":Continue";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        // As with the airstrike, play stays paused after this Continue until the refill button
        // raises OnRefillPressed.
        enableCollider(btnPowerUp, true);
        bg.SetActive(false);
        refillDialog.SetActive(false);
        refillArrow.SetActive(true);
        LeanTween.moveX(refillArrow, 200f, 0.25f).setLoopPingPong().setUseEstimatedTime(true);
    }

    public void OnRefillPressed()
    {
        AdManager.GA_GameplayTutorial_String += ":RefillPressed";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        hud.OnResumePressed();
        refillArrow.SetActive(false);
        // This soldier's death is kill 7, which schedules the completion dialog.
        spawnManager.tutorialSpawn(1, LMC.SOLDIER, 2, true, false);
    }

    public void showInsctructionDialog()
    {


    }
    public void OnRojerThat()
    {

    }

    public void showTutorialCompleteDialog()
    {
        AdManager.GA_GameplayTutorial_String += ":TutorialCompleteDialog";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        bg.SetActive(true);
        // The tutorial is marked done as soon as the final dialog appears, so any later enable
        // turns this object straight off.
        PreferenceManager.setGameTutorialShown();
        hud.OnPausePressed();
        tutorialCompleteDialog.SetActive(true);
    }

    void levelComplete()
    {
        spawnManager.callLevelComplete();
    }

    public void onTutorialContinuePressed()
    {
        AdManager.GA_GameplayTutorial_String += ":Continue";
        AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
        bg.SetActive(false);
        hud.OnResumePressed();
        tutorialCompleteDialog.SetActive(false);
        enableAllBtns();
        // Every button is restored first, then level completion runs 2 s later through
        // spawnManager.callLevelComplete.
        Invoke("levelComplete", 2f);
    }


    void disableAllBtns()
    {
        enableCollider(btnInVul, false);
        enableCollider(btnMines, false);
        enableCollider(btnHealthUp, false);
        enableCollider(btnPowerUp, false);
        enableCollider(btnAirstrike, false);
        enableCollider(btnLaser, false);
    }
    public void enableAllBtns()
    {
        enableCollider(btnInVul, true);
        enableCollider(btnMines, true);
        enableCollider(btnHealthUp, true);
        enableCollider(btnPowerUp, true);
        enableCollider(btnAirstrike, true);
        enableCollider(btnLaser, true);
    }

    void enableCollider(GameObject btn, bool flag)
    {
        // Only the collider is switched, so the button stays visible but cannot be hit.
        btn.collider.enabled = flag;
    }

}
