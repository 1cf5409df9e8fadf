/*
 * Sets up the battle stage form: its state ids, layout sizes, colours and the fields read while a
 * stage runs. Init pulls the game size from the view into the shared static sizes and copies the
 * battle residents into a fresh battle-human list. It then loads and sets up the stage map and
 * places each living resident, using a separate layout and half scale when the map is kyodaika.
 * Last, it clamps the camera and creates the game offscreen. GameScreenLayout sizes that
 * offscreen, and StaticRender clears the resetOffscreen_ flag that Init sets right after creating
 * it.
 */
using kairo;
using kairo.unity.graphics;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using game;

namespace form
{
    public partial class StageForm : MyFormBase
    {
        /// <summary>
        /// State ids passed to ChangeState and held in state_; Init always starts a stage in
        /// STATE_FEED_IN.
        /// </summary>
        public const int
			STATE_MAIN = 0,
			STATE_FEED_IN = 1,
			STATE_FEED_OUT = 2,
			STATE_CONTINUE = 3,
			STATE_FEED_IN_WAIT = 4,
			STATE_STAGE_CHANGE_WAIT = 5,
            STATE_HENSHIN = 6,
            STATE_GATTAI_WAZA = 7,
            STATE_GATTAI_FINISH = 8, // 合体技後の演出
            STATE_KYODAIKA_EFFECT = 9, // 巨大化演出
            STATE_COMBO_ROULETTE = 10,
            STATE_COMBO = 11,        // コンボ中はテンション減少しない
            STATE_BOSS_DEATH = 12,
            STATE_HAZIMETE_HENSHIN = 13,
            STATE_KYODAI_BOSS_DEATH = 14
			;
		public const int
			FEED_IN_OUT_FRAME = 30;
		public const int
			SCR_EVENT = 0,
			SCR_WAIT = 1,
			SCR_SCENE = 2,
			SCR_SPECIAL = 3;
        public const int
            PINCH_SACLE_PADDING = 40;
        /// <summary>
        /// Fifteen two-element int arrays, all zero at start, shared by every instance because the
        /// field is static.
        /// </summary>
        private static readonly int[][] softLabels_ = {
			new int[2], new int[2], new int[2], new int[2], new int[2],
			new int[2], new int[2], new int[2], new int[2], new int[2],
			new int[2], new int[2], new int[2], new int[2], new int[2]
		};

        public const int
            DLGID_TESTLIMIT = 100,
            DLGID_STAGE_CLEAR = 101;
		
		/// <summary>
		/// VIEW_H is computed from VIEW_Y once, at static initialisation (240 - 0 = 240). Init
		/// later overwrites VIEW_W, VIEW_H and STAGE_W from the view, so these starting values hold
		/// only until then.
		/// </summary>
		public static int VIEW_X = 0;
		public static int VIEW_Y = 0;
        public static int VIEW_W = 240;
        public static int VIEW_H = 240 - VIEW_Y;
        public static int STAGE_W = 360;
		private const int
			FRAME_AKI = 0,
			FRAME_DEATH = 1,
			FRAME_NORMAL = 2,
			FRAME_GAUGE_FULL = 3,
			FRAME_SKILL_GAUGE = 4,
            FRAME_DEATH2 = 5,
            FRAME_GAUGE_FULL2 = 6;

        /// <summary>
        /// Computed once from the starting VIEW_H and are not refreshed when Init changes it:
        /// PANEL_TOP = 240/2 - 32 = 88, PANEL_OFF_X = (240 - 96)/3 = 48, PANEL_SPAN = 32 + 48 = 80.
        /// </summary>
        internal static int
			PANEL_TOP = VIEW_H / 2 - 32,
			PANEL_W = 32,
			PANEL_H = 32,
			PANEL_OFF_X = (240 - PANEL_W * 3) / 3,
			PANEL_SPAN = (PANEL_W + PANEL_OFF_X);
        public const int
            STAGE_WAIT_FRAME = 10;

        public const int
            TOUCH_WEAIT_NORMAL = 4,
            TOUCH_WEAIT_AUTO = 5;

        private const int SIDEBAR_W = 70;

		/// <summary>
		/// Six rows of colours, each holding two shades built with GetColorOfRGB.
		/// </summary>
		internal int[][] COLOR = { new int[]{ Graphics.GetColorOfRGB(249,249,249), Graphics.GetColorOfRGB(206,206,206) },
			new int[]{ Graphics.GetColorOfRGB(255,246,84), Graphics.GetColorOfRGB(231,217,162) }, 
			new int[]{ Graphics.GetColorOfRGB(92,206,255), Graphics.GetColorOfRGB(90,175,206) }, 
			new int[]{ Graphics.GetColorOfRGB(252,141,112), Graphics.GetColorOfRGB(224,176,165) }, 
			new int[]{ Graphics.GetColorOfRGB(27,255,122), Graphics.GetColorOfRGB(39,199,101) }, 
			new int[]{ Graphics.GetColorOfRGB(120,120,120), Graphics.GetColorOfRGB(162,162,162) } };

        public java.util.Vector effects_ = new java.util.Vector();
		public int menuCommand_ = -1;
		public int scale_ = 100;
		public int oldViewW_ = -1;

        private AppData apdat_;
        private Canvas canvas_;
        private FormManager formMan_;
        public int state_;
        public int oldState_;
        private SubForm dialog_ = null;
		private int frame_;
		public int camX_;
		public int camY_;
        private int qCamX_;
        private int qCamY_;
        public java.util.Vector script_;
        public bool sceneMode_;
        public int select_;
        public int select2_;
        public int select3_;
        private int errFunc_;
        private int errLine_;
        public int result_;
        private int dragSideIndex_ = -1;
        public int pinchScaleValue_;
        private static Image imgGameOffScreen_;
        private static Graphics graGameOffScreen_;
        public bool touchSkip_;
        public bool touchCursorRevision_;
        public int loopCounter_;
        public int finishStageWait_;
        public Human target_;
        public bool escape_;
        public int touchCnt_;
        public int touchWait_;
        public bool clearMap_ = false;
        public java.util.Vector<ComboRoulette> comboRoulette_;
        public java.util.Vector<ComboRoulette> comboSelect_;
        public int comboFrame_;
        public int comboWaitFrame_;
        public StageHuman sh_henshin_;
        /// <summary>
        /// Two-slot buffer kept as a field so it can be reused instead of allocated on each call.
        /// </summary>
        private int[] getScaleRange_tmp = new int[2];

        private Offscreen offGameScreen_;
        private bool resetOffscreen_;

        internal long lastKeyTime_;
        internal long diffKeyTime_;
        public static int not_capture_width_;
        public int gattaiwazaGaugeRight_;
        public int gattaiwazaGaugeMiddle_;
        private int _keyPressCount;
        private int dragSideStartX_;
        private int dragSideX_;
        internal int touchDragRewardCount_;
        public int dragX_;
        public int dragY_;
        private long nextTime_;
        private int fpsCount_;
        private int skipFps_;
        private int fpsAveFocus_;
        private bool frameSkip_;
        private int aveFps_;
        private int skipCount_;
        private int frameSkipCount_;
        private int[] fpsAve_ = new int[5];
        private int[] frameSkipList_ = { 1 };

        /// <summary>
        /// The app data, canvas and form manager singletons are fetched once here and kept for the
        /// form's lifetime.
        /// </summary>
        public StageForm() : base(7)
        {
            apdat_ = AppData.GetInstance();
            canvas_ = Canvas.GetInstance();
            formMan_ = FormManager.GetInstance();
        }
        public override string ToString()
        {
            // Reports the current state plus errFunc_ and errLine_ in one string.
            return "StageForm:" + state_ + "," + errFunc_ + "," + errLine_;
        }

        public override bool Init()
        {
			base.Init();
            // STAGE_W is set equal to VIEW_W, so the stage is exactly one view wide after Init.
            STAGE_W = view_.GetGameWidth();
            VIEW_W = view_.GetGameWidth();
            VIEW_H = view_.GetGameHeight();
            // これ以上スクロールできないので画面を大きくしてもはみ出る部分がある
            if (VIEW_H > 240) VIEW_H = 240;
			oldViewW_ = VIEW_W;
            canvas_.DecideKeyState();
			scale_ = 100;
			pinchScaleValue_ = 120;
			ChangeState( STATE_FEED_IN );
            main.AppData.Random4battle_init();

            // A new list is built on every Init, holding the same resident elements in the same
            // order, so index i matches in both lists.
            apdat_.battleHumans_ = new java.util.Vector<StageHuman>();
            for (int i = 0; i != apdat_.battleResidents_.Size(); ++i) {
                StageHuman sh = apdat_.battleResidents_.ElementAt(i);
                apdat_.battleHumans_.AddElement(sh);
            }
            // The map is built for target_, loaded, then set up before the resident loop, because
            // the loop reads kyodaika_ and the map's position helpers.
            apdat_.stageMap_ = new game.StageMap(target_);
            apdat_.stageMap_.LoadMap();
            apdat_.stageMap_.Setup();

			for( int i=0 ; i<apdat_.battleResidents_.Size() ; i++ ){
                StageHuman sh = apdat_.battleResidents_.ElementAt(i);
                // Residents with zero or negative HP get no position, battle init or queued
                // commands; they only switch to state 6.
                if (sh.GetHp() <= 0){ 
                    sh.ChangeState(6); // 倒れアニメ再生しない
                    continue;
                }
				// Position comes from the resident's index and the full list size, so slots stay
				// fixed even when earlier residents are skipped.
				float[] pos = game.StageMap.GetResidentPos( i, apdat_.battleResidents_.Size() );
                sh.overwriteScale_ = 0;
                if (apdat_.stageMap_.kyodaika_) {
                    int left = GetSideBarLeft();
                    int bottom = GetBottomBarTop();
                    pos = apdat_.stageMap_.GetResidentPosKyodaika(left, bottom, i, apdat_.battleResidents_.Size());
                    // The kyodaika layout uses the side and bottom bar edges, and the scale is
                    // halved, e.g. a scale of 100 gives overwriteScale_ 50.
                    sh.overwriteScale_ = sh.GetScale() *50 / 100;
                }
				sh.x_ = pos[0]; sh.y_ = pos[1];
				sh.InitBattle();
				sh.InitSkill();
                // Each living resident queues state 2, a 20-frame wait, then state 2 again, and
                // gets flag bit 1024 set.
                sh.AddCommandState(sh.script_, 2);
                sh.AddCommandWait(sh.script_, 20, false);
                sh.AddCommandState(sh.script_, 2);
                sh.flag_ = BitUtil.On(sh.flag_, 1024);
			}
            
            InitRobot();

            InitOffscreen();
            
            script_ = new java.util.Vector();
			// Because STAGE_W equals VIEW_W here, the bounds are -VIEW_W/2 and 0; for a 240-wide
			// view that is -120 to 0.
			camX_ = AppData.Clamp( -VIEW_W/2, GetCameraLeft(), STAGE_W-VIEW_W );
			camY_ = 0;
			// Writes key 0x60000 back with its current value, or 0 if it is not set yet.
			SetTouchValue(0x60000, GetTouchValue(0x60000, 0));
            finishStageWait_ = STAGE_WAIT_FRAME;

            // The offscreen draws through RenderGameScreen and StaticRender and takes its size
            // from GameScreenLayout; resetOffscreen_ stays true until StaticRender runs.
            offGameScreen_ = Offscreen.CreateOffscreen(RenderGameScreen, StaticRender, GameScreenLayout, 0);
            resetOffscreen_ = true;

            not_capture_width_ = GetGameWidth();
            return true;
		}

        public void GameScreenLayout(out int width, out int height, out Image.Format format, out Image.Filter filterMode)
        {
            // Sized 100/60 of the game area plus one pixel: a 240-wide game gives 24000/60 + 1 =
            // 401.
            width = view_.GetGameWidth() * 100 / 60 + 1;
            height = view_.GetGameHeight() * 100 / 60 + 1;
            format = Image.Format.FORMAT_ARGB;
            filterMode = Image.Filter.FILTER_BILINEAR;
        }

        public bool StaticRender(Graphics g, Offscreen offscreen)
        {
            // Clears the flag Init set, so it marks whether this callback has run since the
            // offscreen was created.
            resetOffscreen_ = false;
            return true;
        }
	}
}
