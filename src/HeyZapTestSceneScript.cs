/*
 * On scene start, initializes Unity Ads and the Heyzap SDK, then opens Heyzap's mediation test
 * suite.
 */
using UnityEngine;
using Heyzap;
using UnityEngine.Advertisements;

public class HeyZapTestSceneScript : MonoBehaviour 
{
    void Start()
    {

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HeyzapAds.ShowMediationTestSuite();
    } 

    void Update()
    {
        
    }
}
