/*
 * Runs one match of a two-sided sowing game. It collects the fourteen board buttons, pairs facing
 * pits, flips the turn between White and Black and enables only the pits the mover may click. In
 * single-player mode it picks the computer's pit after a random delay. A move goes through
 * GameInfo.ClickQiZi on a pit; ChangeTurn then disables every pit, flips currentGameTurn, may
 * offer a change of sides, restarts the countdown on DaoJiShiTextScript and re-enables the mover's
 * pits. The result methods update PlayerPrefs win counters, put a result clip and text on
 * Singleton and load ResultScene. Awake must run first, since every other method reads the
 * buttonArray, buttonPairDic and scene objects it sets up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UICameraScript : MonoBehaviour
{
    /// <summary>
    /// Side to move; Awake starts every match on BlackTurn, and ChangeTurn flips it.
    /// </summary>
    public enum gameTurn
    {
        WhiteTurn, BlackTurn
    };

    /// <summary>
    /// Fourteen board buttons in ButtonPanel child order: 0–5 are the pits enabled on White's turn,
    /// 6 is the store MakeBonus credits for White, 7–12 are Black's pits and 13 is Black's store.
    /// </summary>
    public ArrayList buttonArray;

    public gameTurn currentGameTurn;

    public GameObject bonusTextPref;

    /// <summary>
    /// Half the sum of the starting counts on all fourteen buttons, used as maxValue of both score
    /// sliders; for example twelve pits of 4 and two empty stores give 48 / 2 = 24.
    /// </summary>
    public float WinScore;

    GameObject canChangeSidePanel;

    /// <summary>
    /// Set true by FirstStep and false by each ChangeTurn, so it is true only during the opening
    /// move.
    /// </summary>
    public bool theFirstStep = true;

    /// <summary>
    /// Maps the objects tagged "6" and "13" to the left or right score slider; MakeScoreSliderPair
    /// rebuilds it from the player's current side.
    /// </summary>
    public Dictionary<GameObject, GameObject> sliderPairDic;

    public GameObject daoJiShiText;

    /// <summary>
    /// Passed to DaoJiShiTextScript.BeginJiShi at the start of every turn.
    /// </summary>
    public int timeEveryTurn = 5;

    public float totalExtraTime = 30f;

    public bool isTimeOutStop;

    /// <summary>
    /// This object's AudioSource; the result methods clear its clip, and InitialMusicAndSound sets
    /// its mute flag.
    /// </summary>
    AudioSource ads;

    /// <summary>
    /// Lower and upper bounds of the random delay that MakeAIThinkingTime returns before a computer
    /// move.
    /// </summary>
    public float aiThinkingTimeMin = 3f;

    public float aiThinkingTimeMax = 9f;
    public ArrayList playingWaterSoundArray;
    GameObject soundObject;
    GameObject settingsButton;
    bool canGetCoin;

    /// <summary>
    /// Capture move chosen by AIGetCoinGo and its helpers, or null; AIGetCoinClick and
    /// AIHighestIQClick read it a frame later and reset it to null after clicking.
    /// </summary>
    GameObject AIFinalObject;

    /// <summary>
    /// The order of steps matters: setButtonPairDic reads the buttonArray filled by the loop,
    /// MakeScoreSliderPair clears the sliderPairDic created just before it, and
    /// InitialMusicAndSound uses the soundObject and settingsButton found right above it.
    /// </summary>
    private void Awake()
    {
        ads = GetComponent<AudioSource>();

        Singleton.Instance.canFirstStep = true;

        canChangeSidePanel = GameObject.Find("ChangeSidePanel");

        buttonArray = new ArrayList();

        WinScore = 0;
        // Each button's first child holds a Text with its starting count. int.Parse throws if that
        // text is not an integer, and ButtonPanel needs at least fourteen children.
        for (int i = 0; i < 14; i++)
        {
            GameObject go = GameObject.Find("ButtonPanel").transform.GetChild(i).gameObject;
            buttonArray.Add(go);
            WinScore += int.Parse(go.transform.GetChild(0).GetComponent<Text>().text);
        }
        WinScore /= 2;

        GameObject.FindGameObjectWithTag("LeftSlider").GetComponent<Slider>().maxValue = WinScore;
        GameObject.FindGameObjectWithTag("RightSlider").GetComponent<Slider>().maxValue = WinScore;
        setButtonPairDic();

        // Black moves first. If the player is White, the board animator gets the SetUp180 trigger;
        // otherwise it gets Normal.
        currentGameTurn = gameTurn.BlackTurn;
        if (Singleton.Instance.playerSide.Equals("White"))
        {
            GameObject.Find("LunPan").GetComponent<Animator>().SetTrigger("SetUp180");
        }
        else
        {

            GameObject.Find("LunPan").GetComponent<Animator>().SetTrigger("Normal");
        }

        sliderPairDic = new Dictionary<GameObject, GameObject>();
        MakeScoreSliderPair();

        daoJiShiText = GameObject.Find("DaoJiShiText");

        playingWaterSoundArray = new ArrayList();
        settingsButton = GameObject.Find("SettingsButton");
        soundObject = GameObject.Find("GameSoundObject");
        InitialMusicAndSound();

    }
    void Start()
    {

    }

    void AAA()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Acts only while Singleton.canChangeSide is set, which FirstStep turns on. A White player, or
    /// either player in Double mode, gets the panel raised. A Black player in Single mode sees the
    /// computer accept one time in four: Random.Range(0, 4) returns 0–3, and only 0 schedules
    /// AIChangeSide after three seconds, leaving the flag set. Every other roll clears the flag.
    /// </summary>
    public void CheckCanChangeSide()
    {

        if (Singleton.Instance.canChangeSide)
        {
            Debug.Log("change");
            if (Singleton.Instance.playerSide.Equals("White") || Singleton.Instance.playMode.Equals("Double"))
            {
                canChangeSidePanel.GetComponent<Animator>().SetTrigger("ChangeSideUp");
                canChangeSidePanel.GetComponent<ChangeSidePanelScript>().canChangeSidePanelDown = true;

            }
            else if (Singleton.Instance.playerSide.Equals("Black"))
            {
                int isMeUp = Random.Range(0, 4);
                if (isMeUp < 1)
                {
                    Invoke("AIChangeSide", 3f);
                }
                else
                {
                    Singleton.Instance.canChangeSide = false;
                }
            }
            else
            {
                Singleton.Instance.canChangeSide = false;
            }
        }
    }

    /// <summary>
    /// Plays the panel's accept animation for the computer, then lets the panel run SecondStep one
    /// second later.
    /// </summary>
    void AIChangeSide()
    {
        canChangeSidePanel.GetComponent<ChangeSidePanelScript>().AutoAIClickYesAnimate();
        Invoke("AIAfterChangeSide", 1f);
    }

    void AIAfterChangeSide()
    {
        canChangeSidePanel.GetComponent<ChangeSidePanelScript>().SecondStep();

    }


    /// <summary>
    /// Starts the opening turn. Because Awake sets BlackTurn, a White player in Single mode means
    /// the computer opens, so its move starts after a random delay and the countdown is labelled
    /// "RenJi". In Double mode the label depends on whether the side to move is the player's.
    /// canChangeSide is raised last, so the CheckCanChangeSide call inside the next ChangeTurn sees
    /// it.
    /// </summary>
    public void FirstStep()
    {
        string playType = "";
        if (Singleton.Instance.playMode.Equals("Single") && Singleton.Instance.playerSide.Equals("White"))
        {
            StartCoroutine(AIStep(MakeAIThinkingTime()));
            playType = "RenJi";
        }
        else if (Singleton.Instance.playMode.Equals("Double"))
        {
            if ((Singleton.Instance.playerSide.Equals("White") && currentGameTurn == gameTurn.BlackTurn) ||
                (Singleton.Instance.playerSide.Equals("Black") && currentGameTurn == gameTurn.WhiteTurn))
            {
                playType = "Player2";
            }
            else
            {
                playType = "Player";
            }
        }
        else
        {
            playType = "Player";
        }

        daoJiShiText.GetComponent<DaoJiShiTextScript>().BeginJiShi(timeEveryTurn, playType);

        theFirstStep = true;
        Singleton.Instance.canChangeSide = true;
    }

    /// <summary>
    /// Waits the given delay, then collects the computer's six pits. These are indices 7–12 when
    /// the player is White and Black is to move, and 0–5 when the player is Black and White is to
    /// move. The turn is read after the wait, so the side is fixed at move time.
    /// </summary>
    public IEnumerator AIStep(float delay)
    {
        
        yield return new WaitForSeconds(delay);

        ArrayList AITargetArray = new ArrayList();
        if (Singleton.Instance.playMode.Equals("Single"))
        {
            if (Singleton.Instance.playerSide.Equals("White") && currentGameTurn == gameTurn.BlackTurn)
            {
                for (int i = 7; i < 13; i++)
                {
                    AITargetArray.Add(buttonArray[i]);
                }
            }
            else if (Singleton.Instance.playerSide.Equals("Black") && currentGameTurn == gameTurn.WhiteTurn)
            {
                for (int i = 0; i < 6; i++)
                {
                    AITargetArray.Add(buttonArray[i]);
                }
            }
            AIThinking(AITargetArray);
        }

    }

    /// <summary>
    /// Chooses the computer's move by Singleton.playerLevel. Level 1 clicks a random non-empty pit,
    /// and level 2 prefers a capture. Level 3 first tries the pit from AIContinuousActionGO and
    /// then a capture. Level 4 adds blocking moves when no capture exists. Any other level makes no
    /// move.
    /// </summary>
    void AIThinking(ArrayList targetsArray)
    {
        int level = Singleton.Instance.playerLevel;
        switch (level)
        {
            case 1:
                AIRandomGo(targetsArray).GetComponent<GameInfo>().ClickQiZi();
                break;
            //取机会
            case 2:
                // AIGetCoinGo only sets AIFinalObject; the click happens a frame later in
                // AIGetCoinClick, which falls back to a random pit.
                AIGetCoinGo(targetsArray);
                Debug.Log("Target2" + AIFinalObject);
                StartCoroutine(AIGetCoinClick(targetsArray));
                break;
            //延长行动
            case 3:
                
                // A pit from AIContinuousActionGO is clicked at once; without one, the capture
                // search runs as in level 2.
                GameObject continuousActionGO =  AIContinuousActionGO(targetsArray);

                if(continuousActionGO == null)
                {
                    AIGetCoinGo(targetsArray);
                    if (AIFinalObject != null)
                    {
                        Debug.Log("Target3取子" + AIFinalObject);
                    }

                    StartCoroutine(AIGetCoinClick(targetsArray));
                }
                else
                {
                    Debug.Log("Target3连续行动" + continuousActionGO);
                    continuousActionGO.GetComponent<GameInfo>().ClickQiZi();
                }

                break;
            // Same first check as level 3. Without such a pit, AIHighestIQClick tries, in order, a
            // capture, blocking the opponent's pit of the same kind, blocking the opponent's
            // capture, and finally a random pit.
            case 4:
                GameObject target4 = AIContinuousActionGO(targetsArray);

                if (target4 == null)
                {
                    AIGetCoinGo(targetsArray);

                    StartCoroutine(AIHighestIQClick(targetsArray));
                }
                else
                {
                    Debug.Log("连续行动" + target4);
                    target4.GetComponent<GameInfo>().ClickQiZi();
                }
                break;
        }


    }

    /// <summary>
    /// Scans the opponent's pits for one whose tag plus count equals one past the tag of its sixth
    /// pit, and returns the first match. It indexes the sixth entry, so it relies on
    /// AIGetOtherSideArray returning six pits. Unlike AIContinuousActionGO, the count is not taken
    /// modulo 13.
    /// </summary>
    GameObject AICheckOtherContinuousAction()
    {
        ArrayList otherSideArray = AIGetOtherSideArray();
        int finalTargetTag = int.Parse(((GameObject)otherSideArray[5]).tag) + 1;
        foreach (GameObject btn in otherSideArray)
        {
            int count = btn.GetComponent<GameInfo>().currentCount;
            int Tag = int.Parse(btn.tag);
            if (Tag + count == finalTargetTag)
            {
                Debug.Log("可以连续行动 " + btn + "otherValue" + btn.GetComponent<GameInfo>().currentCount);
                return btn;
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the empty opponent pit whose capture would cost the computer most. For each empty
    /// opponent pit it looks for a non-empty opponent pit whose landing position equals the empty
    /// pit's tag. The landing position is tag plus count, with 14 subtracted above 13. For example,
    /// tag 4 with 9 seeds lands on 13, and tag 10 with 5 lands on 15 − 14 = 1.
    /// </summary>
    GameObject AICheckOtherGetCoin()
    {
        ArrayList otherSideArray = AIGetOtherSideArray();
        ArrayList zeroHoleArray = AIGetOtherZeroHoleArray();

        ArrayList quZiTargetArray = new ArrayList();
        ArrayList zeroPairArray = new ArrayList();

        if (zeroHoleArray.Count > 0)
        {
            for (int i = 0; i < zeroHoleArray.Count; i++)
            {
                GameObject zeroHole = (GameObject)zeroHoleArray[i];
                Debug.Log("zeroHoleArray" + zeroHole);
                for (int j = 0; j < otherSideArray.Count; j++)
                {
                    GameObject otherHole = (GameObject)otherSideArray[j];
                    int otherHoleCount = otherHole.GetComponent<GameInfo>().currentCount;
                    int otherHoleTag = int.Parse(otherHole.tag);
                    int targetInt = otherHoleCount + otherHoleTag;
                    if (targetInt > 13)
                    {
                        targetInt = targetInt - 14;
                    }
                    if (targetInt == int.Parse(zeroHole.tag) && otherHoleCount != 0)
                    {
                        Debug.Log("targetInt" + targetInt + "ZeroTag" + zeroHole.tag + "ButtonTag" + otherHole.tag + "Value" + otherHoleCount);
                        quZiTargetArray.Add(otherHole);
                        zeroPairArray.Add(zeroHole);
                    }

                }


            }

            if (quZiTargetArray.Count > 0)
            {
                int maxCount = 0;
                GameObject maxPair = null;
                // maxCount starts at 0 and the comparison is strict, so a facing pit with no seeds
                // is never chosen and the first of equal maxima is kept. An empty pit reached by
                // several opponent pits appears more than once, which leaves the result unchanged.
                for (int i = 0; i < zeroPairArray.Count; i++)
                {
                    GameObject zeroHole = (GameObject)zeroPairArray[i];
                    Debug.Log("zeroHole" + zeroHole.tag);
                    GameObject zeroPair = buttonPairDic[zeroHole];
                    Debug.Log("zeroPair" + zeroPair.tag);
                    if (zeroPair.GetComponent<GameInfo>().currentCount > maxCount)
                    {
                        maxCount = zeroPair.GetComponent<GameInfo>().currentCount;
                        maxPair = zeroPair;
                        Debug.Log("MaxPiar" + maxPair);
                    }
                }
                if (maxPair == null)
                {
                    return null;
                }
                else
                {
                    Debug.Log("MaxPair" + maxPair);
                    Debug.Log("空洞" + buttonPairDic[maxPair]);
                    // Looking the pair up again returns the empty opponent pit itself, the pit a
                    // blocking move has to reach.
                    return buttonPairDic[maxPair];
                }
            }
            else
            {
                return null;
            }


        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Opponent pits holding no seeds, in board order; empty whenever AIGetOtherSideArray is.
    /// </summary>
    ArrayList AIGetOtherZeroHoleArray()
    {
        ArrayList otherZeroHoleArray = new ArrayList();
        ArrayList otherSideArray = AIGetOtherSideArray();

        for (int i = 0; i < otherSideArray.Count; i++)
        {
            GameObject btn = (GameObject)otherSideArray[i];
            if (btn.GetComponent<GameInfo>().currentCount == 0)
            {
                otherZeroHoleArray.Add(btn);
            }
        }

        return otherZeroHoleArray;
    }

    /// <summary>
    /// The side not moving during a computer turn. It returns 0–5 when the player is White and
    /// Black moves, and 7–12 when the player is Black and White moves. Any other case gives an
    /// empty list.
    /// </summary>
    ArrayList AIGetOtherSideArray()
    {
        ArrayList otherSideArray = new ArrayList();

        if (Singleton.Instance.playerSide.Equals("White") && currentGameTurn == gameTurn.BlackTurn)
        {
            for (int i = 0; i < 6; i++)
            {
                otherSideArray.Add(buttonArray[i]);
            }
        }
        else if (Singleton.Instance.playerSide.Equals("Black") && currentGameTurn == gameTurn.WhiteTurn)
        {
            for (int i = 7; i < 13; i++)
            {
                otherSideArray.Add(buttonArray[i]);
            }
        }
        return otherSideArray;
    }

    /// <summary>
    /// yield return 1 resumes on the next frame; then the precomputed AIFinalObject is clicked and
    /// cleared, or, with none, a random non-empty pit is clicked.
    /// </summary>
    IEnumerator AIGetCoinClick(ArrayList targetsArray)
    {
        yield return 1;

        if (AIFinalObject != null)
        {
            AIFinalObject.GetComponent<GameInfo>().ClickQiZi();
            AIFinalObject = null;
        }
        else
        {
            AIRandomGo(targetsArray).GetComponent<GameInfo>().ClickQiZi();
            Debug.Log("没有取子");
        }


    }

    /// <summary>
    /// Tries four choices in turn. First the capture already held in AIFinalObject, then a pit that
    /// drops a seed into the opponent pit found by AICheckOtherContinuousAction. Next, a pit that
    /// drops a seed into the empty opponent pit threatening a capture, and last a random non-empty
    /// pit.
    /// </summary>
    IEnumerator AIHighestIQClick(ArrayList targetsArray)
    {
        yield return 1;

        if (AIFinalObject != null)
        {
            AIFinalObject.GetComponent<GameInfo>().ClickQiZi();
            AIFinalObject = null;
        }
        else
        {
            GameObject btn = MakePoHuaiLxxdTarget(targetsArray);

            if (btn != null)
            {
                Debug.Log("破坏连续行动" + btn + "TargetTag" + btn.tag + "Value" + btn.GetComponent<GameInfo>().currentCount);
                btn.GetComponent<GameInfo>().ClickQiZi();
            }
            else
            {
                GameObject btn1 = MakePoHuaiQuZiTarget(targetsArray);
                if (btn1 != null)
                {
                    Debug.Log("破坏取子" + btn1 + "TargetTag" + btn1.tag + "Value" + btn1.GetComponent<GameInfo>().currentCount);
                    btn1.GetComponent<GameInfo>().ClickQiZi();
                }
                else
                {
                    Debug.Log("随机移动");
                    AIRandomGo(targetsArray).GetComponent<GameInfo>().ClickQiZi();
                }
            }
        }

    }

    /// <summary>
    /// Whether sowing from pit buttonTag, whose last seed lands on landingTag, drops a seed into
    /// pitTag on the same lap round the board.
    /// </summary>
    static bool SowsInto(int buttonTag, int landingTag, int pitTag)
    {
        // For example, from tag 8 with 3 seeds the landing is 11, so pit 10 is reached: 11 ≥ 10,
        // and both 11 and 10 are above 8. From tag 10 with 6 seeds the landing wraps to 2. Pit 1
        // passes (2 ≥ 1, both below 10), but pit 12 fails because 2 < 12.
        return landingTag >= pitTag && (landingTag < buttonTag) == (pitTag < buttonTag);
    }

    /// <summary>
    /// Returns null when the opponent has no pit found by AICheckOtherContinuousAction, or when no
    /// own non-empty pit sows into it.
    /// </summary>
    GameObject MakePoHuaiLxxdTarget(ArrayList targetsArray)
    {
        GameObject target = AICheckOtherContinuousAction();
        if (target != null)
        {
            foreach (GameObject btn in targetsArray)
            {
                int buttonCount = btn.GetComponent<GameInfo>().currentCount;
                int buttonTag = int.Parse(btn.tag);
                // Only one lap is removed, so a sum from 14 to 27 becomes 0 to 13, while a larger
                // sum stays above 13.
                int targetInt = buttonCount + buttonTag;
                if (targetInt > 13)
                {
                    targetInt -= 14;
                }
                // The first own pit whose landing tag is at or past the opponent's threatening pit,
                // on the same lap round the board, is chosen, so that the move drops seeds into
                // that pit and changes its count.
                if(SowsInto(buttonTag, targetInt, int.Parse(target.tag)) && buttonCount != 0)
                {
                    return btn;
                }
            }
            return null;
        }

        return null;
    }

    /// <summary>
    /// Aims at the empty opponent pit from AICheckOtherGetCoin and returns the first own non-empty
    /// pit that sows into it. If none does, it returns the own pit facing that empty pit, which
    /// AICheckOtherGetCoin chose for holding the most seeds.
    /// </summary>
    GameObject MakePoHuaiQuZiTarget(ArrayList targetsArray)
    {
        GameObject target = AICheckOtherGetCoin();

        if (target != null)
        {
            foreach (GameObject btn in targetsArray)
            {
                int buttonCount = btn.GetComponent<GameInfo>().currentCount;
                int buttonTag = int.Parse(btn.tag);
                int targetInt = buttonCount + buttonTag;
                if (targetInt > 13)
                {
                    targetInt -= 14;
                }
                if (SowsInto(buttonTag, targetInt, int.Parse(target.tag)) && buttonCount != 0)
                {
                    return btn;
                }
            }
            return buttonPairDic[target];
        }


        return null;

    }
    /// <summary>
    /// Picks uniformly among the non-empty pits. The int overload of Random.Range excludes its
    /// upper bound, so the index runs from 0 to Count − 1. The list must contain at least one
    /// non-empty pit.
    /// </summary>
    GameObject AIRandomGo(ArrayList targetsArray)
    {
        ArrayList finalTargetArray = new ArrayList();

        for (int i = 0; i < targetsArray.Count; i++)
        {
            GameObject go = (GameObject)targetsArray[i];
            if (go.GetComponent<GameInfo>().currentCount > 0)
            {
                finalTargetArray.Add(go);
            }
        }


        int index = Random.Range(0, finalTargetArray.Count);
        GameObject finalGo = (GameObject)finalTargetArray[index];
        return finalGo;
    }

    /// <summary>
    /// Scans from the last pit backwards and returns the first pit whose count modulo 13, plus its
    /// tag, equals one past the last pit's tag. With pits tagged 7–12 the goal is 13: tag 10 with 3
    /// seeds matches, and so does tag 10 with 16, since 16 % 13 = 3.
    /// </summary>
    GameObject AIContinuousActionGO(ArrayList targetsArray)
    {
        for (int i = targetsArray.Count - 1; i > -1; i--)
        {
            GameObject target = (GameObject)targetsArray[i];
            int count = target.GetComponent<GameInfo>().currentCount;
            int finalTargetTag = int.Parse(((GameObject)targetsArray[targetsArray.Count - 1]).tag) + 1;

            
            if (count % 13 + int.Parse(target.tag) == finalTargetTag)
            {
                return target;
            }

        }
        return null;
    }

    /// <summary>
    /// Collects the computer pits that are empty while the facing pit holds seeds, along with those
    /// facing pits. AIGetCoinMakeFinalObj then looks for a move landing in one of the empty pits.
    /// AIFinalObject is set to null when there is no candidate.
    /// </summary>
    void AIGetCoinGo(ArrayList targetsArray)
    {
        ArrayList zeroHoleAry = new ArrayList();
        ArrayList tmpPairArray = new ArrayList();
        foreach (GameObject key in targetsArray)
        {
            if (key.GetComponent<GameInfo>().currentCount == 0 && buttonPairDic[key].GetComponent<GameInfo>().currentCount > 0)
            {
                zeroHoleAry.Add(key);
                tmpPairArray.Add(buttonPairDic[key]);
            }
        }

        if (zeroHoleAry.Count > 0)
        {
            AIGetCoinMakeFinalObj(targetsArray, tmpPairArray);
        }
        else
        {
            AIFinalObject = null;
        }

    }

    /// <summary>
    /// Returns the first own non-empty pit whose landing position equals goal's tag; for example,
    /// tag 2 with 3 seeds lands on 5. A pit holding more than 13 seeds ends the whole search with
    /// null, even if a later pit would match.
    /// </summary>
    GameObject AIGetCoinMakeFinalTarget(ArrayList targetArray, GameObject goal)
    {
        Debug.Log("Goal" + goal);
        foreach (GameObject target in targetArray)
        {
            int goalTag = int.Parse(goal.tag);
            int targetTag = int.Parse(target.tag);
            int targetValue = target.GetComponent<GameInfo>().currentCount;
            int targetSum = targetTag + targetValue;
            if (targetValue > 13)
            {
                return null;
            }
            if (targetSum > 13)
            {
                targetSum -= 14;
            }
            if (targetSum == goalTag && targetValue != 0)
            {
                return target;
            }

        }
        return null;
    }

    /// <summary>
    /// Returns the pit with the most seeds. The &gt;= comparison means the last of equal maxima
    /// wins, so counts 3, 5, 5 return the third. While counts are not negative, a non-empty list
    /// always yields a pit. An empty list clears canGetCoin and returns null.
    /// </summary>
    GameObject AIGetCoinMakeMaxPair(ArrayList pairArray)
    {
        int maxValuePair = 0;
        GameObject MaxPair = null;
        if (pairArray.Count > 0)
        {
            foreach (GameObject pairObj in pairArray)
            {
                int pairValue = pairObj.GetComponent<GameInfo>().currentCount;
                if (pairValue >= maxValuePair)
                {
                    maxValuePair = pairValue;
                    MaxPair = pairObj;
                }
            }
            return MaxPair;
        }
        else
        {
            canGetCoin = false;
            return null;
        }
    }

    /// <summary>
    /// Tries the richest facing pit first, looking for an own pit that lands in the empty pit
    /// opposite it. If there is none, it removes that candidate and recurses on the rest, so the
    /// best capture that can actually be reached is chosen. tmpPairArray is changed in place, and
    /// each call removes one entry, so the recursion depth is at most its length.
    /// </summary>
    void AIGetCoinMakeFinalObj(ArrayList targetsArray, ArrayList tmpPairArray)
    {

        GameObject final = null;
        Debug.Log("tmpPairArray" + tmpPairArray.Count);

        if(tmpPairArray.Count <1)
        {
            AIFinalObject = null;
            return;
        }

        GameObject TargetPair = AIGetCoinMakeMaxPair(tmpPairArray);
        Debug.Log("TargetPair" + TargetPair);

        if (TargetPair == null)
        {
            AIFinalObject = null;
            return;
        }

        final = AIGetCoinMakeFinalTarget(targetsArray, buttonPairDic[TargetPair]);
        if (final == null)
        {
            tmpPairArray.Remove(TargetPair);
            AIGetCoinMakeFinalObj(targetsArray, tmpPairArray);
            return;
        }
        Debug.Log("AIFinalObject" + final);
        AIFinalObject = final;
        return;

    }

    /// <summary>
    /// Only ever enables pits. On White's turn it enables 0–5 if the player is White or the mode is
    /// Double. On Black's turn it enables 7–12 if the player is Black or the mode is Double. It
    /// relies on SetAllButtonDisable having run first, as in ChangeTurn, and it never touches
    /// buttons 6 and 13.
    /// </summary>
    public void SetButton()
    {
        Debug.Log("setButton");

        for (int i = 0; i < buttonArray.Count; i++)
        {
            GameObject go = (GameObject)buttonArray[i];
            if (currentGameTurn == gameTurn.WhiteTurn)
            {
                if (i > -1 && i < 6)
                {
                    if (Singleton.Instance.playerSide.Equals("White") || Singleton.Instance.playMode.Equals("Double"))
                    {
                        go.GetComponent<Button>().interactable = true;
                    }
                }
                else if (i > 6 && i < 13)
                {

                }
            }
            else
            {
                if (i > -1 && i < 6)
                {

                }
                else if (i > 6 && i < 13)
                {
                    if (Singleton.Instance.playerSide.Equals("Black") || Singleton.Instance.playMode.Equals("Double"))
                    {
                        go.GetComponent<Button>().interactable = true;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Disables the twelve pits 0–5 and 7–12; the loop skips 6 and ends before 13, so neither
    /// store's interactable state changes.
    /// </summary>
    public void SetAllButtonDisable()
    {
        for (int i = 0; i < 13; i++)
        {
            if (i == 6)
            {
                continue;
            }
            else if (i == 13)
            {
                continue;
            }
            else
            {
                GameObject go = (GameObject)buttonArray[i];
                go.GetComponent<Button>().interactable = false;
            }
        }
    }

    /// <summary>
    /// Pits are disabled before the turn flips, and CheckCanChangeSide runs before the computer's
    /// move is decided. On the player's opposing side in Single mode, a still-set canChangeSide
    /// means no move starts and the countdown is labelled "null". SetButton runs last, after the
    /// countdown begins.
    /// </summary>
    public void ChangeTurn()
    {
        SetAllButtonDisable();

        if (currentGameTurn == gameTurn.BlackTurn)
        {
            currentGameTurn = gameTurn.WhiteTurn;
            SetGameTurnText(gameTurn.WhiteTurn);

        }
        else
        {
            currentGameTurn = gameTurn.BlackTurn;
            SetGameTurnText(gameTurn.BlackTurn);

        }

        theFirstStep = false;

        CheckCanChangeSide();

        string playType = "null";
        if ((Singleton.Instance.playerSide.Equals("White") && currentGameTurn == gameTurn.BlackTurn) ||
                (Singleton.Instance.playerSide.Equals("Black") && currentGameTurn == gameTurn.WhiteTurn))
        {
            if (!Singleton.Instance.canChangeSide && Singleton.Instance.playMode.Equals("Single"))
            {
                StartCoroutine(AIStep(MakeAIThinkingTime()));
                playType = "RenJi";
            }
            else if (Singleton.Instance.playMode.Equals("Double"))
            {
                playType = "Player2";
            }

        }
        else
        {
            playType = "Player";
        }
        daoJiShiText.GetComponent<DaoJiShiTextScript>().BeginJiShi(timeEveryTurn, playType);

        SetButton();
    }

    /// <summary>
    /// Sends the arrow "My" when the side to move is the player's and "You" otherwise, colours
    /// GameTurnText white or black to match, and clears its text.
    /// </summary>
    public void SetGameTurnText(gameTurn gameTurn)
    {
        if (gameTurn == gameTurn.WhiteTurn)
        {
            if (Singleton.Instance.playerSide.Equals("White"))
            {
                SetGameTurnArrow("My");
            }
            else
            {
                SetGameTurnArrow("You");
            }
            GameObject.Find("GameTurnText").GetComponent<Text>().color = Color.white;
        }
        else
        {
            if (Singleton.Instance.playerSide.Equals("Black"))
            {
                SetGameTurnArrow("My");
            }
            else
            {
                SetGameTurnArrow("You");
            }

            GameObject.Find("GameTurnText").GetComponent<Text>().color =Color.black;
        }
        GameObject.Find("GameTurnText").GetComponent<Text>().text = "";
    }
    public Dictionary<GameObject, GameObject> buttonPairDic;
    /// <summary>
    /// Pairs each pit with the one facing it, index i with 12 − i for i in 0–5, in both directions.
    /// Buttons 6 and 13 have no entry, so looking either up throws KeyNotFoundException.
    /// </summary>
    void setButtonPairDic()
    {

        buttonPairDic = new Dictionary<GameObject, GameObject>();
        buttonPairDic.Add((GameObject)buttonArray[0], (GameObject)buttonArray[12]);
        buttonPairDic.Add((GameObject)buttonArray[1], (GameObject)buttonArray[11]);
        buttonPairDic.Add((GameObject)buttonArray[2], (GameObject)buttonArray[10]);
        buttonPairDic.Add((GameObject)buttonArray[3], (GameObject)buttonArray[9]);
        buttonPairDic.Add((GameObject)buttonArray[4], (GameObject)buttonArray[8]);
        buttonPairDic.Add((GameObject)buttonArray[5], (GameObject)buttonArray[7]);
        buttonPairDic.Add((GameObject)buttonArray[12], (GameObject)buttonArray[0]);
        buttonPairDic.Add((GameObject)buttonArray[11], (GameObject)buttonArray[1]);
        buttonPairDic.Add((GameObject)buttonArray[10], (GameObject)buttonArray[2]);
        buttonPairDic.Add((GameObject)buttonArray[9], (GameObject)buttonArray[3]);
        buttonPairDic.Add((GameObject)buttonArray[8], (GameObject)buttonArray[4]);
        buttonPairDic.Add((GameObject)buttonArray[7], (GameObject)buttonArray[5]);
    }

    /// <summary>
    /// A pit across from the mover (index below 6 on Black's turn, above 6 on White's) just ends
    /// the turn, as does an own pit whose facing pit is empty. Otherwise the mover's store (13 for
    /// Black, 6 for White) gains 1 plus the facing count, so a store of 10 facing 4 becomes 15.
    /// Both pits are then set to 0; the own pit's count is only zeroed, never added.
    /// </summary>
    public void MakeBonus(GameObject bonusObj)
    {
        int bonusObjIndex = buttonArray.IndexOf(bonusObj);
        if ((bonusObjIndex < 6 && currentGameTurn == gameTurn.BlackTurn) || (bonusObjIndex > 6 && currentGameTurn == gameTurn.WhiteTurn))
        {
            ChangeTurn();
        }
        else
        {
            if (buttonPairDic[bonusObj].GetComponent<GameInfo>().currentCount == 0)
            {
                Debug.Log("对面没子");
                ChangeTurn();
                return;
            }
            GameObject bonusText = Instantiate(bonusTextPref, GameObject.Find("Canvas").transform);
            bonusText.GetComponent<RectTransform>().localPosition = new Vector2(0, -330);
            bonusText.GetComponent<Text>().text = "攻其不备";

            GameObject myBasket;
            if (currentGameTurn == gameTurn.BlackTurn)
            {
                myBasket = (GameObject)buttonArray[13];
            }
            else
            {
                myBasket = (GameObject)buttonArray[6];
            }

            myBasket.GetComponent<GameInfo>().currentCount =
                myBasket.GetComponent<GameInfo>().currentCount +
                1 +
                buttonPairDic[bonusObj].GetComponent<GameInfo>().currentCount;


            bonusObj.GetComponent<GameInfo>().currentCount = 0;
            buttonPairDic[bonusObj].GetComponent<GameInfo>().currentCount = 0;
            bonusObj.GetComponent<Animator>().SetTrigger("Disappear");
            bonusObj.GetComponent<Animator>().SetBool("OrignTouMing", true);
            buttonPairDic[bonusObj].GetComponent<Animator>().SetTrigger("Disappear");
            buttonPairDic[bonusObj].GetComponent<Animator>().SetBool("OrignTouMing", true);

            GameObject go1 = Instantiate(QiZiDisappearParticlePre, GameObject.Find("Canvas").transform);
            GameObject go2 = Instantiate(QiZiDisappearParticlePre, GameObject.Find("Canvas").transform);
            go1.transform.position = bonusObj.GetComponent<RectTransform>().position;
            go2.transform.position = buttonPairDic[bonusObj].GetComponent<RectTransform>().position;

            myBasket.GetComponent<GameInfo>().UpdateTextNumber(true);
            bonusObj.GetComponent<GameInfo>().UpdateTextNumber(false);
            buttonPairDic[bonusObj].GetComponent<GameInfo>().UpdateTextNumber(false);



            // The turn passes only when both NoCoinJudgment and TotalScoreJudgment return false;
            // otherwise the turn is not changed and only a log line is written.
            if (!bonusObj.GetComponent<GameInfo>().NoCoinJudgment())
            {
                if (!bonusObj.GetComponent<GameInfo>().TotalScoreJudgment())
                {
                    ChangeTurn();
                }
                else
                {
                    Debug.Log("Gameover");
                }
            }
            else
            {
                Debug.Log("Gameover");
            }

        }
    }
    /// <summary>
    /// Prefabs instantiated by ScoreSliderIncrease, MakeBonus and the result methods.
    /// </summary>
    public GameObject particlePre;
    public GameObject QiZiDisappearParticlePre;
    public GameObject orangeFlashPre;
    public GameObject blueFlashPre;

    /// <summary>
    /// Ends the match without crediting either side. It creates both PlayerPrefs win counters if
    /// missing and plays both flash prefabs. It also stores the victory clip and result text on
    /// Singleton and loads ResultScene through ToResultScene.
    /// </summary>
    public void PingJu()
    {
        if (!PlayerPrefs.HasKey("WinTimesSingle"))
        {
            PlayerPrefs.SetInt("WinTimesSingle", 0);
        }
        if (!PlayerPrefs.HasKey("WinTimesDouble"))
        {
            PlayerPrefs.SetInt("WinTimesDouble", 0);
        }
        GameObject winImage = GameObject.Find("WinImage");
        Instantiate(orangeFlashPre, winImage.transform);
        Instantiate(blueFlashPre, winImage.transform);
        ads.clip = null;
        Singleton.Instance.lastGameResultClip = Resources.Load<AudioClip>("Sounds/胜利结算");
        Singleton.Instance.lastGameResultString = "棋逢对手!";

        StartCoroutine(ToResultScene());
    }

    /// <summary>
    /// who is compared with Singleton.playerSide and with "White", and null does nothing. The
    /// orange flash marks a win by the player's side and the blue flash a loss. In Single mode only
    /// a player win increments WinTimesSingle. In Double mode the text names the winning colour,
    /// both colours load the same clip, and WinTimesDouble grows when the winner matches
    /// playerSide.
    /// </summary>
    public void WhoWin(string who)
    {
        if (who != null)
        {
            Debug.Log("Winner" + who);
            if (!PlayerPrefs.HasKey("WinTimesSingle"))
            {
                PlayerPrefs.SetInt("WinTimesSingle", 0);
            }
            if (!PlayerPrefs.HasKey("WinTimesDouble"))
            {
                PlayerPrefs.SetInt("WinTimesDouble", 0);
            }
            GameObject winImage = GameObject.Find("WinImage");


            if (who.Equals(Singleton.Instance.playerSide))
            {
                Instantiate(orangeFlashPre, winImage.transform);
            }
            else
            {
                Instantiate(blueFlashPre, winImage.transform);
            }

            ads.clip = null;


            if (Singleton.Instance.playMode.Equals("Single"))
            {
                if (who.Equals(Singleton.Instance.playerSide))
                {
                    Singleton.Instance.lastGameResultClip = Resources.Load<AudioClip>("Sounds/胜利结算");
                    Singleton.Instance.lastGameResultString = "你赢了!";

                    int winTimes = PlayerPrefs.GetInt("WinTimesSingle");
                    PlayerPrefs.SetInt("WinTimesSingle", (winTimes + 1));
                }
                else
                {
                    Singleton.Instance.lastGameResultClip = Resources.Load<AudioClip>("Sounds/失败结算");
                    Singleton.Instance.lastGameResultString = "胜败乃兵家常事！";
                }

            }
            else
            {
                if (who.Equals("White"))
                {
                    Singleton.Instance.lastGameResultClip = Resources.Load<AudioClip>("Sounds/胜利结算");
                    Singleton.Instance.lastGameResultString = "白方胜利！";
                }
                else
                {
                    Singleton.Instance.lastGameResultClip = Resources.Load<AudioClip>("Sounds/胜利结算");
                    Singleton.Instance.lastGameResultString = "黑方胜利！";
                }


                if (who.Equals(Singleton.Instance.playerSide))
                {
                    int winTimes = PlayerPrefs.GetInt("WinTimesDouble");
                    PlayerPrefs.SetInt("WinTimesDouble", (winTimes + 1));
                }
            }

            StartCoroutine(ToResultScene());
        }
    }

    /// <summary>
    /// Clears the side, the mode and the change-side flag on the shared Singleton.
    /// </summary>
    void resetSingleton()
    {
        Singleton.Instance.playerSide = null;
        Singleton.Instance.playMode = null;
        Singleton.Instance.canChangeSide = false;
    }

    /// <summary>
    /// Waits three seconds, then clears canChangeSide and loads ResultScene through Singleton.
    /// </summary>
    IEnumerator ToResultScene()
    {
        yield return new WaitForSeconds(3f);
        Singleton.Instance.canChangeSide = false;
        Singleton.Instance.LoadScene("ResultScene");
    }

    /// <summary>
    /// Rebuilds sliderPairDic from the current Singleton.playerSide. For a White player, the
    /// tag-"6" object maps to the left slider and the tag-"13" object to the right; any other side
    /// gets the reverse. Clearing first lets ExchangeSlider call it again without duplicate keys.
    /// </summary>
    public void MakeScoreSliderPair()
    {
        GameObject leftSlider = GameObject.FindGameObjectWithTag("LeftSlider");
        GameObject rightSlider = GameObject.FindGameObjectWithTag("RightSlider");
        GameObject whiteSlider = GameObject.FindGameObjectWithTag("6");
        GameObject blackSlider = GameObject.FindGameObjectWithTag("13");


        sliderPairDic.Clear();
        if (Singleton.Instance.playerSide.Equals("White"))
        {
            sliderPairDic.Add(whiteSlider, leftSlider);
            sliderPairDic.Add(blackSlider, rightSlider);
        }
        else
        {
            sliderPairDic.Add(blackSlider, leftSlider);
            sliderPairDic.Add(whiteSlider, rightSlider);
        }
    }

    /// <summary>
    /// Swaps the two sliders' values and score texts, then rebuilds the slider map. The map reads
    /// playerSide at the moment of the call, so it follows whatever side is set then.
    /// </summary>
    public void ExchangeSlider()
    {
        GameObject leftSlider = GameObject.FindGameObjectWithTag("LeftSlider");
        GameObject rightSlider = GameObject.FindGameObjectWithTag("RightSlider");
        float tmpSliderValue = leftSlider.GetComponent<Slider>().value;
        leftSlider.GetComponent<Slider>().value = rightSlider.GetComponent<Slider>().value;
        rightSlider.GetComponent<Slider>().value = tmpSliderValue;

        GameObject leftScoreText = GameObject.Find("ScoreTextLeft");
        GameObject rightScoreText = GameObject.Find("ScoreTextRight");
        string tmpText = leftScoreText.GetComponent<Text>().text;
        leftScoreText.GetComponent<Text>().text = rightScoreText.GetComponent<Text>().text;
        rightScoreText.GetComponent<Text>().text = tmpText;

        MakeScoreSliderPair();
    }

    /// <summary>
    /// Sets the slider to maxValue − value, so with WinScore 24 a score of 6 puts it at 18, and the
    /// slider falls as the score rises. The matching score text shows value, and a particle is
    /// placed at that text.
    /// </summary>
    public void ScoreSliderIncrease(GameObject targetSlider, int value)
    {
        targetSlider.GetComponent<Slider>().value = targetSlider.GetComponent<Slider>().maxValue - value;

        GameObject particle = Instantiate(particlePre, targetSlider.transform);


        GameObject scoreText;
        if (targetSlider.CompareTag("LeftSlider"))
        {
            scoreText = GameObject.Find("ScoreTextLeft");
            particle.transform.position = scoreText.GetComponent<RectTransform>().position;
        }
        else
        {
            scoreText = GameObject.Find("ScoreTextRight");
            particle.transform.position = scoreText.GetComponent<RectTransform>().position;
        }
        scoreText.GetComponent<Text>().text = value.ToString();

    }

    /// <summary>
    ///按玩家视角来看的游戏方向指示
    /// </summary>
    void SetGameTurnArrow(string turn)
    {
        // The opposite trigger is reset before the new one is set, so a trigger still pending from
        // the last turn cannot swing the arrow back.
        if (turn.Equals("My"))
        {
            GameObject.Find("GameTurnArrowImage").GetComponent<Animator>().ResetTrigger("GoLeft");
            GameObject.Find("GameTurnArrowImage").GetComponent<Animator>().SetTrigger("GoRight");
        }
        else
        {
            GameObject.Find("GameTurnArrowImage").GetComponent<Animator>().ResetTrigger("GoRight");
            GameObject.Find("GameTurnArrowImage").GetComponent<Animator>().SetTrigger("GoLeft");
        }
    }

    /// <summary>
    /// The float overload of Random.Range includes both ends, so with the defaults the delay that
    /// AIStep waits is between 3 and 9 seconds.
    /// </summary>
    public float MakeAIThinkingTime()
    {
        return Random.Range(aiThinkingTimeMin, aiThinkingTimeMax);
    }

    //-----来自于设置按钮的指令

    public void SetMusicIsOn(bool opened)
    {


    }

    public void SetSoundEffectIsOn(bool opened)
    {

    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved settings both music and
    /// effects start muted. Music is this object's AudioSource, and effects are the first two
    /// AudioSources on GameSoundObject. Both flags are then handed to
    /// SettingsButtonScript.InitMusicAndSound.
    /// </summary>
    void InitialMusicAndSound()
    {
        int m = PlayerPrefs.GetInt("MusicIsOn");
        int s = PlayerPrefs.GetInt("SoundEffectsIsOn");

        bool musicIsOn;
        if (m == 0)
        {
            GetComponent<AudioSource>().mute = true;
            musicIsOn = false;
        }
        else
        {
            musicIsOn = true;
            GetComponent<AudioSource>().mute = false;
        }

        bool soundIsOn;
        if (s == 0)
        {
            soundIsOn = false;
            AudioSource[] audioSources = soundObject.GetComponents<AudioSource>();
            // This relies on GameSoundObject having at least two AudioSources, its two effect
            // channels.
            AudioSource ads1 = audioSources[0];
            AudioSource ads2 = audioSources[1];

            ads1.mute = true;
            ads2.mute = true;
        }
        else
        {
            soundIsOn = true;
            AudioSource[] audioSources = soundObject.GetComponents<AudioSource>();
            AudioSource ads1 = audioSources[0];
            AudioSource ads2 = audioSources[1];

            ads1.mute = false;
            ads2.mute = false;
        }

        settingsButton.GetComponent<SettingsButtonScript>().InitMusicAndSound(musicIsOn, soundIsOn);




    }
}
