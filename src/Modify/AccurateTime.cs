/*
 * Tracks elapsed hardcore play time with a one-second repeating counter and counts clicks and hits
 * for an accuracy percentage; BonusManager reads both through the static _AT. The component
 * deactivates itself outside hardcore mode.
 */
using UnityEngine;

public class AccurateTime : MonoBehaviour
{
    int hr;
    int minute;
    int second;
    int hits;
    int shots;

    public static AccurateTime _AT;

    public void enemyClicked()
    {
        shots++;
    }

    public void enemyHit()
    {
        hits++;
    }

    public float getAccuracy()
    {
        // Hits over clicks as a percentage: 9 hits from 12 clicks give 75.
        return ((float)hits / shots) * 100;
    }

    void Start()
    {
        if (!(Abilities.hardisinuse))
        {
            gameObject.SetActive(false);

        }
        _AT = this;
        InvokeRepeating("timerAdder", 0f, 1f);
    }

    public string endTime()
    {
        string returnTime = string.Empty;
        // Stops the counter so that the time shown is frozen at the moment of the call.
        CancelInvoke("timerAdder");
        // Each part is padded to two digits, so 1 h 5 min 7 s gives 01:05:07.
        if (hr < 10) { returnTime = "0" + hr.ToString() + ":"; }
        else if (hr >= 10) { returnTime = hr.ToString() + ":"; }
        if (minute < 10) { returnTime = returnTime + "0" + minute.ToString() + ":"; }
        else if (minute >= 10) { returnTime = returnTime + minute.ToString() + ":"; }
        if (second < 10) { returnTime = returnTime + "0" + second.ToString(); }
        else if (second >= 10) { returnTime += second.ToString(); }
        return returnTime;
    }

    void timerAdder()
    {
        second++;
        if (second == 60)
        {
            second = 0;
            minute++;
            if (minute == 60)
            {
                hr++;
                minute = 0;
            }

            // Hours wrap to zero at 99, so the display never needs three hour digits.
            if (hr == 99)
            {
                hr = 0;
                minute = 0;
                second = 0;
            }
        }
    }
}
