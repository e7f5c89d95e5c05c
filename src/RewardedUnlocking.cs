/*
 * Hides the lock banners of the ninth atom and the third mod at start when PlayerPrefs marks them
 * unlocked. TapController calls the same methods at the moment the player unlocks one.
 */
using UnityEngine;
using UnityEngine.Networking;

public class RewardedUnlocking : MonoBehaviour
{
    public GameObject ninthBanner;
    public GameObject thirdModBanner;

    void Start()
    {
        if (PlayerPrefs.GetInt("atomIsUnlocked." + 9) == 1)
        {
            UnlockNinthAtom();
        }

        if (PlayerPrefs.GetInt("modIsUnlocked." + 3) == 1)
        {
            UnlockThirdMod();
        }
    }

    public void UnlockNinthAtom()
    {
        ninthBanner.SetActive(false);
    }

    public void UnlockThirdMod()
    {
        thirdModBanner.SetActive(false);
    }
}
