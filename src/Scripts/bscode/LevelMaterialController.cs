/*
 * Picks one of five visual and music themes from the current wave when the scene starts. It sets
 * the level material's main texture and shifts every enemy material's texture sideways by a fifth
 * per theme. It also tells the music selector which clip to queue, then lets it load that clip.
 * Start uses checkLevel, which maps any wave to a band, when staticStatus.checkLevel is set, and
 * otherwise determineLevel, which reacts only to waves 1, 10, 20, 30 and 40. Both set
 * textureOffset before switchToLevel reads it.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class LevelMaterialController : MonoBehaviour {

    public static LevelMaterialController _levelMaterialController = null;

    private void Awake()
    {
        // Static handle that other scripts use to reach this controller; each Awake overwrites it
        // with the newest instance.
        _levelMaterialController = GetComponent<LevelMaterialController>();
    }

    public Material levelChanger;
    /// <summary>
    /// switchToLevel walks the whole array, so every slot must hold a material.
    /// </summary>
    public Material[] Enemy = new Material[6]; //2 mats per quadrangle = max of 3
    public Texture2D[] LevelTexture = new Texture2D[5];
    int currentLevel;
    /// <summary>
    /// Only x changes, in steps of 0.2, choosing one fifth of the enemy texture; y stays 1.
    /// </summary>
    Vector2 textureOffset = new Vector2(0, 1);
    [SerializeField]
    private Material fractureMat;

	// Use this for initialization
	void Start () {
        currentLevel = staticStatus.wave;
        // If staticStatus.checkLevel is false and the wave is not a milestone, no theme or music
        // change happens at all.
        if (staticStatus.checkLevel == false)
        {
            determineLevel();
        }
        else if (staticStatus.checkLevel == true)
        {
            checkLevel();
        }
        // Runs after applyMusic has stored the new clip number, so the clip is swapped only when
        // it differs from the last one loaded.
        MusicSelector._musicSelector.afterMusicLoad();
	}

    void determineLevel()
    {
        // Theme index plus one gives the clip number, for example wave 30 gives texture 3, offset
        // 0.6 and clip 4.
        switch (currentLevel)
        {
            case 1:
                textureOffset.x = 0f;
                switchToLevel(0);
                MusicSelector._musicSelector.applyMusic(1);
                MusicSelector._musicSelector.normalMusic();
                break;
            case 10:
                textureOffset.x = 0.2f;
                switchToLevel(1);
                MusicSelector._musicSelector.applyMusic(2);
                MusicSelector._musicSelector.normalMusic();
                break;
            case 20:
                textureOffset.x = 0.4f;
                switchToLevel(2);
                MusicSelector._musicSelector.applyMusic(3);
                MusicSelector._musicSelector.normalMusic();
                break;
            case 30:
                textureOffset.x = 0.6f;
                switchToLevel(3);
                MusicSelector._musicSelector.applyMusic(4);
                MusicSelector._musicSelector.normalMusic();
                break;
            case 40:
                textureOffset.x = 0.8f;
                switchToLevel(4);
                MusicSelector._musicSelector.applyMusic(5);
                MusicSelector._musicSelector.normalMusic();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// level indexes LevelTexture (0 to 4), and textureOffset must already be set, because this
    /// method applies it to every enemy material.
    /// </summary>
    void switchToLevel(int level)
    {
        levelChanger.SetTexture("_MainTex", LevelTexture[level]);
        for (int i = 0; i < Enemy.Length; i++)
        {
            Enemy[i].SetTextureOffset("_MainTex", textureOffset);
        }

    }

    void checkLevel()
    {
        // Clearing the flag makes the next Start use exact-wave matching again.
        staticStatus.checkLevel = false;
        // Bands cover every wave; for example wave 25 falls in the third band, giving offset 0.4,
        // texture 2 and clip 3, and waves below 10, zero included, use the first.
        if (currentLevel < 10)
        {
            textureOffset.x = 0f;
            switchToLevel(0);
            MusicSelector._musicSelector.applyMusic(1);
            MusicSelector._musicSelector.normalMusic();
        }
        else if (currentLevel >= 10 && currentLevel < 20)
        {
            textureOffset.x = 0.2f;
            switchToLevel(1);
            MusicSelector._musicSelector.applyMusic(2);
            MusicSelector._musicSelector.normalMusic();
        }
        else if (currentLevel >= 20 && currentLevel < 30)
        {
            textureOffset.x = 0.4f;
            switchToLevel(2);
            MusicSelector._musicSelector.applyMusic(3);
            MusicSelector._musicSelector.normalMusic();
        }
        else if (currentLevel >= 30 && currentLevel < 40)
        {
            textureOffset.x = 0.6f;
            switchToLevel(3);
            MusicSelector._musicSelector.applyMusic(4);
            MusicSelector._musicSelector.normalMusic();
        }
        else if (currentLevel >= 40)
        {
            textureOffset.x = 0.8f;
            switchToLevel(4);
            MusicSelector._musicSelector.applyMusic(5);
            MusicSelector._musicSelector.normalMusic();
        }
    }
}
