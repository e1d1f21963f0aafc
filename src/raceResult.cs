/*
 * Shows the post-race results screen and credits the player's rewards for the mode just played.
 * Start turns on the loading panel, resets shared race state and, for play modes 1 and 3, picks
 * the SQLite database path. Update then works as a small state machine on onceSw, moving one step
 * per frame: compute and credit rewards, roll a mission drop through dropPartsCheck, refresh part
 * breakpoints, save, and finally reveal the result panels. All cross-scene data is read from and
 * written to the static classes varMan, btlUImanage and config. returnBtn resets the battle-wide
 * settings, disconnects from Photon, tags any running recording and loads scene 6.
 */
using System;
using ExitGames.Client.Photon;
using UnityEngine;

public class raceResult : Photon.MonoBehaviour
{
    private void Awake()
    {
    }

    private void Start()
    {
        // onceSw starts at 0 so the first Update runs the reward step. Each later frame advances
        // it by one, which spreads the database, refresh and save calls over separate frames.
        this.onceSw = 0;
        if (varMan.playMode == 0)
        {
            this.loadingUI.SetActive(true);
        }
        else if (varMan.playMode == 1 || varMan.playMode == 3)
        {
            this.loadingUI.SetActive(true);

                // The database object is only created for modes 1 and 3. dropPartsCheck, which
                // opens it, is only called from those modes at step 1 of Update.
                this.db = new SQLiteDB();
                // On Android, streamingAssetsPath points inside the compressed package and is not
                // a plain file path SQLite can open. The database is therefore read from
                // persistent storage there, under a different file name.
                if (Application.platform == RuntimePlatform.Android)
                {
                    this.dbPath = Application.persistentDataPath + "/gameDataCopyed.db";
                }
                else
                {
                    this.dbPath = Application.streamingAssetsPath + "/gameData.db";
                }

        }
        else if (varMan.playMode == 2)
        {
            this.loadingUI.SetActive(true);
        }
        // These statics live on btlUImanage and varMan and outlast this scene, so they are cleared
        // here so the next race starts on lap 1 with no race-end or boss state left over.
        btlUImanage.nowLap = 1;
        btlUImanage.raceEnd = false;
        varMan.bossMode = 0;
        // An empty name means no racer took that place. The label code at the end of Update shows
        // "-" for it.
        this.rank1_name = string.Empty;
        this.rank2_name = string.Empty;
        this.rank3_name = string.Empty;
        this.rank1_design = string.Empty;
        this.rank2_design = string.Empty;
        this.rank3_design = string.Empty;
    }

    private void Update()
    {
        // Step 0, run once: compute rewards. The branch is chosen by varMan.playMode, and map "10"
        // in mode 0 takes a separate outcome-based path.
        if (this.onceSw == 0)
        {
            this.onceSw = 1;
            if (varMan.playMode == 0)
            {
                if (varMan.selectMapCode != "10")
                {
                    // Places come from each player's Photon custom property "rank", parsed as an
                    // int. Only places 1 to 3 are cached, with the player name and "parts" string.
                    // runManeContainer records which podium objects to show at step 4.
                    foreach (PhotonPlayer photonPlayer in PhotonNetwork.playerList)
                    {
                        Debug.Log(photonPlayer.name + "__" + photonPlayer.customProperties["parts"].ToString() + "__" + photonPlayer.customProperties["ready"].ToString());
                        string rankString = photonPlayer.customProperties["rank"].ToString();
                        int rank = int.Parse(rankString);
                        Debug.Log("tempTime_" + photonPlayer.customProperties["time"].ToString() + " name_" + photonPlayer.name + " rank_" + photonPlayer.customProperties["rank"].ToString());
                        if (rank == 1)
                        {
                            this.rank1_name = "1st : " + photonPlayer.name;
                            this.rank1_design = photonPlayer.customProperties["parts"].ToString();
                            this.runManeContainer[0] = true;
                        }
                        else if (rank == 2)
                        {
                            this.rank2_name = "2nd : " + photonPlayer.name;
                            this.rank2_design = photonPlayer.customProperties["parts"].ToString();
                            this.runManeContainer[1] = true;
                        }
                        else if (rank == 3)
                        {
                            this.rank3_name = "3rd : " + photonPlayer.name;
                            this.rank3_design = photonPlayer.customProperties["parts"].ToString();
                            this.runManeContainer[2] = true;
                        }
                    }
                    // myRankText is set only on this path. In every other mode it stays null, so
                    // the label code at the end of Update shows "-".
                    this.myRankText = PhotonNetwork.player.customProperties["rank"].ToString();
                    // levelRate is fixed at 1 here, so only the place multiplier and boostRate
                    // change the result. boostRate becomes 1.3 whenever bstPlanDate is not "0".
                    // Example: expCoe 1, myBasePrize 100, first place, boosted gives 100 × 2.2 ×
                    // 1.3 = 286.
                    float boostRate = 1f;
                    float levelRate = 1f;
                    Debug.Log("bstPlanData_" + varMan.bstPlanDate);
                    if (varMan.bstPlanDate != "0")
                    {
                        boostRate = 1.3f;
                    }
                    // Place multipliers are 2.2, 1.9, 1.6, and 1.0 for anything else. winPer rises
                    // by one on a win, up to 40. It falls by one on third place or worse, but not
                    // below 0. Second place leaves it unchanged.
                    if (this.myRankText == "1")
                    {
                        this.getPrize = Mathf.RoundToInt((btlUImanage.expCoe * varMan.myBasePrize * 2.2f) * boostRate * levelRate);
                        this.getExp = Mathf.RoundToInt((btlUImanage.expCoe * varMan.myBaseExp * 2.2f) * boostRate * levelRate);
                        if (varMan.winPer < 40)
                        {
                            varMan.winPer++;
                        }
                    }
                    else if (this.myRankText == "2")
                    {
                        this.getPrize = Mathf.RoundToInt((btlUImanage.expCoe * varMan.myBasePrize * 1.9f) * boostRate * levelRate);
                        this.getExp = Mathf.RoundToInt((btlUImanage.expCoe * varMan.myBaseExp * 1.9f) * boostRate * levelRate);
                    }
                    else if (this.myRankText == "3")
                    {
                        this.getPrize = Mathf.RoundToInt((btlUImanage.expCoe * varMan.myBasePrize * 1.6f) * boostRate * levelRate);
                        this.getExp = Mathf.RoundToInt((btlUImanage.expCoe * varMan.myBaseExp * 1.6f) * boostRate * levelRate);
                        if (varMan.winPer > 0)
                        {
                            varMan.winPer--;
                        }
                    }
                    else
                    {
                        this.getPrize = Mathf.RoundToInt((btlUImanage.expCoe * varMan.myBasePrize * 1f) * boostRate * levelRate);
                        this.getExp = Mathf.RoundToInt((btlUImanage.expCoe * varMan.myBaseExp * 1f) * boostRate * levelRate);
                        if (varMan.winPer > 0)
                        {
                            varMan.winPer--;
                        }
                    }
                    this.prizeUI.text = this.getPrize.ToString();
                    this.expUI.text = this.getExp.ToString();
                    // With highspeedGrow the credited money and exp are ten times the values shown
                    // on the labels, and seazonMoney is not increased. Exp is only added while
                    // playerLv is below levelCap.
                    if (config.highspeedGrow)
                    {
                        varMan.playerMoney += this.getPrize * 10;
                        if (varMan.playerLv < config.levelCap)
                        {
                            varMan.playerExp += this.getExp * 10;
                        }
                    }
                    else
                    {
                        varMan.playerMoney += this.getPrize;
                        varMan.seazonMoney += this.getPrize;
                        if (varMan.playerLv < config.levelCap)
                        {
                            varMan.playerExp += this.getExp;
                        }
                    }
                }
                else
                {
                    // On map "10" the outcome comes from the room property scnMv. A value of "2"
                    // shows the success title with a ×2 reward; anything else pays ×0.8. Example:
                    // expCoe 1, myBaseExp 50, no boost, failed gives 40 exp. This path ignores
                    // highspeedGrow.
                    float boostRate = 1f;
                    float levelRate = 1f;
                    if (varMan.bstPlanDate != "0")
                    {
                        boostRate = 1.3f;
                    }
                    ExitGames.Client.Photon.Hashtable roomProperties = PhotonNetwork.room.customProperties;
                    if (roomProperties["scnMv"].ToString() == "2")
                    {
                        this.singleTitleLabel.text = "EXTERMINATED";
                        this.mane05.SetActive(true);
                        this.getPrize = Mathf.RoundToInt(btlUImanage.expCoe * varMan.myBasePrize * boostRate * levelRate * 2f);
                        this.getExp = Mathf.RoundToInt(btlUImanage.expCoe * varMan.myBaseExp * boostRate * levelRate * 2f);
                    }
                    else
                    {
                        this.singleTitleLabel.text = "FAILED...";
                        this.getPrize = Mathf.RoundToInt(btlUImanage.expCoe * varMan.myBasePrize * boostRate * levelRate * 0.8f);
                        this.getExp = Mathf.RoundToInt(btlUImanage.expCoe * varMan.myBaseExp * boostRate * levelRate * 0.8f);
                    }
                    this.singleUIbonusLabel.SetActive(false);
                    this.snglPrize.text = this.getPrize.ToString();
                    this.snglExp.text = this.getExp.ToString();
                    varMan.playerMoney += this.getPrize;
                    varMan.seazonMoney += this.getPrize;
                    if (varMan.playerLv < config.levelCap)
                    {
                        varMan.playerExp += this.getExp;
                    }
                }
            }
            else if (varMan.playMode == 1 || varMan.playMode == 3)
            {
                // snglPrizeVal and snglExpVal come from varMan. The labels always show the
                // boosted, rounded values with "bm" and "exp" suffixes. Example: snglPrizeVal 200
                // with boost shows and credits 260. With highspeedGrow the credit is ten times the
                // unboosted value.
                float boostRate = 1f;
                if (varMan.bstPlanDate != "0")
                {
                    boostRate = 1.3f;
                }
                this.snglPrize.text = Mathf.RoundToInt(varMan.snglPrizeVal * boostRate) + "bm";
                this.snglExp.text = Mathf.RoundToInt(varMan.snglExpVal * boostRate) + "exp";
                if (config.highspeedGrow)
                {
                    varMan.playerMoney += varMan.snglPrizeVal * 10;
                    if (varMan.playerLv < config.levelCap)
                    {
                        varMan.playerExp += varMan.snglExpVal * 10;
                    }
                }
                else
                {
                    varMan.playerMoney += Mathf.RoundToInt(varMan.snglPrizeVal * boostRate);
                    if (varMan.playerLv < config.levelCap)
                    {
                        varMan.playerExp += Mathf.RoundToInt(varMan.snglExpVal * boostRate);
                    }
                }
            }
            else if (varMan.playMode == 2)
            {
                // Each count in tatkBreakCount takes 5 seconds off runTime. Shown times are
                // rounded to one decimal. Example: runTime 83.46 with 3 counts shows "83.5sec", "-
                // 15sec" and a final 68.46, shown as "68.5sec".
                this.tatkBase.text = (Mathf.Round(btlUImanage.runTime * 10f) / 10f) + "sec";
                this.tatkDrone.text = "- " + varMan.tatkBreakCount * 5 + "sec";
                this.tatkFinalTime = btlUImanage.runTime - varMan.tatkBreakCount * 5;
                this.tatkFinal.text = (Mathf.Round(this.tatkFinalTime * 10f) / 10f) + "sec";
                
                    // Only the deviation lookup maps code "11" to "10". The best-time and
                    // PlayerPrefs steps below keep the original selectMapCode.
                    string code = varMan.selectMapCode;
                    if (code == "11")
                    {
                        code = "10";
                    }

                    // The returned value has three cases, handled at the deviation display below.
                    // 0 means a connection error. 1 to 10 is an online placement. Anything larger
                    // is a score offset by 90000.
                    float deviation = varMan.tatkDeviationCheck(code, this.tatkFinalTime, false);
                    // Each course code picks its stored best time (a string in varMan) and a
                    // courseRate that scales the time-attack prize. Any other code keeps 999 and
                    // 1.0. float.Parse throws if the stored string is not a number.
                    float bestTime = 999f;
                    float courseRate = 1f;
                    if (varMan.selectMapCode == "1")
                    {
                        bestTime = float.Parse(varMan.c01myTime);
                        courseRate = 0.8f;
                    }
                    else if (varMan.selectMapCode == "2")
                    {
                        bestTime = float.Parse(varMan.c02myTime);
                        courseRate = 1f;
                    }
                    else if (varMan.selectMapCode == "3")
                    {
                        bestTime = float.Parse(varMan.c03myTime);
                        courseRate = 1f;
                    }
                    else if (varMan.selectMapCode == "4")
                    {
                        bestTime = float.Parse(varMan.c04myTime);
                        courseRate = 1.3f;
                    }
                    else if (varMan.selectMapCode == "5")
                    {
                        bestTime = float.Parse(varMan.c05myTime);
                        courseRate = 1.3f;
                    }
                    else if (varMan.selectMapCode == "6")
                    {
                        bestTime = float.Parse(varMan.c06myTime);
                        courseRate = 1.2f;
                    }
                    else if (varMan.selectMapCode == "7")
                    {
                        bestTime = float.Parse(varMan.c07myTime);
                        courseRate = 1.3f;
                    }
                    else if (varMan.selectMapCode == "8")
                    {
                        bestTime = float.Parse(varMan.c08myTime);
                        courseRate = 1.3f;
                    }
                    else if (varMan.selectMapCode == "9")
                    {
                        bestTime = float.Parse(varMan.c09myTime);
                        courseRate = 1f;
                    }
                    else if (varMan.selectMapCode == "11")
                    {
                        bestTime = float.Parse(varMan.c10myTime);
                        courseRate = 1.2f;
                    }

                // A stored 0 means no record yet. It is replaced by 999 so any real run counts as
                // faster.
                if (bestTime == 0f)
                    {
                        bestTime = 999f;
                    }
                    // A PlayerPrefs entry under "c0" plus the code overrides the varMan value. For
                    // code "11" the key is "c011".
                    if (int.Parse(varMan.selectMapCode) < 10)
                    {
                        if (PlayerPrefs.HasKey("c0" + varMan.selectMapCode))
                        {
                            bestTime = float.Parse(PlayerPrefs.GetString("c0" + varMan.selectMapCode));
                        }
                    }
                    else if (PlayerPrefs.HasKey("c0" + varMan.selectMapCode))
                    {
                        bestTime = float.Parse(PlayerPrefs.GetString("c0" + varMan.selectMapCode));
                    }
                    // A new best is recorded only when strictly faster. It is written both to the
                    // matching varMan field and to PlayerPrefs under the same key read above.
                    if (bestTime > this.tatkFinalTime)
                    {
                        if (varMan.selectMapCode == "1")
                        {
                            varMan.c01myTime = this.tatkFinalTime.ToString();
                        }
                        else if (varMan.selectMapCode == "2")
                        {
                            varMan.c02myTime = this.tatkFinalTime.ToString();
                        }
                        else if (varMan.selectMapCode == "3")
                        {
                            varMan.c03myTime = this.tatkFinalTime.ToString();
                        }
                        else if (varMan.selectMapCode == "4")
                        {
                            varMan.c04myTime = this.tatkFinalTime.ToString();
                        }
                        else if (varMan.selectMapCode == "5")
                        {
                            varMan.c05myTime = this.tatkFinalTime.ToString();
                        }
                        else if (varMan.selectMapCode == "6")
                        {
                            varMan.c06myTime = this.tatkFinalTime.ToString();
                        }
                        else if (varMan.selectMapCode == "7")
                        {
                            varMan.c07myTime = this.tatkFinalTime.ToString();
                        }
                        else if (varMan.selectMapCode == "8")
                        {
                            varMan.c08myTime = this.tatkFinalTime.ToString();
                        }
                        else if (varMan.selectMapCode == "9")
                        {
                            varMan.c09myTime = this.tatkFinalTime.ToString();
                        }
                        else if (varMan.selectMapCode == "11")
                        {
                            varMan.c10myTime = this.tatkFinalTime.ToString();
                        }
                        PlayerPrefs.SetString("c0" + varMan.selectMapCode, this.tatkFinalTime.ToString());
                    }
                    int timePrize = 0;
                    // gameLang 0 selects the Japanese strings and any other value the English
                    // ones, matching the language check in dropPartsCheck.
                    if (deviation == 0f)
                    {
                        if (config.gameLang == 0)
                        {
                            this.tatkDevTitle.text = "偏差値";
                            this.tatkDeviation.text = "通信エラー";
                        }
                        else
                        {
                            this.tatkDevTitle.text = "Deviation";
                            this.tatkDeviation.text = "ConnectionError";
                        }
                    }
                    else if (deviation <= 10f)
                    {
                        if (config.gameLang == 0)
                        {
                            this.tatkDevTitle.text = "オンラインランク";
                            this.tatkDeviation.text = deviation + "位";
                        }
                        else
                        {
                            this.tatkDevTitle.text = "OnlineRank";
                            this.tatkDeviation.text = deviation + "th";
                        }
                        timePrize = Mathf.RoundToInt((100f * varMan.playerLv + 70f * varMan.playerLv) * courseRate);
                    }
                    else
                    {
                        // The score is stored as 90000 plus the value. This strips the offset and
                        // keeps one decimal via ×10 and round. Example: 90052.34 becomes 523,
                        // shown as "52.3pts".
                        deviation = Mathf.Round((deviation - 90000f) * 10f);
                        if (config.gameLang == 0)
                        {
                            this.tatkDevTitle.text = "偏差値";
                        }
                        else
                        {
                            this.tatkDevTitle.text = "Deviation";
                        }
                        this.tatkDeviation.text = deviation / 10f + "pts";
                        timePrize = Mathf.RoundToInt((deviation * varMan.playerLv + 70f * varMan.playerLv) * courseRate);
                    }
                    // The prize paid is playerLv × 150 × courseRate, then boosted. Example: level
                    // 10 on course "4" gives 10 × 150 × 1.3 = 1950, or 2535 with boost.
                    timePrize = Mathf.RoundToInt(varMan.playerLv * 150 * courseRate);
                    float boostRate = 1f;
                    if (varMan.bstPlanDate != "0")
                    {
                        boostRate = 1.3f;
                    }
                    this.tatkPrize.text = Mathf.RoundToInt(timePrize * boostRate) + "bm";
                    varMan.playerMoney += Mathf.RoundToInt(timePrize * boostRate);
                
            }
        }
        else if (this.onceSw == 1)
        {
            // Step 1: only modes 1 and 3 roll a drop. Mode 3 lowers snglSelectClass by one first.
            // That lowered class then feeds the drop rates, the refresh level at step 2 and the
            // pollution increase at step 3.
            this.onceSw = 2;
            if (varMan.playMode == 1 || varMan.playMode == 3)
            {
                if (varMan.playMode == 3)
                {
                    varMan.snglSelectClass--;
                }
                this.snglBonus.text = this.dropPartsCheck();
                Debug.Log("#dropChecked#");
            }
        }
        else if (this.onceSw == 2)
        {
            // Step 2 chooses the breakpoint refresh level per mode. Missions use 2 × class − 1
            // (class 4 gives 7). Mode 0 uses roomLvMaximum. Time attack uses playerLv − 4, clamped
            // to at least 1. Time attack also reveals its panel here because it has no later
            // reveal step. A false result from partsBreakpointRefresh is retried once.
            this.onceSw = 3;
            int refreshLevel = 0;
            if (varMan.playMode == 1 || varMan.playMode == 3)
            {
                refreshLevel = varMan.snglSelectClass * 2 - 1;
            }
            else if (varMan.playMode == 0)
            {
                refreshLevel = varMan.roomLvMaximum;
            }
            else if (varMan.playMode == 2)
            {
                refreshLevel = varMan.playerLv - 4;
                if (refreshLevel < 1)
                {
                    refreshLevel = 1;
                }
                this.loadingUI.SetActive(false);
                this.mane04.SetActive(true);
                this.tatkUI.SetActive(true);
            }
            bool refreshed = varMan.partsBreakpointRefresh(refreshLevel);
            if (!refreshed)
            {
                refreshed = varMan.partsBreakpointRefresh(refreshLevel);
            }
        }
        else if (this.onceSw == 3)
        {
            // Step 3: missions add the class, or at least 3, to polutionLv, capped at 100.
            // Example: class 2 adds 3. Saving is skipped when kiiOffLine is set. saveBasicData is
            // retried once on false, and time data is saved only in mode 2.
            this.onceSw = 4;
            if (varMan.playMode == 1 || varMan.playMode == 3)
            {
                int pollution = varMan.snglSelectClass;
                if (pollution < 3)
                {
                    pollution = 3;
                }
                varMan.polutionLv += pollution;
                if (varMan.polutionLv > 100)
                {
                    varMan.polutionLv = 100;
                }
            }
            if (!config.kiiOffLine)
            {
                bool saved = varMan.saveBasicData();
                if (!saved)
                {
                    saved = varMan.saveBasicData();
                }
                if (varMan.playMode == 2)
                {
                    varMan.saveTimeData();
                }
            }
        }
        else if (this.onceSw == 4 && (varMan.playMode == 1 || varMan.playMode == 3))
        {
            // Missions spend step 4 as an empty frame and reveal their panels at step 5. After
            // step 6 no branch matches, so only the label refresh below keeps running.
            this.onceSw = 5;
        }
        else if (this.onceSw == 5 && (varMan.playMode == 1 || varMan.playMode == 3))
        {
            this.onceSw = 6;
            this.loadingUI.SetActive(false);
            this.mane05.SetActive(true);
            this.singleUI.SetActive(true);
            SoundManager.Instance.PlaySE(0);
        }
        else if (this.onceSw == 4 && varMan.playMode == 0)
        {
            this.onceSw = 5;
            this.loadingUI.SetActive(false);
            if (varMan.selectMapCode != "10")
            {
                this.onlineUI.SetActive(true);
            }
            else
            {
                this.singleUI.SetActive(true);
            }
            if (this.runManeContainer[0])
            {
                this.mane01.SetActive(true);
            }
            if (this.runManeContainer[1])
            {
                this.mane02.SetActive(true);
            }
            if (this.runManeContainer[2])
            {
                this.mane03.SetActive(true);
            }
        }
        // Runs every frame in every mode and step. The rank labels are rebuilt from the cached
        // fields, so they show "-" until step 0 fills them and stay "-" outside mode 0.
        if (this.rank1_name == string.Empty)
        {
            this.rank1UI.text = "-";
        }
        else
        {
            this.rank1UI.text = this.rank1_name;
        }
        if (this.rank2_name == string.Empty)
        {
            this.rank2UI.text = "-";
        }
        else
        {
            this.rank2UI.text = this.rank2_name;
        }
        if (this.rank3_name == string.Empty)
        {
            this.rank3UI.text = "-";
        }
        else
        {
            this.rank3UI.text = this.rank3_name;
        }
        if (this.myRankText == "1")
        {
            this.myRaceRank.text = "1st";
        }
        else if (this.myRankText == "2")
        {
            this.myRaceRank.text = "2nd";
        }
        else if (this.myRankText == "3")
        {
            this.myRaceRank.text = "3rd";
        }
        else
        {
            this.myRaceRank.text = "-";
        }
    }

    /// <summary>
    /// Rolls the mission drop, looks up its display name, updates the drop counters and saves the
    /// part, and returns the name for snglBonus. Up to three independent rolls run. A later success
    /// overwrites an earlier one, so a fragment beats a rare drop, which beats a regular one.
    /// Example: class 10, dropAddRate 1, no boost gives rates 0.31, 0.05 and 0.05.
    /// </summary>
    private string dropPartsCheck()
    {
        float boostRate = 1f;
        if (varMan.bstPlanDate != "0")
        {
            boostRate = 1.3f;
        }
        string dropCode = "0";
        int dropSlot = 0;
        float dropRate = (varMan.snglSelectClass * 0.006f + 0.25f) * config.dropAddRate * boostRate;
        float rareRate = (varMan.snglSelectClass * 0.004f + 0.01f) * config.dropAddRate * boostRate;
        float fragmentRate = (varMan.snglSelectClass * 0.004f + 0.01f) * config.dropAddRate * boostRate;
        // noDropNum counts consecutive empty results. From the fifth onward, the regular drop roll
        // is forced to succeed.
        if (varMan.noDropNum >= 5)
        {
            dropRate = 1f;
        }
        // Mission 73 draws a random part from the shop code lists. Every other mission uses its
        // own snglDropParts table: slots 0 to 4 are regular drops and slot 5 is the rare drop.
        // dropSlot later selects which scenario flag character is set.
        if (varMan.singleModeSelected != 73)
        {
            if (dropRate >= UnityEngine.Random.Range(0f, 1f))
            {
                dropSlot = UnityEngine.Random.Range(0, 5);
                dropCode = varMan.snglDropParts[dropSlot];
                Debug.Log("drpName : " + dropCode);
            }
            if (rareRate >= UnityEngine.Random.Range(0f, 1f))
            {
                dropSlot = 5;
                dropCode = varMan.snglRareDrop;
                // The "jkr" rare entry becomes a random weapon code "w73", "w74" or "w75", since
                // the int Range upper bound is exclusive.
                if (dropCode == "jkr")
                {
                    dropCode = "w7" + UnityEngine.Random.Range(3, 6).ToString();
                }
                // Rare and fragment results tint the bonus label red. A plain drop leaves its
                // color unchanged.
                this.snglBonus.color = new Color(1f, 0f, 0.1f);
            }
            if (fragmentRate >= UnityEngine.Random.Range(0f, 1f))
            {
                dropCode = "df";
                this.snglBonus.color = new Color(1f, 0f, 0.1f);
            }
        }
        else if (dropRate >= UnityEngine.Random.Range(0f, 1f))
        {
            // The prefix letter chosen with the category is what later selects the database table:
            // b body, l leg, k back, w weapon, s subunit.
            string[] prefixes = new string[]
            {
                "b",
                "l",
                "k",
                "w",
                "s"
            };
            int category = UnityEngine.Random.Range(0, 5);
            string partCode = string.Empty;
            if (category == 0)
            {
                partCode = shopSalve.prtsMainCode[UnityEngine.Random.Range(0, shopSalve.prtsMainCode.Length)];
            }
            else if (category == 1)
            {
                partCode = shopSalve.prtsMainCode[UnityEngine.Random.Range(0, shopSalve.prtsMainCode.Length)];
            }
            else if (category == 2)
            {
                partCode = shopSalve.prtsMainCode[UnityEngine.Random.Range(0, shopSalve.prtsMainCode.Length)];
            }
            else if (category == 3)
            {
                partCode = shopSalve.prtsWepCode[UnityEngine.Random.Range(0, shopSalve.prtsWepCode.Length)];
            }
            else if (category == 4)
            {
                partCode = shopSalve.prtsAssistCode[UnityEngine.Random.Range(0, shopSalve.prtsAssistCode.Length)];
            }
            dropCode = prefixes[category] + partCode;
        }
        string dropName = "なし";
        if (config.gameLang == 1)
        {
            dropName = "none";
        }
        string tableName = string.Empty;
        bool isLeft = false;
        // A drop code is one letter followed by a two-digit part number, read by Substring(1, 2).
        // Example: "w74" reads the weapon table where no = 74, and the part is always placed on
        // the left.
        if (dropCode != "df" && dropCode != "0")
        {
            string cmdText;
            string keyColumn = "id";
            int partNumber = int.Parse(dropCode.Substring(1, 2));
            if (dropCode.Substring(0, 1) == "b")
            {
                tableName = "body";
            }
            else if (dropCode.Substring(0, 1) == "l")
            {
                tableName = "leg";
            }
            else if (dropCode.Substring(0, 1) == "k")
            {
                tableName = "back";
            }
            else if (dropCode.Substring(0, 1) == "w")
            {
                tableName = "weapon";
                keyColumn = "no";
                // Weapons get a random side. Parts 73 and 74 are always left and 75 and 76 always
                // right, overriding the coin flip.
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    isLeft = true;
                }
                if (partNumber == 73 || partNumber == 74)
                {
                    isLeft = true;
                }
                else if (partNumber == 75 || partNumber == 76)
                {
                    isLeft = false;
                }
            }
            else if (dropCode.Substring(0, 1) == "s")
            {
                tableName = "subunit";
                keyColumn = "no";
            }
            Debug.Log("SELECT * FROM " + tableName + " WHERE " + keyColumn + " = " + partNumber);
            // The database is opened and closed within this call. The key is applied only when
            // encryptedDB is set. If several rows match, the last row's name is kept. If none
            // match, the localized "none" default stays before the slot tag is appended.
            this.db.Open(this.dbPath);
            if (config.encryptedDB)
            {
                db.Key(config.wbduabia);
            }
            cmdText = "SELECT * FROM " + tableName + " WHERE " + keyColumn + " = " + partNumber;
            var query = new SQLiteQuery(this.db, cmdText);
            while (query.Step())
            {
                dropName = query.GetString("name");
            }
            this.db.Close();
            if (tableName == "weapon")
            {
                if (isLeft)
                {
                    dropName += "[LEFT]";
                }
                else
                {
                    dropName += "[RIGHT]";
                }
            }
            else if (tableName == "body")
            {
                dropName += "[BODY]";
            }
            else if (tableName == "leg")
            {
                dropName += "[LEG]";
            }
            else if (tableName == "back")
            {
                dropName += "[BACK]";
            }
            else if (tableName == "subunit")
            {
                dropName += "[AST]";
            }
        }
        else if (dropCode == "df")
        {
            if (config.gameLang == 0)
            {
                dropName = "データ\nフラグメント";
            }
            else
            {
                dropName = "Data\nFragment";
            }
        }
        // Only an exact "none" or "なし" counts as an empty result. Any named drop or fragment
        // resets the streak that forces a drop at five.
        if (dropName == "none" || dropName == "なし")
        {
            varMan.noDropNum++;
        }
        else
        {
            varMan.noDropNum = 0;
        }
        if (dropCode != "df" && dropCode != "0")
        {
            // The save slot is the table name, except weapons go to "left" or "right" and subunits
            // to "sub". The stored code is the two digits plus "00", so "w74" is saved as "7400".
            // A return of 0 is retried once.
            string parts = tableName;
            if (tableName == "weapon")
            {
                if (isLeft)
                {
                    parts = "left";
                }
                else
                {
                    parts = "right";
                }
            }
            else if (tableName == "subunit")
            {
                parts = "sub";
            }
            int saveResult = varMan.savePartsData(parts, dropCode.Substring(1, 2) + "00");
            if (saveResult == 0)
            {
                saveResult = varMan.savePartsData(parts, dropCode.Substring(1, 2) + "00");
            }
            // Sets the character at position dropSlot of this mission's scenarioFlag string (index
            // singleModeSelected − 1) to '1'. Example: "000000" with slot 2 becomes "001000". Slot
            // 5 keeps the first five characters and drops anything after them. The string must be
            // at least dropSlot + 1 long or Substring throws.
            if (varMan.singleModeSelected != 73)
            {
                string flags = varMan.scenarioFlag[varMan.singleModeSelected - 1];
                string head = string.Empty;
                string tail = string.Empty;
                if (dropSlot == 0)
                {
                    head = string.Empty;
                    tail = flags.Substring(1);
                }
                else if (dropSlot == 1)
                {
                    head = flags.Substring(0, 1);
                    tail = flags.Substring(2);
                }
                else if (dropSlot == 2)
                {
                    head = flags.Substring(0, 2);
                    tail = flags.Substring(3);
                }
                else if (dropSlot == 3)
                {
                    head = flags.Substring(0, 3);
                    tail = flags.Substring(4);
                }
                else if (dropSlot == 4)
                {
                    head = flags.Substring(0, 4);
                    tail = flags.Substring(5);
                }
                else if (dropSlot == 5)
                {
                    head = flags.Substring(0, 5);
                    tail = string.Empty;
                }
                varMan.scenarioFlag[varMan.singleModeSelected - 1] = head + "1" + tail;
            }
        }
        else if (dropCode == "df")
        {
            // Fragments are not saved as parts. They only raise dataFlagmentNum.
            varMan.dataFlagmentNum++;
        }
        return dropName;
    }

    /// <summary>
    /// Leaves the results screen. Battle-wide static settings and gravity are reset first, because
    /// they persist into the next scene. Gravity goes back to Unity's default of 9.8 downward.
    /// </summary>
    public void returnBtn()
    {
        SoundManager.Instance.PlaySE(1);
        btlUImanage.initilizeVariable();
        Physics.gravity = new Vector3(0f, -9.8f, 0f);
        varMan.snglTimeLimit = 0f;
        config.wpLock = 0;
        config.bstInfinity = false;
        config.noRespawn = false;
        PhotonNetwork.Disconnect();
        // Ads are flagged to show unless a recording was running. In that case the recording is
        // stopped and tagged with mode and course metadata; mode or course numbers outside the
        // listed values get no metadata of that kind.
        btlUImanage.showAdsFlag = true;
        if (btlUImanage.recordGamePlay)
        {
            btlUImanage.showAdsFlag = false;
            Everyplay.StopRecording();
            btlUImanage.recordedMovie = true;
            if (btlUImanage.lastPlayMode == 0)
            {
                Everyplay.SetMetadata("pMode", "online");
            }
            else if (btlUImanage.lastPlayMode == 1)
            {
                Everyplay.SetMetadata("pMode", "mission");
            }
            else if (btlUImanage.lastPlayMode == 2)
            {
                Everyplay.SetMetadata("pMode", "time attack");
            }
            else if (btlUImanage.lastPlayMode == 3)
            {
                Everyplay.SetMetadata("pMode", "mission(coop)");
            }
            if (btlUImanage.lastCorseNum == 1)
            {
                Everyplay.SetMetadata("cName", "01-The Beginning");
            }
            else if (btlUImanage.lastCorseNum == 2)
            {
                Everyplay.SetMetadata("cName", "02-For Racer");
            }
            else if (btlUImanage.lastCorseNum == 3)
            {
                Everyplay.SetMetadata("cName", "03-For Racer(Mirror)");
            }
            else if (btlUImanage.lastCorseNum == 4)
            {
                Everyplay.SetMetadata("cName", "04-Fly me to the sky");
            }
            else if (btlUImanage.lastCorseNum == 5)
            {
                Everyplay.SetMetadata("cName", "05-Fly me to the sky(Mirror)");
            }
            else if (btlUImanage.lastCorseNum == 6)
            {
                Everyplay.SetMetadata("cName", "06-BascArena");
            }
            else if (btlUImanage.lastCorseNum == 7)
            {
                Everyplay.SetMetadata("cName", "07-Gear Fortress");
            }
            else if (btlUImanage.lastCorseNum == 8)
            {
                Everyplay.SetMetadata("cName", "08-Gear Fortress(Mirror)");
            }
            else if (btlUImanage.lastCorseNum == 9)
            {
                Everyplay.SetMetadata("cName", "09-Overflow");
            }
            else if (btlUImanage.lastCorseNum == 10)
            {
                Everyplay.SetMetadata("cName", "10-The Ending");
            }
            else if (btlUImanage.lastCorseNum == 11)
            {
                Everyplay.SetMetadata("cName", "11-T.T.H.");
            }
            else if (btlUImanage.lastCorseNum == 12)
            {
                Everyplay.SetMetadata("cName", "12-Starless");
            }
        }
        
        // Scene index 6 is loaded by build index, so reordering the build scene list changes where
        // this button leads.
        Application.LoadLevel(6);
    }

    /// <summary>
    /// The three rank names are filled only at step 0 of mode 0 and stay empty in every other mode.
    /// </summary>
    private string rank1_name;

    private string rank2_name;

    private string rank3_name;

    /// <summary>
    /// Holds the "parts" custom property string of the player in each place, filled alongside the
    /// rank names.
    /// </summary>
    public string rank1_design;

    public string rank2_design;

    public string rank3_design;

    /// <summary>
    /// Podium objects for places 1 to 3, switched on from runManeContainer at the mode 0 reveal
    /// step.
    /// </summary>
    public GameObject mane01;

    public GameObject mane02;

    public GameObject mane03;

    /// <summary>
    /// mane04 is shown at the time-attack reveal. mane05 is shown for mission reveals and on map
    /// "10" success.
    /// </summary>
    public GameObject mane04;

    public GameObject mane05;

    /// <summary>
    /// getPrize and getExp are written only by mode 0 and are what its reward labels display.
    /// </summary>
    private int getPrize;

    private int getExp;

    private string myRankText;

    public UILabel myRaceRank;

    public UILabel rank1UI;

    public UILabel rank2UI;

    public UILabel rank3UI;

    public UILabel prizeUI;

    public UILabel expUI;

    public GameObject onlineUI;

    public GameObject singleUI;

    public GameObject tatkUI;

    public UILabel singleTitleLabel;

    public GameObject loadingUI;

    public GameObject singleUIbonusLabel;

    public UILabel tatkBase;

    public UILabel tatkDrone;

    public UILabel tatkFinal;

    public UILabel tatkDeviation;

    public UILabel tatkDevTitle;

    /// <summary>
    /// tatkFinalTime is runTime minus 5 seconds per tatkBreakCount. It is compared against, and may
    /// replace, the stored best time.
    /// </summary>
    private float tatkFinalTime;

    public UILabel tatkPrize;

    public UILabel snglPrize;

    public UILabel snglExp;

    public UILabel snglBonus;

    /// <summary>
    /// Step counter for Update. It goes 0 to 4 in mode 0 and 2, and up to 6 for modes 1 and 3,
    /// advancing by exactly one per frame.
    /// </summary>
    private int onceSw;

    private SQLiteDB db;

    /// <summary>
    /// Set only in Start for modes 1 and 3. dropPartsCheck passes it to db.Open.
    /// </summary>
    private string dbPath;

    /// <summary>
    /// Index 0 to 2 stands for places 1 to 3. An entry is set at step 0 when some player reports
    /// that rank.
    /// </summary>
    private bool[] runManeContainer = new bool[3];
}
