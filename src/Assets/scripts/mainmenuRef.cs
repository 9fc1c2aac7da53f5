/*
 * Sets up the main menu. Start publishes the continue, wave-text, reset-talents and high-score
 * references through static fields and loads the saved data and talents. It then unlocks the
 * hardcore button and shows high scores when Abilities.hardcoreActive is set, a check that comes
 * after both loads and so sees whatever they set.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainmenuRef : MonoBehaviour
{
	public GameObject continueGame;
    public static GameObject sContinueGame;
	public GameObject continueExpert;
    public static GameObject sContinueExpert;
	public GameObject harcoreMode;
	public Text normalWaveContinue;
	public Text expertWaveContinue;
    public static Text sNormalWaveContinue;
    public static Text sExperWaveContinue;
    public Button resetTalents;
    public static Button sResetTalents;
    public Button highScore;
    public static Button shighScore;

    // Use this for initialization
    void Start()
    {
        detectScreenSize();
        

        sContinueGame = continueGame;
        sContinueExpert = continueExpert;
        sNormalWaveContinue = normalWaveContinue;
        sExperWaveContinue = expertWaveContinue;
        sResetTalents = resetTalents;
        shighScore = highScore;

        SaveAndLoad.Load();
        SaveAndLoad.LoadMyTalents();

		if (Abilities.hardcoreActive) {
			harcoreMode.GetComponent<Button>().interactable = true;
            shighScore.gameObject.SetActive(true);

		}
    }

    private void detectScreenSize()
    {
        // Screen size in inches is pixels over dpi, and the diagonal follows by Pythagoras. For
        // example, 1536×2048 at 264 dpi gives about 5.8 by 7.8 inches, a 9.7-inch diagonal, which
        // is over 7 and so forces anisotropic filtering.
        float h = Screen.height / Screen.dpi;
        float w = Screen.width / Screen.dpi;
        double cents = Mathf.Sqrt(Mathf.Pow(w, 2) + Mathf.Pow(h, 2));
        // A dpi of 0 fails this test, which leaves the quality setting unchanged.
        if (cents > 7.0 && Screen.dpi > 0)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;//settings code
        }
    }


    }
