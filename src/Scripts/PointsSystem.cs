/*
 * Keeps three skill levels (move, luck and cooldown) and prices each raise from a fixed cost
 * table, paid in talents held by Abilities. Index 0, 1 and 2 mean move, luck and cooldown in every
 * array here and in Abilities.pointsSet, which is called with each new level. setTemps snapshots
 * the current levels, so reduceAbility can only undo raises made since that snapshot, while
 * ResetTalents refunds every level at once.
 */
using UnityEngine;

public static class PointsSystem
{
    private const int skillLevelCap = 10;
    //create an array of values which act as costs
    static int[] levelCosts = new int[skillLevelCap] {
        2,3,4,5,6,7,8,9,10,11
    };

    public delegate void Increase();
    delegate void Decrease();
    delegate int TempCheck();
    //reference a specific method. MoveInc or CDInc OrLuckInc
    public static Increase[] increases = new Increase[] { incMove, incLuck, incCD };
    static Decrease[] decreases = new Decrease[] { decMove, decLuck, decCD };

    static TempCheck[] temps = new TempCheck[] {tMove, tLuck, tCooldown };
    /// <summary>
    /// Floor levels for reduceAbility; they are 0 until setTemps runs.
    /// </summary>
    static int tempMove;
    static int tempLuck;
    static int tempCooldown;


    static int move=0;
    static int luck=0;
    static int cooldown=0;

    public static void setTemps()
    {
        tempMove = getMove();
        tempLuck = getLuck();
        tempCooldown = getCD();
    }

    static int tMove()
    {
        return tempMove;
    }
    static int tLuck()
    {
        return tempLuck;
    }
    static int tCooldown()
    {
        return tempCooldown;
    }

    public static int getlevelcost(int i)
    {
        // At level 10 and above there is no further raise, so -1 is returned instead of reading
        // past the table.
        if (i > 9) { return -1; }
        return levelCosts[i];
    }

    public static int getMove()
    {
        return move;
    }

    public static int getLuck()
    {
        return luck;
    }

    public static int getCD()
    {
        return cooldown;
    }
    
    static void incMove()
    {
        move++;
    }

    static void incLuck()
    {
        luck++;
    }
    
    static void incCD()
    {
        cooldown++;
    }

    static void decMove()
    {
        move--;
    }

    static void decLuck()
    {
        luck--;
    }

    static void decCD()
    {
        cooldown--;
    }

    public static void setCD(int a)
    {
        cooldown = a;
        Abilities.pointsSet[2](cooldown);
    }

    public static void setLuck(int a)
    {
        luck = a;
        Abilities.pointsSet[1](luck);
    }

    public static void setMove(int a)
    {
        move = a;
        Abilities.pointsSet[0](move);
    }

    /// <summary>
    /// abilityLevel must be the caller's current level, because it picks both the price and the
    /// level sent to pointsSet. Example: raising luck (1) from level 2 with 5 talents costs 4,
    /// leaves 1 talent and reports level 3.
    /// </summary>
    public static bool setAbility(int abilityLevel, int IncreaseNo)
    {
        bool hasIncreased = false;
        int talentA = Abilities.getTalents();
        if (abilityLevel < skillLevelCap)//if you let it go over 10 skillpoints it will completely break everything
        {
            if (talentA >= levelCosts[abilityLevel])//can you afford it
            {
                increases[IncreaseNo]();
                Abilities.deductTalents(levelCosts[abilityLevel]);
                abilityLevel++;
                Abilities.pointsSet[IncreaseNo](abilityLevel);
                hasIncreased = true;
            }
        }
        return hasIncreased;
    }

    public static bool reduceAbility(int abilityLevel, int IncreaseNo)
    {
        bool hasreduced = false;
       
        // Refunds the price paid for the last raise, so reduceAbility(3, 1) gives back 4 talents;
        // levels at or below the snapshot are kept.
        if (abilityLevel > temps[IncreaseNo]())
        {
            decreases[IncreaseNo]();
            Abilities.incTalents(levelCosts[abilityLevel - 1]);
            abilityLevel--;
            Abilities.pointsSet[IncreaseNo](abilityLevel);
            hasreduced = true;
        }

        return hasreduced;
        
    }

    static int talentTotaller(int lvl)
    {
        int yeild = 0;
        for (int i = 0; i<lvl; i++)
        {
            yeild += levelCosts[i];
        }
        return yeild;
    }

    public static void ResetTalents()
    {
        // Totals are taken before the levels are zeroed; with move 3, luck 0 and cooldown 1 the
        // refund is 9 + 0 + 2 = 11.
        int newTalentPile = talentTotaller(PointsSystem.getMove()) + talentTotaller(PointsSystem.getLuck()) + talentTotaller(PointsSystem.getCD());
        move = 0;
        luck = 0;
        cooldown = 0;
        Abilities.incTalents(newTalentPile);
        Abilities.pointsSet[0](0);
        Abilities.pointsSet[1](0);
        Abilities.pointsSet[2](0);
    }
}
