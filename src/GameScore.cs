using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 인게임 HUD, 상태 관리
/// </summary>
public class GameScore : MonoBehaviour
{
    public enum States
    {
        HUD,        //인게임 Hud
        Pause,      //일시 정지 상태
    }
    private const float checkpointInterval = 1f;        //체크 포인트 생성 쿨타임
    private const float fadeTime = 2.7f;                //사망시 화면에 페이드 아웃 지속시간
    private const float showFishBackTime = 0.4f;        //사망시 얻은 초밥 칼라 적용되는 시간 ( 기본 0.4초간 컬러 화면 )

    private States _state = States.HUD;     //현재 상태
    private bool isMobilePlatform;          //모바일 타입의 플랫폼 여부
    private bool _allowTouch;                //모바일 플랫폼 일때 터치할 수 있는 상태 여부
    private int _fishes;                    //현재 초밥 갯수
    private int _brakes;                    //현재 브레이크 사용 수
    private int _checkpoints;               //체크포인트 사용 수
    private static GameScore _instance;     //싱글턴 인스턴스

    private GameObject hud;                 //현재 HUD 객체
    private GameObject pause;               //현재 pause 객체

    private TextMesh fishText;              //초밥 갯수 표시 텍스트
    private TextMesh brakeText;             //브레이크 사용 수 표시 텍스트
    private TextMesh checkpointText;        //체크포인트 사용 수 표시 텍스트
    private Material chpLabelMat;           //chp Label의 마테리얼 ( chpLabelMat.mainTexture로 텍스쳐 조절로 버튼 이미지 변경가능 )
    private Material brakeLabelMat;         //brake Label의 마테리얼 ( brakeLabelMat.mainTexture로 텍스쳐 조절로 버튼 이미지 변경가능 )

    private int checkedFishes;               //체크 포인트에 맞춰서 설정될 초밥 갯수
    private int checkedCheckpoints;          //체크 포인트에 맞춰서 설정될 체크포인트 사용 수
    private int checkedBrakes;               //체크 포인트에 맞춰서 설정될 브레이크 사용 수
    private bool isChpTouched;               //체크포인트를 터치하여 바닥에 생성하였을 경우 true
    private bool chpKeyPushed;               //Update에서 받은 스페이스 키 입력 ( 다음 FixedUpdate에서 처리 )

    private bool _fallen;                    //사망시 이 변수값이 true 됨 ( 리스폰후 다시 false )
    private Transform tr;                    
    private Material fadeMat;                //FadeBox의 Material ( Glass Outline 스크립트의 마테리얼이 fadeMat의 텍스쳐로 사용됨 )
    private float fadeTimer;                 //FadeBox에 페이드 인, 아웃 시간 체크용
    private bool reSpawned;                  //리스폰 체크
    /// <summary>
    /// Starting at the full interval means no checkpoint can be placed in the first second.
    /// </summary>
    private float checkpointTimer = checkpointInterval;   //체크포인트 생성 쿨타임 타이머
    
    private GameObject _currentCheckpoint;   //현재 체크포인트 객체
    private GameObject standby;              //Standby 오브젝트
    
    private Texture chpAllowTex;             //HUD의 체크포인트 생성 버튼 텍스쳐
    private Texture chpNotAllowTex;          //HUD의 체크포인트 사용 불능 버튼 텍스쳐 ( Checkpoint 레이어 위에만 체크포인트 생성해야하는데 거슬러 생성시 나오는 버튼 )
    private Texture brakePushTex;            //HUD의 브레이크 누른상태 텍스쳐
    private Texture brakeTex;                //HUD의 브레이크 텍스쳐
    
    private GameObject checkpointLabel;      //체크포인트 생성버튼 오브젝트

    //////////////////////////////////////// 리스폰 체크 오브젝트///////////////////////////////////////
    private List<CheckpointInfo> checkpointInfos = new List<CheckpointInfo>(); 
    private List<GameObject> refreshObjects = new List<GameObject>();
    ////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// 체크포인트 생성 쿨타임 초기화
    /// </summary>
    public void    ChangeCheckpointIntervalTime()
    {
        checkpointTimer = checkpointInterval;
    }

    /// <summary>
    /// 카메라를 얻음
    /// </summary>
    /// <returns></returns>
    public Camera getCamera()
    {
        return tr.GetChild(0).gameObject.camera;
    }

    /// <summary>
    /// 현재 체크포인트 객체
    /// </summary>
    public GameObject currentCheckpoint
    {
        get { return _currentCheckpoint; }
    }

    private bool _allowCheckpoint = true;
    /// <summary>
    /// 체크포인트 생성 허용 여부
    /// </summary>
    public bool allowCheckpoint
    {
        get { return _allowCheckpoint; }
        set { _allowCheckpoint = value; }
    }

    /// <summary>
    /// 사망 상태 여부
    /// </summary>
    public bool fallen
    {
        get { return _fallen; }
        set { _fallen = value; }
    }

    /// <summary>
    /// 초밥 갯수
    /// </summary>
    public int fishes
    {
        get { return _fishes; }
        set
        {
            int i = value;
            if (i < 0)
                i = 0;
            _fishes = i;
        }
    }

    /// <summary>
    /// 남은 브레이크 사용 수
    /// </summary>
    public int brakes
    {
        get { return _brakes; }
        set
        {
            int i = value;
            // Brakes can go down to -1 but no lower. Update shows -1 as "0" in red, and the pushed
            // texture is used only at 0 or above.
            if (i < -1)
                i = -1;
            _brakes = i;
        }
    }

    /// <summary>
    /// 남은 체크포인트 갯수
    /// </summary>
    public int checkpoints
    {
        get { return _checkpoints; }
        set { _checkpoints = value; }
    }

    /// <summary>
    /// 싱글턴
    /// </summary>
    public static GameScore instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// true saves the current counts as the checkpoint snapshot. false writes them back directly,
    /// skipping the fishes and brakes setter clamps.
    /// </summary>
    private void SetCheckedData(bool chp)
    {
        if (chp)
        {
            checkedFishes = _fishes;
            checkedBrakes = _brakes;
            checkedCheckpoints = _checkpoints;
        }
        else
        {
            _fishes = checkedFishes;
            _brakes = checkedBrakes;
            _checkpoints = checkedCheckpoints;
        }
    }

    /// <summary>
    /// Only the first instance sets itself up. A second one logs an error and leaves _instance
    /// pointing at the first, with its own references unset.
    /// </summary>
    private void Init()
    {
        if (_instance != null)
        {
            Debug.LogException(new Exception("GameScore class has more than two instance"));
            return;
        }
        _instance = this;

        chpAllowTex = Resources.Load<Texture>("Gui/chp");                   //Load Checkpoint Resource 버튼 Image
        chpNotAllowTex = Resources.Load<Texture>("Gui/chp_notAllow");       //Load Checkpoint Notallow Resource 버튼 Image
        brakePushTex = Resources.Load<Texture>("Gui/brake_push");           //Load Brake Push Resource 버튼 Image
        brakeTex = Resources.Load<Texture>("Gui/brake");                    //Load Brake Resource 버튼 Image

        tr = transform;
        fadeMat = tr.FindChild("Fade").gameObject.GetComponent<MeshRenderer>().material;        //페이드 Fade Box 찾아서 마테리얼을 Glass 마테리얼을 쉐어링함 ( Glass 사용 중단시 MeshRenderer 변경 )
        hud = tr.FindChild("HUD").gameObject;                                                   //HUD 찾아서 받아옴
        pause = tr.FindChild("PauseScreen").gameObject;                                         //PauseScreen찾아서 받아옴
        standby = tr.FindChild("Standby").gameObject;                                           //Standby 찾아서 받아옴

        Transform trHud = hud.transform;                    //HUD tr(transform) 얻기
        fishText = trHud.FindChild("hudFishText").gameObject.GetComponent<TextMesh>();              //초밥 갯수 TextMesh
        brakeText = trHud.FindChild("hudBrakeText").gameObject.GetComponent<TextMesh>();            //브레이크 갯수 TextMesh
        checkpointText = trHud.FindChild("hudCheckpointText").gameObject.GetComponent<TextMesh>();  //체크포인트 사용수 TextMesh
        fishText.text = "0";                                                                        //초밥 갯수 TextMesh 초기화

        checkpointLabel = trHud.FindChild("hudCheckpoint").gameObject;                              //checkpoint Label GameObject
        chpLabelMat = checkpointLabel.renderer.material;                                            //checkpoint Label GameObject의 Material얻음.

        brakeLabelMat = trHud.FindChild("hudBrake").renderer.material;                              //brake Label GameObject의 Material얻음.

        _checkpoints = AttrMgr.instance.getCheckpoints();                                           //AttrMgr에서 받아온 Player 세팅을 토대로 체크포인트의 갯수를 정함
        _brakes = AttrMgr.instance.getBrakes();                                                     //AttrMgr에서 받아온 Player 세팅을 토대로 브레이크 사용 수를 정함

        SetCheckedData(true);                                                                       //현재 값으로 체크
    }

    private void Awake()
    {
        Init();
    }

    private void Start()
    {
        // Standby blocks CreateCheckpoint and holds back the Escape pause until the help page is
        // hidden.
        isStandby = true;                                                                           //Standby 오브젝트 활성화
        state = States.HUD;                                                                         //HUD의 state로 시작
        AttrMgr.instance.fallDowns = 0;                                                             //사망   초기화
        isMobilePlatform = (Application.platform == RuntimePlatform.Android
                    || Application.platform == RuntimePlatform.IPhonePlayer
                    || Application.platform == RuntimePlatform.WP8Player);                          //모바일 플랫폼 여부
        adShowRandom = UnityEngine.Random.Range((int)adShowRandomRange.x, (int)adShowRandomRange.y);

        if (Application.platform == RuntimePlatform.Android)
        {
            // This preloads whichever network ReSpawn will show next.
            if (isAdMobNextAppLovin)
                GoogleMobileAdsDemoScript.instance.RequestInterstitial();
            else
                AppLovin.PreloadInterstitial();
        }
    }

    /// <summary>
    /// 리스폰후 마블 시작할 준비가 됬는지 확인하는 메서드
    /// </summary>
    /// <returns></returns>
    public bool IsReadyToStartAfterFall()
    {
        // With fadeTime 2.7 this means fadeTimer below 0.9, the last third of the fade. It is also
        // true when no fade is running.
        return fadeTimer < fadeTime / 3;
    }

    /// <summary>
    /// 리스폰 될 때 OverBall 상태가 안됨을 체크하는 메서드
    /// </summary>
    /// <returns></returns>
    public bool IsNotReadyForCatOverBall()
    {
        // True from the start of a fall until the midpoint (1.35), which is before ReSpawn has
        // run.
        return fadeTimer > (fadeTime / 2);
    }

    /// <summary>
    /// 획득한 초밥 갯수 세팅
    /// </summary>
    /// <param name="fishCount">초밥 갯수</param>
    /// <param name="bigItem">큰 초밥 여부</param>    
    public void SetFishScore(int fishCount, bool bigItem)
    {
        GameObject go = ObjectCreator.Create("FishScore", new Vector3(0, 0, 0), Quaternion.identity, "FishScore");  
        go.transform.parent = hud.transform;
        go.transform.localPosition = new Vector3(0, 0, 3);
        
        string texPath = bigItem ? "Gui/FishLabel2" : "Gui/FishLabel";
        go.renderer.material.mainTexture = Resources.Load<Texture2D>(texPath);

        fishes += fishCount;
    }

    /// <summary>
    /// 리스폰
    /// </summary>
    private void ReSpawn()
    {
        Marble marble = Marble.instance;                            //마블 인스턴스
        if (marble != null)
        {           
                               
            // Iterating a copy means an ObjectRefresh receiver that calls RemoveRefreshObject
            // cannot break the loop. Changing a List inside its own foreach would throw.
            List<GameObject> removeList = new List<GameObject>(refreshObjects);
            foreach (GameObject go in removeList)       //리스폰 가능한 오브젝트는 모두 리셋
            {
                go.SendMessage("ObjectRefresh", SendMessageOptions.DontRequireReceiver);
            }
            refreshObjects.Clear();

            foreach (CheckpointInfo info in checkpointInfos)
            {
                // A checkpoint is rebuilt only if no Checkpoint-layer surface is found within 2
                // units below its saved position, so the ones still there are not duplicated.
                if (!Physics.Raycast(info.position, Vector3.down, 2, LayerMaskUtil.GetLayerMask("Checkpoint"))) //리스폰후 지워진 체크포인트는 다시 만듬
                {
                    GameObject go = Instantiate(info.prefab) as GameObject;
                    Transform tr = go.transform;
                    tr.position = info.position;
                    tr.rotation = info.rotation;
                    go.name = info.name;
                }
            }
            checkpointInfos.Clear();

            foreach (RollTtrigger rollT in RollTtrigger.instances)  //회전 장애물의 상태 리셋
            {
                if (rollT.done)
                    rollT.Reset();
            }

            foreach (Barrel barrel in Barrel.instances)             //배럴들의 상태 리셋 (배럴에 올라가 있으면 브레이크 시킴)
            {
                if (barrel.rolling)
                    barrel.Break();
            }

            foreach (ScrollPlatform sp in ScrollPlatform.instances) //스크롤 플랫폼에 부딪혀있는 상태에서 사망했다면 플랫폼 상태 리셋
            {
                if(sp.isTravel)
                    sp.Refresh();
            }

            Spawn spawn = Behv.GetBehv("Spawn", GameObject.Find("Spawn")) as Spawn;
            spawn.Reset();

            // This writes the saved counts straight into the fields, skipping the setter clamps.
            // It must come before the penalty below, so the 3 fishes are taken from the checkpoint
            // value.
            SetCheckedData(false);                          //체크포인트에 저장된 데이터로 복원

            marble.rBody.velocity = Vector3.zero;           //물리 상태 초기화
            marble.rBody.angularVelocity = Vector3.zero;    //물리 상태 초기화

            // The fishes setter clamps at 0. For example, 5 saved fishes leave 2, and 1 saved fish
            // leaves 0.
            fishes -= 3;                                    //초밥값 차감
            CorrectFishText();                              //HUD의 초밥 값 갱신

            if( Application.platform == RuntimePlatform.Android)
            {
                adShowCounter++;
                // Random.Range with ints excludes the upper bound, so with adShowRandomRange (5,
                // 8) an interstitial shows every 5 to 7 respawns. adShowCounter and
                // isAdMobNextAppLovin are static, so the count and the alternation carry over when
                // the scene is loaded again.
                if (adShowCounter >= adShowRandom)
                {
                    adShowRandom = UnityEngine.Random.Range((int)adShowRandomRange.x, (int)adShowRandomRange.y);
                    adShowCounter = 0;

                    // The two ad networks take turns. Right after one is shown, the other is
                    // requested so it is loaded by its next turn.
                    if (isAdMobNextAppLovin)
                    {
                        isAdMobNextAppLovin = false;
                        GoogleMobileAdsDemoScript.instance.ShowInterstitial();
                        AppLovin.PreloadInterstitial();
                    }
                    else
                    {
                        isAdMobNextAppLovin = true;
                        AppLovin.ShowInterstitial();
                        GoogleMobileAdsDemoScript.instance.RequestInterstitial();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 페이드 아웃 or 인 중인지 알려줌
    /// </summary>
    /// <returns></returns>
    public bool IsFading()
    {
        return fadeTimer != 0;
    }

    /// <summary>
    /// 사망시 실행됨
    /// </summary>
    public void Fall()
    {
        // Repeated calls during one death are ignored, so the fade is not restarted. Nothing in
        // this class clears _fallen; it is reset only through the fallen setter.
        if (_fallen)
            return;

        _fallen = true;             
        reSpawned = false;          //리스폰 여부 false

        fadeTimer = fadeTime;       //페이드 타이머 초기화
        AudioPlayer.PlayAudio("cat_fall", Marble.instance.tr.position, 0.2f);   //고양이 떨어지는 사운드
        ++AttrMgr.instance.fallDowns;//사망 값 증가

        CameraShakeMaker.CancelCameraShake();       //흔들리는 효과 취소

        // showFishBack is set by CreateCheckpoint and cleared here, so the effect plays only on
        // the first death after each new checkpoint.
        if (showFishBack)
        {   //체크포인트 생성 후 처음 사망한 경우

            showFishBackTimer = showFishBackTime;       //초밥 효과 표시 시간 초기화  
            // This caps the count at 3. For example, checkedFishes 7 gives 3 icons and 2 gives 2.
            showFishBackPeriod = checkedFishes >= 3 ? 3 : checkedFishes;    //최대 3개 초밥 획득 정보를 HUD에 보여줌
            showFishBackOrder = 1;     //개별 초밥 획득 정보 갯수 만큼 보여줄 Order 초기화
            showFishBack = false;

        }
    }

    /// <summary>
    /// 체크포인트로 돌아올시 계산된 초밥의 값과 HUD의 초밥 값이 다른 점을 수정한다.
    /// </summary>
    public void CorrectFishText()
    {
        fishText.text = _fishes.ToString();
    }

    /// <summary>
    /// 초밥 획득 버프 관리 변수
    /// </summary>
    private bool showFishBack;
    private int showFishBackPeriod;
    private float showFishBackTimer;
    private byte showFishBackOrder;

    /// <summary>
    /// 광고 관리 변수
    /// </summary>
    private static bool isAdMobNextAppLovin;
    private static int adShowCounter;
    private int adShowRandom;
    private Vector2 adShowRandomRange = new Vector2(5, 8);

    /// <summary>
    /// 페이드 타이머 갱신
    /// </summary>
    private void Update()
    {
        if (fadeTimer != 0)
        {
            fadeTimer -= Time.deltaTime;

            // Clamping to exactly 0 is what lets IsFading and the check above test fadeTimer != 0.
            if (fadeTimer < 0)
                fadeTimer = 0;

            float half = fadeTime / 2;
            Color color = fadeMat.color;

            float middle = fadeTimer - half;
            float sv = middle / half;

            // Alpha rises from 0 to 1 over the first half of the fade and falls back to 0 over the
            // second. With fadeTime 2.7, half is 1.35: fadeTimer 2.025 gives sv 0.5 and alpha 0.5,
            // 1.35 gives alpha 1, and 0.675 gives sv -0.5 and alpha 0.5.
            color.a = fadeTimer < half ? 1.0f + sv : 1.0f - sv;
            fadeMat.color = color;

            // Respawn runs once, at the point where the screen is fully covered. reSpawned is
            // cleared in Fall, so later frames of the same fade do not repeat it.
            if (fadeTimer <= half && !reSpawned)
            {
                ReSpawn();
                reSpawned = true;
            }
        }

        if (checkpointTimer != 0)
        {
            checkpointTimer -= Time.deltaTime;

            if (checkpointTimer <= 0)
                checkpointTimer = 0;
        }

        Color textColor = new Color(1.0f, 0.8f, 0, 1.0f);

        fishText.renderer.material.color = textColor;
        // The count turns red once fewer than one is left.
        checkpointText.renderer.material.color = _checkpoints < 1 ? Color.red : textColor;
        brakeText.renderer.material.color = _brakes < 1 ? Color.red : textColor;

        brakeText.text = _brakes < 0 ? "0" : _brakes.ToString();
        checkpointText.text = _checkpoints.ToString();

        // GetKeyDown is true for only one frame, while FixedUpdate may run zero or several times
        // in that frame. So the press is stored here and used in TouchAndKey.
        if (Input.GetKeyDown(KeyCode.Space) && state == States.HUD)
            chpKeyPushed = true;

        // Escape cannot pause during a fade. While on standby it pauses only after the help page
        // is fully hidden.
        if (Input.GetKeyDown(KeyCode.Escape) && !IsFading() && state == States.HUD)
        {
            if (isStandby)
            {
                if (HelpPage.IsHiddenComplete())
                    state = States.Pause;
            }
            else
            {
                state = States.Pause;
            }
        }

        Marble m = Marble.instance;           
        if (m != null)
        {
            if (_allowCheckpoint && m.HasCheckpointPermission())
                chpLabelMat.mainTexture = chpAllowTex;
            else
                chpLabelMat.mainTexture = chpNotAllowTex;

            if (m.IsBrakePushed() && _brakes >= 0)
                brakeLabelMat.mainTexture = brakePushTex;
            else
                brakeLabelMat.mainTexture = brakeTex;
        }

        if (showFishBackTimer != 0)
        {
            showFishBackTimer -= Time.deltaTime;

            // Icons appear at fixed steps of the 0.4 s timer: the first at once, the second once
            // the timer is below 0.2, the third when it reaches 0. showFishBackOrder enforces this
            // order, and each step uses up one of showFishBackPeriod.
            if (showFishBackPeriod > 0 && showFishBackOrder == 1)
            {
                showFishBackPeriod--;
                showFishBackOrder = 2;
                CreateFishBackScore();
            }
            if (showFishBackTimer < (showFishBackTime - 0.2f) && showFishBackPeriod > 0 && showFishBackOrder == 2)
            {
                showFishBackPeriod--;
                showFishBackOrder = 3;
                CreateFishBackScore();
            }
            if (showFishBackTimer <= 0 && showFishBackPeriod > 0 && showFishBackOrder == 3)
            {
                showFishBackOrder = 0;
                showFishBackTimer = 0;
                showFishBackPeriod = 0;
                CreateFishBackScore();
            }
        }
    }

    /// <summary>
    /// 캐릭터 사망시 획득한 초밥 정보 HUD에 세팅 (사망시 최대 초밥 3개 색깔 입히기)
    /// </summary>
    private void CreateFishBackScore()
    {
        GameObject go = ObjectCreator.Create("FishBackScore", new Vector3(0, 0, 0), Quaternion.identity, "FishBackScore");
        go.transform.parent = hud.transform;
        go.transform.localPosition = new Vector3(3.8f, -1.962f, 3);
        AudioPlayer.PlayAudio("back_fish", Vector3.zero, 0.6f);
    }

    /// <summary>
    /// 모바일 플랫폼시 터치 허용 여부 갖고 옴
    /// </summary>
    public bool allowTouch
    {
        get { return _allowTouch; }
        set { _allowTouch = value; }
    }

    /// <summary>
    /// 체크포인트 버튼 클릭 여부
    /// </summary>
    /// <returns></returns>
    public bool IsChpPushed()
    {
        return isChpTouched;
    }

    /// <summary>
    /// 프레임당 FixedUpdate에서 입력 처리
    /// </summary>
    private void FixedUpdate()
    {
        TouchAndKey();
    }

    /// <summary>
    /// 터치 및 키 입력 관리
    /// </summary>
    private void TouchAndKey()
    {
        // This is reset every physics step, so IsChpPushed reports only touches seen in the
        // current step.
        isChpTouched = false;

        if (isMobilePlatform)       //모바일 플랫폼은 터치로 체크 포인트 생성
        {
            if (!_allowTouch)       //터치 불허용시 다시 FixedUpdate을 기다림
                return;

            foreach (Touch t in Input.touches)
            {
                Vector2 point = t.position;     //터치 포인트
                bool joyActive = AttrMgr.instance.JoystickOn;   //조이스틱이 활성화 되어있다면 왼손잡이 모드

                bool pushedChp = false;

                if (joyActive)  //조이스틱에 체크포인트 페드가 있는지 확인
                {
                    // Touch positions have a bottom-left origin. Flipping y gives the top-left
                    // origin used for the test against joyChpRect.
                    Vector2 touchPos = new Vector2(point.x, Screen.height - point.y);
                    Rect rect = Marble.instance.joyChpRect;

                    pushedChp = rect.Contains(touchPos);
                }
                else            //화면의 반을 터치하였는지 계산 (버튼 왼쪽이면 오른손)
                {
                    pushedChp = point.x < Screen.width / 2;
                }

                if (pushedChp)
                {
                    isChpTouched = true;
                    Ray ray = getCamera().ScreenPointToRay(new Vector3(point.x, point.y, 0));
                    // A touch that hits a GUI collider within 10 units still counts as a
                    // checkpoint press, but it creates no checkpoint.
                    if (!Physics.Raycast(ray, 10, LayerMaskUtil.GetLayerMask("GUI")) && _allowCheckpoint)  //HUD가 겹치는지 확인후 체크포인트 생성
                        CreateCheckpoint();

                    // Only the first touch in the checkpoint area is handled each step.
                    break;
                }
            }
        }
        else                         //모바일 이외의 플랫폼은 키보드 스페이스 바로 바닥에 체크포인트 생성
        {
            if (chpKeyPushed && _allowCheckpoint)
                CreateCheckpoint();
            chpKeyPushed = false;
        }
    }

    /// <summary>
    /// 체크포인트 생성 메서드
    /// </summary>
    private void CreateCheckpoint()
    {

        // All guards run before any state changes, so a rejected press costs no checkpoint and
        // does not restart the cooldown.
        if (isStandby)
            return;
        if (_checkpoints < 1)
            return;
        if (checkpointTimer != 0)
            return;

        Marble marble = Marble.instance;
        if (marble == null
         || marble.groundObject == null)
            return;

        if (!marble.HasCheckpointPermission())
            return;

        Ray ray = new Ray(marble.tr.position, -Vector3.up);
        // A new checkpoint is refused if one already lies within 1.5 units below the marble.
        bool chkOn = Physics.Raycast(ray, 1.5f, LayerMaskUtil.GetLayerMask("Checkpoint"));   //레이저로 다른 Checkpoint와 중복 되는지 확인

        if (chkOn)
            return;

        string name = marble.groundObject.name;
        if (!name.Contains("Grid"))      //발밑에 Grid라는 이름이 들어가 있지 않는지 체크 ( 예외 처리!!)
            return;

        checkpointTimer = checkpointInterval; //체크포인트 생성 쿨타임 초기화
        _checkpoints--;

        // The previous checkpoint is removed before the new one is created, so this lookup by name
        // cannot find the new one.
        GameObject go = GameObject.Find("Checkpoint");  //기존에 만들어져 있던 체크포인트 제거
        if (go != null)
            DestroyObject(go);

        checkpointLabel.SendMessage("PlayAnim", SendMessageOptions.DontRequireReceiver);        //체크포인트 버튼의 애니메이션 실행

        GameObject groundObject;            //땅에 부착된 오브젝트 받아 올 장소
        Vector3 position;

        GridUtil.GetGroundObject(marble.tr.position, out groundObject, out position);            //그리드 땅에 부착된 오브젝트  받아옴
        position.y += 0.03f;        //Y축만 0.03 올려 보정화

        GameObject created = ObjectCreator.Create("Checkpoint", position, Quaternion.identity, "Checkpoint");   //프리팹으로부터 체크포인트 생성
        created.transform.up =  groundObject.transform.up;      //받아온 바닥객체의 up으로 회전시킴

        if (Application.loadedLevelName.Contains("lvl_4_"))
            created.transform.Rotate(0, -45, 0);

        _currentCheckpoint = created;                   //생성된 체크포인트의 객체 얻음
        GameObject spawner = GameObject.Find("Spawn");  //리스폰 객체 찾기
        Transform spawnerTr = spawner.transform;        //리스폰 객체 Transform 얻기

        // The spawner sits 0.4 above the checkpoint and faces the marble's horizontal direction of
        // travel at the moment of creation.
        spawnerTr.position = _currentCheckpoint.transform.position + new Vector3(0, 0.4f, 0);    //리스폰 객체의 포지션 설정 ( 체크포인트 위쪽 )
        Vector3 marbleVelocity = marble.cat.getMarbleVel();     //고양이 이동및 속도 받아오기
        marbleVelocity.y = 0;
        marbleVelocity.Normalize();

        spawnerTr.forward = marbleVelocity;                     //고양이 속도에 맞춰서 리스폰 객체 회전시키기

        // Records of destroyed checkpoints from before this one are dropped, so a later respawn
        // does not rebuild them.
        checkpointInfos.Clear();    
        foreach (RollTtrigger rollT in RollTtrigger.instances)  //회전 장애물들은 체크포인트 재생성 불가능하도록 처리 (맵에서 이동하면 그 곳이 새로운 체크포인트)
        {
            // Roll triggers that are already done stay done through later respawns.
            if (rollT.done)
                rollT.allowReset = false;
        }

        // The snapshot is taken after the decrement, so respawning does not give back the
        // checkpoint just used.
        SetCheckedData(true);                       //현재 상태 체크포인트로 지정
        showFishBack = true;                        //리스폰후 체크포인트에서 그동안 획득한 초밥을 보여줌 초밥 효과 활성화 변수
    }

    private bool _isStandby = false;
    /// <summary>
    /// Standby 여부
    /// </summary>
    public bool isStandby
    {
        get { return _isStandby; }
        set
        {
            _isStandby = value;
            standby.SetActive(_isStandby);
        }
    }

    /// <summary>
    /// 현재 상태
    /// </summary>
    public States state
    {
        get { return _state; }
        set
        {
            // State changes are ignored while fading. The fade timer advances by Time.deltaTime,
            // which is 0 when timeScale is 0, so pausing mid-fade would freeze the fade.
            if (IsFading())
                return;

            _state = value;

            if (_state == States.HUD)
            {
                pause.SetActive(false);
                Time.timeScale = 1f;
            }

            if (_state == States.Pause)
            {
                pause.SetActive(true);
                Time.timeScale = 0;
            }
        }
    }

    /// <summary>
    /// 리스폰 관리 리스트
    /// </summary>
    /// <param name="info"></param>
    public void AddCheckpointInfo(CheckpointInfo info)
    {
        if (checkpointInfos == null)
            return;
        checkpointInfos.Add(info);
    }

    /// <summary>
    /// 리스폰 관리 리스트
    /// </summary>
    /// <param name="obj"></param>
    public void AddRefreshObject(GameObject obj)
    {
        refreshObjects.Add(obj);
    }
    /// <summary>
    /// 리스폰 관리 리스트
    /// </summary>
    /// <param name="obj"></param>
    public void RemoveRefreshObject(GameObject obj)
    {
        refreshObjects.Remove(obj);
    }

    /// <summary>
    /// 리스폰 관리 리스트 초기화
    /// </summary>
    public void ClearRefreshObjects()
    {
        refreshObjects.Clear();
    }

    private void OnDestroy()
    {
        _instance = null;
        if(checkpointInfos != null)
            checkpointInfos.Clear();
        if(refreshObjects != null)
            refreshObjects.Clear();
    }
}
