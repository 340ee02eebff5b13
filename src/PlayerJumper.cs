/*
 * Turns arrow keys and single-finger touches into one of three gestures (up, down, tap) and
 * launches the player's Rigidbody2D with a vector chosen by that gesture and the box-size pair in
 * playerOnBoxToBox. Each pair has an under, a target and an over vector. Update queues a pending
 * flag and clears canJump. FixedUpdate adds the flagged vector times jumpSpeed to the velocity and
 * clears the flag. A collision with a tagged box stops the body, re-arms canJump, counts a step
 * and adds a point, and the score is copied to the camera's Points component every frame.
 */
using UnityEngine;

/// <summary>
/// Moves the player between boxes. Input is read in Update and only raises a flag, which uses up
/// the jump; the velocity change happens in FixedUpdate, and a landing on a box re-enables jumping.
/// </summary>
public class PlayerJumper : MonoBehaviour
{       
    /// <summary>
    /// canJump starts false, so no input counts until the first OnCollisionEnter2D with a box sets
    /// it.
    /// </summary>
    void Start(){
        canJump = false;        
        // The camera object is looked up once by tag and reused; Update and OnCollisionEnter2D
        // read its Points and InstantiateNextBox components, so it must carry both.
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        playerPointsCounter = 0;
    }      

    /// <summary>
    /// Keyboard is checked before touch. Whichever first finds canJump true and a non-empty pair
    /// name clears canJump, so the other cannot queue a second jump in the same frame.
    /// </summary>
    void Update()
    {
        PlayerJump_STATUS();
        PlayerJump_STATUSTOUCH();
        // The score lives here and is pushed to Points every frame, overwriting any value Points
        // holds.
        mainCamera.GetComponent<Points>().playersScore = playerPointsCounter;
    }

    /// <summary>
    /// Pending flags set in Update are consumed here on the physics step; a flag set in one frame
    /// stays until the next FixedUpdate runs.
    /// </summary>
    void FixedUpdate(){
        FromSmallBoxPlayerJump_DISTANCE();
        FromMediumBoxPlayerJump_DISTANCE();
        FromLargeBoxPlayerJump_DISTANCE();
    } 

    /// <summary>
    /// Down, Right and Up arrows map to the down, tap and up managers; GetKeyDown fires only on the
    /// frame the key goes down, so holding a key does not repeat the jump.
    /// </summary>
    void PlayerJump_STATUS()
    {
        if(Input.GetKeyDown(KeyCode.DownArrow) && canJump)
        {
            DownJumpStatusManager();
        }
        if(Input.GetKeyDown(KeyCode.RightArrow) && canJump)
        {
            TapJumpStatusManager();
        }
        if(Input.GetKeyDown(KeyCode.UpArrow) && canJump)
        {
            UpJumpStatusManager();
        }
    }      
    
    void PlayerJump_STATUSTOUCH()
    {      
        if (Input.touchCount > 0)
        {                
            // Only the first touch is read; its Began phase stores where and when it started, and
            // its Ended phase classifies it.
            Touch t = Input.GetTouch(0);         
            if (t.phase == TouchPhase.Began)
            {
                startTime = Time.time;
                startPos = t.position;
            }
            else if (t.phase == TouchPhase.Ended)
            {
                endTime = Time.time;
                endPos = t.position;
                // Example: a touch from (100, 200) to (110, 300) in 0.2 s gives a distance of
                // about 100.5 pixels, so it is a swipe, and since 300 > 200 it is an up swipe.
                swipeDistance = (endPos - startPos).magnitude;
                swipeTime = endTime - startTime;                                      
                // A swipe needs under maxTime (0.3 s) and over minSwipeDistance (50 pixels). A
                // touch lasting 0.3 s or longer, or moving exactly 50 pixels, matches neither
                // branch and queues nothing.
                if(swipeTime < maxTime && swipeDistance > minSwipeDistance) // its swipe           
                {
                    // Direction comes only from comparing the absolute y of the end and start
                    // positions; if they are equal, neither branch runs and no jump is queued.
                    if(Mathf.Abs(endPos.y) > Mathf.Abs(startPos.y) && canJump)
                    {      
                        UpJumpStatusManager();                  
                    }
                    else if(Mathf.Abs(endPos.y) < Mathf.Abs(startPos.y) && canJump)
                    {                        
                        DownJumpStatusManager();
                    }
                } 
                else if(swipeTime < maxTime && swipeDistance < minSwipeDistance && canJump)// its tap
                {
                    TapJumpStatusManager();
                }
            }
        }
    }

    /// <summary>
    /// Up picks the target vector for SmallToMedium, SmallToLarge and MediumToLarge and the over
    /// vector for the other six pairs. The three if chains are independent, but a string equals at
    /// most one name, so at most one flag is set.
    /// </summary>
    void UpJumpStatusManager(){      
        if(playerOnBoxToBox == "SmallToSmall") { SmallToSmallOverJump = true; } 
        else if(playerOnBoxToBox == "SmallToMedium") { SmallToMediumTargetJump = true; }
        else if(playerOnBoxToBox == "SmallToLarge") { SmallToLargeTargetJump = true; } 
        if(playerOnBoxToBox == "MediumToSmall") { MediumToSmallOverJump = true; } 
        else if(playerOnBoxToBox == "MediumToMedium") { MediumToMediumOverJump = true; }
        else if(playerOnBoxToBox == "MediumToLarge") { MediumToLargeTargetJump = true; } 
        if(playerOnBoxToBox == "LargeToSmall") { LargeToSmallOverJump = true; } 
        else if(playerOnBoxToBox == "LargeToMedium") { LargeToMediumOverJump = true; }
        else if(playerOnBoxToBox == "LargeToLarge") { LargeToLargeOverJump = true; } 
        // Any non-empty pair name uses up the jump, even one that matched none of the nine; a null
        // or empty name leaves canJump true so the input can be tried again.
        if(!string.IsNullOrEmpty(playerOnBoxToBox)) { canJump = false; }
    }

    /// <summary>
    /// Down picks the target vector for MediumToSmall, LargeToSmall and LargeToMedium and the under
    /// vector for the other six pairs; for example, LargeToMedium queues LargeToMediumTargetJump.
    /// </summary>
    void DownJumpStatusManager(){        
        if(playerOnBoxToBox == "SmallToSmall") { SmallToSmallUnderJump = true; } 
        else if(playerOnBoxToBox == "SmallToMedium") { SmallToMediumUnderJump = true; }
        else if(playerOnBoxToBox == "SmallToLarge") { SmallToLargeUnderJump = true; } 
        if(playerOnBoxToBox == "MediumToSmall") { MediumToSmallTargetJump = true; } 
        else if(playerOnBoxToBox == "MediumToMedium") { MediumToMediumUnderJump = true; }
        else if(playerOnBoxToBox == "MediumToLarge") { MediumToLargeUnderJump = true; } 
        if(playerOnBoxToBox == "LargeToSmall") { LargeToSmallTargetJump = true; } 
        else if(playerOnBoxToBox == "LargeToMedium") { LargeToMediumTargetJump = true; }
        else if(playerOnBoxToBox == "LargeToLarge") { LargeToLargeUnderJump = true; } 
        if(!string.IsNullOrEmpty(playerOnBoxToBox)) { canJump = false; }
    }

    /// <summary>
    /// Tap picks the target vector for the three same-size pairs. It picks the under vector for
    /// SmallToMedium, SmallToLarge and MediumToLarge, and the over vector for the three pairs going
    /// to a smaller box.
    /// </summary>
    void TapJumpStatusManager(){        
        if(playerOnBoxToBox == "SmallToSmall") { SmallToSmallTargetJump = true; } 
        else if(playerOnBoxToBox == "SmallToMedium") { SmallToMediumUnderJump = true; }
        else if(playerOnBoxToBox == "SmallToLarge") { SmallToLargeUnderJump = true; } 
        if(playerOnBoxToBox == "MediumToSmall") { MediumToSmallOverJump = true; } 
        else if(playerOnBoxToBox == "MediumToMedium") { MediumToMediumTargetJump = true; }
        else if(playerOnBoxToBox == "MediumToLarge") { MediumToLargeUnderJump = true; } 
        if(playerOnBoxToBox == "LargeToSmall") { LargeToSmallOverJump = true; } 
        else if(playerOnBoxToBox == "LargeToMedium") { LargeToMediumOverJump = true; }
        else if(playerOnBoxToBox == "LargeToLarge") { LargeToLargeTargetJump = true; } 
        if(!string.IsNullOrEmpty(playerOnBoxToBox)) { canJump = false; }
    }
            
    /// <summary>
    /// Each set flag adds its vector times jumpSpeed to the current velocity and is then cleared,
    /// so it fires once. Example: smallToMediumTargetXY (0.4, 1.1) times 20 adds (8, 22).
    /// </summary>
    void FromSmallBoxPlayerJump_DISTANCE()
    {
        if(SmallToSmallUnderJump){            
            // The change is added, not assigned; a landing zeroes the velocity first, so a jump
            // from rest starts from the scaled vector alone.
            gameObject.GetComponent<Rigidbody2D>().velocity += smallToSmallUnderXY * jumpSpeed; 
            SmallToSmallUnderJump = false;
            // canJump is cleared again here so the jump stays spent until the next box collision.
            canJump = false;
        }
        if(SmallToSmallTargetJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += smallToSmallTargetXY * jumpSpeed; 
            SmallToSmallTargetJump = false;
            canJump = false;
        }
        if(SmallToSmallOverJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += smallToSmallOverXY * jumpSpeed; 
            SmallToSmallOverJump = false;
            canJump = false;
        }

        if(SmallToMediumUnderJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += smallToMediumUnderXY * jumpSpeed; 
            SmallToMediumUnderJump = false;
            canJump = false;
        }
        if(SmallToMediumTargetJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += smallToMediumTargetXY * jumpSpeed; 
            SmallToMediumTargetJump = false;
            canJump = false;
        }
        if(SmallToMediumOverJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += smallToMediumOverXY * jumpSpeed; 
            SmallToMediumOverJump = false;
            canJump = false;
        }

        if(SmallToLargeUnderJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += smallToLargeUnderXY * jumpSpeed; 
            SmallToLargeUnderJump = false;
            canJump = false;
        }
        if(SmallToLargeTargetJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += smallToLargeTargetXY * jumpSpeed; 
            SmallToLargeTargetJump = false;
            canJump = false;
        }
        if(SmallToLargeOverJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += smallToLargeOverXY * jumpSpeed; 
            SmallToLargeOverJump = false;
            canJump = false;
        }
    }  

    /// <summary>
    /// Same pattern as the small-box method, for the three medium-start pairs; for example,
    /// mediumToLargeTargetXY (0.4, 1.5) adds (8, 30).
    /// </summary>
    void FromMediumBoxPlayerJump_DISTANCE()
    {
        if(MediumToSmallUnderJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += mediumToSmallUnderXY * jumpSpeed; 
            MediumToSmallUnderJump = false;
            canJump = false;
        }
        if(MediumToSmallTargetJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += mediumToSmallTargetXY * jumpSpeed; 
            MediumToSmallTargetJump = false;
            canJump = false;            
        }
        if(MediumToSmallOverJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += mediumToSmallOverXY * jumpSpeed; 
            MediumToSmallOverJump = false;
            canJump = false;
        }

        if(MediumToMediumUnderJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += mediumToMediumUnderXY * jumpSpeed; 
            MediumToMediumUnderJump = false;
            canJump = false;
        }
        if(MediumToMediumTargetJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += mediumToMediumTargetXY * jumpSpeed; 
            MediumToMediumTargetJump = false;
            canJump = false;
        }
        if(MediumToMediumOverJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += mediumToMediumOverXY * jumpSpeed; 
            MediumToMediumOverJump = false;
            canJump = false;
        }

        if(MediumToLargeUnderJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += mediumToLargeUnderXY * jumpSpeed; 
            MediumToLargeUnderJump = false;
            canJump = false;
        }
        if(MediumToLargeTargetJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += mediumToLargeTargetXY * jumpSpeed; 
            MediumToLargeTargetJump = false;
            canJump = false;
        }
        if(MediumToLargeOverJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += mediumToLargeOverXY * jumpSpeed; 
            MediumToLargeOverJump = false;
            canJump = false;
        }
    }

    /// <summary>
    /// Same pattern for the large-start pairs; for example, largeToSmallTargetXY (0.5, 0.2) adds
    /// (10, 4).
    /// </summary>
    void FromLargeBoxPlayerJump_DISTANCE()
    {
        if(LargeToSmallUnderJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += largeToSmallUnderXY * jumpSpeed; 
            LargeToSmallUnderJump = false;
            canJump = false;
        }
        if(LargeToSmallTargetJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += largeToSmallTargetXY * jumpSpeed; 
            LargeToSmallTargetJump = false;
            canJump = false;        
        }
        if(LargeToSmallOverJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += largeToSmallOverXY * jumpSpeed; 
            LargeToSmallOverJump = false;
            canJump = false;
        }

        if(LargeToMediumUnderJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += largeToMediumUnderXY * jumpSpeed; 
            LargeToMediumUnderJump = false;
            canJump = false;
        }
        if(LargeToMediumTargetJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += largeToMediumTargetXY * jumpSpeed; 
            LargeToMediumTargetJump = false;
            canJump = false;
        }
        if(LargeToMediumOverJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += largeToMediumOverXY * jumpSpeed; 
            LargeToMediumOverJump = false;
            canJump = false;
        }

        if(LargeToLargeUnderJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += largeToLargeUnderXY * jumpSpeed; 
            LargeToLargeUnderJump = false;
            canJump = false;
        }
        if(LargeToLargeTargetJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += largeToLargeTargetXY * jumpSpeed; 
            LargeToLargeTargetJump = false;
            canJump = false;
        }
        if(LargeToLargeOverJump){            
            gameObject.GetComponent<Rigidbody2D>().velocity += largeToLargeOverXY * jumpSpeed; 
            LargeToLargeOverJump = false;
            canJump = false;
        }
    }    

    /// <summary>
    /// Only objects tagged Small, Medium or Large count as landings; contacts with anything else
    /// leave velocity, canJump and the score untouched.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other){
        if(other.gameObject.tag=="Small" 
        || other.gameObject.tag=="Medium" 
        || other.gameObject.tag=="Large")       
        {
            PlayJumpSound();            
            // Zeroing the velocity and sleeping the body remove leftover motion, so the next
            // jump's added velocity starts from rest.
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            gameObject.GetComponent<Rigidbody2D>().Sleep();
            canJump = true;
            // The player is snapped to the box's x while keeping its own y, so each jump is
            // launched from the box's horizontal position.
            gameObject.transform.position = new Vector2(other.gameObject.transform.position.x, gameObject.transform.position.y);
            // stepCount on the camera's InstantiateNextBox rises by one for every box landing,
            // including the first.
            mainCamera.GetComponent<InstantiateNextBox>().stepCount++;            

            // The first landing only arms the counter and scores nothing; each later landing adds
            // one. Example: landing on three boxes gives a score of 2.
            if(startScoreCounter)
            {
                playerPointsCounter = playerPointsCounter + 1;                
            }
            startScoreCounter = true;
        } 
    }

    /// <summary>
    /// Stopping before Play restarts the clip from its beginning even while the previous landing's
    /// sound is still playing.
    /// </summary>
    void PlayJumpSound(){
        gameObject.GetComponent<AudioSource>().Stop();
        gameObject.GetComponent<AudioSource>().Play();
    }

    public bool jump;
    /// <summary>
    /// Set true only on a box landing and cleared by any queued jump, so at most one jump is queued
    /// per landing.
    /// </summary>
    public bool canJump;    
    private bool startScoreCounter;    
    /// <summary>
    /// Compared by exact, case-sensitive string equality against the nine names SmallToSmall
    /// through LargeToLarge.
    /// </summary>
    public string playerOnBoxToBox;      

    /// <summary>
    /// Public, and copied into Points.playersScore every frame.
    /// </summary>
    public int playerPointsCounter;

    private GameObject mainCamera;
    
    /// <summary>
    /// Touch start and end samples are kept as fields because the Began and Ended phases arrive in
    /// different frames.
    /// </summary>
    private float startTime;
    private float endTime;
    private Vector2 startPos;
    private Vector2 endPos;    
    private float swipeDistance;
    private float swipeTime;
    /// <summary>
    /// Multiplier for every launch vector; maxTime is in seconds and minSwipeDistance is in screen
    /// pixels.
    /// </summary>
    private float jumpSpeed = 20;
    private float maxTime = 0.3f;
    private float minSwipeDistance = 50f;

    /// <summary>
    /// Each size pair has an under, a target and an over launch vector, scaled by jumpSpeed when
    /// used, and one pending flag per vector.
    /// </summary>
    private Vector2 smallToSmallUnderXY = new Vector2(0.31f, 0.5f);
    private Vector2 smallToSmallTargetXY = new Vector2(0.7f, 0.5f);
    private Vector2 smallToSmallOverXY = new Vector2(1.2f, 0.5f);
    private bool SmallToSmallUnderJump;
    private bool SmallToSmallTargetJump;
    private bool SmallToSmallOverJump;

    private Vector2 smallToMediumUnderXY = new Vector2(1.2f, 0.5f);
    private Vector2 smallToMediumTargetXY = new Vector2(0.4f, 1.1f);
    private Vector2 smallToMediumOverXY = new Vector2(1.2f, 0.5f);
    private bool SmallToMediumUnderJump;
    private bool SmallToMediumTargetJump;
    private bool SmallToMediumOverJump;

    private Vector2 smallToLargeUnderXY = new Vector2(1.2f, 0.5f);
    private Vector2 smallToLargeTargetXY = new Vector2(0.3f, 1.8f);
    private Vector2 smallToLargeOverXY = new Vector2(1.2f, 0.5f);
    private bool SmallToLargeUnderJump;
    private bool SmallToLargeTargetJump;
    private bool SmallToLargeOverJump;

    private Vector2 mediumToSmallUnderXY = new Vector2(0.31f, 0.5f);
    private Vector2 mediumToSmallTargetXY = new Vector2(0.7f, 0.2f);
    private Vector2 mediumToSmallOverXY = new Vector2(1.2f, 0.5f);
    private bool MediumToSmallUnderJump;
    private bool MediumToSmallTargetJump;
    private bool MediumToSmallOverJump;

    private Vector2 mediumToMediumUnderXY = new Vector2(0.5f, 0.5f);
    private Vector2 mediumToMediumTargetXY = new Vector2(0.7f, 0.5f);
    private Vector2 mediumToMediumOverXY = new Vector2(1.2f, 0.5f);
    private bool MediumToMediumUnderJump;
    private bool MediumToMediumTargetJump;
    private bool MediumToMediumOverJump;

    private Vector2 mediumToLargeUnderXY = new Vector2(0.7f, 0.5f);
    private Vector2 mediumToLargeTargetXY = new Vector2(0.4f, 1.5f);
    private Vector2 mediumToLargeOverXY = new Vector2(0.7f, 0.5f);
    private bool MediumToLargeUnderJump;
    private bool MediumToLargeTargetJump;
    private bool MediumToLargeOverJump;

    private Vector2 largeToSmallUnderXY = new Vector2(0.55f, 0.5f);
    private Vector2 largeToSmallTargetXY = new Vector2(0.5f, 0.2f);
    private Vector2 largeToSmallOverXY = new Vector2(0.55f, 0.5f);
    private bool LargeToSmallUnderJump;
    private bool LargeToSmallTargetJump;
    private bool LargeToSmallOverJump;

    private Vector2 largeToMediumUnderXY = new Vector2(0.55f, 0.5f);
    private Vector2 largeToMediumTargetXY = new Vector2(0.55f, 0.2f);
    private Vector2 largeToMediumOverXY = new Vector2(0.55f, 0.5f);
    private bool LargeToMediumUnderJump;
    private bool LargeToMediumTargetJump;
    private bool LargeToMediumOverJump;
    
    private Vector2 largeToLargeUnderXY = new Vector2(0.4f, 0.5f);
    private Vector2 largeToLargeTargetXY = new Vector2(0.7f, 0.5f);
    private Vector2 largeToLargeOverXY = new Vector2(0.4f, 0.5f);
    private bool LargeToLargeUnderJump;
    private bool LargeToLargeTargetJump;
    private bool LargeToLargeOverJump;
}
