/*
 * Runs the menu and the shops of the vape viewer. It switches between the main, mod, atom, liquid
 * and challenge screens, swaps the atom and mod models spawned under vapeObj, tints the smoke, and
 * reports Play Games events and achievements. Update turns a press and release on the same
 * ObjectID collider into a shop action. Each Open method first clears all screens through
 * DisableEveryScene, then enables its own parts, sets GamemodeManager.gamemode and ends with
 * ChangeScene and its screen index.
 */
using UnityEngine;
using GooglePlayGames;

public class TapController : MonoBehaviour
{
    public Camera mainCamera;
    private GameObject hittedObject;
    /// <summary>
    /// Object under the pointer at press, or null if that ray missed; a release acts only when it
    /// hits this same object.
    /// </summary>
    private GameObject firstHittedObj;
    public Animator transferanim;
    public GameObject challengeScene;
    public GameObject mainScene;
    public GameObject shopAtom;
    public GameObject shopMod;
    public GameObject shopLiquid;
    public ModelLook mdl;
    /// <summary>
    /// Indexed by a liquid's numberID in ChangeSmoke, so it needs an entry for every liquid ID.
    /// </summary>
    public Color[] vapeColors;
    public Material smokeMat;
    public ParticleSystem smoke1;
    public ParticleSystem smoke2;
    public GameObject vapeObj;
    public GameObject gmManager;
    public GameObject chalGMPanel;
    public GameObject viewCont;
    /// <summary>
    /// Current spawned parts; ChangeAtom and ChangeMod destroy them before they spawn the
    /// replacement.
    /// </summary>
    private GameObject newAtom;
    private GameObject newMod;
    /// <summary>
    /// Height of smoke1 for each atom index, read in ChangeAtom.
    /// </summary>
    public float[] smokePos;
    /// <summary>
    /// Indices of the spawned mod and atom, checked in pairs by OpenMainScene for achievements.
    /// </summary>
    public int curMod;
    public int curAtom;
    /// <summary>
    /// One arrow per screen index from 0 to 4; ChangeSelUIArrow reads exactly five entries.
    /// </summary>
    public GameObject[] selUIArrows;
    public Transform freeGMHolder;
    public Transform chalGMHolder;
    public AudioSource mainSource;

    void Start()
    {
        // Activated before any call below goes through PlayGamesPlatform.Instance.
        PlayGamesPlatform.Activate();

        transferanim.SetTrigger("Do");
        OpenMainScene();
        // Spawns atom 0 and mod 0 as default parts at vapeObj's origin, so that newAtom and newMod
        // exist when ChangeAtom and ChangeMod first destroy them.
        this.newAtom = Instantiate(Resources.Load("Prefabs/atom_0")) as GameObject;
        newAtom.name = "$atom";
        newAtom.transform.SetParent(this.vapeObj.transform);
        newAtom.transform.localPosition = Vector3.zero;
        newAtom.transform.localScale = Vector3.one;
        this.newMod = Instantiate(Resources.Load("Prefabs/mod_0")) as GameObject;
        newMod.name = "$mod";
        newMod.transform.SetParent(this.vapeObj.transform);
        newMod.transform.localPosition = Vector3.zero;
        newMod.transform.localScale = Vector3.one;
    }

    void Update()
    {
        // Main audio plays only while the vape model is active in the hierarchy, which changes
        // with the screens.
        if(vapeObj.activeInHierarchy)
        {
            mainSource.volume = 1;
        }
        else
        {
            mainSource.volume = 0;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Cleared on every press, so a missed press cannot match an object from an earlier
            // tap.
            firstHittedObj = null;
            if (Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit) &&
                (hit.transform.gameObject != null))
            {
                firstHittedObj = hit.transform.gameObject;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
            {
                hittedObject = hit.transform.gameObject;
            }

            // hit.transform goes through Unity's null check. When the release ray misses, hit stays
            // empty and the check stops here.
            if (hit.transform &&
                hittedObject == firstHittedObj &&
                firstHittedObj.GetComponent<ObjectID>())
            {
                
                // objectID picks the action, and numberID on the same component is the item index.
                if (firstHittedObj.GetComponent<ObjectID>().objectID == "shop_liquid")
                {
                    
                    this.ChangeSmoke(hittedObject.GetComponent<ObjectID>().numberID);
                    hittedObject.GetComponent<Animator>().SetTrigger("Do");
                }

                if (firstHittedObj.GetComponent<ObjectID>().objectID == "shop_mod")
                {
                    // Mod 3 is the only one passed as unlockable, so its stored unlock flag
                    // decides between selecting and unlocking.
                    if (hittedObject.GetComponent<ObjectID>().numberID != 3)
                    {
                        this.ChangeMod(hittedObject.GetComponent<ObjectID>().numberID, false);
                    }else
                    {
                        this.ChangeMod(hittedObject.GetComponent<ObjectID>().numberID, true);
                    }
                    hittedObject.GetComponent<Animator>().SetTrigger("Do");
                }

                if (firstHittedObj.GetComponent<ObjectID>().objectID == "shop_atom")
                {
                    // Atom 9 is likewise the only unlockable atom.
                    if (hittedObject.GetComponent<ObjectID>().numberID != 9)
                    {
                        this.ChangeAtom(hittedObject.GetComponent<ObjectID>().numberID, false);
                    }
                    else
                    {
                        this.ChangeAtom(hittedObject.GetComponent<ObjectID>().numberID, true);
                    }
                    hittedObject.GetComponent<Animator>().SetTrigger("Do");
                }
            }
        }
    }

    /// <summary>
    /// Shared tail of every Open method: it clears both smoke systems, plays the transition, puts
    /// vapeObj at its current parent's origin with identity world rotation, and lights the arrow
    /// for the screen index.
    /// </summary>
    private void ChangeScene(int scene)
    {
        smoke1.Clear();
        smoke2.Clear();
        transferanim.SetTrigger("Do");
        this.vapeObj.transform.localPosition = Vector3.zero;
        this.vapeObj.transform.rotation = Quaternion.identity;
        ChangeSelUIArrow(scene);
    }

    /// <summary>
    /// Turns off every screen, the challenge panel, ModelLook and ChallengeGMC; each Open method
    /// re-enables only what it needs, so a new screen must be switched off here as well.
    /// </summary>
    private void DisableEveryScene()
    {
        viewCont.GetComponent<ModelLook>().enabled = false;
        gmManager.GetComponent<ChallengeGMC>().enabled = false;
        chalGMPanel.SetActive(false);
        challengeScene.SetActive(false);
        mainScene.SetActive(false);
        shopAtom.SetActive(false);
        shopMod.SetActive(false);
        shopLiquid.SetActive(false);
    }

    public void OpenChallengeScene()
    {
        // The reparenting comes before ChangeScene, so the reset places vapeObj at the challenge
        // holder's origin; ModelLook stays off on this screen.
        vapeObj.transform.SetParent(chalGMHolder);
        DisableEveryScene();
        challengeScene.SetActive(true);
        gmManager.GetComponent<ChallengeGMC>().enabled = true;
        chalGMPanel.SetActive(true);
        this.mdl.SetFirstZoom();
        GamemodeManager.gamemode = "challenge";
        ChangeScene(4);
    }

    public void OpenMainScene()
    {
        this.DisableEveryScene();
        this.viewCont.GetComponent<ModelLook>().enabled = true;
        vapeObj.transform.SetParent(freeGMHolder);
        this.gmManager.GetComponent<ChallengeGMC>().enabled = false;
        this.mainScene.SetActive(true);
        this.mdl.SetFirstZoom();
        GamemodeManager.gamemode = "free";

        //achievements
        if(curAtom == 9 && curMod == 3)
        {
            // Progress 100 completes the achievement when the main screen opens with atom 9 and
            // mod 3; the callback ignores the outcome.
            PlayGamesPlatform.Instance.ReportProgress(GPGSIds.achievement_vaping_the_rainbow, 100, (bool success) => {
            });
        }
        if (curAtom == 6 && curMod == 19)
        {
            PlayGamesPlatform.Instance.ReportProgress(GPGSIds.achievement_hitman_oh_yeah, 100, (bool success) => {
            });
        }

        ChangeScene(0);        
    }

    public void OpenShopMod()
    {
        // Shop items are the children of the first child of the shop's first child.
        Transform content = this.shopMod.transform.GetChild(0).transform.GetChild(0).transform;
        this.DisableEveryScene();
        this.viewCont.GetComponent<ModelLook>().enabled = true;
        this.shopMod.SetActive(true);
        this.mdl.SetSecondZoom();
        GamemodeManager.gamemode = "free";

        // Hides the overlay in child 2 of every item from index 5 on; ViewOptimizer shows it again
        // when an item enters its trigger.
        for (int i = 5; i < content.childCount; i++)
        {
            content.GetChild(i).transform.GetChild(2).gameObject.SetActive(false);
        }
        // Every opening starts the shop carousel at 0 degrees.
        this.shopMod.transform.GetChild(0).GetComponent<RotationHandler>().ZeroRotation();

        // Counts one opening of the mods tab.
        PlayGamesPlatform.Instance.Events.IncrementEvent(
            GPGSIds.event_mods_tab_opened, 1);

        ChangeScene(1);
    }

    public void OpenShopAtom()
    {
        Transform content = this.shopAtom.transform.GetChild(0).transform.GetChild(0).transform;
        this.DisableEveryScene();
        this.viewCont.GetComponent<ModelLook>().enabled = true;
        this.shopAtom.SetActive(true);
        this.mdl.SetSecondZoom();
        this.gmManager.GetComponent<ChallengeGMC>().enabled = false;
        GamemodeManager.gamemode = "free";

        for (int i = 5; i < content.childCount; i++)
        {
            // Atom items keep their overlay in child 1, the child ViewOptimizer toggles for atoms.
            content.GetChild(i).transform.GetChild(1).gameObject.SetActive(false);
        }

        this.shopAtom.transform.GetChild(0).GetComponent<RotationHandler>().ZeroRotation();

        PlayGamesPlatform.Instance.Events.IncrementEvent(
            GPGSIds.event_atoms_tab_opened, 1);

        ChangeScene(2);
    }
  
    public void OpenShopLiquid()
    {
        this.DisableEveryScene();
        this.viewCont.GetComponent<ModelLook>().enabled = true;
        this.shopLiquid.SetActive(true);
        this.mdl.SetSecondZoom();
        GamemodeManager.gamemode = "free";

        PlayGamesPlatform.Instance.Events.IncrementEvent(
            GPGSIds.event_liquids_tab_opened, 1);

        ChangeScene(3);
    }

    public void ChangeSmoke(int i)
    {
        // smokeMat is a shared material, so every smoke system that uses it takes the new tint.
        smokeMat.SetColor("_TintColor", this.vapeColors[i]);
    }

    /// <summary>
    /// If the atom is not unlockable or its atomIsUnlocked flag is 1, swaps in prefab atom_i and
    /// moves the smoke emitter. Otherwise it hides the ninth-atom banner, stores the flag and opens
    /// an external page, and the model stays unchanged. So the first tap on atom 9 unlocks it and a
    /// later tap selects it. Example: i = 4 loads Prefabs/atom_4 and sets smoke1's local height to
    /// smokePos[4].
    /// </summary>
    public void ChangeAtom(int i, bool unlockable)
    {
        if (!unlockable ||
            (unlockable && PlayerPrefs.GetInt("atomIsUnlocked." + i) == 1))
        {
            Destroy(this.newAtom);
            this.newAtom = Instantiate(Resources.Load("Prefabs/atom_" + i)) as GameObject;
            newAtom.name = "$atom";
            newAtom.transform.SetParent(this.vapeObj.transform);
            newAtom.transform.localPosition = Vector3.zero;
            newAtom.transform.localScale = Vector3.one;

            smoke1.transform.localPosition = new Vector3(0, this.smokePos[i], 0);
            this.curAtom = i;
        }else
        {
            gmManager.GetComponent<RewardedUnlocking>().UnlockNinthAtom();

            PlayerPrefs.SetInt("atomIsUnlocked." + i, 1);

            Application.OpenURL("https://www.instagram.com/examplestudio/");
        }
    }

    /// <summary>
    /// Follows ChangeAtom's pattern for mods, using the modIsUnlocked flag, the third-mod banner
    /// and the store page; a mod leaves the smoke emitter where it is.
    /// </summary>
    public void ChangeMod(int i, bool unlockable)
    {
        if (!unlockable || 
            (unlockable && PlayerPrefs.GetInt("modIsUnlocked." + i) == 1))
        {


            Destroy(this.newMod);
            this.newMod = Instantiate(Resources.Load("Prefabs/mod_" + i)) as GameObject;
            newMod.name = "$mod";
            newMod.transform.SetParent(this.vapeObj.transform);
            newMod.transform.localPosition = Vector3.zero;
            newMod.transform.localScale = Vector3.one;
            this.curMod = i;

        }else
        {
            gmManager.GetComponent<RewardedUnlocking>().UnlockThirdMod();

            PlayerPrefs.SetInt("modIsUnlocked." + i, 1);

            Application.OpenURL("market://details?id=com.example.mobilevapelite");
        }
    }

    /// <summary>
    /// Activates arrow i and deactivates the others; an i outside 0 to 4 leaves all five off.
    /// </summary>
    void ChangeSelUIArrow(int i)
    {
        for (int j = 0; j < 5; j++)
        {
            if (j == i)
            {
                selUIArrows[j].SetActive(true);
            }else
            {
                selUIArrows[j].SetActive(false);
            }
        }
    }

    public void OpenGoogleAchievements()
    {
        // After PlayGamesPlatform.Activate in Start, the social platform is Play Games, so this
        // shows its achievements.
        Social.ShowAchievementsUI();
    }
}
