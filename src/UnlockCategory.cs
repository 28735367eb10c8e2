/*
 * Hides lock overlays for categories: turning off CategoriesArray[i] unlocks category i.
 * ChooseCategory must run before ShowRewardedAd, so that a finished ad unlocks the chosen index
 * and saves it to PlayerPrefs. checkCategoryLock, called in Start, reads those saved keys and
 * unlocks the same categories on the next launch.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnlockCategory : MonoBehaviour
{
    
    public GameObject[] CategoriesArray;
    public GameObject SuccessPanel;
    public GameObject failPanel;
    public GameObject unlockFeaturePanel;
    int CurrentCategory;

    private void Start() {
        
        checkCategoryLock();
    }

    public void ShowRewardedAd()
    {
        // If no ad is ready, only the fail panel appears and no result callback follows.
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideoZone", options);
        } else {
            failPanel.SetActive(true);
        }
    }

    public void ChooseCategory(int category){
        
        // Stored until HandleShowResult runs, so the latest choice before the ad finishes decides
        // which category unlocks.
        CurrentCategory = category;
    }
    
    public void unlockCategory(int category){

        // category must be a valid index into CategoriesArray.
        CategoriesArray[category].SetActive(false);
    }


    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // The key joins the index to the prefix, so category 3 is saved as "SaveData3".
                PlayerPrefs.SetInt("SaveData"+CurrentCategory, 1);
                unlockCategory(CurrentCategory);
                unlockFeaturePanel.SetActive(false);
                SuccessPanel.SetActive(true);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                // A skipped ad changes no panels and unlocks nothing.
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                failPanel.SetActive(true);
                break;
        }
    }

    public void checkCategoryLock(){

        for(int i = 0; i < CategoriesArray.Length; i++){
            // GetInt returns 0 for a key never saved, so those categories stay locked.
            if(PlayerPrefs.GetInt("SaveData"+i) == 1){
                unlockCategory(i);
            }
        }
    }
    
}
