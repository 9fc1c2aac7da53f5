/*
 * Counts up from zero toward a given bonus. Each addOne call adds a step sized by the bonus's
 * trailing zeros, at most once per interval.
 */
using UnityEngine;

public class BonusAnimate
{
    float time;
    float timeSnap;
    float maxTime = 2.5f;
    int max;
    int current;

    int multiplier = 1;
    float interval;

    public BonusAnimate(int calculatedBonus)
    {
        max = calculatedBonus;
        recalculateMultiplier(max);
        current = 0;
    }

    /// <summary>
    /// For 500, two zeros are stripped, making multiplier 100, and division by 10 leaves 10, so
    /// addOne reaches 500 in 50 steps.
    /// </summary>
    void recalculateMultiplier(int bon)
    { 
        string num = bon.ToString();
        while (num[num.Length -1] == '0')
        {
            num = num.Substring(0, num.Length-1);
            multiplier*=10;
        }
        multiplier /= 10;
    }

    void setInterval()
    {
        interval = 0.1f;
    }

    public int addOne()
    {
        time = Time.time - timeSnap;
        if (time >= interval && current < max) { current += multiplier; timeSnap = Time.time; }
        return current;

    }
}
