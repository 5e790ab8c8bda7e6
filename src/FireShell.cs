/*
 * Drives one player's ship, which is identified by comparing its GameObject name ("1" or "2") with
 * the playerTurn string. On that ship's turn, while the game is not paused and no bullet is in
 * flight, arrow keys or the on-screen stick rotate the ship and change shot speed. Space or "Jump"
 * plays a sound and schedules GenerateBullet after delayFire seconds. Messages from elsewhere
 * drive round state: BulletFired passes the turn, BulletDestroyed clears bulletExists, and
 * HitByBullet starts the death animation. That animation ends by destroying the ship and sending
 * Appear to EndGameMenu. Sprite animations advance on frame counters, not on time.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

public class FireShell : MonoBehaviour
{

    public AudioSource audioSource;
    public Sprite[] deathAnim;
    public Sprite[] idleAnim;
    public Sprite[] fireAnim;
    private SpriteRenderer sr;


    public GameObject bullet;

    /// <summary>
    /// firingCheck is set once the bullet has spawned. It switches the muzzle animation from the
    /// looping frames 0..firingAnimLoop to the remaining frames up to the end of fireAnim.
    /// </summary>
    private bool isHitByBullet;
    private bool firingCheck;
	public bool bulletExists;

    /// <summary>
    /// timerStart is not assigned here, so it holds its default of 0. Resetting timer to it
    /// restarts the turn and speed ramp.
    /// </summary>
    private float timerStart;
    private float timer;
    private int deathFrame;
    private int idleFrame;
    /// <summary>
    /// updateCounter counts frames between idle sprite steps. animCheck counts frames between
    /// firing and death sprite steps.
    /// </summary>
    private int updateCounter;
    private int fireFrame;
    private int animCheck;

    public SpriteRenderer firingAnimator;

    public Image directionIndicator;
    public Animator RCS;
    private UpdateText playerText;

    private float distanceTravelled;

    /// <summary>
    /// speed is the shot speed, kept near the range 1..12 by SpeedUp and SpeedDown. It also sets
    /// how full the direction arrow is drawn.
    /// </summary>
    public float speed = 3f;

    public float distance = 1f;
    public float angle = 0.1f;
    private float angleStart = 0.05f;
    private float timerIncrease = 0.001f;

    /// <summary>
    /// playerTurn holds, as a string, the name of the ship whose turn it is.
    /// </summary>
    public string playerTurn = "2";

    public int animationTimer = 5;

    public int firingAnimLoop = 6;
    public int firingAnimTimer = 3;

    public float delayFire = 0.5f;

    // Use this for initialization
    void Start()
    {
        RCS.enabled=false;
        directionIndicator.enabled = false;

        if (this.playerTurn == this.gameObject.name)
        {
            this.fireFrame = this.firingAnimLoop;
        }
        else
        {
            // Length+1 is past the limits of both firing branches in Update, so no muzzle frame is
            // drawn until firing resets fireFrame to 0.
            this.fireFrame = fireAnim.Length+1;
        }

        sr = GetComponent<SpriteRenderer>();

        // In single player, ship "2" gets no playerText. Its input code only runs on its own turn,
        // and BulletFired keeps the turn at "1" in single player.
        if (this.gameObject.name == "1")
        {
            playerText = GameObject.Find("Player-1-Text").GetComponent<UpdateText>();
        } else if (!MenuFunctionality.singlePlayer)
        {
            playerText = GameObject.Find("Player-2-Text").GetComponent<UpdateText>();
        }


    }

    void OnApplicationQuit()
    {
        //Old processes doesn't like to die, so we have to kill it
        if (!Application.isMobilePlatform)
        {
            Process.GetCurrentProcess().Kill();
        }
    }

    void BulletDestroyed()
    {
        this.bulletExists = false;
    }

    /// <summary>
    /// In single player the turn always returns to "1". Otherwise "2" becomes "1" and any other
    /// value becomes "2".
    /// </summary>
    void BulletFired()
    {
        if (MenuFunctionality.singlePlayer)
        {
            playerTurn = "1";
        } else if (playerTurn == "2")
        {
            playerTurn = "1";
        } else
        {
            playerTurn = "2";
        }
        this.bulletExists = true;
    }

    /// <summary>
    /// Keeps the distance passed with the hit so the end of the death animation can hand it to
    /// EndGameMenu's Appear.
    /// </summary>
    void HitByBullet(float distance)
    {
        distanceTravelled = distance;
        this.isHitByBullet = true;
    }

    // Update is called once per frame
    void Update()
    {

        // This check sits outside the pause test, so the RCS animator follows the turn even while
        // paused.
        if (playerTurn==this.name)
        {
            RCS.enabled = true;
        } else
        {
            RCS.enabled = false;
        }

        if (!MenuFunctionality.isPaused)
        {
            if (!this.bulletExists)
            {

                if (playerTurn == this.gameObject.name)
                {
                    //Direction Arrow
                    this.directionIndicator.enabled = true;
                    // The arrow fill is speed/12, so speed 6 fills half the arrow and speed 12
                    // fills all of it.
                    directionIndicator.fillAmount = Mathf.Lerp(0, 1,speed/12);

                    if (Input.GetKey(KeyCode.LeftArrow) || CnControls.CnInputManager.GetAxis("Horizontal") < 0)
                    {
                        playerText.SetText();
                        TurnLeft();
                    }

                    if (Input.GetKey(KeyCode.RightArrow) || CnControls.CnInputManager.GetAxis("Horizontal") > 0)
                    {
                        playerText.SetText();
                        TurnRight();
                    }

                    if (Input.GetKey(KeyCode.UpArrow) || CnControls.CnInputManager.GetAxis("Vertical") > 0)
                    {
                        playerText.SetText();
                        SpeedUp();
                    }

                    if (Input.GetKey(KeyCode.DownArrow) || CnControls.CnInputManager.GetAxis("Vertical") < 0)
                    {
                        playerText.SetText();
                        SpeedDown();
                    }

                    // && binds tighter than ||. So this runs when any arrow key is released, or
                    // when both stick axes read exactly zero. It resets the turn step and the ramp
                    // so the next input starts slowly.
                    if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.LeftArrow) ||
                         Input.GetKeyUp(KeyCode.RightArrow) || CnControls.CnInputManager.GetAxis("Vertical") == 0 && CnControls.CnInputManager.GetAxis("Horizontal") == 0)
                    {
                        playerText.SetText();
                        angle = angleStart;
                        timer = timerStart;
                    }

                    if (Input.GetKeyDown(KeyCode.Space) || CnControls.CnInputManager.GetButtonDown("Jump"))
                    {
                        this.audioSource.Play();

                        // bulletExists is set before the bullet actually spawns. This locks input
                        // and the arrow during delayFire and lets the muzzle loop start from frame
                        // 0.
                        this.bulletExists = true;

                        this.fireFrame = 0;

                        this.Invoke("GenerateBullet", delayFire);
                    }

                    //Animation Idle
                    if ((!this.isHitByBullet) && (this.idleFrame < this.idleAnim.Length) && this.updateCounter > this.animationTimer)
                    {
                        // The idle sprite steps once every animationTimer+1 frames and wraps to
                        // frame 0 after the last one. It stops while the ship is hit.
                        sr.sprite = this.idleAnim[idleFrame];
                        this.idleFrame++;
                        if (this.idleFrame == this.idleAnim.Length)
                        {
                            this.idleFrame = 0;
                        }
                        this.updateCounter = 0;
                    }
                    this.updateCounter++;

                } else
                {
                    this.directionIndicator.enabled = false;
                }
            } else
            {
                //Animation Idle
                this.directionIndicator.enabled = false;
                // While a bullet is in flight, the ship holds its last idle frame.
                this.sr.sprite = idleAnim[idleAnim.Length - 1];
            }

        }

        //Redundancy Timer (Very Crucial)
        if (this.animCheck >= this.firingAnimTimer)
        {
            //Animation Firing
            if (this.bulletExists)
            {
                // This is the pre-spawn loop. It shows frames 0..firingAnimLoop and wraps back to
                // 0 until GenerateBullet sets firingCheck. fireAnim needs more than firingAnimLoop
                // entries.
                if ((!this.firingCheck) && fireFrame <= this.firingAnimLoop)
                {
                    this.animCheck = 0;

                    firingAnimator.sprite = this.fireAnim[fireFrame];

                    fireFrame++;

                    if (fireFrame > this.firingAnimLoop)
                    {
                        if (this.firingCheck)
                        {
                            fireFrame = this.firingAnimLoop;
                        }
                        else
                        {
                            fireFrame = 0;
                        }
                    }
                }
                else if (this.firingCheck && this.fireFrame < fireAnim.Length)
                {
                    // This is the tail after spawning. It plays firingAnimLoop..Length-1, then
                    // clears firingCheck and the sprite. fireFrame ends at Length, so neither
                    // branch runs again until the next shot.
                    this.animCheck = 0;
                    firingAnimator.sprite = this.fireAnim[fireFrame];
                    this.fireFrame++;
                    if (this.fireFrame == this.fireAnim.Length)
                    {
                        this.firingCheck = false;
                        firingAnimator.sprite = null;
                    }
                }
            }
            else
            {
                this.firingAnimator.sprite = null;
            }

            //Animation Death
            if (this.isHitByBullet && deathFrame < this.deathAnim.Length)
            {
                // Death frames share animCheck with the firing animation, so both step at the same
                // rate.
                this.animCheck = 0;
                sr.sprite = deathAnim[deathFrame];

                deathFrame++;

                if (deathFrame == this.deathAnim.Length)
                {
                    // Destroy takes effect at the end of the frame, so the Find and
                    // BroadcastMessage below still run.
                    Destroy(this.gameObject);

                    GameObject.Find("EndGameMenu").BroadcastMessage("Appear", distanceTravelled);
                }

            }
        }
        else
        {
            // animCheck only climbs while below the threshold, and every drawn step resets it to
            // 0. So frames advance once every firingAnimTimer+1 Updates.
            this.animCheck++;
        }
    }

    void FixedUpdate()
    {


    }

    /// <summary>
    /// Called through Invoke after delayFire. It spawns the bullet distance units along the ship's
    /// up axis and launches it at speed. It sets animCheck to the threshold so the tail frames
    /// start on the next Update.
    /// </summary>
    void GenerateBullet()
    {
        Vector3 bulletSpawn = transform.position + transform.up * distance;
        Quaternion bulletAngle = transform.rotation;
        GameObject bulletTemp = Instantiate(this.bullet, bulletSpawn, bulletAngle);

        Rigidbody2D rb = bulletTemp.GetComponent<Rigidbody2D>();
        rb.velocity = bulletTemp.transform.up * this.speed;

        bulletTemp.GetComponent<BulletBehaviour>().speed = this.speed;

        this.firingCheck = true;
        this.animCheck = this.firingAnimTimer;
        this.fireFrame = this.firingAnimLoop;
    }

    /// <summary>
    /// Each call grows timer by timerIncrease while timer is below 0.1, so the step gets larger the
    /// longer input is held: 0.001, then 0.002, and so on. The limit is checked before subtracting,
    /// so speed 1.05 with a step of 0.1 becomes 0.95, and the next call snaps it to 1.
    /// </summary>
    public void SpeedDown()
    {
        if (this.timer < 0.1)
        {
            this.timer += this.timerIncrease;
        }
        if (this.speed > 1)
        {
            this.speed -= this.timer;
        }
        else
        {
            this.speed = 1;
        }
    }

    /// <summary>
    /// This mirrors SpeedDown: speed 11.95 with a step of 0.1 becomes 12.05, and the next call sets
    /// it to 12.
    /// </summary>
    public void SpeedUp()
    {
        if (this.timer < 0.1)
        {
            this.timer += this.timerIncrease;
        }
        if (this.speed < 12)
        {
            this.speed += this.timer;
        }
        else
        {
            this.speed = 12;
        }
    }

    /// <summary>
    /// The ship rotates clockwise by the current angle in degrees, and then angle grows by timer
    /// until it reaches 5. From angle 0.05 and timer 0.001, the first call rotates 0.05 degrees and
    /// leaves angle at 0.051.
    /// </summary>
    public void TurnRight()
    {
        if (this.timer < 0.1)
        {
            this.timer += this.timerIncrease;
        }

        transform.Rotate(0, 0, -angle);

        if (this.angle < 5)
        {
            this.angle += this.timer;
        }
    }

    public void TurnLeft()
    {


        if (this.timer < 0.1)
        {
            this.timer += this.timerIncrease;
        }

        transform.Rotate(0, 0, angle);

        if (this.angle < 5)
        {
            this.angle += this.timer;
        }
    }
}
