/*
 * Fires a grappling hook along the camera's forward ray, flies the hookkohta object to the hit
 * point, then ties the player to that point with a distanceJoint3D and pulls them in. Update reads
 * input, runs the cooldown, refills maxVeto and handles audio. FixedUpdate moves the hook,
 * attaches the joint on arrival, and applies both the automatic pull and the Fire2 pull. Whether
 * hookkohta has a parent is the shared "hook is out" test: parented to pysy means parked at the
 * gun. ReleaseHook undoes all of this, and spinnerScript can also trigger it through its
 * releasehookpls flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class RaycastDistancejoint : MonoBehaviour
{
    /// <summary>
    /// Counts down by frame time. A shot is taken only at zero or below, and every attempt, hit or
    /// miss, sets it back to shootingCD.
    /// </summary>
    private float shootCD;
    public float shootingCD = 0.3f;
    public GameObject Player;
    public GameObject hookkohta;
    public GameObject linePoint;
    public GameObject pysy;
    public GameObject bodi;
    private Vector3 hookPos;
    /// <summary>
    /// True from a hookable hit until ReleaseHook. While it is true, FixedUpdate keeps moving
    /// hookkohta toward hookPos and keeps the joint distance updated.
    /// </summary>
    private bool hookPosNew;
    /// <summary>
    /// Makes the joint length get measured once per arrival. Each pull clears it so the next
    /// physics step re-measures from wherever the player was moved to.
    /// </summary>
    private bool newdist;
    /// <summary>
    /// Set when the hit collider is tagged "hookable". It enables maxVeto refilling in Update and
    /// stops the pull inside the manualveto block of FixedUpdate.
    /// </summary>
    private bool ReelInHookable;
    /// <summary>
    /// Lets the grounded reset of vauhtiAika and maxVeto run only once; it is cleared on every new
    /// hit and on release.
    /// </summary>
    private bool vauhtiTimeRESET;
    float maxVetoPoweri = 1f;
    private float dist;
    private Transform camT;
    private distanceJoint3D disjoin3D;
    private RaycastHit hit;
    private RaycastHit hit2;
    private Animator anim;
    public bool spinning;
    // pallon asetukset
    public float raycastRange = 150f;
    public float hookSpeed = 0.2f;
    public float reelSpeed = 0.3f;
    /// <summary>
    /// Time budget of the automatic pull. It drains while the hook sits at hookPos and also scales
    /// each step, so the pull fades to nothing. Only the grounded reset in Update puts it back to
    /// 1.
    /// </summary>
    public float vauhtiAika = 1.0f;
    /// <summary>
    /// Pull power shown as the vetokuve fill. Fire2 drains it, hookable targets and landing refill
    /// it, and Update clamps it at 0.
    /// </summary>
    public float maxVeto = 1f;
    public float maxHookVetoDistance = 3.5f;
    private bool isGrounded;

   
    public Image vetokuve;
    bool manualveto;
    /// <summary>
    /// Copied from the pause menu every frame. When true, letting go of Fire1 drops the hook; when
    /// false, Jump does.
    /// </summary>
    public bool clicknhold;
    public Transform pausemenuT;
    PlayerMovement playerMovement;
    spinnerScript spinneri;
    PauseMenu pausemenu;
    public AudioClip hookShotAudio;
    public AudioClip hookHuminaAudio;
    public AudioClip hookedAudio;
    AudioSource audioSource;
    bool missed;
    void Start()
    {
        
        
        // Fallbacks by tag when the references are not assigned in the Inspector.
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
        if (hookkohta == null)
        {
            hookkohta = GameObject.FindGameObjectWithTag("hookkohta");
        }
        audioSource = Player.GetComponent<AudioSource>();
        // Parking the hook at pysy's origin is the resting state that the parent checks elsewhere
        // rely on.
        hookkohta.transform.parent = pysy.transform;
        hookkohta.transform.localPosition = new Vector3(0, 0, 0);
        disjoin3D = Player.GetComponent<distanceJoint3D>();
        // Relies on the hierarchy: the second child of pysy's parent, then that child's first
        // child, must carry the Animator.
        anim = pysy.transform.parent.GetChild(1).GetChild(0).gameObject.GetComponent<Animator>();
        playerMovement = Player.GetComponent<PlayerMovement>();
        spinneri = Player.GetComponent<spinnerScript>();
        pausemenu = pausemenuT.GetComponent<PauseMenu>();
    }
    private void Awake()
    {
        // Cached in Awake, so Camera.main must exist when this component wakes.
        camT = Camera.main.transform;
    }

    private void Update()
    {
        
        clicknhold = pausemenu.ClickAndHold;
        vetokuve.fillAmount = maxVeto;
        isGrounded = playerMovement.grounded;
        shootCD -= Time.deltaTime;

        /// HOOKKI HUISII JA OLITILOIHIN //This shoots the hook to an pivot point and sets loop and clip to audio source to "hurma" sound
        
        if (Input.GetButtonDown("Fire1") && !pausemenu.paused)
        {
            if (shootCD <= 0f)
            {
                // The hit is kept in a field so FixedUpdate can read the collider's tag when the
                // hook arrives.
                if (Physics.Raycast(new Ray(camT.position, camT.forward), out hit, raycastRange))
                {
                    // kohta johon hooki ottaa käsket:
                    hookPos = hit.point;
                    hookPosNew = true;
                    newdist = false;
                    vauhtiTimeRESET = false;
                    // These tags cancel the shot at once. Since hookPosNew was just set,
                    // ReleaseHook plays hookedAudio and clears it.
                    if (hit.collider.tag == "notHookable" || hit.collider == null || hit.collider.tag == "MainCamera")
                    {
                        ReleaseHook();
                    }
                    else
                

                {
                    anim.Play("Shoot"); // animaatio

                        //pop!
                        
                        audioSource.PlayOneShot(hookShotAudio, 0.7f);
                        // The looping hum replaces the source's clip and keeps playing until
                        // ReleaseHook stops the source.
                        audioSource.loop = true;
                        audioSource.clip = hookHuminaAudio;
                        audioSource.Play();
                    }




                    // Still true unless ReleaseHook just ran. Snapping the hook back to pysy and
                    // dropping the joint makes a shot fired while already attached start a new
                    // flight from the gun.
                    if (hookPosNew)
                    {
                        hookkohta.transform.parent = pysy.transform;
                        hookkohta.transform.localPosition = new Vector3(0, 0, 0);
                        disjoin3D.enabled = false;

                    }

                }
                else {
                    // Makes ReleaseHook play hookedAudio even though no hook was out.
                    missed = true;
                    ReleaseHook();
                    }
                shootCD = shootingCD;
            }
            else
            {
                Debug.Log("shoot CD!");
            }


        }
        if (Input.GetButtonUp("Fire1") && clicknhold && !pausemenu.paused) {
            ReleaseHook();
        }
        if (Input.GetButtonDown("Jump") && !clicknhold &&!pausemenu.paused)
        {
            ReleaseHook();
        }

        // Refill rate is 0.5 per second, plus 1 more while Fire2 is up. From 0 with Fire2
        // released, maxVeto reaches 1 in about 0.67 s; the <= check lets it overshoot 1 by one
        // frame's gain.
        if (ReelInHookable) // jos hookki on hookable niin sen mukaan mitä hookki on pallukalla
        {
            if (maxVeto <= maxVetoPoweri) {
                maxVeto += Time.deltaTime * 0.5f;
            }
            

            if (!Input.GetButton("Fire2"))
            {
                
                if (maxVeto <= maxVetoPoweri)
                {
                    maxVeto += Time.deltaTime * 1f;
                }

            }
        }
        if (maxVeto <= 0) {
            maxVeto = 0;
        }

        // Clearing the flag after handling gives exactly one release per request.
        if (spinneri.releasehookpls) {
            ReleaseHook();
            spinneri.releasehookpls = false;
        }
        LineRendering();

        

        // A parent means the hook is parked, so this runs when the player is grounded with no hook
        // out, once until the next hit or release.
        if(isGrounded && !vauhtiTimeRESET && hookkohta.transform.parent != null) {
            vauhtiAika = 1;
            maxVeto = maxVetoPoweri;
            vauhtiTimeRESET = true;
            
        }
        if (pausemenu.paused) {
            audioSource.Pause();
        } else {
            audioSource.UnPause();
        }


    }

    void FixedUpdate()
    {

        // manualveto was set by the Fire2 block at the end of the previous physics step, so while
        // Fire2 stays held maxVeto drains twice per step.
        if (manualveto)//MANUAALi ALIVETO
        {
            maxVeto -= Time.deltaTime;
            if (hookPosNew && maxVeto >= 0f && !ReelInHookable)
            {
                dist -= reelSpeed * Time.deltaTime;
                // Step size is reelSpeed * maxVeto * 0.7. With reelSpeed 0.3 and maxVeto 1, the
                // player moves 0.21 units this step, and less as maxVeto drains.
                Player.transform.position = Vector3.MoveTowards(Player.transform.position, hookPos, reelSpeed * (maxVeto * 1.4f) * .5f);
                newdist = false;
            }
        }



        // Vector3 == compares within a small tolerance, and MoveTowards lands exactly on the
        // target once within reach, so this holds from the arrival step on.
        if (hookPosNew && hookkohta.transform.position == hookPos && !pausemenu.paused) // VAUHTIVETO
        {
            // Strength grows with distance and is capped: 20 units gives 1.6, while 50 units gives
            // 4, which is cut to 3.5.
            float maxveto = Vector3.Distance(Player.transform.position, hookPos) * 0.08f;
            if (maxveto >= maxHookVetoDistance)
            {
                maxveto = maxHookVetoDistance;
                
            }
            maxveto -= Time.deltaTime;
            vauhtiAika -= Time.deltaTime;

            if (vauhtiAika >= 0f)
            {
                dist -= reelSpeed * Time.deltaTime;
                // For example, 0.3 * 1.6 * 1 * 0.5 = 0.24 units on the first step, shrinking with
                // vauhtiAika until it goes negative after about one second of steps.
                Player.transform.position = Vector3.MoveTowards(Player.transform.position, hookPos, reelSpeed * maxveto * vauhtiAika * .5f);
                newdist = false;
            }
           
        }
        // The hook flies hookSpeed units per physics step, 0.2 by default, which is 10 units per
        // second at a 50 Hz physics rate.
        if (hookPosNew)
        {
            
            hookkohta.transform.parent = null;
            hookkohta.transform.position = Vector3.MoveTowards(hookkohta.transform.position, hookPos, hookSpeed);
            if (hookkohta.transform.position == hookPos)
            {
                // This block runs on every step while attached; the checks below keep the collider
                // swap and the distance measurement from repeating.
                Player.transform.parent = null;
                hookkohta.transform.position = hookPos;
                hookPosNew = true;
                disjoin3D.enabled = true;


                if (hit.collider == null)
                {
                ReleaseHook();
                return;
                 } 
                // spinnerScript reads spinning and orbits the player around the hook.
                if (hit.collider.tag == "spinner")
                {
                spinning = true;
                
                }
                if (hit.collider.tag == "hookable")
                {
                    ReelInHookable = true;
                }

                // Swaps the player's collider for bodi's while hanging; ReleaseHook swaps them
                // back.
                if (Player.GetComponent<Collider>().enabled)
                {
                    Player.GetComponent<Collider>().enabled = false;
                    bodi.GetComponent<Collider>().enabled = true;
                }
                if (!newdist)
                {
                    dist = Vector3.Distance(Player.transform.position, hookPos);
                    newdist = true;

                }
                // The joint length is set to dist every step. Pulls shorten dist and clear
                // newdist, so the length follows the player inward.
                disjoin3D.Distance = dist;
            }

        }
        // The manual pull works only while the hook is out. It shares maxVeto with the block at
        // the top of this method.
        if (Input.GetButton("Fire2") && hookkohta.transform.parent == null && !pausemenu.paused) //MANUAALi VETO
        {
            manualveto = true;
            maxVeto -= Time.deltaTime;
            if (hookPosNew && maxVeto >= 0f)
            {
                dist -= reelSpeed * Time.deltaTime;
                Player.transform.position = Vector3.MoveTowards(Player.transform.position, hookPos, reelSpeed * (maxVeto * 1.4f) * .5f);
                newdist = false;
            }
        }
        else {
            manualveto = false;
        }




    }

    void LineRendering()
    {

        // The line component lives on the hook object and is drawn from linePoint only while the
        // hook is out.
        LineRenderer line = hookkohta.GetComponent<LineRenderer>();
        if(hookkohta.transform.parent == null) {
            line.enabled = true;
            line.SetPosition(0, linePoint.transform.position);
            line.SetPosition(1, hookkohta.transform.position);
        } else {
            line.enabled = false;
        }
        

    }

    // **************RELEASE HOOK STUFF
    void ReleaseHook()
    {
        // Stopping the source ends the looping hum. The release sound plays only if a hook was out
        // or the shot missed.
        audioSource.Stop();
        if (hookPosNew || missed) {
        audioSource.PlayOneShot(hookedAudio, 0.6f);
            missed = false;
        }
       
        hookPosNew = false;
        disjoin3D.enabled = false;
        ReelInHookable = false;
        vauhtiTimeRESET = false;
        spinning = false;


        // Restores the player's collider only if the hanging swap happened.
        if (!Player.GetComponent<Collider>().enabled)
        {
            Player.GetComponent<Collider>().enabled = true;
            bodi.GetComponent<Collider>().enabled = false;
        }
        disjoin3D.Distance = 0;
        // Parking the hook marks it as not out for LineRendering, the Fire2 pull and the grounded
        // reset.
        hookkohta.transform.parent = pysy.transform;
        hookkohta.transform.localPosition = new Vector3(0, 0, 0);
        newdist = false;
    }
}
