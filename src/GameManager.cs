/*
 * Runs one jigsaw round. StartGame picks one of the first two dino objects at random, loads the
 * level's settings from LevelManager, scatters the pieces below the board with the level texture,
 * and pre-places all but the level's missing pieces. While GameGlobalVar.gameState is INGAME,
 * Update advances the timer, grows the dino as time runs out, drags the piece under the mouse and
 * checks for a win on each release. SetGameState applies the lost, won or complete outcome, adds
 * the round time to the stored total, plays effects and starts DelayResultDisplay. zCord is shared
 * by scattering and dragging so that pieces get distinct depths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Thinksquirrel.Utilities;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public const int TOTAL_PIECES = 9;

    int levelCompletionTime;
    /// <summary>
    /// Depth offset for pieces. Each scattered piece and each drop moves it 0.0001 lower, and
    /// StartGame resets it.
    /// </summary>
    [SerializeField]
    float zCord=-0.0001f;


    public GameObject[] dino;
    private Animator dinoAnim;
    public List<JigsawPiece> jigsawPieces;

    Texture2D puzzleImage;

    public Text DoorsTxt;

    Camera cam;
    Ray ray;

    public float timer { get; set; }

    SoundManager soundManager;

    JigsawPiece pieceToMove;

    float xCord;
    float yCord;

    Vector3 scaler;

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so selectedDinoIndex is 0 or 1 and only the
    /// first two entries of dino are ever chosen.
    /// </summary>
    const int MAX_DINO = 2;
    float imgSize;
    float totalTime;

    public VfxPanel vfxObj;
    int selectedDinoIndex;
    
    public LevelManager m_levelManager;
    LevelType m_levelType;

    // Use this for initialization
    void Start()
    {
        cam = Camera.main;

        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // On first run the stored sound setting is seeded from the SoundManager's current flag;
        // after that the stored value overrides it.
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", soundManager.playSounds ? 1 : 0);
        }

        soundManager.playSounds = PlayerPrefs.GetInt("Sound") == 1;
        soundManager.Init();
        // A reused vector for the dino's scale; Update overwrites all three components each frame
        // in play.
        scaler = new Vector3(0.2f, 0.2f, 0.2f);
    }

    public void StartGame(int levelNo)
    {
        // Pieces play at 0.6 alpha; the won and complete branches of SetGameState raise it to 1.
        SetImageAlpha(0.6f);

        PlayerPrefs.SetInt("currentLevel", levelNo);

        timer = 0;
        zCord = -0.0001f;

        selectedDinoIndex = Random.Range(0, MAX_DINO);
        dino[selectedDinoIndex].SetActive(true);
        dinoAnim = dino[selectedDinoIndex].GetComponent<Animator>();
        dinoAnim.enabled = true;
        // Runs after the chosen dino is activated and hides the other one, so only one dino is
        // visible.
        DeActiveOtherDinos();
       
        GenerateLevel(levelNo);
    }

    void DeActiveOtherDinos()
    {
        for (int i = 0; i < MAX_DINO; i++)
        {
            if (i != selectedDinoIndex)
                dino[i].SetActive(false);
        }
    }
    void GenerateLevel(int levelNo)
    {
        m_levelType = m_levelManager.GetLevelData(levelNo);
        levelCompletionTime = m_levelType.level_completion_time;
#region InstantiateJigsawPieces
        // Every piece's material gets this same texture. If the path does not load a Texture2D,
        // the as-cast gives null.
        puzzleImage = Resources.Load(m_levelType.image_path) as Texture2D;
        foreach (JigsawPiece piece in jigsawPieces)
        {
            // Scatter area: local x within one piece width either side of zero, and y between 2.5
            // and 3 piece heights below zero. For example, with pieceHeight 1, y falls between -3
            // and -2.5.
            xCord = UnityEngine.Random.Range(-GameGlobalVar.pieceWidth, GameGlobalVar.pieceWidth);
            yCord = UnityEngine.Random.Range(GameGlobalVar.pieceHeight * -2.5f, GameGlobalVar.pieceHeight * -3);

            piece.transform.localPosition = new Vector3(xCord, yCord, zCord);

            piece.GetComponent<Renderer>().material.mainTexture = puzzleImage;

            // Each later piece gets a depth 0.0001 lower than the one before.
            zCord -= 0.0001f;
        }
#endregion

        // Passes the number of pieces that start already placed. For example, 9 total minus 3
        // missing places 6.
        SolvePuzzle(TOTAL_PIECES - m_levelType.missing_pieces);
        soundManager.Stop();
        // Picks level track 0 or 1 by exact name match; any other name falls back to track 2.
        if (m_levelType.specific_sound_name=="10Sec_Puzzle")
        {
            soundManager.PlayLevelSound(0);
            
        }
        else if(m_levelType.specific_sound_name == "15Sec_Puzzle")
        {
            soundManager.PlayLevelSound(1);

        }
        else
        {
            soundManager.PlayLevelSound(2);
        }
            soundManager.PlayDinoStepsSound();
    }

    /// <summary>
    /// Picks random unplaced pieces until piecesToSolve have been placed. Chosen pieces leave the
    /// list, so the range shrinks and each pick lands on a different piece. piecesToSolve must not
    /// exceed the number of unplaced pieces, or the loop does not end.
    /// </summary>
    void SolvePuzzle(int piecesToSolve)
    {
        List<JigsawPiece> newList = new List<JigsawPiece>();
        while (newList.Count < piecesToSolve)
        {
            int random = Random.Range(0, jigsawPieces.Count);
            if (jigsawPieces[random].Placed == false)
            {
                jigsawPieces[random].PlaceInCorrectPosition();
                newList.Add(jigsawPieces[random]);
                // Each chosen piece is removed here and added back by AddRange below, which
                // reorders the list without changing its members.
                jigsawPieces.RemoveAt(random);
            }
        }
        jigsawPieces.AddRange(newList);
    }

    /// <summary>
    /// True when every piece is Placed; an empty list counts as solved.
    /// </summary>
    bool IsPuzzleSolved()
    {
        foreach (JigsawPiece piece in jigsawPieces)
        {
            if (piece.Placed == false)
            {
                return false;
            }
        }
       
        return true;
    }
    
    // Update is called once per frame
    void Update()
    {
        if (GameGlobalVar.gameState == GAME_STATES.INGAME)
        {
            timer += Time.deltaTime;

            // Reaching the level time loses the round. For example, with 10 seconds the loss fires
            // on the first frame where timer is 10 or more. A time of 0 loses at once, so the
            // division below never sees zero.
            if (timer >= levelCompletionTime)
            {
                SetGameState(GAME_STATES.LEVEL_LOST);
            }
            else
            {
                // imgSize is the elapsed fraction of the time limit, so the dino's x and y scale
                // grow from 0 toward 1.5. For example, 5 s into a 10 s level: 1 - 5/10 = 0.5,
                // giving a scale of 0.75.
                imgSize = 1 - (levelCompletionTime - timer) / levelCompletionTime;
                scaler.x = (imgSize) * 1.5f;
                scaler.y = (imgSize) * 1.5f;
                scaler.z = 1;
                dino[selectedDinoIndex].transform.localScale = scaler;
            }

            // Mouse screen coordinates reuse xCord and yCord and feed ScreenToWorldPoint at the
            // end of Update.
            xCord = Input.mousePosition.x;
            yCord = Input.mousePosition.y;

            if (Input.GetMouseButtonDown(0))
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // Casts 2D along the mouse ray for up to 50 units; only a collider tagged Pieces
                // becomes the dragged piece.
                RaycastHit2D hitInfo = Physics2D.Raycast(ray.origin, ray.direction, 50);
                if(hitInfo.collider!=null)
                {
                    if (hitInfo.transform.tag == "Pieces")
                    {
                        pieceToMove = hitInfo.collider.GetComponent<JigsawPiece>();
                    }
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (pieceToMove != null)
                {
                    pieceToMove.AdjustPosition();
                    pieceToMove = null;
                    // Lowering the offset after each drop holds the next dragged piece slightly
                    // nearer the camera, because ScreenToWorldPoint takes z as the distance from
                    // the camera.
                    zCord -= 0.0001f;
                }

                // Checked on every release in play, even one that dropped no piece.
                if (GameGlobalVar.gameState == GAME_STATES.INGAME && IsPuzzleSolved())
                {
                    // Winning the level numbered MaxLevels completes the game instead of giving a
                    // normal win.
                    if (GameGlobalVar.PlayingLevel==GameGlobalVar.MaxLevels)
                    {
                        SetGameState(GAME_STATES.GAME_COMPLETE);
                    }
                    else
                    {
                    SetGameState(GAME_STATES.LEVEL_WON);
                    }
                }
            }

            if (pieceToMove != null)
            {
                // Only an unplaced piece follows the mouse, at 10 + zCord units from the camera. A
                // piece that has snapped stays put until release clears pieceToMove.
                if (pieceToMove.Placed == false)
                    pieceToMove.transform.position = cam.ScreenToWorldPoint(new Vector3(xCord, yCord, 10 + zCord));
            }
        }
    }

    /// <summary>
    /// Changes only the alpha and keeps each material's RGB.
    /// </summary>
    void SetImageAlpha(float val)
    {
        foreach (JigsawPiece piece in jigsawPieces)
        {
            Color materialCol = piece.GetComponent<Renderer>().material.color;
            materialCol.a = val;

            piece.GetComponent<Renderer>().material.color = materialCol;
        }

    }

    public void SetGameState(GAME_STATES newState)
    {
        GameGlobalVar.gameState = newState;

        switch (GameGlobalVar.gameState)
        {
            case GAME_STATES.INGAME:
            // Guarded because dinoAnim is not set until StartGame has run.
            if (dinoAnim != null)
            {
                    dinoAnim.Play(0);
            }


            break;
            case GAME_STATES.LEVEL_LOST:
                // On a loss the dino is scaled to 2.25 and moved to z -5, its animator is stopped,
                // and the menu music replaces the level track.
                CameraShake.ShakeAll(DidCameraShakeDone);
                scaler.x = 2.25f;
                scaler.y = 2.25f;
                dino[selectedDinoIndex].transform.localScale = scaler;
                dino[selectedDinoIndex].transform.position = new Vector3(dino[selectedDinoIndex].transform.position.x, dino[selectedDinoIndex].transform.position.y, -5);
                dinoAnim.enabled = false;
                soundManager.Stop();
                soundManager.PlayMenuSound();

                //To update Total time
                if (!PlayerPrefs.HasKey("Time"))
                {
                    totalTime = timer;
                }
                else
                {
                    // Total play time accumulates over won and lost rounds. For example, a stored
                    // 40 plus a 12 s round saves 52.
                    totalTime = PlayerPrefs.GetFloat("Time");
                    totalTime += timer;
                }
                PlayerPrefs.SetFloat("Time", totalTime);

                vfxObj.PlayGameLossVfx(true);

                // Started by name; the string argument decides which panel DelayResultDisplay
                // pushes.
                StartCoroutine("DelayResultDisplay", "Lost");
                break;

            case GAME_STATES.LEVEL_WON:
                ResetDino();
                soundManager.Stop();
                soundManager.PlayMenuSound();
                SetImageAlpha(1f);

                //To update Total time
                if (!PlayerPrefs.HasKey("Time"))
                {
                    totalTime = timer;
                }
                else
                {
                    totalTime = PlayerPrefs.GetFloat("Time");
                    totalTime += timer;
                  
                }
                PlayerPrefs.SetFloat("Time", totalTime);
                
                // The win effect depends on the level range: 1-4, 5-9, 10-15, 16-21, 22-27 or
                // 28-30. Levels outside these ranges get no effect.
                if (GameGlobalVar.PlayingLevel>= 28 && GameGlobalVar.PlayingLevel <= 30)
                {
                    vfxObj.PlayHelicopterVF();
                }
                else if (GameGlobalVar.PlayingLevel >= 5 && GameGlobalVar.PlayingLevel <= 9)
                {
                    vfxObj.DoorFallingAnim(true);
                } 
                else if (GameGlobalVar.PlayingLevel >= 22 && GameGlobalVar.PlayingLevel <= 27)
                {
                    vfxObj.Doorlock(true);
                }
                else if (GameGlobalVar.PlayingLevel >= 10 && GameGlobalVar.PlayingLevel <= 15)
                {
                    vfxObj.PlayTyreTrails(true);
                }
                else if (GameGlobalVar.PlayingLevel >= 1 && GameGlobalVar.PlayingLevel <= 4)
                {
                    vfxObj.PlayMuzzleFlashVfx();
                }
                else if (GameGlobalVar.PlayingLevel >= 16 && GameGlobalVar.PlayingLevel <= 21)
                {
                    vfxObj.PlayFenceSparkVfx();
                }
             
                StartCoroutine("DelayResultDisplay", "Won");
                // Saves PlayingLevel as currentLevel, the key MapPanel reads on enable.
                PlayerPrefs.SetInt("currentLevel", GameGlobalVar.PlayingLevel);
                break;

            case GAME_STATES.GAME_COMPLETE:
                ResetDino();
                soundManager.Stop();
                soundManager.PlayMenuSound();
                SetImageAlpha(1f);
        
                 // Reads Time without a HasKey check; GetFloat yields 0 when no time was stored.
                 totalTime = PlayerPrefs.GetFloat("Time");
                totalTime += timer;

                if (!PlayerPrefs.HasKey("BestTime"))
                {
                    PlayerPrefs.SetFloat("BestTime", 0);
                }
                // A stored best of 0 or less counts as unset, so the first completion always
                // records its total; later completions record only a smaller one.
                if (PlayerPrefs.GetFloat("BestTime") <= 0 || totalTime < PlayerPrefs.GetFloat("BestTime"))
                {
                    PlayerPrefs.SetFloat("BestTime", totalTime);
                }
                PlayerPrefs.SetFloat("Time", totalTime);
                // The map shows the last stage as done from now on.
                PlayerPrefsX.SetBool("GameCompleted", true);

                if (GameGlobalVar.PlayingLevel == GameGlobalVar.MaxLevels)
                {
                    vfxObj.PlayHelicopterVF();
                }
                StartCoroutine("DelayResultDisplay", "GameComplete");
                // Clears the field after saving; the stored Time keeps the sum.
                totalTime = 0;
           
                break;
        }

    }

    void DidCameraShakeDone()
    {
    }

    /// <summary>
    /// Waits 1.5 s. For Lost and Won it raises resultScreenCount and, on every fifth result screen,
    /// tries a CustomAdColonyManager video after a further 0.7 s, or otherwise a CustomChartboost
    /// interstitial. It then pushes the panel name and refreshes PanelManager.
    /// </summary>
    IEnumerator DelayResultDisplay(string panelName)
    {
        yield return new WaitForSeconds(1.5f);


        if (panelName == "Lost")
        {
            vfxObj.PlayGameLossVfx(false);

            ++GameGlobalVar.resultScreenCount;
            // For losses the count rises even when the no-ads flag is set; for wins it rises only
            // when ads are on.
            if (!PlayerPrefsX.GetBool("dorletor_dino_noads",false) && GameGlobalVar.resultScreenCount % 5 == 0)
            {
                if (CustomAdColonyManager.IsVideoAvailable(CustomAdColonyManager.video_ad_zoneid))
                {
                    yield return new WaitForSeconds(0.7f);
                    CustomAdColonyManager.ShowVideoAd(CustomAdColonyManager.video_ad_zoneid);
                }
                else if (CustomChartboost.HasVideoInterstitial(CustomChartboost.VIDEO_INTERSTITIAL))
                {
                    CustomChartboost.ShowVideoInterstitial(CustomChartboost.VIDEO_INTERSTITIAL);
                }
            }

        }

        if (panelName == "Won")
        {
            if(!PlayerPrefsX.GetBool("dorletor_dino_noads",false)) {

                ++GameGlobalVar.resultScreenCount;
                if (GameGlobalVar.resultScreenCount % 5 == 0)
                {
                    if (CustomAdColonyManager.IsVideoAvailable(CustomAdColonyManager.video_ad_zoneid))
                    {
                        yield return new WaitForSeconds(0.7f);
                        CustomAdColonyManager.ShowVideoAd(CustomAdColonyManager.video_ad_zoneid);
                    }
                    else if (CustomChartboost.HasVideoInterstitial(CustomChartboost.VIDEO_INTERSTITIAL))
                    {
                        CustomChartboost.ShowVideoInterstitial(CustomChartboost.VIDEO_INTERSTITIAL);
                    }

                }
            }
            
        }

        // GameComplete skips both ad branches and comes straight here.
        Singleton<PanelManager>.Instance.m_PanelStack.Push(panelName);
        Singleton<PanelManager>.Instance.OnChange();

    }

    /// <summary>
    /// Starts the level held in GameGlobalVar.PlayingLevel; nothing here advances it. After the
    /// dino and pieces are reset and the level is built, entering INGAME restarts the dino
    /// animation.
    /// </summary>
    public void LoadNextLevel()
    {
        ResetDino();
        Reset();
        StartGame(GameGlobalVar.PlayingLevel);
        SetGameState(GAME_STATES.INGAME);
    }


    /// <summary>
    /// Returns the dino to its 0.2 start scale and z 0 with the animator off; StartGame turns the
    /// animator on again.
    /// </summary>
    public void ResetDino()
    {
        dino[selectedDinoIndex].transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        dino[selectedDinoIndex].transform.position = new Vector3(dino[selectedDinoIndex].transform.position.x, dino[selectedDinoIndex].transform.position.y, 0);
        dinoAnim.enabled = false;
    }

    /// <summary>
    /// Replays the current level; LostPanel.Restart calls it.
    /// </summary>
    public void ReloadLevel()
    {
        ResetDino();
        SetGameState(GAME_STATES.INGAME);
        Reset();
        StartGame(GameGlobalVar.PlayingLevel);
    }

    /// <summary>
    /// Clears every Placed flag so SolvePuzzle can pick any piece again, and turns off both door
    /// effects.
    /// </summary>
    public void Reset()
    {
        foreach (JigsawPiece piece in jigsawPieces)
        {
            piece.Placed = false;
        }

        vfxObj.DoorFallingAnim(false);
        vfxObj.Doorlock(false);

    }
}
