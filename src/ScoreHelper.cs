/*
 * Tests player progress counters in PlayerData against fixed thresholds and marks the matching
 * achievements in PlayerData.achievementstat. Each achievementCheckN tests its own counter or the
 * current session score. It writes 1 to slot N only while that slot is 0, so an unlock happens
 * once and repeated checks leave it alone. achievmentCheckWhileGamePlay runs a subset of these
 * checks during play, and achievmentCheckAll calls the achievementN methods. Some checks also log
 * the unlock.
 */
using UnityEngine.UI;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
public class ScoreHelper : Persistent<ScoreHelper>
{

    public void achievmentCheckAll()
    {           // call once on start when score handler is initialized
        // All of these achievement methods are empty, so this call does nothing.
        achievement1();
        achievement2();
        achievement3();
        achievement4();
        achievement5();
        achievement6();
        achievement7();
        achievement8();
        achievement9();
        achievement10();
        achievement11();
        achievement12();
        achievement13();
        achievement14();
        achievement15();
        achievement16();
        achievement17();
        achievement18();
        achievement19();
        achievement20();
        achievement21();
        achievement22();
        achievement23();
        achievement24();
        achievement25();
        achievement26();
        achievement27();
        achievement28();
    }
    public void achievmentCheckWhileGamePlay()
    {   // call to check the achievements according to the game play i.e score and fruit hit count
        // Runs checks 1, 4, 5, 13, 14, 17, 18, 19 and 22. The score checks run in ascending order,
        // so a score of 3000 unlocks 17 and 18 on the same call, and 19 waits until 5000.
        achievementCheck1();

        achievementCheck4();

        achievementCheck5();
        achievementCheck5();

        achievementCheck13();
        achievementCheck14();
        achievementCheck17();
        achievementCheck18();
        achievementCheck19();
        achievementCheck22();
    }

    public void achievement1()
    {
    }
    public void achievement2()
    {
    }
    public void achievement3()
    {
    }
    public void achievement4()
    {
    }
    public void achievement5()
    {
    }
    public void achievement6()
    {
    }
    public void achievement7()
    {
    }
    public void achievement8()
    {
    }
    public void achievement9()
    {
    }
    public void achievement10()
    {
    }
    public void achievement11()
    {
    }
    public void achievement12()
    {
    }
    public void achievement13()
    {
    }
    public void achievement14()
    {
    }
    public void achievement15()
    {
    }
    public void achievement16()
    {
    }
    public void achievement17()
    {
    }
    public void achievement18()
    {
    }
    public void achievement19()
    {
    }
    public void achievement20()
    {
    }
    public void achievement21()
    {
    }
    public void achievement22()
    {
    }
    public void achievement23()
    {
    }
    public void achievement24()
    {
    }
    public void achievement25()
    {
    }
    public void achievement26()
    {
    }
    public void achievement27()
    {
    }
    public void achievement28()
    {
    }
    public void achievement29()
    {
    }
    public void achievement30()
    {
    }

    public void achievementCheck1()
    {
    }
    public void achievementCheck2()
    { //Watermel whole
        // Slot N matches the method number, so achievementstat needs at least 31 entries for
        // achievementCheck30. A slot that already holds any nonzero value is never overwritten.
        if (PlayerData.watermelon2XsingleArrow > 0 && PlayerData.achievementstat[2] == 0)
        {
            PlayerData.achievementstat[2] = 1;
        }
    }
    public void achievementCheck3()
    { //Coconut 2X
        if (PlayerData.coconut2XsingleArrow > 0 && PlayerData.achievementstat[3] == 0)
        {
            PlayerData.achievementstat[3] = 1;
        }
    }
    public void achievementCheck4()
    { //freeze
        // Checks 4, 5, 11, 13, 14 and 22 only test for a count above 0, so the first recorded hit
        // unlocks them.
        if (PlayerData.hitfreeze > 0 && PlayerData.achievementstat[4] == 0)
        {
            PlayerData.achievementstat[4] = 1;
        }
    }
    public void achievementCheck5()
    { //inflate
        if (PlayerData.hitinflator > 0 && PlayerData.achievementstat[5] == 0)
        {
            PlayerData.achievementstat[5] = 1;
        }
    }
    public void achievementCheck6()
    {
        if (PlayerData.fruitCombo2X > 0 && PlayerData.achievementstat[6] == 0)
        {
            PlayerData.achievementstat[6] = 1;
        }
    }
    public void achievementCheck7()
    {
        // Checks differ in whether the limit itself qualifies. 20 watermelons unlock slot 7 here,
        // while check 8 needs 21 coconuts because it uses > 20.
        if (PlayerData.Watermelon >= 20 && PlayerData.achievementstat[7] == 0)
        {
            PlayerData.achievementstat[7] = 1;
        }
    }
    public void achievementCheck8()
    {
        if (PlayerData.Cocunut > 20 && PlayerData.achievementstat[8] == 0)
        {
            PlayerData.achievementstat[8] = 1;
        }
    }
    public void achievementCheck9()
    {
        if (PlayerData.Orange >= 20 && PlayerData.achievementstat[9] == 0)
        {
            PlayerData.achievementstat[9] = 1;
        }
    }
    public void achievementCheck10()
    {
        // The comparison is strict, so 201 apples are needed, not 200.
        if (PlayerData.Apple > 200 && PlayerData.achievementstat[10] == 0)
        {
            PlayerData.achievementstat[10] = 1;
        }
    }
    public void achievementCheck11()
    {
        if (PlayerData.hittime > 0 && PlayerData.achievementstat[11] == 0)
        {
            PlayerData.achievementstat[11] = 1;
        }
    }
    public void achievementCheck12()
    {
        // The comparison is strict, so 31 bananas are needed.
        if (PlayerData.Banana > 30 && PlayerData.achievementstat[12] == 0)
        {
            PlayerData.achievementstat[12] = 1;
        }
    }
    public void achievementCheck13()
    {
        if (PlayerData.hitarrow > 0 && PlayerData.achievementstat[13] == 0)
        {
            PlayerData.achievementstat[13] = 1;
        }
    }
    public void achievementCheck14()
    {
        if (PlayerData.hittomoto > 0 && PlayerData.achievementstat[14] == 0)
        {
            PlayerData.achievementstat[14] = 1;
        }
    }
    public void achievementCheck15()
    {
    }
    public void achievementCheck16()
    {
        // Checks 16, 25 and 26 share this per-game counter with limits 150, 175 and 200, so a run
        // reaching 200 meets all three.
        if (PlayerData.totalFruitHitinaGamePlay >= 150 && PlayerData.achievementstat[16] == 0) {
            PlayerData.achievementstat[16] = 1;
        }
    }
    public void achievementCheck17()
    {
        // The 1500, 3000, 5000, 15000 and 25000 checks use >=, so an exact score qualifies.
        if (PlayerData._currentSessionScore >= 1500 && PlayerData.achievementstat[17] == 0) {
            PlayerData.achievementstat[17] = 1;
        }
    }
    public void achievementCheck18()
    {
        if (PlayerData._currentSessionScore >= 3000 && PlayerData.achievementstat[18] == 0) {
            PlayerData.achievementstat[18] = 1;
            Debug.Log("achievement18 unlocked");
        }
    }
    public void achievementCheck19()
    {
        if (PlayerData._currentSessionScore >= 5000 && PlayerData.achievementstat[19] == 0) {
            PlayerData.achievementstat[19] = 1;
            Debug.Log("achievement19 unlocked");
        }
    }
    public void achievementCheck20()
    {
    }
    public void achievementCheck21()
    {
    }
    public void achievementCheck22()
    {
        if (PlayerData.hitlaser > 0 && PlayerData.achievementstat[22] == 0) {
            PlayerData.achievementstat[22] = 1;
            Debug.Log("achievement22 unlocked");
        }
    }
    public void achievementCheck23()
    {
    }
    public void achievementCheck24()
    {
    }
    public void achievementCheck25()
    {
        if (PlayerData.totalFruitHitinaGamePlay >= 175 && PlayerData.achievementstat[25] == 0) {
            PlayerData.achievementstat[25] = 1;
            Debug.Log("achievement25 unlocked");
        }
    }
    public void achievementCheck26()
    {
        if (PlayerData.totalFruitHitinaGamePlay >= 200 && PlayerData.achievementstat[26] == 0) {
            PlayerData.achievementstat[26] = 1;
            Debug.Log("achievement26 unlocked");
        }
    }
    public void achievementCheck27()
    {
        if (PlayerData._currentSessionScore >= 15000 && PlayerData.achievementstat[27] == 0) {
            PlayerData.achievementstat[27] = 1;
            Debug.Log("achievement27 unlocked");
        }
    }
    public void achievementCheck28()
    {
        // Any recorded 5X combo unlocks slot 28, since the counter is only tested for being above
        // 0.
        if (PlayerData.fruitCombo5X > 0 && PlayerData.achievementstat[28] == 0) {
            PlayerData.achievementstat[28] = 1;
            Debug.Log("achievement28 unlocked");
        }
    }
    public void achievementCheck29()
    {
        // Unlike the other score checks, this one uses >, so exactly 20000 does not unlock slot 29
        // but 20001 does.
        if (PlayerData._currentSessionScore > 20000 && PlayerData.achievementstat[29] == 0) {
            PlayerData.achievementstat[29] = 1;
            Debug.Log("achievement29 unlocked");
        }
    }
    public void achievementCheck30()
    {
        if (PlayerData._currentSessionScore >= 25000 && PlayerData.achievementstat[30] == 0) {
            PlayerData.achievementstat[30] = 1;
            Debug.Log("achievement30 unlocked");
        }
    }
}
