/*
 * Runs a 3D scene of ten builds and ten movers, reached through the lazily created Self singleton,
 * which loads the scene object and finds every child by path. The builds get ids 11 to 20 in
 * BuildItem entries. The Set... methods look a build up by that id and forward to its lock and
 * particle methods. PlayIdleAni hands out the movers one at a time, alternating sides, and each
 * mover then loops along its path as a coroutine on GameBuildIe. Show and Hide both stop every
 * coroutine on GameBuildIe, then Init hides the movers and effects and resets the counters.
 */
using DG.Tweening;
using UnityEngine;

public class DBuildManagerTwo : ItemBase
{
    private static DBuildManagerTwo self;

    public static string UiName = "3dbuild/3DBuildRootTwo";
    /// <summary>
    /// Build ids in child order: Build0 gets 11 and Build9 gets 20. SetLockType, SetUpGradePar and
    /// the money methods match their argument against these ids, not against list positions.
    /// </summary>
    public int[] indexlist = { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
    public System.Collections.Generic.List<BuildItem> list = new System.Collections.Generic.List<BuildItem>();
    private Camera cam;
    /// <summary>
    /// Twelve waypoints per side, children 0 to 11. A right walk starts at point buildindex and a
    /// left walk at buildindex - 1, and both run on to point 11.
    /// </summary>
    private System.Collections.Generic.List<Transform> PathListRight = new System.Collections.Generic.List<Transform>();

    private System.Collections.Generic.List<Transform> PathListLeft = new System.Collections.Generic.List<Transform>();

    private Transform scaleRoot;

    /// <summary>
    /// Movers P0 to P9. Movers 0-4 are people driven by MoveAniListPeo[index], and 5-9 are cars
    /// driven by MoveAniListCar[index - 5].
    /// </summary>
    private System.Collections.Generic.List<Transform> MoveTranList;

    //动画component
    private System.Collections.Generic.List<Animator> MoveAniListPeo;
    private System.Collections.Generic.List<Animation> MoveAniListCar;
    /// <summary>
    /// Shown for one second at a walk's start point before the mover appears. There is one object
    /// per side, so a later walk on the same side moves it.
    /// </summary>
    private GameObject ParRightBuild;
    private GameObject ParLeftBuild;
    /// <summary>
    /// Next mover to hand out, 0 to 10. An even value sends it right and an odd value left. It
    /// reaches 10 after ten walks and only Init sets it back.
    /// </summary>
    private int useindex = 0;
    /// <summary>
    /// Holds later PlayIdleAni calls back so that two walks never start within the same gap.
    /// </summary>
    private bool isplaying = false;

    private DBuildManagerTwo()
    {
    }

    public DBuildManagerTwo(Transform ts)
    {
        InitTrans(ts);
        indexlist = new int[] { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };

        //加载每个房子
        for (int i = 0; i < 10; i++)
        {
            list.Add(new BuildItem(ts.Find("BuildRoot0/Build" + i), indexlist[i]));
        }
        scaleRoot = ts.Find("BuildRoot0");
        cam = ts.Find("DragPos/3DCamera").GetComponent<Camera>();
        // Scales the root, and with it every build, path point and mover under it, by
        // GameManager's per-axis coefficients.
        scaleRoot.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient,
            GameManager.Self.ZBigCoefficient);
        // The field of view grows with heightclient, for example 2 gives 44 degrees.
        cam.fieldOfView = GameManager.Self.heightclient * 22f;
        if (GameManager.Self.isFullScreen)
        {
            cam.transform.position = new Vector3(0, -14.53F, 0);
        }
        ParRightBuild = ts.Find("BuildRoot0/MoveRoot/RightEf").gameObject;
        ParLeftBuild = ts.Find("BuildRoot0/MoveRoot/LeftEf").gameObject;
        //右侧队员行走路径
        PathListRight = new System.Collections.Generic.List<Transform>();
        // Both sides need children named 0 to 11, because the walk coroutines index these lists by
        // buildindex.
        for (int i = 0; i < 12; i++)
        {
            PathListRight.Add(ts.Find("BuildRoot0/PathListRight/" + i));
            PathListLeft.Add(ts.Find("BuildRoot0/PathListLeft/" + i));
        }
        MoveTranList = new System.Collections.Generic.List<Transform>();
        MoveAniListPeo = new System.Collections.Generic.List<Animator>();
        MoveAniListCar = new System.Collections.Generic.List<Animation>();
        for (int i = 0; i < 10; i++)
        {
            MoveTranList.Add(ts.Find("BuildRoot0/MoveRoot/P" + i).transform);
            // i < 5 selects the people with an Animator. The rest go into MoveAniListCar in order,
            // so P5 lands at index 0.
            if (i < 5)
            {
                MoveAniListPeo.Add(ts.Find("BuildRoot0/MoveRoot/P" + i).GetComponent<Animator>());
            }
            else
            {
                MoveAniListCar.Add(ts.Find("BuildRoot0/MoveRoot/P" + i).GetComponent<Animation>());
            }
        }
    }

    /// <summary>
    /// Gets the self.
    /// </summary>
    /// <value>The self.</value>
    [HideInInspector]
    public static DBuildManagerTwo Self
    {
        get
        {
            // Created on first access only. The constructor wires the scene but calls neither Show
            // nor Init.
            if (self == null)
            {
                self = new DBuildManagerTwo(ToolManager.Self.Load3Dobj(UiName).transform);
            }

            return self;
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public System.Collections.IEnumerator PlayIdleAni(int buildindex)
    {
        // The first call waits 2 s before releasing the gate, while a queued call waits 3 s. Each
        // call takes the next mover, and mover 0 goes right, 1 left, 2 right, and so on. Once all
        // ten movers walk, a further call starts nothing.
        if (useindex >= MoveTranList.Count)
        {
            yield break;
        }
        // Gate open: claim it and start the walk on GameBuildIe, where it runs independently of
        // this coroutine.
        if (!isplaying)
        {
            isplaying = true;
            if (useindex % 2 == 0)
            {
                GameBuildIe.Self.StartCoroutine(IdlePeopleRight(useindex, buildindex));
            }
            else
            {
                GameBuildIe.Self.StartCoroutine(IdlePeopleLeft(useindex, buildindex));
            }
            useindex++;
            yield return new WaitForSeconds(2);
            isplaying = false;
        }
        else
        {
            // Coroutines resume one at a time. When the gate opens, the first waiter to resume
            // claims it, and the others find isplaying true again and keep polling.
            while (isplaying)
            {
                yield return new WaitForSeconds(0.1f);
            }
            // Checked again after waiting, because queued calls ahead of this one may have used up
            // the last mover.
            if (useindex >= MoveTranList.Count)
            {
                yield break;
            }
            isplaying = true;
            if (useindex % 2 == 0)
            {
                GameBuildIe.Self.StartCoroutine(IdlePeopleRight(useindex, buildindex));
            }
            else
            {
                GameBuildIe.Self.StartCoroutine(IdlePeopleLeft(useindex, buildindex));
            }
            useindex++;

            yield return new WaitForSeconds(3);
            isplaying = false;
        }
    }

    /// <summary>
    /// Endless walk for one mover on the right. The effect shows for 1 s at point buildindex, then
    /// the mover appears there and steps through each later point, then hides for 2 s and starts
    /// over. buildindex must be 0 to 11. With 9 it visits points 10 and 11, and with 11 it only
    /// flashes the effect every 3 s.
    /// </summary>
    private System.Collections.IEnumerator IdlePeopleRight(int index, int buildindex)
    {
        var actindex = buildindex;
        ParRightBuild.transform.position = PathListRight[actindex].position;
        ParRightBuild.SetActive(true);
        yield return new WaitForSeconds(1);
        ParRightBuild.SetActive(false);
        MoveTranList[index].gameObject.SetActive(true);
        MoveTranList[index].position = PathListRight[actindex].position;

        for (var i = actindex + 1; i < PathListRight.Count; i++)
        {
            // LookAt aims at the next point. People keep its x and y angles but get a z roll of
            // 280 on odd points and -280 on even ones, that is -80 and 80 degrees.
            MoveTranList[index].LookAt(PathListRight[i]);
            if (index < 5)
            {
                var tilt = 280f;
                if (i % 2 == 0)
                {
                    tilt = -tilt;
                }
                MoveTranList[index].localEulerAngles = new Vector3(MoveTranList[index].transform.localEulerAngles.x,
                    MoveTranList[index].transform.localEulerAngles.y, tilt);
            }
            else
            {
                // Cars drop the LookAt result and get fixed angles: z 135 on even points and 225
                // on odd ones.
                if (i % 2 == 0)
                {
                    MoveTranList[index].localEulerAngles = new Vector3(0, 180f, 135);
                }
                else
                {
                    MoveTranList[index].localEulerAngles = new Vector3(0, 180f, 225);
                }
            }
            // Next(0, 5) gives 0 to 4, so about two segments in five run in 3 s and the rest walk
            // in 6 s. Cars play the same clip either way and differ only in speed.
            var rd = new System.Random();
            var rdid = rd.Next(0, 5);
            if (rdid < 2)
            {
                //跑
                if (index < 5)
                {
                    MoveAniListPeo[index].Play("Run");
                }
                else
                {
                    MoveAniListCar[index - 5].Play("Take 001");
                }

                MoveTranList[index].DOMove(PathListRight[i].position, 3).SetEase(Ease.Linear);
                // The wait equals the tween length, so the next LookAt starts from the point just
                // reached.
                yield return new WaitForSeconds(3);
            }
            else
            {
                //步行
                if (index < 5)
                {
                    MoveAniListPeo[index].Play("Walk");
                }
                else
                {
                    MoveAniListCar[index - 5].Play("Take 001");
                }
                MoveTranList[index].DOMove(PathListRight[i].position, 6).SetEase(Ease.Linear);
                yield return new WaitForSeconds(6);
            }
        }
        MoveTranList[index].gameObject.SetActive(false);
        yield return new WaitForSeconds(2);
        // Restarts itself with the same arguments instead of looping, so the walk repeats until
        // GameBuildIe's coroutines are stopped.
        GameBuildIe.Self.StartCoroutine(IdlePeopleRight(index, buildindex));
    }

    /// <summary>
    /// Idles the people left.
    /// </summary>
    /// <returns>The people left.</returns>
    /// <param name="index">Index.</param>
    private System.Collections.IEnumerator IdlePeopleLeft(int index, int buildindex)
    {
        // The left path starts one point earlier than the right, so buildindex must be 1 to 12.
        // With 0 the list index is -1 and the indexer throws.
        var actindex = buildindex - 1;
        ParLeftBuild.transform.position = PathListLeft[actindex].position;
        ParLeftBuild.SetActive(true);
        yield return new WaitForSeconds(1);
        ParLeftBuild.SetActive(false);
        MoveTranList[index].gameObject.SetActive(true);
        MoveTranList[index].position = PathListLeft[actindex].position;

        for (var i = actindex + 1; i < PathListLeft.Count; i++)
        {
            MoveTranList[index].LookAt(PathListLeft[i]);
            if (index < 5)
            {
                var tilt = 280f;
                // Roll signs are the reverse of the right side: -280 on odd points and 280 on even
                // ones.
                if (i % 2 == 1)
                {
                    tilt = -tilt;
                }
                MoveTranList[index].localEulerAngles = new Vector3(MoveTranList[index].transform.localEulerAngles.x,
                    MoveTranList[index].transform.localEulerAngles.y, tilt);
            }
            else
            {
                // Cars get z 310 on even points and 45 on odd ones.
                if (i % 2 == 0)
                {
                    MoveTranList[index].localEulerAngles = new Vector3(0, 180f, 310);
                }
                else
                {
                    MoveTranList[index].localEulerAngles = new Vector3(0, 180f, 45);
                }
            }
            var rd = new System.Random();
            var rdid = rd.Next(0, 5);
            if (rdid < 2)
            {
                //跑
                if (index < 5)
                {
                    MoveAniListPeo[index].Play("Run");
                }
                else
                {
                    // Play() with no name starts the Animation's default clip, while the right
                    // side names Take 001.
                    MoveAniListCar[index - 5].Play();
                }
                MoveTranList[index].DOMove(PathListLeft[i].position, 3).SetEase(Ease.Linear);
                yield return new WaitForSeconds(3);
            }
            else
            {
                //步行
                if (index < 5)
                {
                    MoveAniListPeo[index].Play("Walk");
                }
                else
                {
                    MoveAniListCar[index - 5].Play();
                }
                MoveTranList[index].DOMove(PathListLeft[i].position, 6).SetEase(Ease.Linear);
                yield return new WaitForSeconds(6);
            }
        }
        MoveTranList[index].gameObject.SetActive(false);
        yield return new WaitForSeconds(2);
        GameBuildIe.Self.StartCoroutine(IdlePeopleLeft(index, buildindex));
    }

    /// <summary>
    /// Sets the follow.
    /// </summary>
    public void SetFollow()
    {
        // Passes the list position i (0 to 9), not the build id, together with this scene's
        // camera.
        for (var i = 0; i < list.Count; i++)
        {
            UiFollowPanel.Self.SetFollowLbItem(i, list[i].Father.transform, cam);
        }
    }

    /// <summary>
    /// Sets the type of the lock.
    /// </summary>
    /// <param name="islock">If set to <c>true</c> islock.</param>
    public void SetLockType(bool islock, int BuildIndex, bool needani)
    {
        // Linear search by build id. The first match is updated, and an id with no match does
        // nothing.
        for (var i = 0; i < list.Count; i++)
        {
            if (list[i].index == BuildIndex)
            {
                list[i].SetBuildLockType(islock, needani);
                break;
            }
        }
    }

    /// <summary>
    /// Sets the up grade par.
    /// </summary>
    /// <param name="index">Index.</param>
    /// <param name="isins">If set to <c>true</c> isins.</param>
    public void SetUpGradePar(int index, bool isins)
    {
        // Same id lookup. isins picks the intensify effect over the plain upgrade effect.
        for (var i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                if (isins)
                {
                    list[i].UpGradeIntensifyParPlay();
                }
                else
                {
                    list[i].UpGradeParPlay();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Sets the money par auto.
    /// </summary>
    /// <param name="index">Index.</param>
    public void SetMoneyParAuto(int index)
    {
        for (var i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                list[i].MoneyAutoParPlay();
                break;
            }
        }
    }

    /// <summary>
    /// Sets the money par once.
    /// </summary>
    /// <param name="index">Index.</param>
    public void SetMoneyParOnce(int index)
    {
        for (var i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                list[i].MoneyOnceParPlay();
                break;
            }
        }
    }

    /// <summary>
    /// Sets the show.
    /// </summary>
    public void SetShow()
    {
        // Show resets the movers first, and then the follow labels are bound to each build.
        Show();
        SetFollow();
    }

    public override void Hide()
    {
        base.Hide();
        // Stops every coroutine on GameBuildIe, including all looping walks started by
        // PlayIdleAni, before Init hides the movers.
        GameBuildIe.Self.StopAllCoroutines();
        Init();
    }

    public override void Show()
    {
        base.Show();
        // Same reset as Hide, so a shown scene starts with no walks on GameBuildIe and the mover
        // counter at 0.
        GameBuildIe.Self.StopAllCoroutines();
        Init();
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    public void Init()
    {
        // Clearing isplaying also lets later PlayIdleAni calls start at once. useindex goes back
        // to 0, so the next walk starts on the right with mover 0.
        isplaying = false;
        ParRightBuild.SetActive(false);
        ParLeftBuild.SetActive(false);
        useindex = 0;
        for (var i = 0; i < MoveTranList.Count; i++)
        {
            MoveTranList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 建筑队列
    /// </summary>
    public class BuildItem : ItemBase
    {
        private Animation CurIdleAnimation;
        private ParticleSystem parUpgrade;
        private ParticleSystem parGetMoneyAuto;
        private ParticleSystem parGetMoneyOnce;
        private ParticleSystem parBuild;
        private MeshRenderer renderer;
        private ParticleSystem parIntensify;
        private GameObject Mainmodel;
        private GameObject salemodel;
        public int index;

        /// <summary>
        /// Initializes a new instance of the <see cref="BuildItem"/> class.
        /// </summary>
        /// <param name="ts">Ts.</param>
        public BuildItem(Transform ts, int id)
        {
            // Each effect starts paused and hidden. Only the play methods or BuildAni show one
            // later.
            InitTrans(ts);
            index = id;
            // Every part sits under a child named 0: sale is the locked look, Main the unlocked
            // one, and the rest are particle effects.
            salemodel = ts.Find("0/sale").gameObject;
            Mainmodel = ts.Find("0/Main").gameObject;
            CurIdleAnimation = Mainmodel.GetComponent<Animation>();
            parUpgrade = ts.Find("0/shengji").GetComponent<ParticleSystem>();
            parGetMoneyAuto = ts.Find("0/qian01").GetComponent<ParticleSystem>();
            parGetMoneyOnce = ts.Find("0/qian02").GetComponent<ParticleSystem>();
            parIntensify = ts.Find("0/SjParIntensify").GetComponent<ParticleSystem>();
            parBuild = ts.Find("0/jianzhu").GetComponent<ParticleSystem>();
            parBuild.gameObject.SetActive(false);
            parIntensify.Pause();
            parUpgrade.Pause();
            parGetMoneyAuto.Pause();
            parGetMoneyOnce.Pause();

            parIntensify.gameObject.SetActive(false);
            parGetMoneyOnce.gameObject.SetActive(false);
            parGetMoneyAuto.gameObject.SetActive(false);
            parUpgrade.gameObject.SetActive(false);
        }

        /// <summary>
        /// Sets the type of the lock.
        /// </summary>
        /// <param name="islock">If set to <c>true</c> islock.</param>
        public void SetBuildLockType(bool islock, bool needani)
        {
            // A state change hides the intensify and money effects but leaves the upgrade effect
            // as it is.
            parIntensify.gameObject.SetActive(false);
            parGetMoneyOnce.gameObject.SetActive(false);
            parGetMoneyAuto.gameObject.SetActive(false);
            if (islock)
            {
                salemodel.SetActive(true);
                Mainmodel.SetActive(false);
            }
            else
            {
                if (!needani)
                {
                    salemodel.SetActive(false);
                    Mainmodel.SetActive(true);
                }
                else
                {
                    // The swap waits for BuildAni, so the sale model stays visible for its first 2
                    // s.
                    GameIe.Self.StartCoroutine(BuildAni());
                }
            }
        }

        private System.Collections.IEnumerator BuildAni()
        {
            parBuild.gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            parBuild.gameObject.SetActive(false);
            salemodel.SetActive(false);
            Mainmodel.SetActive(true);
            // Main starts 3.42 below its rest height and rises to 0 over 1 s, after the 2 s
            // effect.
            Mainmodel.transform.localPosition = new Vector3(0, -3.42f, 0);
            Mainmodel.transform.DOLocalMoveY(0, 1f);
            yield return new WaitForSeconds(1f);
        }

        /// <summary>
        /// Ups the grade intensify par play.
        /// </summary>
        public void UpGradeIntensifyParPlay()
        {
            parIntensify.gameObject.SetActive(true);
            parIntensify.Play();
        }

        /// <summary>
        /// Ups the grade par play.
        /// </summary>
        public void UpGradeParPlay()
        {
            parUpgrade.gameObject.SetActive(true);
            parUpgrade.Play();
        }

        /// <summary>
        /// Moneys the auto par play.
        /// </summary>
        public void MoneyAutoParPlay()
        {
            // Does something only while the auto effect is hidden. It also turns the one-shot
            // effect off, so these two methods keep at most one money effect on.
            if (!parGetMoneyAuto.gameObject.activeSelf)
            {
                parGetMoneyAuto.gameObject.SetActive(true);
                parGetMoneyAuto.Play();
                parGetMoneyOnce.gameObject.SetActive(false);
                parGetMoneyOnce.Pause();
            }
        }

        /// <summary>
        /// Moneys the once par play.
        /// </summary>
        public void MoneyOnceParPlay()
        {
            // The first call switches from the auto effect to the one-shot effect. Later calls
            // just call Play on the one-shot again.
            if (!parGetMoneyOnce.gameObject.activeSelf)
            {
                parGetMoneyAuto.gameObject.SetActive(false);
                parGetMoneyAuto.Pause();
                parGetMoneyOnce.gameObject.SetActive(true);
                parGetMoneyOnce.Play();
            }
            else
            {
                parGetMoneyOnce.Play();
            }
        }

        /// <summary>
        /// Set this instance.
        /// </summary>
        public void Set()
        {
            // Slows the "Take 001" idle clip to 0.3 of normal speed.
            foreach (AnimationState state in CurIdleAnimation)
            {
                if (state.name == "Take 001")
                {
                    state.speed = 0.3f;
                }
            }
        }
    }
}
