/*
 * Runs a tap-to-bounce ball. The first press turns on gravity and arms the loss check. Each press
 * whose ray hits a "Ball"-tagged collider resets the ball's velocity and kicks it up and away from
 * the side that was hit. Touching the floor after that saves a new high score and loads the
 * leaderboard scene. The side walls push the ball back inward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BallControl : MonoBehaviour
{
    private Rigidbody rigidbody;
    public ScoreManager scoreManager;

    /// <summary>
    /// Stays false until the first press, so the floor cannot end the game before play starts.
    /// </summary>
    bool canLoose;

    float xForce = 2000;
    float yForce = 3500;
    float wallForce = 1800;
    float rotateForce = 1000;

    /// <summary>
    /// Cleared after a scoring hit and set again on button release, so one press adds at most one
    /// point.
    /// </summary>
    bool canScore = true;

    private void Awake()
    {
        Application.targetFrameRate = 30;
    }

    void Start()
    {
        rigidbody = gameObject.GetComponent<Rigidbody>();
        // With gravity off, the ball hangs still until the first press in FixedUpdate.
        rigidbody.useGravity = false;
    }

    void FixedUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (!canLoose)
            {
                canLoose = true;
                rigidbody.useGravity = true;
            }

            float raycastDistance = 100;
            RaycastHit hit;

            Ray ray;
            if (Application.isEditor)
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            else
                ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
            if (Physics.Raycast(ray, out hit, raycastDistance))
            {
                if (hit.collider.gameObject.tag == "Ball")
                {
                    // Clearing velocity first makes each kick start from rest, whatever the ball
                    // was doing before.
                    rigidbody.velocity = Vector3.zero;
                    // The x force is opposite the hit normal's x: a hit on the right side
                    // (normal.x = 1) gives x = -2000, sending the ball left, plus a fixed 3500
                    // upward.
                    rigidbody.AddForce(new Vector3(hit.normal.x * (-xForce), yForce, 0));
                    rigidbody.AddTorque(new Vector3(0,0, hit.normal.x * rotateForce), ForceMode.Impulse);
                    if (canScore)
                    {
                        scoreManager.AddScore(1);
                        canScore = false;
                    }
                }

            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            canScore = true;
        }
    }

    

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == Constants.Tags.floor && canLoose)
        {
            // A missing key reads as 0, so on the first loss any positive score is stored.
            if (scoreManager.Score > PlayerPrefs.GetInt(Constants.PrefKeys.Ints.FootballHighScore, 0))
            {
                PlayerPrefs.SetInt(Constants.PrefKeys.Ints.FootballHighScore, scoreManager.Score);
            }
            SceneManager.LoadScene("Leaderboard");
        }
        if (collision.gameObject.tag == Constants.Tags.wallLeft)
        {
            rigidbody.AddForce(new Vector3(wallForce, 0, 0));
        }
        if (collision.gameObject.tag == Constants.Tags.wallRight)
        {
            rigidbody.AddForce(new Vector3(-wallForce, 0, 0));
        }
    }

}
