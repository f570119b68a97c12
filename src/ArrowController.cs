/*
 * Tracks one fired arrow. It turns hits reported by its hit detector into score, extra arrows,
 * power-up triggers and player tallies, and after a short flight it settles combo bonuses and
 * removes itself. BowController adds this component to each new arrow, clears isKinematic and
 * calls launch. ArrowHitController then passes each hit Fruit to registerFruitHit while state is
 * true. Update does nothing until launch sets canFly, and it settles once count reaches 0.5.
 * Results go into static PlayerData and GameData fields and into Persistent instances such as the
 * bow, the object pool and the freeze handler.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour {
    public bool  canFly;
    public Rigidbody2D rigidbdy;
    /// <summary>
    /// Per-arrow counts of each fruit kind. Only Watermelon and Cocunut are read, for the
    /// single-arrow double-hit tallies in Update.
    /// </summary>
    public int Apple;
    public int Banana;
    public int Cocunut;
    public int Dragonfruit;
    public int Kewi;
    public int Orange;
    public int Pineapple;
    public int Watermelon;
    /// <summary>
    /// Counts ordinary fruit hit by this arrow. Power-ups and tomatoes never raise it, so they
    /// never count toward a multi-hit.
    /// </summary>
    public int totalFruitHit;
    private float age = 3;
    bool hit;
    Vector2 direction;

    Vector2 lastHitFruitData;
    /// <summary>
    /// Scaled flight time since launch. Time.deltaTime shrinks with Time.timeScale, so under
    /// freeze's 0.6 the 0.5 limit takes about 0.83 real seconds.
    /// </summary>
    public float count;
    /// <summary>
    /// Hit-registration switch read by ArrowHitController. It starts false, so an arrow still
    /// sitting on the bow ignores anything its ray crosses.
    /// </summary>
    internal bool state;

    /// <summary>
    /// Pooled or re-enabled arrows stay parked until launch is called.
    /// </summary>
    void OnEnable(){
        canFly = false;
    }

	// Use this for initialization
	void Start () {
        getAllReferencesANDInitialise ();
    }

    void getAllReferencesANDInitialise(){
        // launch and BowController's lastInitBeforeLaunch both use rigidbdy, so Start must have
        // run on this component before the arrow is fired.
        rigidbdy = GetComponent<Rigidbody2D>();
        // Kinematic until launch so the arrow sits on the bow without falling; the bow clears this
        // just before calling launch.
        rigidbdy.isKinematic = true;
    }

    public void launch(Vector2 velocityAsParam,Transform launchPosition){

        canFly = true;
        // The vector is not normalized, so its length sets the speed: (2, 1) with ArrowSpeed 10
        // gives a velocity of (20, 10). The raw vector is kept in direction so freeze mode can
        // rebuild the velocity every frame.
        rigidbdy.velocity = new Vector2(velocityAsParam.x * GameData.ArrowSpeed,velocityAsParam.y * GameData.ArrowSpeed);
        direction = velocityAsParam;
        state = true;
    }
	
	// Update is called once per frame
	void Update () {

        if (!canFly)
        {
            return;
        }

        if (GameData.freezeMode)
        {
            // Writing velocity every frame discards whatever physics changed since the last frame,
            // so the arrow holds its launch direction. Freeze sets ArrowSpeed to
            // Arrow_FreezeModeSpeed, so both axes then use the freeze speed.
            rigidbdy.velocity = new Vector2(direction.x * GameData.ArrowSpeed, direction.y * GameData.Arrow_FreezeModeSpeed);
        }

        age -= Time.deltaTime;
        count += Time.deltaTime;
        if (count >= 0.5)
        {

            // A multi-hit of 2 or more fruit earns one extra arrow and a bonus of fruithitpoints
            // per fruit, on top of the fruithitpoints each hit already gave.
            if (totalFruitHit >= 2)
            {
                Persistent<BowController>.Instance.incrementArrow(1);
                Persistent<ObjectClassPool>.Instance.createMUltipleHitFruit(lastHitFruitData, totalFruitHit);

                // The 2X counter rises for any multi-hit of two or more; 3X, 4X and 5X count exact
                // hits.
                PlayerData.fruitCombo2X++;
                if (totalFruitHit == 3)
                {
                    PlayerData.fruitCombo3X++;
                }
                if (totalFruitHit == 4)
                {
                    PlayerData.fruitCombo4X++;
                }
                if (totalFruitHit == 5)
                {
                    PlayerData.fruitCombo5X++;
                }

                // Worked example: three fruit with fruithitpoints 10 earned 30 on hit, this adds
                // another 30 for 60 in all, and fruitCombo2X and fruitCombo3X each rise by one.
                PlayerData._currentSessionScore += GameData.fruithitpoints * totalFruitHit;

                totalFruitHit = 0;

            }

            // Two or more watermelons (or coconuts below) from one arrow bump a separate tally;
            // this runs whether or not the multi-hit branch did.
            if(Watermelon>1)
            {
                PlayerData.watermelon2XsingleArrow++;
            }

            if (Cocunut>1)
            {
                PlayerData.coconut2XsingleArrow++;
            }

            // Destroy takes effect at the end of the frame, so deactivating at once stops this
            // arrow and its child hit detector from acting again before then.
            Destroy(gameObject);
            gameObject.SetActive(false);
        }
    }
    private void createMUltipleHitFruit(string comment){
        
    }
    /// <summary>
    /// Dispatches on the exact name of the hit object in two chains, power-ups first and then
    /// ordinary fruit. Because the names differ, at most one branch runs, and a name matching
    /// neither only updates lastHitFruitData.
    /// </summary>
    public void registerFruitHit(Fruit item,Collider2D collide){

        // Recorded before dispatch, so even a tomato or unmatched hit moves the spawn point of the
        // multi-hit effect.
        lastHitFruitData = new Vector2(collide.transform.position.x,collide.transform.position.y);

        // Most power-ups add fruithitpoints but never totalFruitHit, and the bonus arrow also adds
        // three arrows. This branch and the freeze raise totalhitfruit, while the inflator and
        // laser raise totalFruitHitinaGamePlay instead.
        if (item.name == "prefabs/FruitsPrefab/BonusArrow")
        {
            PlayerData.totalhitfruit++;
            PlayerData.hitarrow++;
            PlayerData._currentSessionScore += GameData.fruithitpoints;
            Persistent<BowController>.Instance.incrementArrow(3);
            Persistent<ObjectClassPool>.Instance.createDeflectorSplash(gameObject.transform, collide.transform.position.x, collide.transform.position.y);

        }
        else if (item.name == "prefabs/FruitsPrefab/Freeze")
        {
           
            PlayerData.totalhitfruit++;
            PlayerData.hitfreeze++;
            PlayerData._currentSessionScore += GameData.fruithitpoints;
            // Score and counters are added even if a freeze is already running; turnOnFreezmode
            // itself ignores calls outside "loop" or during an active freeze.
            Persistent<Freeze>.Instance.turnOnFreezmode();
            Persistent<ObjectClassPool>.Instance.createFreezSplash(gameObject.transform, collide.transform.position.x, collide.transform.position.y);

           
        }
        else if (item.name == "prefabs/FruitsPrefab/Tomato")
        {

            // The tomato scores nothing and vibrates the device, and returning here skips the
            // fruit chain below.
            Persistent<achivemnt>.Instance.tomato++;

            PlayerData.totalFruitHitinaGamePlay++;
            Persistent<TomatoSplash>.Instance.turnOnTomatoSplash(0);

            Handheld.Vibrate();
            return;
        }

        else if (item.name == "prefabs/FruitsPrefab/inflator")
        {
            Persistent<achivemnt>.Instance.inflate++;

            PlayerData.totalFruitHitinaGamePlay++;
            PlayerData._currentSessionScore += GameData.fruithitpoints;
            Persistent<ObjectClassPool>.Instance.createInflatorSplash(gameObject.transform, collide.transform.position.x, collide.transform.position.y);
            PlayerData.hitinflator++;

            
            // The duration comes from indexing inflator_powerup_duration with the player's
            // inflator_powerup_stat, so the stat must be a valid index into that array.
            Persistent<ObjectClassPool>.Instance.turnOnInflatorEffect(PowerUpsData.inflator_powerup_duration[PlayerData.inflator_powerup_stat]);
        }
        else if (item.name == "prefabs/FruitsPrefab/Laser")
        {
            Debug.Log("laserclicked");
            PlayerData.hitlaser++;
            Persistent<achivemnt>.Instance.laser++;
            PlayerData.totalFruitHitinaGamePlay++;
            PlayerData._currentSessionScore += GameData.fruithitpoints;
            Persistent<ObjectClassPool>.Instance.createLaserSplash(gameObject.transform, collide.transform.position.x, collide.transform.position.y);
            Persistent<Laser>.Instance.turnOnLaser();
            Persistent<ObjectClassPool>.Instance.laserModeIsOnScreen = true;
        }

        // Each of the eight fruit branches makes the same five updates in varying order:
        // fruithitpoints to the score, totalFruitHitinaGamePlay, the per-arrow and PlayerData
        // counts for that fruit, and totalFruitHit. Each also spawns its particle effect at the
        // hit point.
        if (item.name == "prefabs/FruitsPrefab/Apple")
        {
            PlayerData._currentSessionScore += GameData.fruithitpoints;
            PlayerData.totalFruitHitinaGamePlay++;
            Persistent<ObjectClassPool>.Instance.createAppleParticleEffects(gameObject.transform, collide.transform.position.x, collide.transform.position.y);
            Apple++;
            PlayerData.Apple++;
            totalFruitHit++;
        }
        else if (item.name == "prefabs/FruitsPrefab/Banana")
        {
            PlayerData._currentSessionScore += GameData.fruithitpoints;
            PlayerData.totalFruitHitinaGamePlay++;
            Banana++;
            totalFruitHit++;
            PlayerData.Banana++;
            Persistent<ObjectClassPool>.Instance.createBananaParticleEffects(gameObject.transform, collide.transform.position.x, collide.transform.position.y);
        }
        else if (item.name == "prefabs/FruitsPrefab/Dragonfruit")
        {
            PlayerData._currentSessionScore += GameData.fruithitpoints;
            PlayerData.totalFruitHitinaGamePlay++;
            Dragonfruit++;
            totalFruitHit++;
            Persistent<ObjectClassPool>.Instance.createDragonfruitParticleEffects(gameObject.transform, collide.transform.position.x, collide.transform.position.y);
            PlayerData.Dragonfruit++;
        }
        else if (item.name == "prefabs/FruitsPrefab/Kewi")
        {
            PlayerData._currentSessionScore += GameData.fruithitpoints;
            PlayerData.totalFruitHitinaGamePlay++;
            PlayerData.Kewi++;
            Persistent<ObjectClassPool>.Instance.createKewiParticleEffects(gameObject.transform, collide.transform.position.x, collide.transform.position.y);
            Kewi++;
            totalFruitHit++;
        }
        else if (item.name == "prefabs/FruitsPrefab/Orange")
        {
            PlayerData._currentSessionScore += GameData.fruithitpoints;
            PlayerData.totalFruitHitinaGamePlay++;
            Orange++;
            totalFruitHit++;
            Persistent<ObjectClassPool>.Instance.createOrangeParticleEffects(gameObject.transform, collide.transform.position.x, collide.transform.position.y);
            PlayerData.Orange++;
        }

        else if (item.name == "prefabs/FruitsPrefab/Pineapple")
        {
            PlayerData._currentSessionScore += GameData.fruithitpoints;
            PlayerData.totalFruitHitinaGamePlay++;
            Pineapple++;
            totalFruitHit++;
            Persistent<ObjectClassPool>.Instance.createPineAppleParticleEffects(gameObject.transform, collide.transform.position.x, collide.transform.position.y);
            PlayerData.Pineapple++;
        }
        else if (item.name == "prefabs/FruitsPrefab/Watermelon")
        {
            PlayerData._currentSessionScore += GameData.fruithitpoints;
            PlayerData.totalFruitHitinaGamePlay++;
            Watermelon++;
            totalFruitHit++;
            Persistent<ObjectClassPool>.Instance.createWatermelonParticleEffects(gameObject.transform, collide.transform.position.x, collide.transform.position.y);
            PlayerData.Watermelon++;
        }
        else if (item.name == "prefabs/FruitsPrefab/Cocunut")
        {
            PlayerData._currentSessionScore += GameData.fruithitpoints;
            PlayerData.totalFruitHitinaGamePlay++;
            Cocunut++;
            totalFruitHit++;
            Persistent<ObjectClassPool>.Instance.createCoconutParticleEffects(gameObject.transform, collide.transform.position.x, collide.transform.position.y);
            PlayerData.Cocunut++;
        }

    }
}
