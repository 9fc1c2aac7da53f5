/*
 * Holds material references assigned in the inspector: the board's inner and outer materials, the
 * statues, six enemy colours and three dip variants (generic, life and wave).
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class Materials : MonoBehaviour {

    public Material boardInner;
    public Material boardOuter;
    public Material statues;

    public Material enemyRed;
    public Material enemyGreen;
    public Material enemyYellow;
    public Material enemyGrey;
    public Material enemyBlack;
    public Material enemyBlue;

    public Material dipGeneric;
    public Material dipLife;
    public Material dipWave;

    void setMat(Material selected, Material replacewith)
    {
        selected = replacewith;
    }
    
    public void secondSet()
    {
    }
    public void thirdSet()
    {
    }
    public void fourthSet()
    {
    }
    public void fithSet()
    {
    }
}
