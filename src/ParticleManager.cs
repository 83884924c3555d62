using UnityEngine;
/// <summary>
/// Production manager for game clear
/// </summary>
public class ParticleManager : MonoBehaviour
{
    /// <summary>
    /// Particle root object to be displayed at the time of game clear
    /// </summary>
    [SerializeField] GameObject GameClearParticleRoot;
    [SerializeField] GameObject ShowAdMovieParticleRoot;

    private void Start() {
        if (GameClearParticleRoot) {
            // Turn off particles in advance
            SetChildActiveFunc(false, GameClearParticleRoot);
        }
        if (ShowAdMovieParticleRoot) {
            // Turn off particles in advance
            SetChildActiveFunc(false, ShowAdMovieParticleRoot);
        }
    }

    /// <summary>
    /// Method to turn on/off child object of argument
    /// </summary>
    /// <param name="rootGO">Target root game object</param>
    /// <param name="isActive">true on false : off</param>
    private void SetChildActiveFunc(bool isActive, GameObject rootGO, float delayTime = 1.0f) {

        for (int i = 0; i < rootGO.transform.childCount; i++) {
            GameObject childGO = rootGO.transform.GetChild(i).gameObject;

            if (childGO.name == "StarsBlue") {
                if (delayTime != 1.0f) {
                    ParticleSystem.MainModule mainModule = childGO.GetComponent<ParticleSystem>().main;

                    mainModule.startDelay = delayTime;

                    childGO.transform.localPosition = new Vector3(0.0f, 3.28f, 0.0f);

                }else {
                    childGO.transform.localPosition = new Vector3(0.0f, 3.78f, 0.0f);
                }
            }

            // Production of on/off for each child object
            rootGO.transform.GetChild(i).gameObject.SetActive(isActive);
        }
    }

    /// <summary>
    /// Processing and performance of game clear
    /// </summary>
    public void GameClearFunc() {

        if (GameClearParticleRoot) {

            // Game Clear Production
            SetChildActiveFunc(true, GameClearParticleRoot);
        }
    }

    /// <summary>
    /// Turn off particles
    /// </summary>
    public void OffGameClearParticleFunc() {
        if (GameClearParticleRoot) {
            SetChildActiveFunc(false, GameClearParticleRoot);
        }
    }
    /// <summary>
    /// Processing and performance of game clear
    /// </summary>
    public void StaegeSelectGameClearFunc() {

        if (GameClearParticleRoot) {

            // Game Clear Production
            SetChildActiveFunc(true, GameClearParticleRoot);
        }
    }

    /// <summary>
    /// Handling and performance when line color changes
    /// </summary>
    public void StaegeSelectUnLockColorEditFunc() {

        if (GameClearParticleRoot) {

            // Game Clear Production
            SetChildActiveFunc(true, GameClearParticleRoot, 0.5f);
        }
    }

    public void ShowAdMovieEndFunc() {
        if (ShowAdMovieParticleRoot) {

            // Turn off particle first
            SetChildActiveFunc(false, ShowAdMovieParticleRoot);

            // Processing and presentation of game movies
            SetChildActiveFunc(true, ShowAdMovieParticleRoot);
        }
    }
}
