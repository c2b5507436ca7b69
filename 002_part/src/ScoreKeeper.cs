/*
 * Keeps the run's distance, coin and bird-kill counts and writes them to two text meshes. Its
 * IncreaseScore coroutine adds a metre after a wait set by PatternGroup.smoothTime and raises that
 * speed every distanceFactor metres. It levels up when a target distance is reached, stops or
 * restarts counting on the player's game-over event, and saves progress to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections;
using System.Collections.Generic;

public class ScoreKeeper : PlayerPrefsStore
{

    #region Member variables
    private TextMesh txtMesh;

    //coin text mesh
    public TextMesh coinTxtMesh;

    /// <summary>
    /// Static fields are shared through the class; SaveScore reaches the rest through msSingleton.
    /// </summary>
    public static int targetDistance;

    private int highestDistanceCovered;

    public static int distanceCovered = 0;

    private int level;

    public static int coinsCollected;

    public static int totalCoinsCollected;

    public static ScoreKeeper msSingleton;

    //Variable to see the birds killed
    public static float highestScoreForBirdsKilled;

	public float initialSpeedForPattern= 10f;
    public float speedIncreaseFactor = .5f;
    public float minSpeedForPattern = 3;
    public float maxSpeedForPattern = 45;
    public float distanceFactor = 5;
	
    bool speedIncreased;
	[SerializeField]
	private PackedSprite levelUp;

    #endregion
    #region MonoBehaviour Methods
    //.NET Callback
    private void OnEnable()
    {
        // Removal below uses a new delegate on the same method and target. That equals this one,
        // so the handler is detached.
        ControlPlayer.isGameOverEvent += new ControlPlayer.GameOver(GameOver);
    }

    //.NET Callback
    private void OnDisable()
    {
        ControlPlayer.isGameOverEvent -= new ControlPlayer.GameOver(GameOver);
    }

    void Awake()
    {
        // Only the first instance becomes msSingleton. SaveScore and ScoreShared depend on it
        // being set.
        if (msSingleton == null)
        {
            msSingleton = this;
        }

        // Statics survive a scene reload, so each run starts its counters from zero here.
        ControlPlayer.birdsKilled = 0;
        distanceCovered = 0;
        coinsCollected = 0;

        // Set in Awake so the pattern and background speeds are in place before any Start reads
        // them.
        PatternGroup.smoothTime = initialSpeedForPattern;
        BGMovement.bgMoveSpeed = initialSpeedForPattern;
    }

    // Use this for initialization
    void Start()
    {
        //Load Details
        LoadTarget();
        string id = String.Empty;
        int killScore = 0;

        txtMesh = transform.GetComponent(typeof(TextMesh)) as TextMesh;

        // When no kill record is saved and the user is signed in, the highest leaderboard value
        // becomes the local record.
        if (!PlayerPrefs.HasKey("BirdsKilled"))
        {
            if (InitializeScript.isUserAuthenticated)
            {
                id = "LEADERBOARD_ID_BIRDS_KILLED";
               // The callback may run after the read of BirdsKilled just below, so it sets the
               // record itself too.
               Social.LoadScores(id, delegate(IScore[] scores) {
                    if (scores.Length > 0)
                    {
                        
                        for (int i = 0; i< scores.Length; i++)
                        {
                            if ((int)scores[i].value > killScore)
                            {
                                killScore = (int)scores[i].value;
                            }
                        }

                        PlayerPrefs.SetInt("BirdsKilled", killScore);
                        highestScoreForBirdsKilled = killScore;
                    }
                    else
                    { 
                        PlayerPrefs.SetInt("BirdsKilled", 0);
                    }
             });
            }
        }

        highestScoreForBirdsKilled = PlayerPrefs.GetInt("BirdsKilled");

        //Start Calculations
        StartCoroutine("IncreaseScore");


		// Fades the level-up sprite out at start. The alpha 0 branch of FadeObject then
		// deactivates it.
		StartCoroutine(FadeObject(levelUp,0.0f,10.0f));
    }


    //.NET Callback
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Progress is written when the app is paused.
            SaveScore();
        }
    }
    #endregion
    #region Invoked Methods
    // Invoked when Game Over event occurs.
    void GameOver(bool isGameOver)
    {
        if (isGameOver)
        {
            // A speed below the initial value is raised back to it, and the background speed is
            // set to 10.75.
            if (PatternGroup.smoothTime < initialSpeedForPattern)
            {
                PatternGroup.smoothTime = initialSpeedForPattern;
                BGMovement.bgMoveSpeed = 10.75f;
            }

            // Started by name, so stopping by name halts it.
            StopCoroutine("IncreaseScore");
        }
        else
        {
            // Play resumes after a continue, so distance counts again.
            StartCoroutine("IncreaseScore");
        }
    }
    #endregion

    /// <summary>
    /// Coroutine method to increase score over time.
    /// </summary>
    /// <returns>AS required by Unity API.</returns>
    IEnumerator IncreaseScore()
    {
        // The loop exits on game over or during help. Only a later GameOver(false) starts it
        // again.
        while (!ControlPlayer.gameOver && !HelpTutorial.isShowingHelp)
        {
            // A higher smoothTime means shorter waits: 3 gives 5/3 ≈ 1.67 s per metre, 10 gives
            // 1.5 s, and 20 gives 1.5 s.
            float waitTime = 0.0f;
            if (PatternGroup.smoothTime < 5f)
                waitTime = 5f / PatternGroup.smoothTime;
            else if (PatternGroup.smoothTime >= 5f && PatternGroup.smoothTime < 15f)
                waitTime = 15f / PatternGroup.smoothTime;
            else
                waitTime = 30f / PatternGroup.smoothTime;


            //if speed is increased then Pass it to PatternGroup
            if (distanceCovered % distanceFactor == 0 && distanceCovered > 0 && !speedIncreased)
            {
                speedIncreased = true;
                PatternGroup.smoothTime += speedIncreaseFactor;
                // The background gains the same step scaled by the initial speed: 0.5 / 10 = 0.05
                // per increase.
                BGMovement.bgMoveSpeed += speedIncreaseFactor / initialSpeedForPattern;
                // Keeps the pattern speed within 3 to 45 by default.
                PatternGroup.smoothTime = Mathf.Clamp(PatternGroup.smoothTime, minSpeedForPattern, maxSpeedForPattern);
            }

            yield return new WaitForSeconds(waitTime);

            distanceCovered++;
            // Cleared after every metre, so the next multiple of distanceFactor can raise the
            // speed again.
            speedIncreased = false;


            if (distanceCovered > 0)
            {
                // Adds best and current distance, then divides as integers: 1500 total reports
                // 100, and 999 reports 0.
                Achievements.ReportAchievement("udaaku.achievement.fly1000","ACHIEVEMENT_ID_FLY1000", (highestDistanceCovered+distanceCovered) / 1000 * 100);
            }

            if (ContinueScript.hasRevived == false && distanceCovered >= 300)
            {
                Achievements.ReportAchievement("udaaku.achievement.fly300","ACHIEVEMENT_ID_FLY300", 100);
            }
        }
    }

    void FixedUpdate()
    {
        // The texts keep updating after game over, and the return below skips only the record and
        // level checks.
        txtMesh.text = distanceCovered + " of " + targetDistance + "m " + "(Best: " + highestDistanceCovered + ")";
        coinTxtMesh.text = coinsCollected.ToString() + " Total Coins= " + totalCoinsCollected.ToString() + "\nBirds Killed = " + ControlPlayer.birdsKilled;

        if (ControlPlayer.hitABird == false && distanceCovered >= 300)
        {
            Achievements.ReportAchievement("udaaku.achievement.fly300","ACHIEVEMENT_ID_FLY300",100);
        }

        if (ControlPlayer.gameOver == true)
        {
            return;
        }

        if (distanceCovered > highestDistanceCovered)
        {
            // A new best is saved as soon as it is reached, not only at the end of the run.
            highestDistanceCovered = distanceCovered;
            SaveScore();
        }

        if (ControlPlayer.birdsKilled >= highestScoreForBirdsKilled)
        {
            highestScoreForBirdsKilled = ControlPlayer.birdsKilled;
        }



        // Shows the level-up sprite and fades it in at speed 0.3. FadeObject then waits a second
        // and fades it out.
        if (distanceCovered >= targetDistance)
        {
            level++;

			levelUp.gameObject.active = true;
			StartCoroutine(FadeObject(levelUp,1.0f,0.3f));

            //Proceed to Next target
            UpdateTargetDistance();
        }
    }

    /// <summary>
    /// Method to Save score
    /// </summary>
    public static void SaveScore()
    {
        // Static, but it reads msSingleton, so it needs an instance to have run Awake.
        PlayerPrefs.SetInt("distanceCovered", ScoreKeeper.distanceCovered);
        PlayerPrefs.SetInt("highestDistanceCovered", ScoreKeeper.msSingleton.highestDistanceCovered);
        PlayerPrefs.SetInt("targetDistance", ScoreKeeper.targetDistance);
        PlayerPrefs.SetInt("level", ScoreKeeper.msSingleton.level);
    }

    /// <summary>
    /// Method to load target pointers
    /// </summary>
    private void LoadTarget()
    {
        // First launch defaults to level 1 with a 20 m target.
        if (!PlayerPrefs.HasKey("level"))
        {
            PlayerPrefs.SetInt("level", 1);
            PlayerPrefs.SetInt("targetDistance", 20);
        }

        targetDistance = PlayerPrefs.GetInt("targetDistance");
        // The coin total comes from the stored TotalCoins currency balance and is cast to int.
        totalCoinsCollected = (int)Unibiller.GetCurrencyBalance("TotalCoins");
        highestDistanceCovered = PlayerPrefs.GetInt("highestDistanceCovered");
        level = PlayerPrefs.GetInt("level");
    }

    /// <summary>
    /// Method to Update target distance
    /// </summary>
    private void UpdateTargetDistance()
    {
        PlayerPrefs.SetInt("level", level);
        level = PlayerPrefs.GetInt("level");
        // The next target grows by level times 25. For example, level 2 with target 20 gives 2 *
        // 25 + 20 = 70 m.
        int tDist = (level * 25 + targetDistance);
        PlayerPrefs.SetInt("targetDistance", tDist);
        targetDistance = PlayerPrefs.GetInt("targetDistance");
    }

    /// <summary>
    /// Method to update coin count value
    /// </summary>
    public static void UpdateScore()
    {
        coinsCollected++;
        totalCoinsCollected++;

        if (totalCoinsCollected > 0)
        {
            // Integer division: 4500 coins report 100, and 2999 report 0.
            Achievements.ReportAchievement("udaaku.achievement.3000coins","ACHIEVEMENT_ID_3000COINS", totalCoinsCollected / 3000 * 100 );
        }
    }
	
    /// <summary>
    /// Fade  the level up notification
    /// </summary>
    /// <returns></returns>
    IEnumerator FadeObject(PackedSprite obj,float alpha,float speed)
    {
		// Always starts from opaque white, whatever the sprite's current alpha.
		Color col = new Color(1, 1, 1, 1);
        // Lerp only nears its target, so the loop ends once the alpha is within a hundredth of it.
        while (Mathf.Abs(obj.color.a - alpha) > 0.01f)
        {
            // Fades from opaque toward the requested alpha.
            col = Color.Lerp(col, new Color(1, 1, 1, alpha), Time.deltaTime * speed);
            obj.SetColor( col );
            yield return 0;
        }

		if(alpha ==1)
		{
			yield return new WaitForSeconds(1);
			// Fades out the levelUp field, not obj, at speed 1.
			StartCoroutine(FadeObject(levelUp,0.0f,1.0f));
		}
		else	if(alpha ==0)
		{
			// Hides the sprite once it has faded to clear.
			levelUp.gameObject.active = false;

        }
	}

    void ScoreShared()
    {
        // Adds 100 coins and stores the new total through the base class under the TotalCoins key.
        totalCoinsCollected += 100;
        msSingleton.SavePlayerPrefs("TotalCoins", totalCoinsCollected);
    }
}
