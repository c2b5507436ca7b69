/*
 * Moves the player from keyboard or touch-pad input and handles what it hits: coins, mystery
 * boxes, and birds or lasers. A hit without a shield sets the static gameOver flag and raises
 * isGameOverEvent, which ScoreKeeper uses to stop and restart its distance counter. CollideAndWait
 * then shows either the continue window or the lost screen. ResetEvent clears game over after a
 * continue, and DestroyCollider drops the player out of play. Awake also keeps the games-played
 * and daily-streak counts in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;

public class ControlPlayer : MonoBehaviour
{
    /// <summary>
    /// Listeners receive true when the player is hit and false when play resumes in ResetEvent.
    /// </summary>
    public delegate void GameOver(bool isGameOver);

    public static event GameOver isGameOverEvent;

    public enum powers
    {
        kShield,
        kBullet,
        kLife,
        kNone
    };

    #region Member Variables
    //Player details
    private Transform player;
    public float speed = 6.0f;
    private Vector3 moveDirection = Vector3.zero;
    private CharacterController controller;
    /// <summary>
    /// Only kShield changes hit handling in OnTriggerEnter. Start sets it back to kNone each run.
    /// </summary>
    public static powers powerChosen = powers.kNone;

    public Joystick moveTouchPad;

    //Game Controls
    public GameObject ouchToBeGenerated;
    /// <summary>
    /// Static, so it outlives this object. ScoreKeeper.Awake sets it back to zero for each run.
    /// </summary>
    public static int birdsKilled;
    /// <summary>
    /// Set on any bird or laser contact, shield or not. ScoreKeeper reads it for the no-hit
    /// distance achievement.
    /// </summary>
    public static bool hitABird;
    public static bool isMagnetOn;

    public GameObject LostPrefab;
    private ContinueScript contScript;
    int noOfGames;

    public GameObject ContinuePrefab;

    /// <summary>
    /// Static flag also read by ScoreKeeper, GeneratePatterns and Constraints to stop their
    /// per-frame work.
    /// </summary>
    public static bool gameOver;

    //Temp
    public GameObject sparkles;

    [SerializeField]
    private GameObject scoreKeeper;

    [SerializeField]
    private GameObject explosion;

    public static GameObject objWithCollided;

    //To bring back player after it has died
    GameObject continueGenerated;

    //Power up icons
    public GameObject[] powerIcons;

    public GameObject GUIObject;

    public GameObject FeatherParticles;
    #endregion

    /// <summary>
    /// Runs before any Start, so the flags and the hidden panels are reset before other scripts
    /// read them.
    /// </summary>
    void Awake()
    {
        ContinueScript.hasRevived = false;

        hitABird = false;
        gameOver = false;
        LostPrefab.SetActive(false);
        // Fetched while the prefab is still active, then the prefab is hidden until a hit needs
        // it.
        contScript = ContinuePrefab.GetComponent<ContinueScript>();
        ContinuePrefab.SetActive(false);

        //Update Achievement
        if (PlayerPrefs.HasKey("gamesplayed"))
        {
            // noOfGames is only loaded here. On the very first run it stays 0, so the 100-games
            // report below sends 0.
            noOfGames = PlayerPrefs.GetInt("gamesplayed");
            noOfGames++;
            PlayerPrefs.SetInt("gamesplayed", noOfGames);
        }
        else
        {
            PlayerPrefs.SetInt("gamesplayed", 1);
        }

        if (!PlayerPrefs.HasKey("lastDate"))
        {
            PlayerPrefs.SetString("lastDate", DateTime.Today.ToLongDateString());
            PlayerPrefs.SetInt("days", 1);
        }
        else
        {
            // Parses the string written by ToLongDateString. Both are culture dependent, so the
            // stored text must parse under the same culture.
            DateTime savedDate = DateTime.Parse(PlayerPrefs.GetString("lastDate"));
            double dateDiff = (DateTime.Today - savedDate).TotalDays;

            // A second launch on the same day (difference 0) leaves the stored streak alone. This
            // local stays 1, so the 5-day report below cannot fire then.
            int noOfDays = 1;
            // Today minus a date-only value gives whole days, so exactly 1 means yesterday, and
            // the streak grows from the saved count.
            if (dateDiff == 1)
            {
                noOfDays = PlayerPrefs.GetInt("days");
                noOfDays++;
                PlayerPrefs.SetInt("days", noOfDays);

                PlayerPrefs.SetString("lastDate", DateTime.Today.ToLongDateString());
            }
            else if (dateDiff > 1)
            {
                PlayerPrefs.SetInt("days", 1);
                PlayerPrefs.SetString("lastDate", DateTime.Today.ToLongDateString());
            }
            if (noOfDays == 5)
            {
                Achievements.ReportAchievement("udaaku.achievement.play5days","ACHIEVEMENT_ID_PLAY5DAYS",100);
            }
        }
        // Integer division truncates first: 99 games gives 0, 150 gives 100, 250 gives 200.
        Achievements.ReportAchievement("udaaku.achievement.play100games","ACHIEVEMENT_ID_PLAY100GAMES",noOfGames / 100 * 100);
    }

    // Use this for initialization
    void Start()
    {
        player = transform;
        powerChosen = powers.kNone;
        isMagnetOn = false;
    }

    void FixedUpdate()
    {
        //For Game Over

        if (Time.timeSinceLevelLoad < 0.5f || ControlPlayer.gameOver)
        {
            //Kill player if fallen to zero
            if (player.position.y < -10)
            {
                Destroy(player.gameObject);
            }
            return;
        }

        //Read inputs
        if (Input.touchCount == 0)
        {
            moveDirection = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0.0f);
        }
        else
        {
            // The touch pad is used only while touches exist and it is assigned. A disabled pad
            // texture gives no movement at all.
            if (moveTouchPad != null)
            {
                if (moveTouchPad.gameObject.guiTexture.enabled)
                {
                    moveDirection = new
                        Vector3(moveTouchPad.position.x, moveTouchPad.position.y, 0.0f);
                }
                else
                {
                    moveDirection = Vector3.zero;
                }
            }
            else
            {
                moveDirection = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0.0f);
            }
        }

        // Axis or pad values of up to 1 become up to 6 units per second at the default speed.
        moveDirection = moveDirection * speed;

        if (!HelpTutorial.isShowingHelp)
        {
            // Adds a constant downward drift outside the tutorial. With gravity at -9.81, that is
            // about -0.98 units per second.
            moveDirection.y += Physics.gravity.y * 0.1f;
        }

        // Velocity is set outright each physics step, so any earlier momentum is replaced.
        rigidbody.velocity = moveDirection;

        //Rotation change for the flying man
        player.localEulerAngles = new Vector3(0, 200, moveDirection.x * speed * 0.05f);
    }

    //For Trigger collisions
    void OnTriggerEnter(Collider trig)
    {
        //Coins
        if (trig.transform.name.Contains("Coin"))
        {
            Destroy(trig.gameObject);
            SoundScript.PlaySound(SoundScript.msSingleton.coinsCollected, 0.5f);

            if (!HelpTutorial.isShowingHelp)
            {
                ScoreKeeper.UpdateScore();
            }
        }

        //IF mystery box hit
        if (trig.transform.tag.Equals("mystery"))
        {
            Destroy(trig.gameObject);
            // The int overload of Random.Range excludes its upper bound, so i indexes powerIcons.
            // Indices 0 to 3 grant bullets, a life, a magnet or a shield. Any higher index only
            // shows its icon.
            int i = UnityEngine.Random.Range(0, powerIcons.Length);

            GameObject powerIcon = Instantiate(powerIcons[i], trig.gameObject.transform.position, Quaternion.identity) as GameObject;

            StartCoroutine(FadeIcon(powerIcon.GetComponent<PackedSprite>()));

            switch (i)
            {
                case 0:
                    GUIScript.msSingleton.No_Of_Bullets += 10;
                    break;
                case 1:
                    GUIScript.msSingleton.No_Of_Lives++;
                    break;
                case 2:
                    GUIScript.msSingleton.No_Of_Magnets++;
                    break;
                case 3:
                    GUIScript.msSingleton.No_Of_Shields++;
                    break;
            }
            GUIScript.UpdateNumbers();
        }


        //If it collides with the bird
        if (trig.transform.tag.Equals("bird") || trig.transform.tag.Equals("laser"))
        {
            // Without a shield, a hit while the help tutorial shows returns after this flag is set
            // and does nothing more.
            hitABird = true;

            //Check for powers
            if (powerChosen != powers.kShield)
            {
                if (HelpTutorial.isShowingHelp)
                {
                    return;
                }
                SoundScript.PlaySound(SoundScript.msSingleton.UdaakuCollision, 1.0f);

                //Create Ouch sprite
                GameObject createdObj = null;
                if (createdObj == null)
                {
                    createdObj = (GameObject)Instantiate(ouchToBeGenerated, player.transform.position + Vector3.right * 1.5f + Vector3.up * 2f, Quaternion.identity);
                    Destroy(createdObj, 2f);
                }

                //Game Over
                gameOver = true;
                if (isGameOverEvent != null)
                {
                    // ScoreKeeper.GameOver is subscribed here and stops its distance coroutine on
                    // true.
                    isGameOverEvent(true);
                }

                if (trig.gameObject != null)
                {
                    if (trig.collider)
                    {
                        // Removing the trigger stops the same bird from firing again while it
                        // falls.
                        Destroy(trig.collider);
                    }
                    if (trig.transform.parent.gameObject.animation != null)
                    {
                        trig.transform.parent.gameObject.animation.Stop();
                    }

                    // The added Rigidbody makes the hit bird's parent drop under physics.
                    trig.transform.parent.gameObject.AddComponent(typeof(Rigidbody));
                }

                // Started by name with one argument, which CollideAndWait receives as obj.
                StartCoroutine("CollideAndWait", trig.gameObject);
            }
            else
            {
                //If its the object
                if (trig.transform.tag.Equals("bird"))
                {
                    //Disable trigger
                    if (trig.collider)
                    {
                        Destroy(trig.collider);
                    }

                    Vector3 birdPosition = trig.transform.position;

                    GameObject createdObj = null;
                    if (createdObj == null)
                    {
                        if (HelpTutorial.isShowingHelp == false)
                        {
                            // Kills during the tutorial are not counted, and the achievement
                            // checks below then test the unchanged total.
                            birdsKilled++;
                        }

                        if (birdsKilled == 1)
                        {
                            Achievements.ReportAchievement("udaaku.achievement.firstkill","ACHIEVEMENT_ID_FIRSTKILL",100);
                        }

                        if (birdsKilled == 50 && ContinueScript.hasRevived == false)
                        {
                            Achievements.ReportAchievement("udaaku.achievement.kill50birds","ACHIEVEMENT_ID_KILL50BIRDS",100);
                        }

                        // Integer division: 150 kills report 100, and 99 report 0.
                        Achievements.ReportAchievement("udaaku.achievement.kill100birds","ACHIEVEMENT_ID_KILL100BIRDS",(birdsKilled / 100 * 100));
						
						//Kill it
						createdObj = (GameObject)Instantiate(FeatherParticles, birdPosition, Quaternion.identity);
					}
					
					// The tagged collider sits on a child, so the parent is destroyed to remove
					// the whole bird.
					Destroy(trig.transform.parent.gameObject);
				}
			}
        }
    }

    /// <summary>
    /// Freezes the player, shakes the camera for a second and spawns the explosion. It then shows
    /// the continue window when lives remain, otherwise the lost screen.
    /// </summary>
    IEnumerator CollideAndWait(GameObject obj)
    {

        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        //Punch it
        Vector3 restoreCamPos = Camera.main.transform.position;
        // Shakes the main camera; the position saved above is put back after the wait.
        iTween.PunchPosition(Camera.main.gameObject, iTween.Hash("x", 10f, "time", 1.0f));

        //Wait for 1 sec
        yield return new WaitForSeconds(1.0f);

        Camera.main.transform.position = restoreCamPos;

        Vector3 explosionPosition = Vector3.zero;
        // The bird may already be gone after the wait, in which case the explosion spawns at the
        // world origin.
        if (obj != null)
        {
            explosionPosition = obj.transform.position;
        }

        Instantiate(explosion, explosionPosition, Quaternion.identity);

        if (GUIScript.msSingleton.No_Of_Lives > 0)
        {
            ContinuePrefab.SetActive(true);
            // Waits a frame at a time until the panel is active in the hierarchy before calling
            // into it.
            while (!ContinuePrefab.activeInHierarchy)
            {
                yield return 0;
            }
            contScript.ShowWindow();
        }
        else
        {
            LostPrefab.SetActive(true);
            while (!LostPrefab.activeInHierarchy)
            {
                yield return 0;
            }
            LostPrefab.animation.Play();
            GUIScript.ShowGUIs(false, true);
            SoundScript.PlaySound(SoundScript.msSingleton.gameOver, 1.0f);
            // With the collider removed and gravity on, the player falls until FixedUpdate
            // destroys it below y -10.
            Destroy(player.collider);
            rigidbody.useGravity = true;
            rigidbody.isKinematic = false;
        }

    }

    IEnumerator FadeIcon(PackedSprite icon)
    {
        Color col = new Color(1, 1, 1, 1);
        // Lerp only nears zero, so the icon is destroyed once alpha is below a hundredth.
        while (icon.color.a > 0.01f)
        {
            // Each frame moves deltaTime of the remaining gap toward clear. At 60 frames a second,
            // that is about 1.7 percent per frame.
            col = Color.Lerp(col, new Color(1, 1, 1, 0), Time.deltaTime);
            icon.SetColor(col);
            yield return 0;
        }

        Destroy(icon.gameObject);
    }

    /// <summary>
    /// If a Joystick with tag as "MoveTouchPad is found, assign it to the moveTouch Pad."
    /// </summary>
    /// <param name="joy"></param>
    private void AssignJoystick(GameObject joy)
    {
        // Looks up the component by its type name and casts it. A missing component leaves
        // moveTouchPad null, so input falls back to the axes.
        moveTouchPad = joy.GetComponent("Joystick") as Joystick;
    }

    //Invoked Methods
    void SetPower()
    {
    }

    //Invoked Methods
    void ResetEvent()
    {
        // Undoes the game-over state after a continue. ScoreKeeper restarts its distance coroutine
        // on the false event, and physics frozen in CollideAndWait is restored.
        gameOver = false;

        if (isGameOverEvent != null)
        {
            isGameOverEvent(false);
        }

        rigidbody.isKinematic = false;
        rigidbody.useGravity = true;
    }

    void DestroyCollider()
    {
        // Gravity on and collider gone make the player fall, and removing this component ends all
        // input handling.
        rigidbody.isKinematic = false;
        rigidbody.useGravity = true;
        Destroy(collider);
        Destroy(this);
    }

}
