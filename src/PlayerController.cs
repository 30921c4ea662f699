/*
 * Runs one player-controlled animal each frame: stats, eating, attacks, movement, swimming air and
 * animation, plus the win and lose checks and the evolve shop that spends XP. Awake loads saved
 * maximums and GameManager data, then LateUpdate runs a fixed chain only while the game state is
 * Play: joystick, stats, food events, movement, animation, mission check, height floor and camera.
 * The steps share state through fields: the stick position on the GameManager, the eat and attack
 * timers eatf and attackf, animType and the energy-based runSpeed. Movement code writes animType
 * and AnimUpd reads it later in the same frame, so that order must hold.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Player controller. Сontains code for motion, statistics and animation.
/// </summary>
public class PlayerController : MonoBehaviour 
{
    /// <summary>
    /// Picks which rules apply. BIRD flies and gets fireballs. FISH and FISHMAMMAL swim-animate and
    /// start with gravity off. GROUNDWATERANIMAL walks on land and also uses the air meter.
    /// GROUNDANIMAL walks at half speed.
    /// </summary>
    public enum AnimalType
    {
        GROUNDANIMAL,
        GROUNDWATERANIMAL,
        BIRD,
        FISH,
        FISHMAMMAL
    }
    /// <summary>
    /// The current action. Input and movement code write it each frame, and AnimUpd turns it into a
    /// crossfade. WALK has no clip for birds or fish.
    /// </summary>
    public enum AnimType
    {
        IDLE,
        WALK,
        WALKBACK,
        RUN,
        ATTACK,
        SWIM,
        FLY,
        JUMP,
        EAT
    }
    [Header("Player Type")]
    public AnimalType animalType;
    public GameObject player;
    public GameObject playerMesh;
    [Header ("Speed Settings")]
	[Range(0, 50)]
	public float runSpeed = 4.0f;				// Player run speed.
    [Range(0, 4)]
    public float turnSpeed = 2.2f;				// Player turn speed.
    [Range(0, 10)]
    public float attackSpeed = 7f;		// Player attack speed.
	[Header ("Transform Settings")]
	public Transform PlayerTransform;			// Player transform.
	public Transform trForward;					// Player forward transform.
	public Transform trCenter;					// Player center transform.
	public Transform trJump;					// Player jump transform.
	/// <summary>
	/// Surface level. All code treats a player y at or below waterHeight - 0.5 as underwater.
	/// </summary>
	public float waterHeight;
    public Vector3 forst;
    public int healthMax = 100;		// Player health max.
    public int healthCurrent = 100;	// Player health current.
    public int energyMax = 100;		// Player energy max.
    public int energyCurrent = 50;	// Player energy current.
    public int foodMax = 100;		// Player food max.
    public int foodCurrent = 50;	// Player food current.
    public int airCurrent = 100;    // Player air current.
	[Header ("Animation")]
	public AnimType animType;			// Animation type.
    public string sAnimIdle = "IDLE";				// Idle animation name.
	public string sAnimWalk = "WALK";				// Walk animation name.
	public string sAnimWalkBack = "WALKBACK";			// WalkBack animation name.
	public string sAnimRun = "RUN";					// Run animation name.
	public string sAnimAttack = "ATTACK";				// Attack animation name.
	public string sAnimEat = "EAT";					// Eat animation name.
	public string sAnimSwim = "SWIM";				// Swim animation name.
	public string sAnimFly = "FLY";					// Fly animation name.
	public string sAnimJump = "JUMP";				// Jump animation name.
    /// <summary>
    /// Length in seconds of one eat. AnimalEvents consumes food while eatf is still above 0.2.
    /// </summary>
    float eattimer = 1f;
    /// <summary>
    /// Attack cooldown in seconds. AnimUpd forces the ATTACK state until it runs out.
    /// </summary>
    float attacktimer = 2f;
    [Header("Bars")]
	public Bar barHealth;						// Health bar.
	public Bar barEnergy;						// Energy bar.
	public Bar barFood;							// Food bar.
    public Bar barOO;
    [Header("Envolve Bars")]
    public Slider barHealthE;						// Health bar.
    public Slider barEnergyE;						// Energy bar.
    public Bar barFoodE;
    [Header("Faders")]
    public GameObject FadeRed;
    public GameObject FadeRedOO;
    public SmoothFollow smth;
    [Header("XP and LEVEL")]
    public Text counterXP;
    public Text counterXP1;
    public Text counterLEVEL;
    public Text winXP;
    public Text evolveXP;
    public Text ButtonSellHel;
    public Text ButtonSellEner;
    [Header("Buttons")]
    public GameObject swimBtn;
    public GameObject jumpBtn;
    public GameObject flyBtn;
    public GameObject eatBtn;
    public GameObject btnUp;
    public GameObject AtakaGRND;
    public GameObject AtakaFire;
    [Header("Mission Text")]
    public GameObject textMissionMain;
    public Text textMissionDetail;
    [Header("Counters")]
    public int counterCrocodile;
    public int counterHippo;
    public int counterRhino;
    public int counterZebra;
    public int counterFish;
    public int counterFem;
    public int counterMale;
    public int counterHouses;
    public bool bFly;               // Fly / or not on current step
    public GameObject[] magetokill;
    public GameObject FireBall;
    public GameObject FireBallGround;
    public Ground ground;
    public GameObject Town;
    public GameObject Strelka;
    public GameObject destroyd;
    public Transform dv;
    public Transform targetPip;
	public GameObject TargetEnem;
    private Animation anim;						// Player animation.
	private GameObject goBarOO;					// Air bar go.
	private Vector3 trforlocalscale;			// Forward arrow transform scale.
	
	private PlayerTriggerCollider PTC;			// Player triggers collider.
	
	private GameManager gm;						// Main game manager.
    [HideInInspector]
	public GameObject[] animals;                // Array of animals on map
	/// <summary>
	/// Base speed captured from runSpeed at load. PlayerMoveUpd adds an energy bonus on top of it
	/// every frame.
	/// </summary>
	private float maxspeed;						// Player max run speed.
	private float eatf;							// Eat time tick counter.
	private float attackf;						// Attack time tick counter.
	private float tenergy;						// Energy time tick counter.
    /// <summary>
    /// Bank angles in degrees: rotz rolls the player and rotz2 rolls rottr. They build while a bird
    /// turns and decay otherwise.
    /// </summary>
    private float rotz = 0;
    private float rotz2 = 0;
	/// <summary>
	/// Bank rates in degrees per second. LoadPlayer overwrites these initial values with 5 and 50.
	/// </summary>
	private float rotdz = 0.1f;
    private float rotdz2 = 0.2f;
	private bool swimbool;						// Swim flag.
	private float t;							// Time that player can play in hit.
    private int lvl;
    /// <summary>
    /// Accumulates time so the forward trigger can be flattened for one frame each second.
    /// </summary>
    private float trft;
    /// <summary>
    /// Air tick clock. It wraps to zero every 0.75 s, and the frame it wraps is the only frame air
    /// changes.
    /// </summary>
    private float oot;
    /// <summary>
    /// Delay in seconds before underwater steering and the swim button become active after diving.
    /// Surfacing sets it to 1.
    /// </summary>
    private float tswmt;
    private Rigidbody rbpl;
    private Transform trcam;                // Camera transform.
    private Vector3 vel;
    private Transform rottr;
    private GUITexture joyGUI;
    private EnemyTrig ET;
    void LoadMission()
    {
        // Replaces the GameManager reference that LoadPlayer found by object name with the
        // component on this object. Later per-frame code uses the one set here.
        gm = GetComponent<GameManager>();
        animals = GameObject.FindGameObjectsWithTag("Animal");
        // The Tut key acts as a first-run flag. The first run only writes it, and every later run
        // hides the tutorial object.
        if (PlayerPrefs.HasKey("Tut"))
        {
            GameObject.Find("TUTOR1").SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("Tut", 1);
        }
    }
	/// <summary>
	/// Check Player Mission
	/// </summary>
	private void UpdateMissionCheck()
	{
        // On death the stats reset to 25 and are also written to playerInfo, so the next load
        // starts from 25 rather than from zero.
        if(healthCurrent <= 0)
        {
            gm.playerInfo.PHEALTH = 25;
            gm.playerInfo.PENERGY = 25;
            gm.playerInfo.PFOOD = 25;
            healthCurrent = 25;
            foodCurrent = 25;
            energyCurrent = 25;
            SoundPlay("soundPlayerDamage");
            GBNHZshow.Instance.Show("lose");
            gm.Lose();
        }
        // The level target is the zebra count for the current level: 1, 2, 4, 7, 10, 20 and 25 for
        // levels 1 to 7, and 1000 for level 8. This reads LevelCurrent, not PLEVEL. Any other
        // level never wins here. The check runs every Play frame.
        if(gm.playerInfo.LevelCurrent == 1 && counterZebra >= 1)
        {
            Win();

        }else if (gm.playerInfo.LevelCurrent == 2 && counterZebra >= 2)
        {
            Win();

        }
        else if (gm.playerInfo.LevelCurrent == 3 && counterZebra >= 4)
        {
            Win();

        }
        else if (gm.playerInfo.LevelCurrent == 4 && counterZebra >= 7)
        {
            Win();

        }
        else if (gm.playerInfo.LevelCurrent == 5 && counterZebra >= 10)
        {
            Win();

        }
        else if (gm.playerInfo.LevelCurrent == 6 && counterZebra >= 20)
        {
            Win();

        }
        else if (gm.playerInfo.LevelCurrent == 7 && counterZebra >= 25)
        {
            Win();

        }
        else if (gm.playerInfo.LevelCurrent == 8 && counterZebra >= 1000)
        {
            Win();

        }
	}

    public void Win()
    {
        // Saves the bar values, not the raw int fields, into playerInfo. This is why UpdateStats
        // must have pushed the fields into the bars earlier.
        barFoodE.SetCurrent(barFood.pcur);
        gm.playerInfo.PHEALTH = barHealth.pcur;
        gm.playerInfo.PENERGY = barEnergy.pcur;
        gm.playerInfo.PFOOD = barFood.pcur;
        SoundPlay("soundWin");
        // Find only sees active objects, so this throws if GameMenu is already hidden.
        GameObject.Find("GameMenu").SetActive(false);
        winXP.text = "" + gm.playerInfo.XP.ToString();
        evolveXP.text = "" + gm.playerInfo.XP.ToString();
        gm.Win();
    }
    public void TargetUpd()
    {

    }
    public void SoundPlay(string s)
    {
       // Looks the sound object up by name on every call. A name with no active object throws.
       GameObject.Find(s).GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Player Load State
    /// </summary>
    void LoadPlayer () 
	{
        // These bank rates replace the field initializers, so the inspector values of rotdz and
        // rotdz2 have no effect.
        rotdz = 5f;
        rotdz2 = 50f;
        rottr = playerMesh.transform;
        // Overrides the mesh transform assigned on the line above. Bank roll rotz2 is applied to
        // the object named DragonTr.
        rottr = GameObject.Find("DragonTr").transform;
		maxspeed = runSpeed;
		trforlocalscale = trForward.localScale;
		anim = playerMesh.GetComponent<Animation> ();
        rbpl = player.GetComponent<Rigidbody>();
        PTC = trForward.GetComponent<PlayerTriggerCollider>();
        ET = GameObject.Find("Cap").GetComponent<EnemyTrig>();
        goBarOO = barOO.gameObject;
        // Flying and fish types start with gravity off so they float. PlayerMoveUpd may switch
        // gravity back on for non-birds above water.
        if (animalType == AnimalType.BIRD || animalType == AnimalType.FISH || animalType == AnimalType.FISHMAMMAL)
        {
            trcam = GameObject.Find("Camera").transform;
            rbpl.useGravity = false;
        }
        else
        {
            rbpl.useGravity = true;
        }

        // A missing PlayerPrefs key reads as 0, so a fresh save falls back to 100 for both the
        // maximums and the evolve sliders. healthCurrent and energyCurrent start full, at the
        // stored maximum or 100.
        healthMax = PlayerPrefs.GetInt("healthMax");
        energyMax = PlayerPrefs.GetInt("energyMax");
        healthCurrent = PlayerPrefs.GetInt("healthMax", 100);
        energyCurrent = PlayerPrefs.GetInt("energyMax", 100);
        barHealthE.value = PlayerPrefs.GetInt("healthMax");
        barEnergyE.value = PlayerPrefs.GetInt("energyMax");
        if(healthMax == 0)
        {
            healthMax = 100;
        }
        if (energyMax == 0)
        {
            energyMax = 100;
        }
        if(barHealthE.value <= 0)
        {
            barHealthE.value = 100;
        }
        if (barEnergyE.value <= 0)
        {
            barEnergyE.value = 100;
        }

        barHealth.SetMax (healthMax);
		barEnergy.SetMax (energyMax);
		barFood.SetMax (foodMax);
        barOO.SetMax(100);

        // gm must be set before LoadPlayerData, because food and level are read from playerInfo
        // right after.
        gm = GameObject.Find ("GameManager").GetComponent<GameManager>();
        gm.LoadPlayerData();
		foodCurrent = gm.playerInfo.PFOOD;
        airCurrent = 100;
        if(gm.playerInfo.PLEVEL < 1)
        {
            gm.playerInfo.PLEVEL = 1;
        }
        // healthCurrent is at or below 0 only if a zero or negative health maximum was saved. That
        // case restores 25 of each stat and drops one level, but never below 1.
        if (healthCurrent <= 0)
        {
            gm.playerInfo.PHEALTH = 25;
            gm.playerInfo.PENERGY = 25;
            gm.playerInfo.PFOOD = 25;
            healthCurrent = gm.playerInfo.PHEALTH;
            energyCurrent = gm.playerInfo.PENERGY;
            foodCurrent = gm.playerInfo.PFOOD;
            gm.playerInfo.PLEVEL--;
            if (gm.playerInfo.PLEVEL < 1)
            {
                gm.playerInfo.PLEVEL = 1;
            }
        }
        // Only food and air bars get a current value here. UpdateStats sets health and energy on
        // its first Play frame.
        barFood.SetCurrent(foodCurrent);
        barOO.SetCurrent(airCurrent);
        joyGUI = GameObject.Find("SingleJoyBack").GetComponent<GUITexture>();


    }
    /// <summary>
    /// Update Player Movement State
    /// </summary>
    void UpdateMovement ()
	{
        // Rotation runs first so its IDLE or WALK guess can be overridden by fly, move and swim in
        // that order.
        PlayerRotateUpd();
        PlayerFlyUpd();
        PlayerMoveUpd();
        PlayerSwimUpd();
    }
    public void BuyXP(string s)
    {
        // The price depends on the saved maximum. At 500 or less it costs 500 XP, up to 1000 it
        // costs 1000 XP, and above 1000 nothing is sold. For example, a stored 500 still buys at
        // 500 XP and becomes 505, and the next purchase costs 1000.
        if(s == "health")
        {
            if (PlayerPrefs.GetInt("healthMax") <= 500)
            {
                if (gm.playerInfo.XP >= 500)
                {
                    gm.playerInfo.XP -= 500;
                    barHealthE.value += 5;
                    // The new value is built from the healthMax field, not the stored key. On a
                    // fresh save the field is 100 while the key is missing, so the first purchase
                    // stores 105.
                    PlayerPrefs.SetInt("healthMax", healthMax + 5);
                    barHealthE.value = PlayerPrefs.GetInt("healthMax");
                    healthMax = PlayerPrefs.GetInt("healthMax");
                    // A purchase also refills current health to the new maximum.
                    healthCurrent = PlayerPrefs.GetInt("healthMax");
                    barHealth.SetMax(healthMax);
                    GameObject.Find("TextHealthPercent").GetComponent<Text>().text = healthMax.ToString() + "%";
                    // Logs a purchase event named after the bought item.
                    LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", s);
                }
            }else if(PlayerPrefs.GetInt("healthMax") <= 1000)
            {
                if (gm.playerInfo.XP >= 1000)
                {
                    gm.playerInfo.XP -= 1000;
                    barHealthE.value += 5;
                    PlayerPrefs.SetInt("healthMax", healthMax + 5);
                    barHealthE.value = PlayerPrefs.GetInt("healthMax");
                    healthMax = PlayerPrefs.GetInt("healthMax");
                    healthCurrent = PlayerPrefs.GetInt("healthMax");
                    barHealth.SetMax(healthMax);
                    GameObject.Find("TextHealthPercent").GetComponent<Text>().text = healthMax.ToString() + "%";
                    LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", s);
                }
            }
        }else if(s == "energy")
        {
            // Energy uses the same tiers as health, at 300 XP up to 500 and 750 XP up to 1000.
            // Each purchase adds 5 to the maximum and refills energy.
            if (PlayerPrefs.GetInt("energyMax") <= 500)
            {
                if (gm.playerInfo.XP >= 300)
                {
                    gm.playerInfo.XP -= 300;
                    barEnergyE.value += 5;
                    PlayerPrefs.SetInt("energyMax", energyMax + 5);
                    energyMax = PlayerPrefs.GetInt("energyMax");
                    barEnergyE.value = PlayerPrefs.GetInt("energyMax");
                    energyCurrent = PlayerPrefs.GetInt("energyMax");
                    barEnergy.SetMax(energyMax);
                    GameObject.Find("TextEnergyPercent").GetComponent<Text>().text = energyMax.ToString() + "%";
                    LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", s);
                }
            }
            else if (PlayerPrefs.GetInt("energyMax") <= 1000)
            {
                if (gm.playerInfo.XP >= 750)
                {
                    gm.playerInfo.XP -= 750;
                    barEnergyE.value += 5;
                    PlayerPrefs.SetInt("energyMax", energyMax + 5);
                    energyMax = PlayerPrefs.GetInt("energyMax");
                    barEnergyE.value = PlayerPrefs.GetInt("energyMax");
                    energyCurrent = PlayerPrefs.GetInt("energyMax");
                    barEnergy.SetMax(energyMax);
                    GameObject.Find("TextEnergyPercent").GetComponent<Text>().text = energyMax.ToString() + "%";
                    LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", s);
                }
            }

        }else if(s == "food")
        {
            // Food costs 100 XP for 15 points and is refused when the evolve food bar is already
            // full. The saved food is taken from that bar after SetCurrent has applied the change.
            if(gm.playerInfo.XP >= 100 && barFoodE.pcur != barFoodE.pmax)
            {
                gm.playerInfo.XP -= 100;
                barFoodE.SetCurrent(barFoodE.pcur+15);
                gm.playerInfo.PFOOD = barFoodE.pcur;
            }
        }
        evolveXP.text = "" + gm.playerInfo.XP.ToString();
    }
    
    /// <summary>
    /// Sets the price labels on the evolve buttons from the same saved-maximum thresholds that
    /// BuyXP uses to pick a price.
    /// </summary>
    public void EbolveBTN()
    {
        if (PlayerPrefs.GetInt("healthMax") <= 500)
        {
            ButtonSellHel.text = "500";
        }
        else
        {
            ButtonSellHel.text = "1000";
        }
        if (PlayerPrefs.GetInt("energyMax") <= 500)
        {
            ButtonSellEner.text = "300";
        }
        else
        {
            ButtonSellEner.text = "750";
        }
    }
    /// <summary>
    /// Player Атака
    /// </summary>
    public void PlayerAttack()
	{
        // An attack needs both timers idle and more than 15 energy. It costs 2, and a bird with
        // more than 10 left pays 2 more for a fireball, so 16 energy ends at 12.
        if (eatf == 0 && attackf == 0 && energyCurrent > 15)
        {
            SoundPlay("soundPlayerAttack");
            energyCurrent -= 2;
            if (animalType == AnimalType.BIRD && energyCurrent > 10)
            {
                Instantiate(FireBall, dv.position, dv.rotation);
                energyCurrent -= 2;
            }
            else
            {
                Debug.Log("ATTACK IN GROUND");
            }
            if (energyCurrent < 0)
            {
                energyCurrent = 0;
            }
            // Starts the 2 s cooldown. Until it runs out, AnimUpd forces ATTACK and eating and
            // movement stay blocked.
            attackf = attacktimer;
            // Damage goes only to whatever the forward trigger currently holds. Its tag picks
            // which component receives 100 damage.
            if (PTC.colobj != null)
            {
                if (PTC.coltag == "Car")
                {
                    PTC.colobj.GetComponent<BotCar>().Damage(100);
                    SoundPlay("soundPunch");
                }
                else if (PTC.coltag == "Heli")
                {
                    PTC.colobj.GetComponent<BotHeli>().Damage(100);
                    SoundPlay("soundPunch");
                }else if (PTC.coltag == "Building")
                {
                    PTC.colobj.GetComponent<Building>().Damage(100);
                    SoundPlay("soundPunch");
                }


            }
            animType = AnimType.ATTACK;
            // Sets the velocity directly rather than adding to it, pushing the player backward at
            // attackSpeed.
            player.GetComponent<Rigidbody>().velocity = -player.transform.forward * attackSpeed;
        }
	}
    /// <summary>
    /// Player еда
    /// </summary>
	public void PlayerFood()
	{
        // The eat button is shown only while AnimalEvents sees food in the trigger, so eating
        // starts only next to food.
        if (eatBtn.activeSelf)
        {
            if (eatf == 0 && attackf == 0)
            {
                animType = AnimType.EAT;
                eatf = eattimer;
            }

        }
	}
    /// <summary>
    /// Player поле UP
    /// </summary>
	public void Up()
	{
		// Uses this component's up axis, not the player object's, to apply a single upward force.
		player.GetComponent<Rigidbody> ().AddForce (transform.up*3000);
	}
    /// <summary>
    /// Player устновка Fly
    /// </summary>
    public void PlayerSetFly(bool b)
    {
        bFly = b;
    }
    /// <summary>
    /// Player установка Swim
    /// </summary>
    public void PlayerSetSwim(bool b)
    {
        swimbool = b;
    }
    /// <summary>
    /// Player поворот
    /// </summary>
    public void PlayerRotateUpd()
    {
        // Only when the stick is nearly centred vertically: a small sideways push counts as IDLE
        // and a larger one as WALK.
        if (eatf == 0 && attackf == 0 && Mathf.Abs(gm.JoyPos.y) < 0.1f)
        {
            if (Mathf.Abs(gm.JoyPos.x) < 0.2f)
            {
                animType = AnimType.IDLE;
            }
            else
            {
                animType = AnimType.WALK;
            }
        }
        if (player.transform.position.y > waterHeight - 0.5f)
        {
            // Above water the turn is time-scaled. At full stick with turnSpeed 2.2 that is 2.2 ×
            // 60 = 132 degrees per second.
            player.transform.Rotate(new Vector3(0, gm.JoyPos.x * turnSpeed * 60f * Time.deltaTime, 0));
            if (gm.JoyPos.x != 0 && animalType == AnimalType.BIRD)
            {
                // The bounds are checked before stepping, so the bank can pass 20 degrees by one
                // frame's step. It tilts against the turn direction.
                if (Mathf.Abs(rotz) < 20)
                {
                    rotz -= Time.deltaTime * rotdz * Mathf.Sign(gm.JoyPos.x);
                }
            }
            else
            {
                // Without bird steering the roll decays by a factor of 1.04 per frame. Non-birds
                // therefore stay near zero roll.
                rotz = rotz / 1.04f;
            }
            if (gm.JoyPos.x != 0 && animalType == AnimalType.BIRD)
            {
                if (Mathf.Abs(rotz2) < 30)
                {
                    rotz2 -= Time.deltaTime * rotdz2 * Mathf.Sign(gm.JoyPos.x);
                }
            }
            else
            {
                rotz2 = rotz2 / 1.1f;
            }
            // Rebuilds the rotation from yaw and roll alone, which clears any pitch physics may
            // have added.
            player.transform.rotation = Quaternion.Euler(0, player.transform.rotation.eulerAngles.y, rotz);
            rottr.rotation = Quaternion.Euler(0, rottr.rotation.eulerAngles.y, rotz2);
        }
        else
        {
            // Underwater the turn is applied per frame without Time.deltaTime, so turn rate
            // follows the frame rate.
            player.transform.Rotate(new Vector3(0, gm.JoyPos.x * turnSpeed, 0));
        }
    }
    /// <summary>
    /// Player летает
    /// </summary>
    public void PlayerFlyUpd()
    {
        if(animalType == AnimalType.BIRD)
        {
            if (bFly)
            {
                // Flight drifts forward at half runSpeed and climbs slowly at 5 percent of it.
                player.transform.Translate(transform.forward * runSpeed * Time.deltaTime * 0.5f);
                player.transform.Translate(Vector3.up * runSpeed * Time.deltaTime*0.05f);
            }
        }
    }
    /// <summary>
    /// Player в воде
    /// </summary>
    public void PlayerSwimUpd()
    {
        if (animalType == AnimalType.FISH || animalType == AnimalType.FISHMAMMAL || animalType == AnimalType.GROUNDWATERANIMAL)
        {
            // oot equals zero only on the frame it wraps, so the air blocks below fire about once
            // every 0.75 s.
            oot += Time.deltaTime;
            if (oot > 0.75f)
            {
                oot = 0;
            }
            if (player.transform.position.y <= waterHeight - 0.5f) // water
            {
                if (oot == 0)
                {
                    // Air drops 2 per tick. From 100 it falls below 20 after 41 ticks, about 31 s,
                    // when the red fades start. Below 0 comes after 51 ticks, about 38 s, and
                    // health then drops 2 per tick.
                    airCurrent -= 2;
                    if (airCurrent < 20)
                    {
                        FadeRedOO.GetComponent<FadeRed>().StartFade();
                        FadeRed.GetComponent<FadeRed>().StartFade();
                    }
                    if(airCurrent < 0)
                    {
                        airCurrent = 0;
                        healthCurrent -= 2;
                    }
                }
                // Swimming pushes forward at runSpeed only while still below the surface line. The
                // flag clears itself on surfacing.
                if (swimbool)
                {
                    if (player.transform.position.y <= waterHeight - 0.5f)
                    {
                        player.transform.Translate(transform.forward * runSpeed * Time.deltaTime);
                    }
                    else
                    {
                        swimbool = false;
                    }
                }
                if (eatf == 0 && attackf == 0)
                {
                    animType = AnimType.RUN;
                }
                // Right after a dive the swim button and air bar stay hidden until tswmt runs
                // down. It starts at 0 on the first dive and at 1 s after surfacing.
                if (!swimBtn.activeSelf)
                {
                    tswmt -= Time.deltaTime;
                    if (tswmt < 0)
                    {
                        tswmt = 0;
                        goBarOO.SetActive(true);
                        swimBtn.SetActive(true);
                    }
                }

            }
            else
            {
                if (oot == 0)
                {
                    // Above water air refills 10 per tick, reaching 100 within about 8 s from
                    // empty.
                    airCurrent += 10;
                    if(airCurrent > 100)
                    {
                        airCurrent = 100;
                    }
                }
                if (swimBtn.activeSelf)
                {
                    tswmt = 1;
                    goBarOO.SetActive(false);
                    swimBtn.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Player двигается
    /// </summary>
    public void PlayerMoveUpd()
    {
        // Speed grows with energy. With 80 energy it is 80 / 16 + 4 = 9, halved to 4.5 for a
        // GROUNDANIMAL.
        runSpeed = (energyCurrent/16.0f) + maxspeed;
        // This check is not part of the bird and else chain below, so ground animals also take the
        // else branch movement.
        if (animalType == (AnimalType.GROUNDANIMAL))
        {
            runSpeed = runSpeed / 2.0f;
            btnUp.SetActive(true);
            AtakaFire.SetActive(false);
            AtakaGRND.SetActive(true);
        }
        if (animalType == (AnimalType.BIRD))
        {
                rbpl.useGravity = false;
                btnUp.SetActive(false);
                AtakaFire.SetActive(true);
                AtakaGRND.SetActive(false);
                // A bird always drifts forward 2 units per second, even with the stick centred.
                player.transform.Translate(transform.forward * 2f * Time.deltaTime);
                if (eatf == 0 && attackf == 0)
                {
                    if (gm.JoyPos.y > 0.6f)
                    {
                        animType = AnimType.RUN;
                    }
                    else if (gm.JoyPos.y > 0.1f)
                    {
                        animType = AnimType.WALK;
                    }
                    // Pushing up climbs at runSpeed scaled by the stick and adds a small forward
                    // push. Pushing down past -0.2 descends, and also sets vertical velocity to
                    // -0.17 runSpeed.
                    if (gm.JoyPos.y > 0f)
                    {
                        player.transform.Translate(Vector3.up * runSpeed * 1f * Time.deltaTime * gm.JoyPos.y);
                        player.transform.Translate(transform.forward * runSpeed * Time.deltaTime * gm.JoyPos.y * 0.2f);
                    }
                    else if (gm.JoyPos.y < -0.2f)
                    {
                        animType = AnimType.RUN;
                        player.transform.Translate(Vector3.down * runSpeed * 1f * Time.deltaTime * -gm.JoyPos.y);
                        rbpl.velocity = new Vector3(rbpl.velocity.x, runSpeed * -0.17f, rbpl.velocity.z);
                        player.transform.Translate(transform.forward * runSpeed * Time.deltaTime * -gm.JoyPos.y * 0.2f);
                    }
                }
            
        
    }
        else
        {
            // Non-birds move only when not eating or attacking. An attack recoil or meal freezes
            // steering for its timer.
            if (eatf == 0 && attackf == 0)
            {
                vel = Vector3.zero;
                if (player.transform.position.y > waterHeight - 0.5f )
                {
                    rbpl.useGravity = true;
                    // Forward uses full speed and backward uses half speed. Stick values between
                    // -0.2 and 0.2 leave the player in place.
                    if (gm.JoyPos.y > 0.2f)
                    {
                        player.transform.Translate(transform.forward * runSpeed * Time.deltaTime * gm.JoyPos.y);
                    }
                    else if (gm.JoyPos.y < -0.2f)
                    {
                        animType = AnimType.WALK;
                        player.transform.Translate(transform.forward * runSpeed * Time.deltaTime * gm.JoyPos.y / 2f);
                    }
                    if (gm.JoyPos.y > 0.6f)
                    {
                        animType = AnimType.RUN;
                    }
                    else if (gm.JoyPos.y > 0.2f || gm.JoyPos.y < -0.2f)
                    {
                        animType = AnimType.WALK;
                    }
                }
                else
                {
                    // Underwater movement waits for the dive delay. Then the stick moves forward
                    // by its size and up or down by its sign, against a constant 2 per second
                    // sink.
                    if (tswmt == 0)
                    {
                        player.transform.Translate(transform.forward * Mathf.Abs(gm.JoyPos.y) * Time.deltaTime * 5f);
                        player.transform.Translate(Vector3.up * runSpeed * gm.JoyPos.y * Time.deltaTime * 1f);
                        player.transform.Translate(Vector3.down * Time.deltaTime * 2f);
                    }
                    rbpl.useGravity = false;
                }
            }
        }
    }
    /// <summary>
    /// Update все для анимации
    /// </summary>
    public void AnimUpd()
    {
        // Centred stick means IDLE unless a meal is running. The attack timer below can still
        // override it.
        if (gm.JoyPos.y == 0 && gm.JoyPos.x == 0 && eatf == 0)
        {
            animType = AnimType.IDLE;
        }
        // The timers are only counted down here. Skipping AnimUpd would leave eating and attacking
        // locked forever.
        eatf -= Time.deltaTime;
		if (eatf < 0) 
		{
			eatf = 0;
		}
		attackf -= Time.deltaTime;
		if (attackf < 0) 
		{
			attackf = 0;
		}
		else
		{
			animType = AnimType.ATTACK;
		}


        
        if (animalType == AnimalType.BIRD)
        {
            // Clip speeds reset to 1 each frame before the state picks a faster rate, so speed-ups
            // never stick.
            foreach (AnimationState as1 in anim)
            {
                as1.speed = 1f;
            }
            // Birds use the fly clip for every state and differ only in speed. WALK starts no new
            // crossfade and keeps the last clip.
            if (animType == AnimType.IDLE)
            {
                anim.CrossFade(sAnimFly);
            }
            else if (animType == AnimType.RUN)
            {
                anim.CrossFade(sAnimFly);
                foreach (AnimationState as1 in anim)
                {
                    as1.speed = 1.3f;
                }
            }
            else if( animType == AnimType.JUMP)
            {
                anim.CrossFade(sAnimFly);
            }
            else if (animType == AnimType.EAT)
            {
                foreach (AnimationState as1 in anim)
                {
                    as1.speed = 2.5f;
                }
                anim.CrossFade(sAnimFly);
            }
            else if (animType == AnimType.ATTACK)
            {
                foreach (AnimationState as1 in anim)
                {
                    as1.speed = 3f;
                } 
                anim.CrossFade(sAnimFly);
            }
            else if(animType == AnimType.WALKBACK)
            {
                
                anim.CrossFade(sAnimFly);
            }

        }
        else if (animalType == AnimalType.FISH)
        {
            foreach (AnimationState as1 in anim)
            {
                as1.speed = 1f;
            }
            if (animType == AnimType.IDLE)
            {
                anim.CrossFade(sAnimSwim);
            }
            else if (animType == AnimType.RUN)
            {
                anim.CrossFade(sAnimSwim);
                foreach (AnimationState as1 in anim)
                {
                    as1.speed = 1.3f;
                }
            }
            else if (animType == AnimType.JUMP)
            {
                anim.CrossFade(sAnimSwim);
            }
            else if (animType == AnimType.EAT)
            {
                foreach (AnimationState as1 in anim)
                {
                    as1.speed = 2.5f;
                }
                anim.CrossFade(sAnimSwim);
            }
            else if (animType == AnimType.ATTACK)
            {
                foreach (AnimationState as1 in anim)
                {
                    as1.speed = 2f;
                } 
                anim.CrossFade(sAnimSwim);
            }
            else if (animType == AnimType.WALKBACK)
            {
              
                anim.CrossFade(sAnimSwim);
            }
          

        }
        else if (animalType == AnimalType.FISHMAMMAL)
        {
            foreach (AnimationState as1 in anim)
            {
                as1.speed = 1f;
            }
            if (animType == AnimType.IDLE)
            {
                anim.CrossFade(sAnimSwim);
            }
            else if (animType == AnimType.RUN)
            {
                anim.CrossFade(sAnimSwim);
                foreach (AnimationState as1 in anim)
                {
                    as1.speed = 1.3f;
                }
            }
            else if (animType == AnimType.JUMP)
            {
                anim.CrossFade(sAnimSwim);
            }
            else if (animType == AnimType.EAT)
            {
                foreach (AnimationState as1 in anim)
                {
                    as1.speed = 2.5f;
                }
                anim.CrossFade(sAnimSwim);
            }
            else if (animType == AnimType.ATTACK)
            {
                foreach (AnimationState as1 in anim)
                {
                    as1.speed = 2f;
                } 
                anim.CrossFade(sAnimSwim);
            }
            else if (animType == AnimType.WALKBACK)
            {
                
                anim.CrossFade(sAnimSwim);
            }
        }
        else
        {
            // Other animals use the swim clip whenever they are below the surface line, whatever
            // the state.
            if (player.transform.position.y <= waterHeight - 0.5f)
            {
                anim.CrossFade(sAnimSwim);
            }
            else if (animType == AnimType.IDLE)
            {
                anim.CrossFade(sAnimIdle);
            }
            else if (animType == AnimType.RUN )
            {
                anim.CrossFade(sAnimRun);
            }
            else if (animType == AnimType.JUMP)
            {
                anim.CrossFade(sAnimJump);
            }
            else if (animType == AnimType.WALK)
            {
                anim.CrossFade(sAnimWalk);
            }
            else if (animType == AnimType.EAT)
            {
                anim.CrossFade(sAnimEat);
            }
            else if (animType == AnimType.ATTACK)
            {
                anim.CrossFade(sAnimAttack);
            }
            else if (animType == AnimType.WALKBACK)
            {
                
                anim.CrossFade(sAnimWalkBack);
            }
        }
        // A positive count on the ground object overrides every earlier choice with the swim clip.
        if(ground.count > 0 )
        {
            anim.CrossFade(sAnimSwim);
        }
    }
    /// <summary>
    /// События животных 
    /// </summary>
	public void AnimalEvents()
	{
        // Both the tag and a live object are required. Unity reports a destroyed object as null,
        // so eaten food stops matching on later frames.
        if (PTC.coltag == "food" && PTC.colobj != null)
        {
            eatBtn.SetActive(true);
            // Food is taken only while a started meal still has more than 0.2 s left.
            if (eatf > 0.2f)
            {
                // Gains here are not capped against the maximums in this method.
                healthCurrent += 8;
                energyCurrent += 8;
                foodCurrent += 10;
                if (PTC.colobj.name == "BotFish")
                {
                    counterFish++;
                }
                // Every meal gives 20 XP. Only objects named BotFish also count toward
                // counterFish.
                gm.playerInfo.XP += 20;
                Destroy(PTC.colobj);
                eatBtn.SetActive(false);
                SoundPlay("soundEat");
            }
        }
        else
        {
            eatBtn.SetActive(false);
        }
	}

    /// <summary>
    /// События UPDETE для Статов
    /// </summary>
    void UpdateStats()
    {
        // The forward trigger gets its original scale back every frame. Once per second its depth
        // is flattened to 0.01 for a single frame.
        trForward.localScale = trforlocalscale;
        trft += Time.deltaTime;
        if (trft > 1)
        {
            trft = 0;
            trForward.localScale = new Vector3(trforlocalscale.x, trforlocalscale.y, 0.01f);
        }
        // The evolve sliders are forced to the maximums each frame, overriding any values set
        // elsewhere.
        barEnergyE.value = energyMax;
        barHealthE.value = healthMax;
        t += Time.deltaTime;
        // Only birds regenerate on this 2 s tick. They gain 1 health, and lose 1 energy in flight
        // or gain 4 otherwise.
        if (t > 2) // update each 2 sec
        {
            t = 0;
            if (animalType == AnimalType.BIRD)
            {
                healthCurrent += 1;
              if (bFly)
                {
                    energyCurrent -= 1;
                }
                else
                {
                    energyCurrent += 4;
                }
            }
            if (foodCurrent <= 0 )
            {
                foodCurrent = 0;
            }
        }
        tenergy += Time.deltaTime;
        if (gm.JoyPos.y == 0 && gm.JoyPos.x == 0)
        {
            // With the stick centred, every 0.15 s a ground animal gains 2 energy. Every type is
            // then capped at energyMax.
            if (tenergy > 0.15f)
            {
                tenergy = 0;
                if (animalType == AnimalType.GROUNDANIMAL)
                {
                    energyCurrent += 2;
                }
                if (energyCurrent >= energyMax)
                {
                    energyCurrent = energyMax;
                }
            }
        }
        else
        {
            // Pushing forward past 0.5 costs 1 energy every 0.3 s, floored at 0. Other stick
            // positions let tenergy keep growing, so the next qualifying tick fires at once.
            if (gm.JoyPos.y > 0.5f)
            {
                if (tenergy > 0.30f)
                {
                    tenergy = 0;
                    energyCurrent -= 1;
                    if (energyCurrent <= 0)
                    {
                        energyCurrent = 0;
                    }
                }
            }
        }
        // Copies the int stats into the bars. Win saves from the bars, so this must run before the
        // mission check.
        barHealth.SetCurrent(healthCurrent);
        barEnergy.SetCurrent(energyCurrent);
        barFood.SetCurrent(foodCurrent);
        barOO.SetCurrent(airCurrent);
        counterXP.text = gm.playerInfo.XP.ToString();
        counterXP1.text = gm.playerInfo.XP.ToString("0");
        counterLEVEL.text = gm.playerInfo.PLEVEL.ToString();
        // The joystick background is invisible while the stick is centred and faint while it is in
        // use.
        if (gm.JoyPos.x == 0 && gm.JoyPos.y == 0)
        {
            joyGUI.color = new Color(1f, 1f, 1f, 0);
        }
        else
        {
            joyGUI.color = new Color(1f, 1f, 1f, 0.1f);
        }
        evolveXP.text = "" + gm.playerInfo.XP.ToString();
    }
    /// <summary>
    /// Update для Дебага
    /// </summary>
    void UpdateDebug()
    {
    
    }
	/// <summary>
	/// Awake
	/// </summary>
	void Awake () 
    {
		// Mission loading comes second and replaces the GameManager reference LoadPlayer found by
		// name.
		LoadPlayer ();
        LoadMission();
	}
	
	/// <summary>
	/// Start
	/// </summary>
	void Start () 
    {
    }
    void Update()
    {
    }
	/// <summary>
	/// LateUpdate
	/// </summary>
	void LateUpdate () 
    {
        // Если состояние игры в "Play"
        if(gm.gameState == GameManager.GameState.Play)
        {
            // Order matters. The stick is read first, movement sets animType before AnimUpd, and
            // the mission check sees this frame's stats.
            gm.JoyUpdate();                 // Обновление позции JoyStick.
            UpdateStats();                  // Обновление Статов.
            AnimalEvents();                 // Обработка событий животных.
            UpdateMovement();               // Обновление передвижения.
            AnimUpd();                      // Обновление анимации.
            UpdateMissionCheck();           // Обновление выполнения миссий.
            UpdateDebug();
            TargetUpd();
            // Holds the player at a height of at least 48 after all movement.
            if(player.transform.position.y < 48)
            {
                player.transform.position = new Vector3(player.transform.position.x, 48, player.transform.position.z);
            }
            // The camera follows last, so it tracks the clamped position.
            smth.CUpdate();
        }
		
	}
}
