/*
 * Drives the player each frame from the current game state. During play or a boss state, the egg
 * count on the tagged ScoreCounter decides which combo shot is available, and touch or keyboard
 * input fires simple shots, missiles and combo shots on timers. The force field, missile counter,
 * hit effects and special-bar refill are updated, and then the joystick moves the character. In
 * GAME_OVER or WAITING the player is parked and hidden, and the position is clamped to fixed
 * bounds in every state. Start must run first, because Update relies on the camera, controller and
 * combo position it caches.
 */
using static SocialAPI;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class PlayerBehaviour : MonoBehaviour
{
	#region Vars

    #region Test

    public bool canSimpleShot = true;
    #endregion Test

    #region Player Properties

    public float movementSpeed;
	public JoystickBehaviour joystick;
    public TouchpadBehaviour shotButton;
    public TouchpadBehaviour missileButton;
    public GameObject buttonMissileAnimation;
    public Animator buttonShotAnimation;
    public GameObject[] missileBorder;
    public GameObject groupMissileBorder;
	/// <summary>
	/// Used by CommonMovementMethod to move the player.
	/// </summary>
	private CharacterController _characterController;
    private Transform _mainCameraTransform;
    #endregion

    #region Bullet

    public GameObject[] bullet;
    public Transform[] bulletPosition;
    [HideInInspector]
    public float currentTimeShot;
    /// <summary>
    /// Grows by 0.02 per frame while fire is held with a combo ready, not by elapsed time, so a
    /// combo fires after roughly 36 held frames.
    /// </summary>
    public float currentTimeSpecial;
    public bool canUseSpecialBullet_1, canUseSpecialBullet_3;
    public GameObject[] playerParticles;
    #endregion

    #region HitAnimations

    public GameObject[] hitAnimations;
    [HideInInspector]
    public bool canHitAnimation;
    #endregion

    #region MissilePower

    /// <summary>
    /// Seconds since the last missile; a new missile needs more than 0.7.
    /// </summary>
    private float currentTimeMissil;
    /// <summary>
    /// Remaining missiles; also the index of the missileBorder entry that HideBorderMissile hides.
    /// </summary>
    public int countMissil;
    #endregion

    #region ForceCamp

    public GameObject forceCamp;
    [HideInInspector]
    public bool usingForceCamp;
    /// <summary>
    /// Once it reaches 3 during play, the force field is closed and this is reset to 0.
    /// </summary>
    public int countHitForceCamp;
    #endregion

    #region SpecialBar

    public GameObject[] specialBar;
    public bool canResetSpecialBar;
    public GameObject[] showComboImg;
    private Vector3 initialComboPosition;
    public GameObject groupMissileCollider;
    #endregion

    #region FirstLevelLitile

    public SpriteRenderer rabbitEar;
    #endregion
    #endregion

    #region Properties

    /// <summary>
    /// Stored as a Vector2, so restoring it sets the player's z to 0.
    /// </summary>
    private Vector2 initialPosition;
    private string idScene;
    #endregion

    #region Methods

    #region MonoBehaviour Methods
	
	private void Start ()
    {
        initialPosition = transform.position;
        idScene = Application.loadedLevelName;
        _characterController = GetComponent<CharacterController> ();
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        // Both combo images start hidden, and index 0's start position is kept so ResetSpecialBar
        // can put it back; showComboImg needs at least two entries.
        showComboImg[0].GetComponent<SpriteRenderer>().enabled = false;
        showComboImg[1].GetComponent<SpriteRenderer>().enabled = false;
        initialComboPosition = showComboImg[0].transform.position;
	}

    private void HideHit()
    {
        hitAnimations[0].SetActive(false);
        canHitAnimation = false;
    }

    private void CloseForceCamp()
    {
        forceCamp.SetActive(false);
    }

    private void HideBorderMissile()
    {
        // Hides only the border whose index equals countMissil, for counts 0 through 7; any other
        // count hides nothing.
        if (countMissil == 7)
            missileBorder[7].SetActive(false);
        else if (countMissil == 6)
            missileBorder[6].SetActive(false);
        else if (countMissil == 5)
            missileBorder[5].SetActive(false);
        else if (countMissil == 4)
            missileBorder[4].SetActive(false);
        else if (countMissil == 3)
            missileBorder[3].SetActive(false);
        else if (countMissil == 2)
            missileBorder[2].SetActive(false);
        else if (countMissil == 1)
            missileBorder[1].SetActive(false);
        else if (countMissil == 0)
            missileBorder[0].SetActive(false);
    }

    private void Update()
    {
        if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER)
        {
            CloseForceCamp();
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so each tutorial shows until its key is
        // set. Switching to TUTORIAL here makes the gameplay check below fail in this same frame.
        if (idScene == "Level_1")
        {
            if (PlayerPrefs.GetInt("ShowTutorial_1") == 0)
            {
                FindObjectOfType<HudController>().tutorials[0].SetActive(true);
                GameController.GameControllerProperties.SwitchGameState(GameState.TUTORIAL);
            }

            if (PlayerPrefs.GetInt("ShowTutorial_2") == 0 && canUseSpecialBullet_1)
            {
                FindObjectOfType<HudController>().tutorials[1].SetActive(true);
                GameController.GameControllerProperties.SwitchGameState(GameState.TUTORIAL);
            }
            if (PlayerPrefs.GetInt("ShowTutorial_3") == 0 && countMissil > 0)
            {
                FindObjectOfType<HudController>().tutorials[2].SetActive(true);
                GameController.GameControllerProperties.SwitchGameState(GameState.TUTORIAL);
            }
        }
        if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.PLAY ||
            GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_1 ||
            GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_2 ||
            GameController.GameControllerProperties.GetCurrentGameState() == GameState.BOSS_LEVEL_3)
        {

            // Egg count 40–69 offers combo 1 and 70 or more offers combo 3. Below 40 both images
            // are hidden, but the flags are left as they are.
            if (GameObject.FindGameObjectWithTag("ScoreCounter").GetComponent<ScoreCounter>().countChocolateEggsSpecialBar > 39 &&
                GameObject.FindGameObjectWithTag("ScoreCounter").GetComponent<ScoreCounter>().countChocolateEggsSpecialBar < 70)
            {
                showComboImg[0].GetComponent<SpriteRenderer>().enabled = true;
                showComboImg[1].GetComponent<SpriteRenderer>().enabled = false;
                canUseSpecialBullet_1 = true;
                canUseSpecialBullet_3 = false;
            }
            else if (GameObject.FindGameObjectWithTag("ScoreCounter").GetComponent<ScoreCounter>().countChocolateEggsSpecialBar > 69)
            {
                showComboImg[0].GetComponent<SpriteRenderer>().enabled = false;
                showComboImg[1].GetComponent<SpriteRenderer>().enabled = true;
                canUseSpecialBullet_3 = true;
                canUseSpecialBullet_1 = false;
                // Runs on every frame the count stays at 70 or more, so achievement 7 is requested
                // again each frame.
                PlayerPrefs.SetInt("IdAchievements", 7);
                SocialApiProperties.RequestAchievements(PlayerPrefs.GetInt("IdAchievements"));
            }
            else
            {
                showComboImg[0].GetComponent<SpriteRenderer>().enabled = false;
                showComboImg[1].GetComponent<SpriteRenderer>().enabled = false;
            }

            #region ForceCamp

            if (countHitForceCamp >= 3)
            {
                // The animator flag is cleared right away, and the object is deactivated 0.2
                // seconds later.
                forceCamp.GetComponent<Animator>().SetBool("CanForceCamp", false);
                usingForceCamp = false;
                Invoke("CloseForceCamp", 0.2f);
                countHitForceCamp = 0;

            }

            // The field stays active for as long as usingForceCamp is true.
            if (usingForceCamp)
            {
                forceCamp.SetActive(true);
                forceCamp.GetComponent<Animator>().SetBool("CanForceCamp", true);
            }
            #endregion

            #region MissilePower

            if (countMissil <= 0)
            {
                // With no missiles left, the touch zone shrinks to zero and the button animation
                // is turned off, so the button can no longer fire.
                missileButton.TouchZoneSize = new Vector2(0f, 0f);
                buttonMissileAnimation.SetActive(false);
                groupMissileCollider.SetActive(false);
            }
            else if (countMissil > 0)
            {
                groupMissileCollider.SetActive(true);
            }

            HideBorderMissile();
            #endregion

            #region HitAnimations

            if (canHitAnimation && PlayerPrefs.GetInt("CountHit") < 3)
            {
                // The three vertical tests together cover every non-NaN value, so this branch runs
                // whenever the outer condition holds.
                if (joystick.GetAxis("Horizontal") == 0 || joystick.GetAxis("Vertical") == 0 ||
                    joystick.GetAxis("Vertical") > 0 || joystick.GetAxis("Vertical") < 0)
                {
                    hitAnimations[0].SetActive(true);
                    Invoke("HideHit", 0.5f);
                }

                if (joystick.GetAxis("Horizontal") < 0 ||
                    joystick.GetAxis("Horizontal") > 0)
                {
                    hitAnimations[0].SetActive(true);
                    Invoke("HideHit", 0.5f);
                }
            }

            GetComponentInChildren<Animator>().SetInteger("Hit", PlayerPrefs.GetInt("CountHit"));

            // At three or more hits, a particle is spawned on every frame the state lasts.
            if (PlayerPrefs.GetInt("CountHit") >= 3)
            {
                Instantiate(playerParticles[0], transform.position, transform.rotation);
            }
            #endregion

            #region Shots

            currentTimeShot += Time.deltaTime;

            if (shotButton.isTouch || Input.GetKey (KeyCode.X))
            {
                if (buttonShotAnimation.enabled)
                {
                    buttonShotAnimation.SetTrigger("CanBtn");
                }
                if (canUseSpecialBullet_1 || canUseSpecialBullet_3)
                    currentTimeSpecial += 0.02f;

                // The animation trigger fires now and the bullet spawns 0.1 seconds later through
                // Invoke.
                if (currentTimeShot > 0.4f && canSimpleShot)
                {
                    GetComponentInChildren<Animator>().SetTrigger("CanShot");
                    Invoke("ShotBullet", 0.1f);
                    currentTimeShot = 0f;
                }
            }
            else
            {
                currentTimeSpecial = 0f;
            }

            currentTimeMissil += Time.deltaTime;
            // GetKeyDown fires once per press, but a held touch repeats and is limited only by the
            // 0.7-second cooldown.
            if (missileButton.isTouch || Input.GetKeyDown(KeyCode.Z))
            {
                if ((countMissil > 0) && buttonMissileAnimation.activeSelf && currentTimeMissil > 0.7f)
                {
                    if (buttonMissileAnimation.GetComponent<Animator>())
                    {
                        buttonMissileAnimation.GetComponent<Animator>().SetTrigger("CanBtn");
                    }
                    SoundManager.PlaySound(SoundState.PLAYER_SHOT_MISSILE);
                    Instantiate(bullet[2], bulletPosition[1].position, bulletPosition[1].rotation);
                    countMissil--;
                    currentTimeMissil = 0f;
                }

            }

            // Firing a combo also clears the shot timer and blocks simple shots. Combo 1 spawns
            // its shot at once and clears its flag, while combo 3 only sets an animator bool.
            if (currentTimeSpecial > 0.7f)
            {
                currentTimeShot = 0f;
                canSimpleShot = false;
                if (canUseSpecialBullet_1)
                {
                    GetComponentInChildren<Animator>().SetTrigger("CanShot");
                    ShotCombo1();
                    canResetSpecialBar = true;
                    canUseSpecialBullet_1 = false;
                    currentTimeSpecial = 0f;
                }
                else if (canUseSpecialBullet_3)
                {
                    GetComponentInChildren<Animator>().SetBool("CanSpecialShot", true);
                    currentTimeSpecial = 0f;
                    canResetSpecialBar = true;
                }
            }

            // Simple shots come back only when neither combo is available.
            if (!canUseSpecialBullet_1 && !canUseSpecialBullet_3)
            {
                currentTimeSpecial = 0f;
                canSimpleShot = true;
            }
            #endregion

            #region ResetSpecialBar

            // Called once per frame until the bar's x scale reaches 0.577; each call also resets
            // the egg count to 0.
            if (canResetSpecialBar)
            {
                ResetSpecialBar(specialBar[0]);
                if (specialBar[0].transform.localScale.x >= 0.577f)
                {
                    canResetSpecialBar = false;
                }
            }
            #endregion

            #region Movement

            // Movement runs only in the play and boss states; the clamping below runs in every
            // state.
            Vector3 playerMovement = new Vector3(joystick.GetAxis("Horizontal"), joystick.GetAxis("Vertical"), 0);

            CommonMovementMethod(playerMovement);
            #endregion
        }
        else if (GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER ||
            GameController.GameControllerProperties.GetCurrentGameState() == GameState.WAITING)
        {
            // GAME_OVER and WAITING keep the player at the start position with its collider,
            // sprite and ear hidden.
            transform.position = initialPosition;
            GetComponentInChildren<BoxCollider2D>().enabled = false;
            GetComponentInChildren<SpriteRenderer>().enabled = false;
            rabbitEar.enabled = false;
        }

        // Bounds are x from -7.161691 to 7 and y from -3.6 to 3.5, applied after movement.
        if (transform.position.x < -7.161691f)
        {
            transform.position = new Vector3(-7.161691f, transform.position.y, transform.position.z);
        }
        if (transform.position.x > 7f)
        {
            transform.position = new Vector3(7f, transform.position.y, transform.position.z);
        }

        if (transform.position.y < -3.6f)
        {
            transform.position = new Vector3(transform.position.x, -3.6f, transform.position.z);
        }
        if (transform.position.y > 3.5f)
        {
            transform.position = new Vector3(transform.position.x, 3.5f, transform.position.z);
        }
    }

    #endregion

    #region Custom Methods
    /// <summary>
    /// Adds 0.009 to x per call while x is below 0.578 and fixes y at 0.5. Starting from 0, the
    /// caller's 0.577 stop is reached after 65 calls. The Vector2 assignment also sets z to 0.
    /// </summary>
    private void ResetSpecialBar(GameObject bar)
    {
        showComboImg[0].transform.position = initialComboPosition;
        GameObject.FindGameObjectWithTag("ScoreCounter").GetComponent<ScoreCounter>().countChocolateEggsSpecialBar = 0;
        if (bar.transform.localScale.x < 0.578f)
        {
            bar.transform.localScale = new Vector2(bar.transform.localScale.x + 0.009f, 0.5f);
        }
    }

    public void ShotCombo1()
    {
        SoundManager.PlaySound(SoundState.COMBO_1);
        // The combo bullet spawns unrotated, and the particle is placed 0.2 to the left of the
        // muzzle and turned -90 degrees.
        Instantiate(bullet[1], bulletPosition[0].position, Quaternion.identity);
        Instantiate(playerParticles[1], new Vector3(bulletPosition[0].position.x - 0.2f, bulletPosition[0].position.y, bulletPosition[0].position.z), Quaternion.Euler(0, 0, -90f));
    }

    public void ShotBullet()
    {
        SoundManager.PlaySound(SoundState.PLAYER_SHOT);
        Instantiate(bullet[0], bulletPosition[0].position, Quaternion.identity);
    }

    private void CommonMovementMethod(Vector3 movement)
    {
        // Input is mapped through the camera's orientation and then flattened to the plane.
        // Normalizing means any nonzero stick tilt moves at full movementSpeed, while zero input
        // stays zero.
        movement = _mainCameraTransform.TransformDirection(movement);
        movement.z = 0;
        movement.Normalize();
        _characterController.Move(movement * movementSpeed * Time.deltaTime);
        // The animator gets the raw horizontal axis, not the normalized movement.
        GetComponentInChildren<Animator>().SetFloat("Speed", joystick.GetAxis("Horizontal"));
    }
    

    #endregion

    #endregion
}
