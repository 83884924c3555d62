/*
 * Sets up the app's long-lived manager objects under one root named ManagerRootGO, which is marked
 * DontDestroyOnLoad so they survive scene loads. Each manager is found by name, created with its
 * component only when missing, and then parented under the root. Calling this again in a later
 * scene therefore reuses the existing objects instead of duplicating them. Other scripts find
 * these objects by the same names; for example, AdManager polls for DataManager.
 */
using UnityEngine;

/// <summary>
/// Manager to generate DontDestroyOnLoad Reference
/// </summary>
public class DontDestroyManager : MonoBehaviour
{

    /// <summary>
    /// Runs in Awake so the managers exist before the Start methods of scene scripts search for
    /// them.
    /// </summary>
    void Awake(){

        GenDontDestroyFunc();
    }

    public void GenDontDestroyFunc() {
        // Root GameObject that manages ManagerGO
        GameObject RootManagerGO = GameObject.Find("ManagerRootGO");

        if (!RootManagerGO) {
            RootManagerGO = new GameObject("ManagerRootGO");

        }
        // Child object commands are written in this order

        DontDestroyOnLoad(RootManagerGO);


        // DataManager of saving data
        GameObject dataManagerGO = GameObject.Find("DataManager");

        if (!dataManagerGO) {
            dataManagerGO = new GameObject("DataManager");
            dataManagerGO.AddComponent<DataManager>();
        }
        // Parenting under the persistent root is what keeps this object across scene loads, since
        // DontDestroyOnLoad covers the root's whole hierarchy.
        dataManagerGO.transform.SetParent(RootManagerGO.transform);

        // Server Data Manager
        GameObject serverDataManagerGO = GameObject.Find("ServerDataManager");

        if (!serverDataManagerGO) {
            serverDataManagerGO = new GameObject("ServerDataManager");
            serverDataManagerGO.AddComponent<ServerDataManager>();
        }
        serverDataManagerGO.transform.SetParent(RootManagerGO.transform);

        // MasterAudio
        GameObject masterAudioGO = GameObject.Find("MasterAudio");

        if (!masterAudioGO) {
            // MasterAudio is created through its own library call and, unlike the other managers,
            // is not moved under the root.
            DarkTonic.MasterAudio.MasterAudio.CreateMasterAudio();
        }


        // SoundManager in charge of the sound element
        GameObject soundManagerGO = GameObject.Find("SoundManager");

        if (!soundManagerGO) {
            // Built from a Resources prefab. The name is reset because Instantiate appends
            // "(Clone)", which would make later Find("SoundManager") calls miss it.
            soundManagerGO = Instantiate(Resources.Load<GameObject>("SoundManager"));
            soundManagerGO.name = "SoundManager";
        }

        soundManagerGO.transform.SetParent(RootManagerGO.transform);


        // Status Manager
        GameObject statusManagerGO = GameObject.Find("StatusManager");

        if (!statusManagerGO) {
            statusManagerGO = new GameObject("StatusManager");
            statusManagerGO.AddComponent<StatusManager>();
        }
        statusManagerGO.transform.SetParent(RootManagerGO.transform);


        // IAPManager that handles purchases
        GameObject purchaseManagerGO = GameObject.Find("PurchaseManager");

        // PurchaseManager is never created here; an existing one is only adopted under the root.
        if (purchaseManagerGO) {
            purchaseManagerGO.transform.SetParent(RootManagerGO.transform);
        }



        /// Create a collaboration manager for collaboration with external services
        GameObject collaborationManagerGO = GameObject.Find("CollaborationManager");

        if (!collaborationManagerGO) {
            collaborationManagerGO = new GameObject("CollaborationManager");
            collaborationManagerGO.AddComponent<CollaborationManager>();
        }
        collaborationManagerGO.transform.SetParent(RootManagerGO.transform);

        // Persisting AutoLoginManager lets its resume-from-pause login run in whichever scene is
        // open.
        GameObject autoLoginManagerGO = GameObject.Find("AutoLoginManager");

        if (!autoLoginManagerGO) {
            autoLoginManagerGO = new GameObject("AutoLoginManager");
            autoLoginManagerGO.AddComponent<AutoLoginManager>();
        }
        autoLoginManagerGO.transform.SetParent(RootManagerGO.transform);

        /// Twitter API manager
        GameObject twitterManagerGO = GameObject.Find("TwitterManager");

        if (!twitterManagerGO) {
            twitterManagerGO = new GameObject("TwitterManager");
            twitterManagerGO.AddComponent<TwitterManager>();
        }
        twitterManagerGO.transform.SetParent(RootManagerGO.transform);

        /// Analytics Manager
        GameObject allAnalyticsManagerGO = GameObject.Find("AllAnalyticsManager");

        if (!allAnalyticsManagerGO) {
            allAnalyticsManagerGO = new GameObject("AllAnalyticsManager");
            allAnalyticsManagerGO.AddComponent<AllAnalyticsManager>();
        }
        allAnalyticsManagerGO.transform.SetParent(RootManagerGO.transform);


        /// Advertising agency management
        GameObject belledexIntroManagerGO = GameObject.Find("BelledexIntroManager");

        if (!belledexIntroManagerGO) {
            belledexIntroManagerGO = new GameObject("BelledexIntroManager");
            belledexIntroManagerGO.AddComponent<BelledexIntroManager>();
        }
        belledexIntroManagerGO.transform.SetParent(RootManagerGO.transform);


        // Object for displaying debug display etc.
        if (StatusManager.IsDevServerTimeUrl || StatusManager.OldScene == null) {
            GameObject debugCanvasGO = GameObject.Find("DebugCanvas");

            if (!debugCanvasGO) {
                debugCanvasGO = new GameObject("DebugCanvas");
                Canvas debugCanvas = debugCanvasGO.AddComponent<Canvas>();
                // Screen-space overlay draws the canvas above the scene without needing a camera.
                debugCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
            }

            debugCanvasGO.transform.SetParent(RootManagerGO.transform);
        }
    }
}
