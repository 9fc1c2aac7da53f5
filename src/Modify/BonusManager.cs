/*
 * Works out and shows the end-of-wave bonus score in hardcore mode, and deactivates itself
 * otherwise. During the wave, the ability code reports colour matches, quake kill counts and
 * teleport moves, which are kept as flags and maxima. calculateBonuses turns them into points
 * scaled by ten times the wave, adds each to the global score at once, and builds a BonusAnimate
 * counter for it. After that, FixedUpdate steps every counter and shows the running subtotal and
 * the final score. Start also shows the panel of whichever ability is corrupted.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusManager : MonoBehaviour
{
    public static BonusManager _BM;
    bool UpdateScore;
    int replicationScore = 0;

    [SerializeField]
    GameObject vCorrupt, qCorrupt, tCorrupt;

    [SerializeField]
    [Header("Vision")]
    Text txtRed, txtGreen, txtBlue, txtBlack, txtViolet, txtYellow;

    [SerializeField]
    Text bRed, bGreen, bBlue, bBlack, bViolet, bYellow;

    BonusAnimate baRed, baGreen, baBlue, baBlack, baViolet, baYellow;


    [SerializeField]
    [Header("Quake")]
    Text txtRichter, txtMagnitude;

    [SerializeField]
    Text bRicheter, bMagnitude;

    BonusAnimate baRichter, baMagnitude;


    [Header("Teleport")]
    [SerializeField]
    Text txtSurr, txtOops, txtDistance;

    [SerializeField]
    Text bSurr, bOops, bDistance;

    BonusAnimate baSurr, baOops, baDistance;

    [SerializeField]
    [Header("Rest")]
    Text txtNoMiss, txtLives;

    [SerializeField]
    Text bNoMiss, bLives, bSubScore, bFinalScore, bAccuracy, bReplicationScore, bTime;

    BonusAnimate baNoMiss, baLives, baSubScore, baFinalScore, baAccuracy;

    
    int liveScore;
    int noMissScore;
    int subScore;
    int prevScore;
    int finalScore;
    float accuracy;

    Color darkGreen = new Color(0.02745098f, 0.38039216f, 0f);

    /// <summary>
    /// The colour most recently set, or -1 when none is pending.
    /// </summary>
    int colourMatch = -1;

    //Vision   
    bool red, green, blue, black, violet, yellow;
    int colourScore;
    int colourMultipler = 0;





    //Richter   
    int RichterMax;
    int MagnitudeMax;

    int RichterScore = 0;
    int MagnitudeScore = 0;

    //Tele
    bool oops;
    bool surrounded;
    int maxDistance;
    int waveMultiplier;
    int oopsScore = 0;
    int surroundedScore = 0;
    int travelScore;

    public void setColourMatch(int c)
    {
        colourMatch = c;
    }
    /// <summary>
    /// A different colour clears the pending match; the same colour counts only while visionshot
    /// reads 1.
    /// </summary>
    public void checkColourMatch(int c)
    {
        if (colourMatch != c)
        {
            colourMatch = -1;
        }
        else if (Abilities.visionshot == 1)
        {
            VisionBonus(c);
        }
        
    }

    void Start()
    {
        
        if (!(Abilities.hardisinuse))
        {
            gameObject.SetActive(false);
            
        }

        // Every bonus is multiplied by this, so wave 5 scales by 50.
        waveMultiplier = staticStatus.wave * 10;
        _BM = this;

        if (Abilities.earthCorrupted)
        {
            corruptedQuake();
        }
        else if (Abilities.visionCorrupted)
        {
            corruptedVision();
        }
        else if (Abilities.teleCorrupted)
        {
            corruptedTeleport();
        }


    }

    void corruptedVision()
    {

        vCorrupt.SetActive(true);
    }
    void corruptedTeleport()
    {
        tCorrupt.SetActive(true);

    }
    void corruptedQuake()
    {
        qCorrupt.SetActive(true);
    }



    //Colours

    void UpdateColourScore()
    {
        colourScore = 0;
        if (red)
        {colourScore += updateBonus(baRed, bRed);}
        if (green)
        {colourScore += updateBonus(baGreen, bGreen);}
        if (blue)
        {colourScore += updateBonus(baBlue, bBlue);}
        if (black)
        {colourScore += updateBonus(baBlack, bBlack);}
        if (violet)
        {colourScore += updateBonus(baViolet, bViolet);}
        if (yellow)
        {colourScore += updateBonus(baYellow, bYellow);}
    }

    /// <summary>
    /// replicationScore is the score taken before any bonus was added, so adding the animated
    /// subtotal to it gives the final figure.
    /// </summary>
    void UpdateScores()
    {


        subScore = colourScore + RichterScore + MagnitudeScore + surroundedScore + oopsScore + travelScore
            + noMissScore + liveScore;

        finalScore = replicationScore + subScore;

        bSubScore.text = subScore.ToString();

        bFinalScore.text = finalScore.ToString();
    }

    void FixedUpdate()
    {
        // Stays off until calculateBonuses has built the counters, then ticks them at a fixed
        // rate.
        if (UpdateScore)
        {
            UpdateColourScore();
            RichterScore = updateBonus(baRichter, bRicheter);
            MagnitudeScore = updateBonus(baMagnitude, bMagnitude);
            surroundedScore = updateBonus(baSurr, bSurr);
            oopsScore = updateBonus(baOops, bOops);
            travelScore = updateBonus(baDistance, bDistance);
            noMissScore = updateBonus(baNoMiss, bNoMiss);
            liveScore = updateBonus(baLives, bLives);

            UpdateScores();
        }
    }

    /// <summary>
    /// A null counter is a bonus that wasn't earned and adds 0; the label changes only when addOne
    /// returns more than 0.
    /// </summary>
    int updateBonus(BonusAnimate ba, Text t)
    {
        int add = 0;
        if (ba != null)
        {
            add = ba.addOne();
            if (add > 0)
            {
                t.text = "+" + add.ToString();
            }
        }
        return add;
    }

    /// <summary>
    /// Counts up to 10 can raise only the Richter record and larger counts only the Magnitude
    /// record; each keeps the highest count seen.
    /// </summary>
    public void EarthBonus(int kills)
    {
        if (kills > RichterMax && kills <= 10)
        {
            RichterMax = kills;
        }
        else if (kills > MagnitudeMax && kills > 10)
        {
            MagnitudeMax = kills;
            
        }
    }

    /// <summary>
    /// A move of exactly 1 marks oops and special4 marks surrounded; both stay set once reached.
    /// Every distance adds to maxDistance, so it holds the total distance.
    /// </summary>
    public void TeleBonus(int distance, bool special4)
    {
        if (distance == 1 && oops == false) { oops = true; }
        if (special4 == true && surrounded == false) { surrounded = true; }

        maxDistance += distance;
    }

    /// <summary>
    /// Colour numbers map as 0 blue, 1 black, 2 green, 3 violet, 4 red, 5 yellow. Each colour is
    /// recorded once, and any call clears the pending match.
    /// </summary>
    void VisionBonus(int colourNum)
    {
        if (!blue && colourNum == 0)
        {
            blue = true;
        }
        else if (!black && colourNum == 1)
        {
            black = true;
        }
        else if (!red && colourNum == 4)
        {
            red = true;
        }
        else if (!green && colourNum == 2)
        {
            green = true;
        }
        else if (!violet && colourNum == 3)
        {
            violet = true;
        }
        else if (!yellow && colourNum == 5)
        {
            yellow = true;
        }

        colourMatch = -1;

    }

    /* Recieves the text instance and the number
       Sets the text isntance color to black
       Increase score by number
       return bonusanimate*/

    BonusAnimate RemoveGrey(Text txt, Text bonus, int value, bool zeroValue)
    {
        // Adds the value to the global score here, before any animation runs, and gives back a
        // counter for that value.
        BonusAnimate retu = new BonusAnimate(value);


        txt.color = Color.black;
        bonus.color = darkGreen;
        addToScore(value);

        if (zeroValue)
        {
            value = 0;
        }


        return retu;
    }
    void addToScore(int increaseBy)
    {
        staticStatus.score = (staticStatus.score + increaseBy);
    }


    /// <summary>
    /// Meant to run once after the wave. The score is taken first so that the bonuses added by
    /// RemoveGrey don't count in replicationScore.
    /// </summary>
    public void calculateBonuses()
    {
        replicationScore = staticStatus.score;
        bReplicationScore.text = replicationScore.ToString();
        if (!Abilities.visionCorrupted)
        {
            // Each matched colour earns 150 × waveMultiplier, for example 7500 at wave 5.
            colourScore = 150 * waveMultiplier;
            if (red)
            {
                baRed = RemoveGrey(txtRed, bRed, colourScore, false);
                colourMultipler++;
            }
            if (green)
            {
                baGreen = RemoveGrey(txtGreen, bGreen, colourScore, false);
                colourMultipler++;
            }
            if (blue)
            {
                baBlue = RemoveGrey(txtBlue, bBlue, colourScore, false);
                colourMultipler++;
            }
            if (black)
            {
                baBlack = RemoveGrey(txtBlack, bBlack, colourScore, false);
                colourMultipler++;
            }
            if (violet)
            {
                baViolet = RemoveGrey(txtViolet, bViolet, colourScore, false);
                colourMultipler++;
            }
            if (yellow)
            {
                baYellow = RemoveGrey(txtYellow, bYellow, colourScore, false);
                colourMultipler++;
            }
            colourScore *= colourMultipler;
            colourScore = 0;
        }
        if (!Abilities.earthCorrupted)
        {
            if (RichterMax > 0)
            {
                if (RichterMax < 7)
                {
                    // Example at wave 5: 5 kills give 5 × 2 × 50 = 500, while 8 kills give 8 × 20
                    // × 50 = 8000.
                    RichterScore = ((RichterMax) * 2) * waveMultiplier;
                }
                else if (RichterMax >= 7)
                {
                    RichterScore = ((RichterMax) * 20) * waveMultiplier;
                }

                txtRichter.text = RichterMax.ToString() + " ON THE RICHTER SCALE";
                baRichter = RemoveGrey(txtRichter, bRicheter, RichterScore, true);
            }


            if (MagnitudeMax > 0)
            {
                int bonus = (200 * waveMultiplier);
                // Example at wave 5 with 12 kills: 12 × 20 × 50 + 200 × 50 = 22000.
                MagnitudeScore = ((MagnitudeMax) * 20) * waveMultiplier + bonus;

                txtMagnitude.text = "MAGNITUDE " + MagnitudeMax.ToString();
                baMagnitude = RemoveGrey(txtMagnitude, bMagnitude, MagnitudeScore, true);
            }
        }

        if (!Abilities.teleCorrupted && maxDistance>0)
        {

            if (surrounded)
            {
                surroundedScore = 150 * waveMultiplier;
            }
            if (oops)
            {
                oopsScore = 5 * waveMultiplier;
            }
            
            // Example at wave 5: a total distance of 7 gives 700, surrounded gives 7500 and oops
            // gives 250.
            travelScore = (maxDistance*2) * waveMultiplier;
            txtDistance.text = "DISTANCE " + maxDistance.ToString();
            
            if (surrounded) { baSurr = RemoveGrey(txtSurr, bSurr, surroundedScore, true); }
            if (oops) { baOops = RemoveGrey(txtOops, bOops, oopsScore, true); }
            baDistance = RemoveGrey(txtDistance, bDistance, travelScore, true);
        }
        if (staticStatus.lives > 0)
        {
            // Example: 3 lives at wave 5 give 3 × 50 × 10 = 1500.
            liveScore = (staticStatus.lives * waveMultiplier) * 10;
            
            txtLives.text = "LIVES: " + staticStatus.lives.ToString();
            baLives = RemoveGrey(txtLives, bLives, liveScore, true);
        }

        float accuracy = AccurateTime._AT.getAccuracy();



        bAccuracy.text = accuracy.ToString("00.0") +"%";
        // endTime also stops the timer, so the time shown stays fixed.
        bTime.text = AccurateTime._AT.endTime();

        
        // Only exactly 100 percent earns the no-miss bonus, 5000 at wave 5.
        if (accuracy == 100f)
        {
            noMissScore = (100*waveMultiplier);
            baNoMiss = RemoveGrey(txtNoMiss, bNoMiss, noMissScore, true);
        }

        // Set last so FixedUpdate begins only after every counter exists.
        UpdateScore = true;
        
    }
}
