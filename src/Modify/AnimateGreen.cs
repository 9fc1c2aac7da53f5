/*
 * Animates the green experience ring and the talent-point label after a wave. fill snapshots the
 * experience state and sets a flag. Update then advances the fill by 0.025 per frame, 40 frames
 * from empty to the target. If the level rose, the ring first fills to the old requirement, a
 * sound plays and the red ring clears. Next the label squishes shut, takes the new point total and
 * reopens, and the ring refills against the new requirement.
 */
using UnityEngine;
using UnityEngine.UI;
public class AnimateGreen : MonoBehaviour
{
    Image greenCircle;
    public Image redCircle;

    public RectTransform points;

    bool startFill;
    bool overLevelFlag;
    double pdStartFinish;
    double pdStartFinishOld;
    double filler;
    double fillerCalc;

    /// <summary>
    /// These initializers read static state when the component is created; fill reads it again so
    /// the values match the end of the wave.
    /// </summary>
    double currentXp = Abilities.getExp();
    double oldReqXp = staticStatus.oldReqXp;
    double reqxp = Abilities.getExpReq();

    int startLevel = staticStatus.startWaveCLevel;
    int nowLevel = Abilities.getCicadaLevel();

    int currentPoints = Abilities.getTalents();

    bool startSquish = false;
    bool squishDown = true;

    Vector3 pScale = new Vector3(1, 1, 1);




    void Start()
    {
        greenCircle = GetComponent<Image>();
    }

    void Update()
    {
        if (startFill)
        {
            animateFill();
        }
        else if (startSquish)
        {
            squishPoints();
        }
    }

    public void fill()
    {
        currentXp = Abilities.getExp();
        oldReqXp = staticStatus.oldReqXp;
        reqxp = Abilities.getExpReq();

        startLevel = staticStatus.startWaveCLevel;
        nowLevel = Abilities.getCicadaLevel();

        currentPoints = Abilities.getTalents();

        calcDifferences();

        startFill = true;
    }

    private void calcDifferences()
    {

        // Only the level change is checked here; overLevelFlag chooses the level-up path in
        // animateFill.
        if (nowLevel > startLevel)
        {
            overLevelFlag = true;
        }
    }

    private double diffStartCurrent(double prev, double current)
    {
        return current - prev;
    }

    void squishPoints()
    {
        if (squishDown)
        {
            pScale.x -= 0.1f;
            points.localScale = pScale;
            if (pScale.x <= 0)
            {
                squishDown = false;
                points.GetComponent<Text>().text = currentPoints.ToString();
            }

        }
        else if (!squishDown)
        {
            pScale.x += 0.1f;
            points.localScale = pScale;
            if (pScale.x >= 1)
            {
                startSquish = false;
                startFill = true;
            }
        }

    }

    void animateFill()
    {
        if (overLevelFlag)
        {

            // fillerCalc goes back to 0 here, so after the squish the second pass fills from empty
            // toward the current experience.
            if (fillerCalc >= 1)
            {
                overLevelFlag = false;

                fillerCalc = 0;
                startFill = false;
                startSquish = true;

                soundFXManager._soundFXManger.playSound(7);
                redCircle.fillAmount = 0;
            }

            filler = oldReqXp * fillerCalc;

            // The 0.7 span offset by 0.15 keeps the fill between 0.15 and 0.85, so a full
            // requirement reaches 0.85.
            greenCircle.fillAmount = (float)((0.7f / oldReqXp) * filler) + 0.15f;


            fillerCalc += 0.025f;
        }
        else if (!overLevelFlag)
        {
            if (fillerCalc >= 1)
            {
                startFill = false;
            }

            filler = currentXp * fillerCalc;

            // Example: 56 of 112 XP at fillerCalc 1 gives 0.7 / 112 * 56 + 0.15 = 0.5.
            greenCircle.fillAmount = (float)((0.7f / reqxp) * filler) + 0.15f;

            fillerCalc += 0.025f;
        }
    }
}
