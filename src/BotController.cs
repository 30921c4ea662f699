/*
 * Drives one wandering animal, human or wizard bot. Awake works out the bot kind from the object
 * name, squares the follow and attack distances and plays a starting clip. Update then moves the
 * bot along a randomly curving path, chases and bites the player once it has been hurt, and
 * handles death rewards and despawn. ChangeState turns a state value into a clip or, for birds,
 * into a playback speed, and Update calls it on random frames and from the chase logic. The wizard
 * kind is handled by its own block, which only turns it to the player and casts on a cooldown.
 * Shared game data comes through the GameManager object: its GameManager component holds the
 * player, game state and XP, and its PlayerController holds health, energy, kill counters and
 * sounds.
 */
using System;
using UnityEngine;

public class BotController : MonoBehaviour {
   public  bool iscompan;
   public  bool isFish;
   public  bool isBird;
   public  bool isWiz;
   /// <summary>
   /// Set from the object name in Awake when the name matches; the numbers agree with the private
   /// kind constants below.
   /// </summary>
   public  int  botType; // 1 - crocodile, 2 - hippo, 3 - rhino, 4 - zebra, 5 - fem, 6 - male, 8 - wiz

    /// <summary>
    /// Entered as a plain distance in the Inspector but squared in Awake, so at run time it is
    /// compared with squared distances.
    /// </summary>
    public  float distToFollow; // расстояние до игрока за которым бежит бот
    /// <summary>
    /// Also squared in Awake; used for the idle, slow-down, bite and walk thresholds in Update.
    /// </summary>
    public  float distToAttack; // расстояние атаки до игрока
    /// <summary>
    /// Base speed factor: Update moves the bot by five times this per second when running and three
    /// times when walking, e.g. 2 gives 10 and 6 units per second.
    /// </summary>
    public  float   speedAnimal; // скорость(живота) бега 
    public int  healthCurrent;
    public int   healthMax;
    /// <summary>
    /// Becomes true in Update once health drops below healthMax; only an aggressive bot chases and
    /// bites, and touching a BotBorder trigger clears it.
    /// </summary>
    public  bool    agressive;
    /// <summary>
    /// Holds one of the state constants below; Update reads it to decide between running, walking
    /// or standing still.
    /// </summary>
    public  int     state;

    public  GameObject  head;   // голова(животного)

   /// <summary>
   /// State values. The random roll in Update selects only run or walk; idle and attack are set by
   /// the chase logic.
   /// </summary>
   private const int    AIDLE               = 0;
   private const int    ARUN                = 1;
   private const int    AWALK               = 2;
   private const int    AATTACK             = 7;

   private const int    CROCODILE           = 1;
   private const int    HIPPO               = 2;
   private const int    RHINO               = 3;
   private const int    ZEBRA               = 4;
   private const int    FEM                 = 5;
   private const int    MALE                = 6;
   private const int    WIZ                 = 8;

   private const int    DISTTODESTROYSQR    = 14400;
   /// <summary>
   /// Seconds a dead bot stays in the scene before Update destroys it, counted only while the game
   /// is in the Play state.
   /// </summary>
   private const    float    DEADTIMER = 30;

   private int          tmp_s;   // временная переменная states

   private float        dedtimer;    // таймер каникулы животного после смерти до деспавна
   /// <summary>
   /// Current speed factor; it equals speedAnimal except near the player during a chase, where
   /// Update cuts it to a quarter.
   /// </summary>
   private float        runSpeed;    // скорость бега
   /// <summary>
   /// Yaw change in degrees per second, redrawn whenever ChangeState enters run or walk, so the bot
   /// moves in circles of random size and direction.
   /// </summary>
   private float        turnSpeed;

    /// <summary>
    /// Once true the bot stops moving and only counts down dedtimer; set by death in Update or by a
    /// DeadForAnimal trigger.
    /// </summary>
    public  bool        isded;

    private Animation   anim;

    /// <summary>
    /// Reverses movement along forward; during a chase the bot is also turned 180 degrees, so it
    /// faces away but still closes in on the player.
    /// </summary>
    public  bool    moveback;
    public  GameObject StrelkaB;

    public  Transform FCKDragon;

    public  float dist;
    public  GameObject ElecktricMagic;
    /// <summary>
    /// Wizard cast cooldown in seconds; reset to 5 after each cast and to 100 on death.
    /// </summary>
    public  float   time;

    public  Vector3 DragonLook;

   private bool        rt;

   private GameManager  gm;

   private Vector3  tv;
   /// <summary>
   /// Last chase rotation; OnTriggerEnter also uses it to hold the rotation before turning around.
   /// </summary>
   private Quaternion   tq;

   private bool     fly;

   /// <summary>
   /// Squared 3D distance to the player, compared against the squared follow and attack distances.
   /// </summary>
   private float   ddd;
   private float   dddxy;

   private Transform   trPlayer;
   private Transform   trThis;

   /// <summary>
   /// PlayerController found on the GameManager object; it takes damage, energy, kill counts and
   /// sound requests.
   /// </summary>
   private PlayerController plc;


   /// <summary>
   /// Needs a scene object named GameManager that carries both a GameManager and a
   /// PlayerController, with gm.PL already set.
   /// </summary>
   void Awake() {
      runSpeed = speedAnimal;
      gm = GameObject.Find("GameManager").GetComponent<GameManager>();
       trPlayer = gm.PL.transform;
      trThis = transform;

      plc = GameObject.Find("GameManager").GetComponent<PlayerController>();

      dedtimer = DEADTIMER;

      healthCurrent = healthMax;

      // Squaring lets Update compare against sqrMagnitude without square roots; e.g. a follow
      // distance of 10 becomes 100.
      distToFollow *= distToFollow;
      distToAttack *= distToAttack;

      // Requires a Rigidbody on the same object; with gravity off, birds and fish keep their
      // height.
      if(isBird || isFish) {
          GetComponent<Rigidbody>().useGravity = false;
      }

       // Names with and without the (Clone) suffix are listed so both scene-placed and
       // instantiated copies match; an unmatched name keeps the botType set in the Inspector.
       if (name == "BotCrocodile" || name == "BotCrocodile(Clone)")
           botType = CROCODILE;
       else if (name == "BotHippo" || name == "BotHippo(Clone)")
           botType = HIPPO;
       else if (name == "BotRhino" || name == "BotRhino(Clone)")
           botType = RHINO;
       else if (name == "BotZebra" || name == "BotZebra(Clone)")
           botType = ZEBRA;
       else if (name == "BotFemale" || name == "BotFemale(Clone)" ||
        name == "BotFemale 1" || name == "BotFemale 1(Clone)" ||
        name == "BotFemale 2" || name == "BotFemale 2(Clone)" ||
        name == "BotFemale 3" || name == "BotFemale 3(Clone)" || 
        name == "BotFemale 4" || name == "BotFemale 4(Clone)" ||
        name == "BotFemale 5" || name == "BotFemale 5(Clone)" ||
        name == "BotFemale 6" || name == "BotFemale 6(Clone)" ||
        name == "BotFemale 7" || name == "BotFemale 7(Clone)"
           )
           botType = FEM;
        else if (name == "BotMale" || name == "BotMale(Clone)" ||
       name == "BotMale 1" || name == "BotMale 1(Clone)" ||
       name == "BotMale 2" || name == "BotMale 2(Clone)" ||
       name == "BotMale 3" || name == "BotMale 3(Clone)" ||
       name == "BotMale 4" || name == "BotMale 4(Clone)" ||
       name == "BotMale 5" || name == "BotMale 5(Clone)" ||
       name == "BotMale 6" || name == "BotMale 6(Clone)"
           )
           botType = MALE;
        else if (name == "Monk3" )
            botType = WIZ;

        anim = GetComponent<Animation>();

      // The wizard kind and any unmatched type get no starting clip here.
      switch(botType) {

         case CROCODILE :
            anim.Play("run");
            break;

         case HIPPO :
            anim.Play("run");
            break;

         case RHINO :
            anim.Play("run");
            break;

         case ZEBRA :
            anim.Play("galop");
            break;

         case FEM:
            anim.Play("run");
            break;

         case MALE:
            anim.Play("run");
            break;
      }

   }


   /// <summary>
   /// Resets a re-enabled bot to running without going through ChangeState, so turnSpeed keeps its
   /// earlier value; anim is already set because Unity calls Awake before the first OnEnable.
   /// </summary>
   void OnEnable() {
      state = ARUN;

      switch(botType) {

         case CROCODILE :
            anim.Play("run");
            break;

         case HIPPO :
            anim.Play("run");
            break;

         case RHINO :
            anim.Play("run");
            break;

         case ZEBRA :
            anim.Play("galop");
            break;

         case FEM :
            anim.Play("run");
            break;

         case MALE :
            anim.Play("run");
            break;
      }
   }


   /// <summary>
   /// Stores the new state and shows it: birds keep their current clip and only change the playback
   /// speed of every animation state, while other bots play a clip chosen by kind and state.
   /// </summary>
   private void ChangeState(int a) {

      state = a;

        if(isBird) {

            switch(state) {

                case AIDLE:

                    // Bird speeds: 1.3 for idle, 1 for run, 1.7 for walk and 1 for attack.
                    foreach(AnimationState s in anim) {
                        s.speed = 1.3f;
                    }
                    break;
                case ARUN:

                    foreach(AnimationState s in anim) {
                        s.speed = 1f;
                    }
                    break;

                case AWALK:

                    foreach(AnimationState s in anim) {
                        s.speed = 1.7f;
                    }
                    break;

                case AATTACK:

                    foreach(AnimationState s in anim) {
                        s.speed = 1;
                    }
                    break;
            }
        }
        else {

            switch(state) {

                case AIDLE:

                    switch(botType) {

                        case CROCODILE:
                            anim.Play("idleStand");
                            break;

                        case HIPPO:
                            anim.Play("idle1");
                            break;

                        case RHINO:
                            anim.Play("idleBreathe");
                            break;

                        case ZEBRA:
                            anim.Play("idleBreathe");
                            break;

                        // Female bots play run in every state, including idle and attack.
                        case FEM:
                            anim.Play("run");
                            break;

                        case MALE:
                            anim.Play("idle");
                            break;
                    }

                    break;

                case ARUN:

                    // Random.Range with int bounds excludes the upper bound, so the turn rate is a
                    // whole number from -35 to 34 degrees per second.
                    turnSpeed = UnityEngine.Random.Range(-35,35);

                    switch(botType) {

                        case CROCODILE :
                            anim.Play("run");
                            break;

                        case HIPPO :
                            anim.Play("run");
                            break;

                        case RHINO :
                            anim.Play("run");
                            break;

                        case ZEBRA :
                            anim.Play("galop");
                            break;

                        case FEM:
                            anim.Play("run");
                            break;

                        case MALE:
                            anim.Play("run");
                            break;
                    }

                    break;

                case AWALK:

                    turnSpeed = UnityEngine.Random.Range(-35,35);

                    switch(botType) {

                        case CROCODILE :
                            anim.Play("walk");
                            break;

                        case HIPPO :
                            anim.Play("walk");
                            break;

                        case RHINO :
                            anim.Play("walk");
                            break;

                        case ZEBRA :
                            anim.Play("walk");
                            break;

                        case FEM:
                            anim.Play("run");
                            break;

                        case MALE:
                            anim.Play("walk1");
                            break;
                    }

                    break;

                case AATTACK:

                    switch(botType) {

                        case CROCODILE :
                            anim.Play("biteLow");
                            break;

                        case HIPPO :
                            anim.Play("bite");
                            break;

                        case RHINO :
                            anim.Play("simpleAttack");
                            break;

                        case ZEBRA :
                            anim.Play("getHit");
                            break;

                        case FEM:
                            anim.Play("run");
                            break;

                        case MALE:
                            anim.Play("attack1");
                            break;
                    }

                    break;
            }
        }
      
   }


   /// <summary>
   /// Runs the wizard block whatever the game state. Then, only in the Play state and for
   /// non-wizards, it runs either the live behaviour or the despawn countdown of a dead bot.
   /// </summary>
   void Update() {

       if(isWiz && !isded) {

            // Turns to face the object named Player, then keeps only the yaw so the wizard stays
            // upright.
            FCKDragon = GameObject.Find("Player").transform;
            transform.LookAt(FCKDragon);
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

            dist = (FCKDragon.position - transform.position).magnitude;

            // The cooldown counts down and stops at zero; a cast needs the player within 60 units
            // and a spent cooldown, then restarts it at 5 seconds.
            time -= Time.deltaTime;
            if(time <= 0) {
                time = 0;
            }
            if(dist <= 60 && time <= 0)
            {
                    Instantiate(ElecktricMagic ,transform.position + new Vector3(0 , 1 , 0),transform.rotation);
                    anim.Play("cast");
                time = 5;
            }
            // Wizard death gives 20 XP and 10 energy and retags the body as food; isded stops this
            // block on later frames.
            if(healthCurrent <= 0) {
                    time = 100;
                    isded = true;

                    gm.playerInfo.XP += 20;
                    anim.Play("die");
                    plc.SoundPlay("soundMaleDeath");

                    gameObject.tag = "food";
                    plc.energyCurrent += 10;
            } 
        }


       if(gm.gameState == GameManager.GameState.Play && !isWiz) {

      if(!isded) {
         if(healthCurrent > 0) {
            // Any damage makes the bot aggressive, and it stays so until a BotBorder trigger
            // resets healthMax.
            if(healthCurrent < healthMax) {
               agressive = true;
            }
               // плавание по кругу и гусеницы по кругу
            if(state == ARUN) {
               // Free roaming: yaw turns by turnSpeed per second while the bot moves along forward
               // at five times runSpeed per second.
               transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime,0);
               if(!moveback) {
                  transform.position += transform.forward * runSpeed * 5f* Time.deltaTime;
               }
               else {
                  transform.position -= transform.forward * runSpeed * 5f* Time.deltaTime;
               }
            }
            else if(state == AWALK) {
               // Walking uses the same curve at three times runSpeed, e.g. 6 units per second for
               // speedAnimal 2.
               transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime,0);
               if(!moveback) {
                  transform.position += transform.forward * runSpeed * 3f* Time.deltaTime;
               }
               else {
                  transform.position -= transform.forward * runSpeed * 3f* Time.deltaTime;
               }
            }

            // Every 12th frame a value from 1 to 79 is drawn; 1 switches to run and 2 to walk, so
            // each check changes state with a chance of 2 in 79 and otherwise keeps it.
            if(Time.frameCount % 12 == 0) {
               tmp_s = UnityEngine.Random.Range(1,80);

               if(tmp_s == AIDLE) {
                  ChangeState(AIDLE);
               }
               else if(tmp_s == ARUN) {
                  ChangeState(ARUN);
               }
               else if(tmp_s == AWALK) {
                  ChangeState(AWALK);
               }
            }

            // Only bots tagged Animal follow and attack; the tag is checked each frame because
            // death changes it to food for several kinds.
            if(gameObject.CompareTag("Animal")) {
               ddd = (trThis.position - trPlayer.position).sqrMagnitude;
                    dddxy = (new Vector3(trThis.position.x , 0 , trThis.position.z) - new Vector3(trPlayer.position.x , 0 , trPlayer.position.z)).sqrMagnitude;

               // Scene-view debug lines for the follow and attack radii; the square root undoes
               // the squaring done in Awake.
               Debug.DrawLine (transform.position, transform.position + transform.forward * Mathf.Sqrt(distToFollow), Color.green);
               Debug.DrawLine (transform.position + new Vector3(0,1,0), transform.position + transform.forward * Mathf.Sqrt(distToAttack), Color.red);
               
                    // The chase needs the player inside the follow radius, less than 1.6 units
                    // apart in height, and an aggressive bot; every other case restores full
                    // speed.
                    if(ddd < distToFollow) {
                        tv = trThis.position;
                        // отдаление/-преследование по y
                        if (Mathf.Abs(tv.y - trPlayer.position.y) < 1.6f && agressive) {

                            // бег до игрока
                            runSpeed = speedAnimal;
                            transform.rotation = Quaternion.Euler(0,tq.eulerAngles.y,0);
                            // Aims straight at the player; the next lines keep only the yaw of
                            // that rotation, adding 180 degrees when moveback is set.
                            transform.rotation = Quaternion.LookRotation(gm.PL.transform.position - transform.position, Vector3.up);
                            tq = transform.rotation;

                            if(!moveback) {
                                transform.rotation = Quaternion.Euler(0,tq.eulerAngles.y,0);
                            }
                            else {
                                transform.rotation = Quaternion.Euler(0,tq.eulerAngles.y + 180,0);
                            }

                            // атака с близкой дистанции
                            if (ddd < distToAttack * 0.75f) {
                                // Inside 0.75 of the squared attack distance, about 0.87 of the
                                // linear one, the bot switches to idle.
                                ChangeState(AIDLE);
                            }

                            // Attack roll every 10th frame: a draw of 0 from 0 to 7 is a 1-in-8
                            // bite chance, and the bite only lands if the head object is within
                            // attack range, e.g. closer than 4 units for distToAttack 4, stored as
                            // 16.
                            if (Time.frameCount % 10 == 0) {
                                tmp_s = UnityEngine.Random.Range(0, 8);
                                if (tmp_s == 0){
                                    tv = head.transform.position - trPlayer.position;
                                    if (tv.sqrMagnitude < distToAttack){
                                        // A bite takes 3 health, flashes the FadeRed overlay,
                                        // which must exist in the scene, plays a sound for each
                                        // kind except female, and shows the attack clip.
                                        plc.healthCurrent -= 3;
                                        GameObject.Find("FadeRed").GetComponent<FadeRed>().StartFade();

                                        if(botType == CROCODILE) {
                                            plc.SoundPlay("soundCrocodileAttack");
                                        }
                                        else if(botType == HIPPO) {
                                            plc.SoundPlay("soundHippoAttack");
                                        }
                                        else if(botType == RHINO) {
                                            plc.SoundPlay("soundRhinoAttack");
                                        }
                                        else if(botType == ZEBRA) {
                                            plc.SoundPlay("soundZebraAttack");
                                        }
                                        else if(botType == MALE) {
                                            plc.SoundPlay("soundMaleAttack");
                                        }

                                        ChangeState(AATTACK);
                                    }
                                }
                                else if (tmp_s == 1 && ddd < distToAttack*2){
                                    // A draw of 1 within twice the squared attack distance, about
                                    // 1.41 times the linear range (about 5.66 units for 4),
                                    // switches to walking.
                                    ChangeState(AWALK);
                                }

                                // Beyond that range each roll frame puts the bot back into
                                // running.
                                if (ddd > distToAttack * 2){
                                    ChangeState(ARUN);
                                }
                            }

                            // замедление, если рядом.
                            if(ddd<distToAttack*0.75f) {
                                // Close to the player the bot moves at a quarter of its base
                                // speed.
                                runSpeed = speedAnimal / 4f;
                            }
                            else {
                                runSpeed = speedAnimal;
                            }
                        }
                        else {
                            runSpeed = speedAnimal;
                        }
                    }
                    else {
                        runSpeed = speedAnimal;
                    }
                }
                else if(gameObject.CompareTag("food")) {
                    // Food bodies more than 9000 squared units, roughly 95 units, from the player
                    // are destroyed.
                    ddd = (trThis.position - trPlayer.position).sqrMagnitude;
                    if (ddd > 9000) {
                  Destroy(gameObject);
               }
               runSpeed = speedAnimal;
            }
         }
         else {

                // At zero or less health, bots tagged Comp are left alone. Any other bot sets
                // isded, and each of the six kinds adds a kill count and 20 XP. Hippo, zebra,
                // female and male bodies become food; females give 5 energy and males 10, and both
                // hide StrelkaB, which must be assigned for them.
                if(!gameObject.CompareTag("Comp")) {
                    isded = true;
                    if(botType == CROCODILE) {
                        plc.counterCrocodile++;
                        gm.playerInfo.XP += 20;
                        anim.Play("death");
                        plc.SoundPlay("soundCrocodileDeath");
                    }
                    else if(botType == HIPPO) {
                        plc.counterHippo++;
                        gm.playerInfo.XP += 20;
                        anim.Play("death");
                        gameObject.tag = "food";
                        plc.SoundPlay("soundHippoDeath");
                    }
                    else if(botType == RHINO) {
                        plc.counterRhino++;
                        gm.playerInfo.XP += 20;
                        anim.Play("death");
                        plc.SoundPlay("soundRhinoDeath");
                    }
                    else if(botType == ZEBRA) {
                        plc.counterZebra++;
                        gm.playerInfo.XP += 20;
                        anim.Play("death");
                        gameObject.tag = "food";
                        plc.SoundPlay("soundZebraDeath");
                    }
                    else if(botType == FEM) {
                        plc.counterFem++;
                        gm.playerInfo.XP += 20;
                        anim.Play("die");
                        plc.SoundPlay("soundFemDeath");

                        gameObject.tag = "food";
                        plc.energyCurrent += 5;

                        StrelkaB.SetActive(false);
                    }
                    else if(botType == MALE) {
                        plc.counterMale++;
                        gm.playerInfo.XP += 20;
                        anim.Play("die");
                        plc.SoundPlay("soundMaleDeath");

                        gameObject.tag = "food";
                        plc.energyCurrent += 10;

                        StrelkaB.SetActive(false);
                    }

                }
            }
        }
        else {

         // Despawn countdown: 30 seconds after a normal death and 3 after a DeadForAnimal trigger;
         // it pauses outside the Play state because this branch sits inside that check.
         dedtimer -= Time.deltaTime;

         if(dedtimer < 0) {
            Destroy(gameObject);
         }
        }
      }
   }


   /// <summary>
   /// A living bot not tagged food that hits a BotBorder turns around and calms down. A
   /// DeadForAnimal trigger kills any bot at once with a 3 second despawn.
   /// </summary>
   void OnTriggerEnter(Collider col) {

      if(!gameObject.CompareTag("food")) {
         if(col.gameObject.CompareTag("BotBorder")) {
            tq = transform.rotation;
            transform.rotation = Quaternion.Euler(0,tq.eulerAngles.y + 180,0);
            // Setting healthMax to the current health stops the damage check in Update from making
            // the bot aggressive again until it is hurt once more; its health bar then shows full.
            healthMax = healthCurrent;
            agressive = false;
         }
      }

      if(col.gameObject.CompareTag("DeadForAnimal")) {
         isded = true;
         dedtimer = 3;
      }
   }
}
