/*
 * Moves a third-person character with a CharacterController every frame. Raw axis input is turned
 * relative to the camera's yaw, the body eases toward that heading, and a separate vertical
 * velocity handles gravity and jumps. Key presses set animator parameters, and the typing key also
 * raises DeskEvent. The first instance persists across scene loads and re-finds the camera after
 * each load. A spawn point pushed by the scene changer is applied on the next Update.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ThirdPersonMovement : MonoBehaviour {
    private Animator _animator;

    public CharacterController controller;

    public float speed = 2f;
    float turnSmoothVelocity;
    public float turnSmoothTime = 0.1f;

    public float jumpHeight = 0.5f;
    float gravityValue = -9.81f;
    float collisionFixForce = -0.5f; //Added to prevent the character from colliding with something while jumping.

    public Transform cam;
    public bool playerMoving = false;
    private Vector3 playerVelocity;
    public bool groundedPlayer;
    private float verticalVelocity;

    public bool isAtKeyboard;

    public event Action DeskEvent;

    public static ThirdPersonMovement Instance;
    public SceneChanger sceneChanger;

    public bool PlayerSpawned = false;
    public Vector3 SpawnPoint;

    private void Awake() {
        _animator = GetComponent<Animator>();
    }

    private void Start() {


        // The first instance survives scene loads and becomes Instance; any later copy destroys
        // itself.
        if (Instance == null) {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this) {
            Destroy(gameObject);
        }

        
        // The scene changer is stored on the persisting Instance, and its SpawnEvent calls
        // SetSpawnPoint.
        var sceneChangeObject = GameObject.FindWithTag("SceneChanger");
        if (sceneChangeObject != null) {
            Instance.sceneChanger = sceneChangeObject.GetComponent<SceneChanger>();
            Instance.sceneChanger.SpawnEvent += Instance.SetSpawnPoint;
        }
        PlayerSpawned = false;
    }

    private void OnEnable() {
        // Subscribe the function to the static event
        SceneManager.sceneLoaded += this.PlayerOnSceneLoaded;
    }
    void OnDisable() {
        // Unsubscribe the function from the static event when the object is disabled
        SceneManager.sceneLoaded -= this.PlayerOnSceneLoaded;
    }

    void PlayerOnSceneLoaded(Scene scene, LoadSceneMode mode) {
        Debug.Log(SceneManager.GetActiveScene().name + " Player Scene Loaded");
        // The player outlives scenes but the main camera does not, so cam is re-found after every
        // load; Update reads its yaw.
        var cameraObject = GameObject.FindWithTag("MainCamera");
        if (cameraObject != null) {
            cam = cameraObject.transform;
        }
        
    }

    /// <summary>
    /// Only records the point; Update moves the player there on the next frame and clears
    /// PlayerSpawned.
    /// </summary>
    public void SetSpawnPoint(Vector3 spawnPoint) {
        PlayerSpawned = true;
        SpawnPoint = spawnPoint;
    }


    void Update() {
        if (PlayerSpawned) {
            Debug.Log(gameObject.GetInstanceID() + " LateUpdate SetSpawnPoint" + gameObject.transform.position.ToString() + " " + SpawnPoint.ToString());
            // The controller keeps its own position while enabled, so it is turned off for the move.
            controller.enabled = false;
            gameObject.transform.position = SpawnPoint;
            controller.enabled = true;
            PlayerSpawned = false;
        }

        playerMoving = false;


        groundedPlayer = controller.isGrounded;
        // Resetting to a small negative value stops fall speed from piling up while grounded, yet
        // keeps pressing the controller down so isGrounded stays true.
        if (groundedPlayer && playerVelocity.y < 0) {
            playerVelocity.y = collisionFixForce;
        }


        float horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");
        // Normalizing keeps diagonals at the same speed; with raw axes the length is 0 or 1, so
        // the 0.1 test only separates no input from input.
        Vector3 direction = new Vector3(horizontal, 0f, vertical).normalized;
        
        if (direction.magnitude >= 0.1f) {
            playerMoving = true;

            // Example: pressing right gives Atan2(1, 0) = 90 degrees; with a camera yaw of 30 that
            // becomes 120, so movement follows where the camera faces.
            float targetAngle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg + cam.eulerAngles.y;

            float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref turnSmoothVelocity, turnSmoothTime);

            transform.rotation = Quaternion.Euler(0f, angle, 0f);

            Vector3 moveDirection = Quaternion.Euler(0f, targetAngle, 0f) * Vector3.forward;
            controller.Move(moveDirection.normalized * speed * Time.deltaTime);
        }

        _animator.SetBool("IsPlayerMoving", playerMoving);

        if (Input.GetKeyUp(KeyCode.C)) {
            _animator.SetTrigger("PlayerPickup");
        }

        if (Input.GetKeyDown(KeyCode.Z)) {
            _animator.SetTrigger("PlayerWave");
        }
        if (isAtKeyboard)
            if (Input.GetKeyDown(KeyCode.Return)) {
                _animator.SetTrigger("PlayerType");
                DeskEvent?.Invoke();
            }

        if (Input.GetButtonDown("Jump") && groundedPlayer) {
            // Example with the defaults: sqrt(0.5 * -3 * -9.81) = sqrt(14.715), about 3.84 upward.
            playerVelocity.y += Mathf.Sqrt(jumpHeight * -3.0f * gravityValue);
        }

        // Gravity is added every frame and applied in a second Move, independent of the horizontal
        // Move above.
        playerVelocity.y += gravityValue * Time.deltaTime;
        controller.Move(playerVelocity * Time.deltaTime);
        
    }
}
