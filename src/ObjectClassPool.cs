/*
 * Pools the falling fruit, power-up and obstacle objects and their blast and hit effects, so that
 * objects are loaded from Resources only when no idle one of the same kind exists. Every create
 * method follows one pattern: scan a list for a reusable entry, reposition and restart it, and
 * otherwise instantiate a prefab, parent it under FruitsParent and append it. A set of on-screen
 * flags and a running counter are shared state: addToStackFruits sets them when it spawns an item
 * and unRegisterPowerUpfruit clears them. Start must run before any create call, because it finds
 * FruitsParent and allocates every list. wait_And_do_after_FruitsFallDown keeps stopping the
 * emitters on a 0.2 second repeat until no normal fruit is active.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;


public class ObjectClassPool : Persistent<ObjectClassPool>
{
    /// <summary>
    /// Resources paths indexed by the callers: 0 to 7 are normal fruit prefabs and 8 to 14 are the
    /// prefabs that addToStackFruits and registerPowerUpFruit branch on, so index 8 loads the
    /// inflator path and 14 the Tomato path.
    /// </summary>
    private string[] fruitsName;

    /// <summary>
    /// Pool of normal fruits; an entry is reused when its setActive is false and its Name matches
    /// the requested path. It is kept index-aligned with InflatedFruitsContainer.
    /// </summary>
    public List<Fruit> ItemClassContainer;
    /// <summary>
    /// Pool used only by createPowerUpAndObstaclesFruits; it is separate from
    /// PowerUpsClassContainer, so the two never share instances.
    /// </summary>
    public List<Fruit> PowerUpsAndObstacleContainer;

    /// <summary>
    /// Pool used by createPoweupFruit; its size also drives the growth of
    /// maxPowerandObstacleparticleOnScreen.
    /// </summary>
    public List<Fruit> PowerUpsClassContainer;

    private List<AppleParticleEffects> Apple_BlastParticleContainer;
    private List<BananaParticleEffects> Banana_BlastParticleContainer;
    private List<KewiParticleEffect> Kewi_BlastParticleContainer;
    private List<CoconutParticleEffect> Coconut_BlastParticleContainer;
    private List<DragonFruitsParticleEffect> Dragonfruit_BlastParticleContainer;
    private List<OrangeFruitsParticleEffect> Orange_BlastParticleContainer;
    private List<PineappleFruitsParticleEffect> Pineapple_BlastParticleContainer;
    private List<WatermelonFruitsParticleEffect> Watermelon_BlastParticleContainer;

    private List<PowerupsParticleHelper> Inflator_HitParticleContainer;
    private List<PowerupsParticleHelper> Defletor_HitParticleContainer;
    private List<PowerupsParticleHelper> Laser_HitParticleContainer;
    private List<PowerupsParticleHelper> Timer_HitParticleContainer;
    private List<PowerupsParticleHelper> FreezsplashContainer;
    /// <summary>
    /// Holds the Inflator component of each fruit in ItemClassContainer, appended in the same step,
    /// so index i in both lists refers to the same object; cleanCanvas clears both together to keep
    /// that pairing.
    /// </summary>
    private List<Inflator> InflatedFruitsContainer;
    /// <summary>
    /// Parent for every pooled object, located by the "FruitsParent" tag in Start; all create
    /// methods dereference it.
    /// </summary>
    internal Transform FruitsParent;
    private Action calBackFun;
    private Action<string, string> calBackFunwithParam;

    /// <summary>
    /// True while the timed inflate mode runs; fruits created or reused in that time get the
    /// inflate effect at once.
    /// </summary>
    internal bool inflateModeIsOnScreen = false;
    internal bool inflateFruitIsOnScreen;
    internal bool deflectFruitIsOnScreen;
    internal bool timerFruitIsOnScreen;
    internal bool freezeFruitIsOnScreen;
    internal bool freezeModeIsOnScreen;
    internal bool laserModeIsOnScreen;
    internal bool laserFruitsIsOnScreen;
    internal bool evilPumpkinFruitsIsOnScreen;
    internal bool tomatoFruitsIsOnScreen;
    internal bool tomatoModeIsOnScreen;

    /// <summary>
    /// Soft cap that createPoweupFruit compares against the counter; it grows by one whenever the
    /// pool would need more slots than the cap. For example, with cap 2 and 2 pooled entries, 2 + 1
    /// &gt; 2 raises it to 3.
    /// </summary>
    internal int maxPowerandObstacleparticleOnScreen = 2;
    /// <summary>
    /// Incremented by addToStackFruits when it spawns a power-up or obstacle and decremented by
    /// unRegisterPowerUpfruit; addToStackFruits refuses to spawn once it exceeds 3.
    /// </summary>
    internal int currentPowerandObstacleparticleOnScreen;
    /// <summary>
    /// Queue of fruitsName indices drained front-first by powerupsAndObstacleCreater_loop.
    /// </summary>
    internal List<int> powerupsAndobstacleFruitsIndex;

    public float timerExtended = 1f;
    /// <summary>
    /// Last state passed to wait_And_do_after_FruitsFallDown.
    /// </summary>
    string toState = string.Empty;
    /// <summary>
    /// The order matters: references are found first, then lists are allocated, and any create call
    /// made before this runs would hit null lists or a null parent.
    /// </summary>
    void Start()
    {
        getAllReferences();
        initialiseVariables();
    }

    void getAllReferences()
    {
        // FindGameObjectWithTag returns null when no object has the tag, and reading .transform
        // then throws, so the scene needs a tagged FruitsParent.
        FruitsParent = GameObject.FindGameObjectWithTag("FruitsParent").transform;
    }

    void initialiseVariables()
    {
        fruitsName = new string[15]{
            "prefabs/FruitsPrefab/Apple",
            "prefabs/FruitsPrefab/Banana",
            "prefabs/FruitsPrefab/Cocunut",
            "prefabs/FruitsPrefab/Dragonfruit",
            "prefabs/FruitsPrefab/Kewi",
            "prefabs/FruitsPrefab/Orange",
            "prefabs/FruitsPrefab/Pineapple",
            "prefabs/FruitsPrefab/Watermelon",
            "prefabs/FruitsPrefab/inflator",
            "prefabs/FruitsPrefab/Freeze",
            "prefabs/FruitsPrefab/BonusArrow",
            "prefabs/FruitsPrefab/Laser",
            "prefabs/FruitsPrefab/EvilPumpkin",
            "prefabs/FruitsPrefab/timerfruit",
            "prefabs/FruitsPrefab/Tomato"
        };


        ItemClassContainer = new List<Fruit>();
        PowerUpsAndObstacleContainer = new List<Fruit>();


        Apple_BlastParticleContainer = new List<AppleParticleEffects>();
        Kewi_BlastParticleContainer = new List<KewiParticleEffect>();
        Banana_BlastParticleContainer = new List<BananaParticleEffects>();
        Coconut_BlastParticleContainer = new List<CoconutParticleEffect>();
        Dragonfruit_BlastParticleContainer = new List<DragonFruitsParticleEffect>();
        Pineapple_BlastParticleContainer = new List<PineappleFruitsParticleEffect>();
        Watermelon_BlastParticleContainer = new List<WatermelonFruitsParticleEffect>();
        Orange_BlastParticleContainer = new List<OrangeFruitsParticleEffect>();

        Inflator_HitParticleContainer = new List<PowerupsParticleHelper>();
        Defletor_HitParticleContainer = new List<PowerupsParticleHelper>();
        Laser_HitParticleContainer = new List<PowerupsParticleHelper>();
        Timer_HitParticleContainer = new List<PowerupsParticleHelper>();
        FreezsplashContainer = new List<PowerupsParticleHelper>();

        InflatedFruitsContainer = new List<Inflator>();
        PowerUpsClassContainer = new List<Fruit>();

        powerupsAndobstacleFruitsIndex = new List<int>();

    }



    /// <summary>
    /// Only the category "Fruits" spawns anything; any other string is ignored. The index is read
    /// from fruitsName before the check, so an index outside 0 to 14 throws even for other
    /// categories.
    /// </summary>
    public void createNormalFruits(string category, int index)
    {
        string current_fruit = fruitsName[index];
        if (category == "Fruits")
        {
            createFruit(current_fruit, index);
        }
    }


    /// <summary>
    /// Returns true in both paths. It first tries to reuse an inactive pooled fruit with the same
    /// path and only loads a new prefab when none matches.
    /// </summary>
    public bool createFruit(string name, int indexInStringArray)
    {
        int length = ItemClassContainer.Count;
        for (int i = 0; i < length; i++)
        {
            // Matching on Name keeps a reused object the same kind of fruit as requested; an
            // active entry is never touched.
            if (!ItemClassContainer[i].setActive && ItemClassContainer[i].Name == name)
            {
                ItemClassContainer[i].resetPysicsData();
                // The x coordinate is drawn between two random bounds, a low end from -240 to -120
                // and a high end from 450 to 550, so the spread itself varies per spawn; y is
                // fixed at -400.
                ItemClassContainer[i].setPosition(RandomLetter.getRandomNumber(RandomLetter.getRandomNumber(-240, -120), RandomLetter.getRandomNumber(450, 550)), -400);
                ItemClassContainer[i].init();
                // A reused fruit must match the current mode: inflated while inflate mode is on,
                // otherwise its scale is reset so it does not keep an earlier inflation.
                if (inflateModeIsOnScreen)
                {
                    ItemClassContainer[i].GetComponent<Inflator>().inflateEffect();
                }
                else
                {
                    // Uses the same index i as ItemClassContainer, which relies on both lists
                    // being appended together in the creation path below.
                    InflatedFruitsContainer[i].resetScale();
                }

                return true;
            }
        }
        // New fruits use a slightly wider low range (-300 to -120) and narrower high range (450 to
        // 500) than reused ones.
        GameObject obj = instansiate(name, RandomLetter.getRandomNumber(RandomLetter.getRandomNumber(-300, -120), RandomLetter.getRandomNumber(450, 500)), -400);
        obj.transform.SetParent(FruitsParent);
        Fruit fruitClass = obj.GetComponent<Fruit>();
        // Marked active directly so a second request in the same frame cannot pick this instance
        // up as idle.
        fruitClass.setActive = true;
        Inflator inflator = obj.GetComponent<Inflator>();
        // Appended before the fruit is added to ItemClassContainer, but both happen in this one
        // call, which keeps the two lists the same length.
        InflatedFruitsContainer.Add(inflator);
        if (inflateModeIsOnScreen)
        {
            inflator.inflateEffect();
        }
        // The GameObject name and the Fruit name are both set to the Resources path, which is what
        // the reuse scan compares against.
        obj.name = name;
        fruitClass.setName(name, indexInStringArray);
        ItemClassContainer.Add(fruitClass);
        return true;
    }

    /// <summary>
    /// Loads the prefab at the given Resources path and instantiates it at (posx, posy, 0) with no
    /// rotation; the cast yields null if the resource is not a GameObject.
    /// </summary>
    GameObject instansiate(string nameparam, float posx, float posy)
    {
        return Instantiate(Resources.Load(nameparam), new Vector3(posx, posy), Quaternion.identity) as GameObject;

    }

    /// <summary>
    /// Keeps a single freeze splash: if one already exists, it is moved to (x, y) and the method
    /// returns; otherwise one is loaded, played and stored.
    /// </summary>
    public void createFreezSplash(Transform parentAsGo, float x, float y)
    {
        int size = FreezsplashContainer.Count;

        // The loop body returns on its first pass, so only the first entry is ever repositioned.
        for (int i = 0; i < size; i++)
        {
            FreezsplashContainer[i].setPosition(x, y);
            return;
        }
        if (FreezsplashContainer.Count < 1)
        {
            GameObject obj = instansiate("prefabs/FruitsParticleBlast/freezesplash 1", x, y);
            obj.transform.SetParent(FruitsParent);
            // The helper is added at runtime rather than read from the prefab, so the prefab needs
            // no PowerupsParticleHelper of its own.
            PowerupsParticleHelper particleClass = obj.AddComponent<PowerupsParticleHelper>();
            particleClass.play(true);
            FreezsplashContainer.Add(particleClass);
        }

    }
    /// <summary>
    /// Same pattern as the freeze splash: an existing entry is moved to (x, y), otherwise a new
    /// BonusHit effect is created. New entries are added only while the list is empty, because any
    /// entry makes the loop return first.
    /// </summary>
    public void createDeflectorSplash(Transform parentAsGo, float x, float y)
    {
        int size = Defletor_HitParticleContainer.Count;

        for (int i = 0; i < size; i++)
        {
            Defletor_HitParticleContainer[i].setPosition(x, y);
            return;
        }
        if (Defletor_HitParticleContainer.Count < 2)
        {
            GameObject obj = instansiate("prefabs/FruitsParticleBlast/BonusHit", x, y);
            obj.transform.SetParent(FruitsParent);
            PowerupsParticleHelper particleClass = obj.AddComponent<PowerupsParticleHelper>();
            particleClass.play(true);
            Defletor_HitParticleContainer.Add(particleClass);
        }
    }

    /// <summary>
    /// Same pattern as the freeze splash, but the effect is instantiated at the origin and then
    /// placed.
    /// </summary>
    public void createTimerSplash(Transform parentAsGo, float x, float y)
    {
        int size = Timer_HitParticleContainer.Count;

        for (int i = 0; i < size; i++)
        {
            Timer_HitParticleContainer[i].setPosition(x, y);
            return;
        }
        if (Timer_HitParticleContainer.Count < 1)
        {
            GameObject obj = Instantiate(Resources.Load("prefabs/FruitsParticleBlast/TimerHit")) as GameObject;
            obj.transform.SetParent(FruitsParent);
            obj.transform.localPosition = FruitsParent.localScale;
            // The final world position is (x, y, 500), which replaces the local position assigned
            // on the line before.
            obj.transform.position = new Vector3(x, y, 500);
            PowerupsParticleHelper particleClass = obj.AddComponent<PowerupsParticleHelper>();
            particleClass.play(true);
            Timer_HitParticleContainer.Add(particleClass);
        }
    }
    /// <summary>
    /// Same single-entry pattern for the inflate hit effect: reposition the existing one or create
    /// it once.
    /// </summary>
    public void createInflatorSplash(Transform parentAsGo, float x, float y)
    {
        PowerupsParticleHelper particleClass;
        int size = Inflator_HitParticleContainer.Count;

        for (int i = 0; i < size; i++)
        {
            Inflator_HitParticleContainer[i].setPosition(x, y);
            return;
        }
        if (Inflator_HitParticleContainer.Count < 1)
        {
            GameObject obj = instansiate("prefabs/FruitsParticleBlast/InflateHit", x, y);
            obj.transform.SetParent(FruitsParent);
            particleClass = obj.AddComponent<PowerupsParticleHelper>();
            particleClass.play(true);
            Inflator_HitParticleContainer.Add(particleClass);
        }
    }

    /// <summary>
    /// Same single-entry pattern for the laser hit effect.
    /// </summary>
    public void createLaserSplash(Transform parentAsGo, float x, float y)
    {
        int size = Laser_HitParticleContainer.Count;

        for (int i = 0; i < size; i++)
        {
            Laser_HitParticleContainer[i].setPosition(x, y);
            return;
        }
        if (Laser_HitParticleContainer.Count < 1)
        {
            GameObject obj = instansiate("prefabs/FruitsParticleBlast/LaserHit", x, y);
            obj.transform.SetParent(FruitsParent);
            PowerupsParticleHelper particleClass = obj.AddComponent<PowerupsParticleHelper>();
            particleClass.play(true);
            Laser_HitParticleContainer.Add(particleClass);
        }
    }
    /// <summary>
    /// Up to four apple blasts can exist. The first one that is not playing is moved and replayed;
    /// if all are busy and fewer than four exist, a new one is created; with four busy blasts the
    /// request is dropped.
    /// </summary>
    public void createAppleParticleEffects(Transform parentAsGo, float x, float y)
    {
        AppleParticleEffects particleClass;
        for (int i = 0; i < Apple_BlastParticleContainer.Count; i++)
        {
            if (!Apple_BlastParticleContainer[i].isPlaying())
            {
                Apple_BlastParticleContainer[i].setPosition(x, y);
                Apple_BlastParticleContainer[i].play();
                return;
            }
        }
        // The limit of 4 means a fifth simultaneous apple slice shows no new blast until one
        // finishes.
        if (Apple_BlastParticleContainer.Count < 4)
        {
            GameObject obj = Instantiate(Resources.Load("prefabs/FruitsParticleBlast/AppleBlast2")) as GameObject;
            obj.transform.SetParent(FruitsParent);
            obj.transform.localPosition = FruitsParent.transform.localScale;
            // z is set to 500 after parenting so the effect sits at a fixed depth regardless of
            // the parent's placement.
            obj.transform.position = new Vector3(x, y, 500);
            particleClass = obj.GetComponent<AppleParticleEffects>();
            // A newly created effect starts through playAnimationFirstTime, while a reused one
            // goes through setPosition and play above.
            particleClass.playAnimationFirstTime();
            Apple_BlastParticleContainer.Add(particleClass);
        }
    }
    /// <summary>
    /// Same four-slot reuse pattern as the apple blast, for the banana effect type.
    /// </summary>
    public void createBananaParticleEffects(Transform parentAsGo, float x, float y)
    {
        BananaParticleEffects particleClass;
        for (int i = 0; i < Banana_BlastParticleContainer.Count; i++)
        {
            if (!Banana_BlastParticleContainer[i].isPlaying())
            {
                Banana_BlastParticleContainer[i].setPosition(x, y);
                Banana_BlastParticleContainer[i].play();
                return;
            }
        }
        if (Banana_BlastParticleContainer.Count < 4)
        {
            GameObject obj = Instantiate(Resources.Load("prefabs/FruitsParticleBlast/BananaBlast2")) as GameObject;
            obj.transform.SetParent(FruitsParent);
            obj.transform.localPosition = FruitsParent.transform.localScale;
            obj.transform.position = new Vector3(x, y, 500);
            particleClass = obj.GetComponent<BananaParticleEffects>();
            particleClass.playAnimationFirstTime();
            Banana_BlastParticleContainer.Add(particleClass);
        }
    }
    /// <summary>
    /// Same four-slot reuse pattern, except that a newly created coconut effect starts through
    /// playAnimation.
    /// </summary>
    public void createCoconutParticleEffects(Transform parentAsGo, float x, float y)
    {
        CoconutParticleEffect particleClass;
        for (int i = 0; i < Coconut_BlastParticleContainer.Count; i++)
        {
            if (!Coconut_BlastParticleContainer[i].isPlaying())
            {
                Coconut_BlastParticleContainer[i].setPosition(x, y);
                Coconut_BlastParticleContainer[i].play();
                return;
            }
        }
        if (Coconut_BlastParticleContainer.Count < 4)
        {
            GameObject obj = Instantiate(Resources.Load("prefabs/FruitsParticleBlast/CoconutBlast2")) as GameObject;
            obj.transform.SetParent(FruitsParent);
            obj.transform.localPosition = FruitsParent.transform.localScale;
            obj.transform.position = new Vector3(x, y, 500);
            particleClass = obj.GetComponent<CoconutParticleEffect>();
            particleClass.playAnimation();
            Coconut_BlastParticleContainer.Add(particleClass);
        }
    }
    /// <summary>
    /// Same four-slot reuse pattern for the dragonfruit effect type.
    /// </summary>
    public void createDragonfruitParticleEffects(Transform parentAsGo, float x, float y)
    {
        DragonFruitsParticleEffect particleClass;
        for (int i = 0; i < Dragonfruit_BlastParticleContainer.Count; i++)
        {
            if (!Dragonfruit_BlastParticleContainer[i].isPlaying())
            {
                Dragonfruit_BlastParticleContainer[i].setPosition(x, y);
                Dragonfruit_BlastParticleContainer[i].play();
                return;
            }
        }
        if (Dragonfruit_BlastParticleContainer.Count < 4)
        {
            GameObject obj = Instantiate(Resources.Load("prefabs/FruitsParticleBlast/DragonfruitBlast2")) as GameObject;
            obj.transform.SetParent(FruitsParent);
            obj.transform.localPosition = FruitsParent.transform.localScale;
            obj.transform.position = new Vector3(x, y, 500);
            particleClass = obj.GetComponent<DragonFruitsParticleEffect>();
            particleClass.playAnimationFirstTime();
            Dragonfruit_BlastParticleContainer.Add(particleClass);
        }
    }
    /// <summary>
    /// Same four-slot reuse pattern for the orange effect type.
    /// </summary>
    public void createOrangeParticleEffects(Transform parentAsGo, float x, float y)
    {
        OrangeFruitsParticleEffect particleClass;
        for (int i = 0; i < Orange_BlastParticleContainer.Count; i++)
        {
            if (!Orange_BlastParticleContainer[i].isPlaying())
            {
                Orange_BlastParticleContainer[i].setPosition(x, y);
                Orange_BlastParticleContainer[i].play();
                return;
            }
        }
        if (Orange_BlastParticleContainer.Count < 4)
        {
            GameObject obj = Instantiate(Resources.Load("prefabs/FruitsParticleBlast/OrangeBlast2")) as GameObject;
            obj.transform.SetParent(FruitsParent);
            obj.transform.localPosition = FruitsParent.transform.localScale;
            obj.transform.position = new Vector3(x, y, 500);
            particleClass = obj.GetComponent<OrangeFruitsParticleEffect>();
            particleClass.playAnimationFirstTime();
            Orange_BlastParticleContainer.Add(particleClass);
        }
    }
    /// <summary>
    /// Same four-slot reuse pattern for the kiwi effect type.
    /// </summary>
    public void createKewiParticleEffects(Transform parentAsGo, float x, float y)
    {
        KewiParticleEffect particleClass;
        for (int i = 0; i < Kewi_BlastParticleContainer.Count; i++)
        {
            if (!Kewi_BlastParticleContainer[i].isPlaying())
            {
                Kewi_BlastParticleContainer[i].setPosition(x, y);
                Kewi_BlastParticleContainer[i].play();
                return;
            }
        }
        if (Kewi_BlastParticleContainer.Count < 4)
        {
            GameObject obj = Instantiate(Resources.Load("prefabs/FruitsParticleBlast/KewiBlast2")) as GameObject;
            obj.transform.SetParent(FruitsParent);
            obj.transform.localPosition = FruitsParent.transform.localScale;
            obj.transform.position = new Vector3(x, y, 500);
            particleClass = obj.GetComponent<KewiParticleEffect>();
            particleClass.playAnimationFirstTime();
            Kewi_BlastParticleContainer.Add(particleClass);
        }
    }
    /// <summary>
    /// Same four-slot reuse pattern for the pineapple effect type.
    /// </summary>
    public void createPineAppleParticleEffects(Transform parentAsGo, float x, float y)
    {
        PineappleFruitsParticleEffect particleClass;
        for (int i = 0; i < Pineapple_BlastParticleContainer.Count; i++)
        {
            if (!Pineapple_BlastParticleContainer[i].isPlaying())
            {
                Pineapple_BlastParticleContainer[i].setPosition(x, y);
                Pineapple_BlastParticleContainer[i].play();
                return;
            }
        }
        if (Pineapple_BlastParticleContainer.Count < 4)
        {
            GameObject obj = Instantiate(Resources.Load("prefabs/FruitsParticleBlast/PineappleBlast2")) as GameObject;
            obj.transform.SetParent(FruitsParent);
            obj.transform.localPosition = FruitsParent.transform.localScale;
            obj.transform.position = new Vector3(x, y, 500);
            particleClass = obj.GetComponent<PineappleFruitsParticleEffect>();
            particleClass.playAnimationFirstTime();
            Pineapple_BlastParticleContainer.Add(particleClass);
        }
    }
    /// <summary>
    /// Same four-slot reuse pattern for the watermelon effect type.
    /// </summary>
    public void createWatermelonParticleEffects(Transform parentAsGo, float x, float y)
    {
        WatermelonFruitsParticleEffect particleClass;
        for (int i = 0; i < Watermelon_BlastParticleContainer.Count; i++)
        {
            if (!Watermelon_BlastParticleContainer[i].isPlaying())
            {
                Watermelon_BlastParticleContainer[i].setPosition(x, y);
                Watermelon_BlastParticleContainer[i].play();
                return;
            }
        }
        if (Watermelon_BlastParticleContainer.Count < 4)
        {
            GameObject obj = Instantiate(Resources.Load("prefabs/FruitsParticleBlast/WatermelonBlast2")) as GameObject;
            obj.transform.SetParent(FruitsParent);
            obj.transform.localPosition = FruitsParent.transform.localScale;
            obj.transform.position = new Vector3(x, y, 500);
            particleClass = obj.GetComponent<WatermelonFruitsParticleEffect>();
            particleClass.playAnimationFirstTime();
            Watermelon_BlastParticleContainer.Add(particleClass);
        }
    }

    /// <summary>
    /// Starts a coroutine that stops both emitters once, one second after the call; it sets up no
    /// repeating call.
    /// </summary>
    public void stopFruit_usingInvokeRepeating()
    {
        StartCoroutine(loopForCheckingFruitsStat());
    }

    IEnumerator loopForCheckingFruitsStat()
    {
        yield return new WaitForSeconds(1);
        // The singletons are read only after the wait, so they must still exist one second later.
        Persistent<FruitEmitter>.Instance.stopFruitMachine();
        Persistent<PowerUpsAndPumpkinEmitter>.Instance.stopAllPowerFruitsEmitting();

    }


    /// <summary>
    /// Returns true when the normal fruit pool is empty or none of its entries is active, and false
    /// as soon as one active fruit is found. Power-up and obstacle pools are not checked.
    /// </summary>
    bool DoAllFruitsDown()
    {
        bool isDown = true;
        if (ItemClassContainer.Count == 0)
        {
            return true;
        }
        else
        {
            for (int i = 0; i < ItemClassContainer.Count; i++)
            {
                if (ItemClassContainer[i].setActive)
                {
                    isDown = false;
                    break;
                }
            }

            return isDown;
        }


    }


    /// <summary>
    /// "gameover" opens the game over popup and "init" asks GameState to change from "restart" to
    /// "init"; any other string only starts the polling. In every case waitForFruitsFallDown begins
    /// after 1 second and repeats every 0.2 seconds.
    /// </summary>
    public void wait_And_do_after_FruitsFallDown(string state)
    {
        toState = state;
        if (toState == "gameover")
        {
            Persistent<GameOverPopupHandler>.Instance.activateGameoverPopup();
        }
        else if (toState == "init")
        {
            Persistent<GameState>.Instance.changeState("restart", "init");
        }
        // Invoke by name only resolves a method on this component, so renaming
        // waitForFruitsFallDown silently stops the polling.
        InvokeRepeating("waitForFruitsFallDown", 1.0f, 0.2f);
    }
    /// <summary>
    /// On each tick the three emitters are told to stop again, so nothing new spawns while the
    /// polling waits for the last active fruits to go inactive.
    /// </summary>
    void waitForFruitsFallDown()
    {
        Persistent<FruitEmitter>.Instance.stopFruitMachine();
        Persistent<PowerUpsAndPumpkinEmitter>.Instance.stopAllPowerFruitsEmitting();
        Persistent<FruitsPowerUps>.Instance.stopFruitMachine();

        if (DoAllFruitsDown())
        {
            // The named cancel stops this repeating call. The parameterless CancelInvoke that
            // follows also cancels every other pending Invoke on this component, such as a
            // scheduled turnOffInflatorEffect.
            CancelInvoke("waitForFruitsFallDown");
            CancelInvoke();
        }
    }

    /// <summary>
    /// Spawns a TextClip at the given position showing the number as text and returns it; unlike
    /// the other clips, it is not parented under FruitsParent.
    /// </summary>
    public GameObject createTextClip(Vector2 position, int number)
    {
        var obj = Instantiate(Resources.Load("TextClip"), new Vector3(position.x, position.y), Quaternion.identity) as GameObject;
        obj.AddComponent<TextClipHandler>();

        obj.GetComponent<TextClipHandler>().activateClip(number.ToString());
        return obj;
    }


    /// <summary>
    /// Returns true when an idle pooled object of this kind was restarted and false when a new one
    /// had to be created. New objects get a Fruit component added at runtime and the extra true
    /// argument to setName.
    /// </summary>
    public bool createPowerUpAndObstaclesFruits(int indexInStringArray)
    {
        string current_fruit = fruitsName[indexInStringArray];
        int length = PowerUpsAndObstacleContainer.Count;
        for (int i = 0; i < length; i++)
        {
            if (!PowerUpsAndObstacleContainer[i].setActive && PowerUpsAndObstacleContainer[i].Name == current_fruit)
            {
                PowerUpsAndObstacleContainer[i].resetPysicsData();
                // y is placed below the screen's vertical midpoint: with Screen.height 1080 and a
                // roll of 120, (540 + 120) * -1 gives -660. Screen.height / 2 is integer division,
                // so odd heights round down.
                PowerUpsAndObstacleContainer[i].setPosition(RandomLetter.getRandomNumber(RandomLetter.getRandomNumber(-240, -120), RandomLetter.getRandomNumber(500, 550)), ((Screen.height / 2) * 1 + RandomLetter.getRandomNumber(110, 130)) * -1);
                PowerUpsAndObstacleContainer[i].init();
                return true;
            }
        }



        // The new-object y is written differently but gives the same value: (540 * -1) + (120 *
        // -1) is also -660.
        GameObject obj = instansiate(current_fruit, RandomLetter.getRandomNumber(RandomLetter.getRandomNumber(-240, -120), RandomLetter.getRandomNumber(450, 500)), ((Screen.height / 2) * -1) + RandomLetter.getRandomNumber(110, 130) * -1);
        obj.transform.SetParent(FruitsParent);
        Fruit fruitClass = obj.AddComponent<Fruit>();
        obj.name = current_fruit;
        fruitClass.setName(current_fruit, indexInStringArray, true);
        PowerUpsAndObstacleContainer.Add(fruitClass);
        return false;

    }

    /// <summary>
    /// Gatekeeper for spawning power-ups and obstacles by fruitsName index 8 to 14; other indices
    /// do nothing. Each kind may have only one instance flagged on screen, and each accepted spawn
    /// raises the shared counter before createPoweupFruit runs.
    /// </summary>
    public void addToStackFruits(int index)
    {

        // The counter is tested before it is incremented, so with a value of 3 one more spawn is
        // allowed (reaching 4), and the call after that is skipped. Laser mode blocks every kind.
        if (currentPowerandObstacleparticleOnScreen > 3 || Persistent<ObjectClassPool>.Instance.laserModeIsOnScreen)
        {
            Debug.Log("skipped ");
            return;
        }
        // Index 8 is not spawned at all while inflate mode runs, and only once while its flag is
        // set.
        if (index == 8)
        {
            if (!inflateModeIsOnScreen)
            {
                if (!inflateFruitIsOnScreen)
                {
                    currentPowerandObstacleparticleOnScreen++;
                    inflateFruitIsOnScreen = true;
                    createPoweupFruit(index);
                }
                else
                {
                    Debug.Log("inflate skipped");
                }
            }
        }
        else if (index == 9)
        {
            // Freeze mode is checked both on this object and on the shared Instance before a
            // freeze fruit is allowed.
            if (!freezeModeIsOnScreen && !Persistent<ObjectClassPool>.Instance.freezeModeIsOnScreen)
            {
                if (!freezeFruitIsOnScreen)
                {
                    freezeFruitIsOnScreen = true;
                    currentPowerandObstacleparticleOnScreen++;
                    createPoweupFruit(index);
                }
                else
                {
                    Debug.Log("freeze skipped");
                }
            }
        }
        else if (index == 10)
        {
            if (!deflectFruitIsOnScreen)
            {
                currentPowerandObstacleparticleOnScreen++;
                deflectFruitIsOnScreen = true;
                createPoweupFruit(index);

            }
            else
            {
                return;
            }

        }
        else if (index == 11)
        {
            if (!laserFruitsIsOnScreen)
            {
                currentPowerandObstacleparticleOnScreen++;
                laserFruitsIsOnScreen = true;
                createPoweupFruit(index);
            }
            else
            {
                Debug.Log("laser skipped");
            }

        }
        else if (index == 12)
        {
            if (!evilPumpkinFruitsIsOnScreen)
            {
                currentPowerandObstacleparticleOnScreen++;
                evilPumpkinFruitsIsOnScreen = true;
                createPoweupFruit(index);
            }
            else
            {
                Debug.Log("evil pumpkin skipped");
            }
        }
        else if (index == 13)
        {
            if (!timerFruitIsOnScreen)
            {
                currentPowerandObstacleparticleOnScreen++;
                timerFruitIsOnScreen = true;
                createPoweupFruit(index);
            }
            else
            {
                return;
            }


        }
        else if (index == 14)
        {
            // The tomato is held back while TomatoSplash reports its effect active, as well as
            // while one tomato is already flagged.
            if (!Persistent<TomatoSplash>.Instance.tomatoeffect)
            {
                if (!tomatoFruitsIsOnScreen)
                {
                    currentPowerandObstacleparticleOnScreen++;
                    tomatoFruitsIsOnScreen = true;
                    createPoweupFruit(index);
                }
                else
                {
                    Debug.Log("tomato pumpkin skipped");
                }
            }
        }
    }
    /// <summary>
    /// Drains the queue from the front. The size is captured first, so each queued index is
    /// consumed exactly once, even though RemoveAt(0) shrinks the list during the loop.
    /// </summary>
    void powerupsAndObstacleCreater_loop()
    {
        int stackpowerups_size = powerupsAndobstacleFruitsIndex.Count;
        for (int i = 0; i < stackpowerups_size; i++)
        {
            createPoweupFruit(powerupsAndobstacleFruitsIndex[0]);
            powerupsAndobstacleFruitsIndex.RemoveAt(0);
        }
    }
    /// <summary>
    /// Restarts an idle pooled object with the same path if one exists. Otherwise the cap may grow
    /// and a new object is created when the counter allows it.
    /// </summary>
    void createPoweupFruit(int index)
    {

        int length = PowerUpsClassContainer.Count;
        string current_fruit = fruitsName[index];
        for (int i = 0; i < length; i++)
        {
            if (!PowerUpsClassContainer[i].setActive && PowerUpsClassContainer[i].Name == current_fruit)
            {
                PowerUpsClassContainer[i].resetPysicsData();
                PowerUpsClassContainer[i].setPosition(RandomLetter.getRandomNumber(RandomLetter.getRandomNumber(-240, -120), RandomLetter.getRandomNumber(500, 550)), ((Screen.height / 2) * 1 + RandomLetter.getRandomNumber(110, 130)) * -1);
                PowerUpsClassContainer[i].init();
                return;
            }
        }


        // The cap follows the pool: needing one slot more than the cap raises it by one, which
        // keeps the check below from blocking a pool that has simply grown.
        if (length + 1 > maxPowerandObstacleparticleOnScreen)
        {
            maxPowerandObstacleparticleOnScreen++;
        }
        // This uses <= against the cap, so a counter equal to the cap still allows creation. If
        // the check fails nothing is created, while the flag and counter set by addToStackFruits
        // stay as they were.
        if (currentPowerandObstacleparticleOnScreen <= maxPowerandObstacleparticleOnScreen)
        {
            GameObject obj = instansiate(current_fruit, RandomLetter.getRandomNumber(RandomLetter.getRandomNumber(-240, -120), RandomLetter.getRandomNumber(450, 500)), ((Screen.height / 2) * -1) + RandomLetter.getRandomNumber(110, 130) * -1);
            obj.transform.SetParent(FruitsParent);
            Fruit fruitClass = obj.AddComponent<Fruit>();
            obj.name = current_fruit;
            fruitClass.setName(current_fruit, index, true);
            PowerUpsClassContainer.Add(fruitClass);
            // Sets the on-screen flag again for the new object; this does not touch the counter,
            // which addToStackFruits has already raised.
            registerPowerUpFruit(index);
        }

    }

    /// <summary>
    /// Sets the on-screen flag for the given index. It returns true for indices 10 to 14; for 8 and
    /// 9 it sets the flag but returns false, as it does for any unknown index.
    /// </summary>
    public bool registerPowerUpFruit(int Index)
    {
        if (Index == 8)
        {
            inflateFruitIsOnScreen = true;

        }
        else if (Index == 9)
        {
            freezeFruitIsOnScreen = true;
        }
        else if (Index == 10)
        {
            deflectFruitIsOnScreen = true;
            return true;

        }
        else if (Index == 11)
        {
            laserFruitsIsOnScreen = true;
            return true;

        }
        else if (Index == 12)
        {
            evilPumpkinFruitsIsOnScreen = true;
            return true;
        }
        else if (Index == 13)
        {
            timerFruitIsOnScreen = true;
            return true;
        }
        else if (Index == 14)
        {
            tomatoFruitsIsOnScreen = true;
            return true;
        }
        return false;


    }

    /// <summary>
    /// Clears the flag and lowers the counter by one for indices 8 to 14. There is no check that
    /// the item was registered, so each call lowers the counter, and unknown indices change
    /// nothing.
    /// </summary>
    public void unRegisterPowerUpfruit(int Index)
    {

        if (Index == 8)
        {
            inflateFruitIsOnScreen = false;
            currentPowerandObstacleparticleOnScreen += -1;
        }
        else if (Index == 9)
        {
            freezeFruitIsOnScreen = false;
            currentPowerandObstacleparticleOnScreen += -1;
        }
        else if (Index == 10)
        {
            deflectFruitIsOnScreen = false;
            currentPowerandObstacleparticleOnScreen += -1;
        }
        else if (Index == 11)
        {
            laserFruitsIsOnScreen = false;
            currentPowerandObstacleparticleOnScreen += -1;
        }
        else if (Index == 12)
        {
            evilPumpkinFruitsIsOnScreen = false;
            currentPowerandObstacleparticleOnScreen += -1;
        }
        else if (Index == 13)
        {
            timerFruitIsOnScreen = false;
            currentPowerandObstacleparticleOnScreen += -1;
        }
        else if (Index == 14)
        {
            tomatoFruitsIsOnScreen = false;
            currentPowerandObstacleparticleOnScreen += -1;
        }
    }



    /// <summary>
    /// Acts only while GameState is "loop". It inflates every tracked fruit and schedules
    /// turnOffInflatorEffect 10 seconds later by method name, whatever duration is passed.
    /// </summary>
    public void turnOnInflatorEffect(float duaration)
    {
        if (Persistent<GameState>.Instance.state == "loop")
        {
            // Calling this again while inflate mode is on schedules another turn-off, so the mode
            // ends 10 seconds after the first call.
            this.Invoke("turnOffInflatorEffect", 10);
            inflateModeIsOnScreen = true;
            int length = InflatedFruitsContainer.Count;
            for (int i = 0; i < length; i++)
            {
                InflatedFruitsContainer[i].inflateEffect();
            }


        }
    }
    /// <summary>
    /// Forces the inflate effect off on every tracked fruit and clears the mode flag, so later
    /// createFruit calls reset scale instead of inflating.
    /// </summary>
    public void turnOffInflatorEffect()
    {
        int length = InflatedFruitsContainer.Count;
        for (int i = 0; i < length; i++)
        {
            InflatedFruitsContainer[i].forceInflateeffectOff();
        }
        inflateModeIsOnScreen = false;
    }



    /// <summary>
    /// Spawns the extended-time clip with the value drawn in white, then parents it under
    /// FruitsParent.
    /// </summary>
    public void createTimerExtendedClip(Vector2 position, int extendedtime)
    {
        var obj = Instantiate(Resources.Load("ExtendedTimeClip"), new Vector3(position.x, position.y), Quaternion.identity) as GameObject;
        obj.AddComponent<MultipleHitClip>().activateClip(extendedtime, string.Empty, new Color32(255, 255, 255, 255));
        obj.transform.SetParent(FruitsParent);
    }
    /// <summary>
    /// Spawns the multiple-hit clip, parents it first, then activates it with the hit count drawn
    /// in red.
    /// </summary>
    public void createMUltipleHitFruit(Vector2 position, int totalhitfruit)
    {
        var obj = Instantiate(Resources.Load("Multiplehit"), new Vector3(position.x, position.y), Quaternion.identity) as GameObject;
        obj.transform.SetParent(FruitsParent);
        obj.AddComponent<MultipleHitClip>().activateClip(totalhitfruit, string.Empty, new Color32(255, 0, 0, 255));
    }
    /// <summary>
    /// Shows or hides each pooled effect in the eight fruit blast lists and in the inflate,
    /// deflector, freeze and laser hit lists; the fruit objects themselves are not touched.
    /// </summary>
    public void toggleAllFruitsVisiblity(bool active)
    {
        for (int i = 0; i < Apple_BlastParticleContainer.Count; i++)
        {
            Apple_BlastParticleContainer[i].toggleSetActive(active);
        }
        for (int i = 0; i < Banana_BlastParticleContainer.Count; i++)
        {
            Banana_BlastParticleContainer[i].toggleSetActive(active);
        }
        for (int i = 0; i < Kewi_BlastParticleContainer.Count; i++)
        {
            Kewi_BlastParticleContainer[i].toggleSetActive(active);
        }
        for (int i = 0; i < Coconut_BlastParticleContainer.Count; i++)
        {
            Coconut_BlastParticleContainer[i].toggleSetActive(active);
        }
        for (int i = 0; i < Dragonfruit_BlastParticleContainer.Count; i++)
        {
            Dragonfruit_BlastParticleContainer[i].toggleSetActive(active);
        }

        for (int i = 0; i < Orange_BlastParticleContainer.Count; i++)
        {
            Orange_BlastParticleContainer[i].toggleSetActive(active);
        }

        for (int i = 0; i < Pineapple_BlastParticleContainer.Count; i++)
        {
            Pineapple_BlastParticleContainer[i].toggleSetActive(active);
        }

        for (int i = 0; i < Watermelon_BlastParticleContainer.Count; i++)
        {
            Watermelon_BlastParticleContainer[i].toggleSetActive(active);
        }

        for (int i = 0; i < Inflator_HitParticleContainer.Count; i++)
        {
            Inflator_HitParticleContainer[i].toggleSetActive(active);
        }

        for (int i = 0; i < Defletor_HitParticleContainer.Count; i++)
        {
            Defletor_HitParticleContainer[i].toggleSetActive(active);
        }

        for (int i = 0; i < FreezsplashContainer.Count; i++)
        {
            FreezsplashContainer[i].toggleSetActive(active);
        }
        for (int i = 0; i < Laser_HitParticleContainer.Count; i++)
        {
            Laser_HitParticleContainer[i].toggleSetActive(active);
        }

    }

    /// <summary>
    /// Resets the board: effects are hidden but kept for reuse, every normal fruit is destroyed and
    /// its pool emptied, and the inflate, laser, freeze and tomato flags are cleared.
    /// </summary>
    public void cleanCanvas()
    {
        toggleAllFruitsVisiblity(false);
        for (int i = 0; i < ItemClassContainer.Count; i++)
        {
            ItemClassContainer[i].destroy();
        }
        // Both lists are cleared together so the index pairing used by createFruit starts again
        // from zero.
        ItemClassContainer.Clear();
        InflatedFruitsContainer.Clear();
        inflateModeIsOnScreen = false;
        inflateFruitIsOnScreen = false;
        laserFruitsIsOnScreen = false;
        laserModeIsOnScreen = false;
        freezeModeIsOnScreen = false;
        freezeFruitIsOnScreen = false;
        tomatoFruitsIsOnScreen = false;
        tomatoModeIsOnScreen = false;
    }
}
